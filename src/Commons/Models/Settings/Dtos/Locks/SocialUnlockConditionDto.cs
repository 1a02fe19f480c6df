/*
 * Holds an unlock condition whose network attribute is read into Networks as one string.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	
	public class SocialUnlockConditionDto : IUnlockConditionDto {

		[XmlAttribute(AttributeName = "network")]
        public String Networks { get; set;}

    }
}
