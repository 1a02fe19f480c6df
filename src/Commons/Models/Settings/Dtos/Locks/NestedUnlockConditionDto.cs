/*
 * Lets conditions nest: this class is itself a condition and is also an UnlockConditionsDto. Its
 * type attribute is read into OperatorId.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class NestedUnlockConditionDto : UnlockConditionsDto, IUnlockConditionDto {

		[XmlAttribute(AttributeName = "type")]
        public String OperatorId { get; set; }

	}
}
