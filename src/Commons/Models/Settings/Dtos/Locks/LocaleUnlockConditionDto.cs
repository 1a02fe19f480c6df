/*
 * Holds an unlock condition whose names attribute stays a single raw string.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
    public class LocaleUnlockConditionDto:IUnlockConditionDto
    {
        [XmlAttribute(AttributeName = "names", Type = typeof(String))]
        public String Names { get; set; }

    }
}
