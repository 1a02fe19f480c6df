/*
 * Holds an unlock condition whose names attribute is kept as one raw string.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class ContainerUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "names", Type = typeof(String))]
        public String Names { get; set; }

    }
}
