/*
 * Holds an unlock condition whose code attribute is kept as a string.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class FeatureUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "code")]
        public String Code { get; set; }

	}
}
