/*
 * Holds an unlock condition whose id attribute is read as a string, not as an integer.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
    public class MSGFlagUnlockConditionDto:IUnlockConditionDto
    {
        [XmlAttribute(AttributeName = "id")]
        public String Id { get; set; }
    }
}
