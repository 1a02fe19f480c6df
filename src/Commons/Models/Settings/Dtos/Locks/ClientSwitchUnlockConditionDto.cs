/*
 * Holds an unlock condition named by a single key attribute.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class ClientSwitchUnlockConditionDto:IUnlockConditionDto {

		[XmlAttribute(AttributeName="key")]
        public String Key{get;set;}
        
	}
}
