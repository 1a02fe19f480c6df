/*
 * Holds an unlock condition that names a goal by an integer code and carries a state string.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class GoalUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "code")]
        public int Code { get; set; }

        [XmlAttribute(AttributeName = "state")]
        public String State { get; set; }

	}
}
