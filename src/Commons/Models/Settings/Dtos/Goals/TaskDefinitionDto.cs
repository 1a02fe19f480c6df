/*
 * Maps one task element inside a goal's tasks list. Scalar settings are attributes, and an
 * optional matcher and buyable are child elements in their own namespaces.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Goals {
	public class TaskDefinitionDto {

        [XmlAttribute(AttributeName="code", Type=typeof(int))]
        public int Code {get; set;}
 
        [XmlAttribute(AttributeName="name", Type=typeof(string))]
        public string Name {get; set;}


        [XmlAttribute(AttributeName="action", Type=typeof(string))]
        public string Action {get; set;}
        
        [XmlAttribute(AttributeName="retroactive", Type=typeof(bool))]
        public bool Retroactive {get; set;}
        
        [XmlAttribute(AttributeName="amount", Type=typeof(int))]
        public int Amount {get; set;}


        [XmlElement(ElementName="matcher", Namespace="http://www.calnorex.com/schema/game/matcher")]
        public MatcherDto Matcher {get; set;}

        [XmlElement(ElementName="buyable", Namespace="http://www.calnorex.com/schema/game/commerce")]
        public BuyableDto Buyable {get; set;}
		
		/// <summary>
		/// XmlSerializer needs this public constructor to create the object. Attributes left out of
		/// the XML keep their type defaults, so a missing amount reads as 0 and a missing
		/// retroactive reads as false.
		/// </summary>
		public TaskDefinitionDto() {
		}
	}
}
