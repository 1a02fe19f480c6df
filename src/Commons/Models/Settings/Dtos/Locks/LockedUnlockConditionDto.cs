/*
 * Holds an unlock condition that carries one integer id attribute.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class LockedUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set;}

	}
}
