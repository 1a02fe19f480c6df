/*
 * Holds an unlock condition read from the platform, profile and deviceLanguage attributes. An
 * absent attribute leaves its property null.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
    public class EnvironmentUnlockConditionDto:IUnlockConditionDto
    {
		[XmlAttribute(AttributeName = "platform")]
        public String Platform { get; set;}
        
		[XmlAttribute(AttributeName = "profile")]
        public String Profile { get; set;}

		[XmlAttribute(AttributeName = "deviceLanguage")]
        public String DeviceLanguage { get; set;}
    }
}
