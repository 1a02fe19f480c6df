/*
 * Holds an unlock condition that pairs an integer code with an isAwake flag, which is false when
 * the attribute is absent.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class TimeMachineStateUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "code")]
        public int Code{get;set;}
        
        [XmlAttribute(AttributeName = "isAwake")]
        public Boolean IsAwake { get; set;}

	}
}
