using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	/// <summary>
	/// Codes, state and action are raw strings. Any attribute left out stays null.
	/// </summary>
	public class CanInteractUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "type", Type = typeof(String))]
        public String Type { get; set; }

		[XmlAttribute(AttributeName="codes", Type=typeof(String))]
		public String Codes{get;set;}
		
		[XmlAttribute(AttributeName="state", Type=typeof(String))]
		public String State{get;set;}
		
		[XmlAttribute(AttributeName="action", Type=typeof(String))]
		public String Action{get;set;}
		
	}
}
