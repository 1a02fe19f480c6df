/*
 * Holds an unlock condition given by the type, codes, state and action attributes. All four are
 * kept as raw strings, and this class neither parses nor checks them.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class CanInteractUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "type")]
        public String Type { get; set; }

		[XmlAttribute(AttributeName="codes")]
		public String Codes{get;set;}
		
		[XmlAttribute(AttributeName="state")]
		public String State{get;set;}
		
		[XmlAttribute(AttributeName="action")]
		public String Action{get;set;}
		
	}
}
