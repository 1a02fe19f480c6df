/*
 * Holds an unlock condition on stocked items, given by codes, a quantity and an operator string.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Settings.Dtos.Locks {
	public class StockedItemUnlockConditionDto : IUnlockConditionDto {

	    public StockedItemUnlockConditionDto()
		{
		    // When there is no operator attribute, Operator keeps the string form of
		    // OperatorType.Lt that is set here.
		    Operator = OperatorType.Lt.ToString();
		}
        
        [XmlAttribute(AttributeName = "codes")]
        public String Codes { get; set;}
        
        [XmlAttribute(AttributeName = "quantity")]
        public int Quantity { get; set;}

         [XmlAttribute(AttributeName = "operator")]
         public string Operator { get; set;}

	}
}
