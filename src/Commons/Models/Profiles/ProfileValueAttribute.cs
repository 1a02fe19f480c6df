/*
 * Marks a property with a profile key and an optional default value string.
 */
using System;

namespace Commons.Models.Profiles
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ProfileValueAttribute : Attribute
    {
        public ProfileValueAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public string DefaultValue { get; set; }
    }
}
