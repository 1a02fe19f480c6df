/*
 * Holds an unlock condition on an item state, given by a code, a tag, an integer state and an
 * operator string.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Settings.Dtos.Locks {

    
    public class StatefulStateUnlockConditionDto : IUnlockConditionDto {

		public StatefulStateUnlockConditionDto()
		{
		    // Operator defaults to OperatorType.Eq in string form, and keeps that value when the
		    // XML has no operator attribute.
		    Operator = OperatorType.Eq.ToString();
		}

        [XmlAttribute(AttributeName = "code")]
        public int Code{get;set;}
        
        [XmlAttribute(AttributeName = "tag")]
        public String Tag{get;set;}
        
        [XmlAttribute(AttributeName = "state")]
        public int State { get; set;}
        
         [XmlAttribute(AttributeName = "operator")]
         public string Operator { get; set;}
    }
}
