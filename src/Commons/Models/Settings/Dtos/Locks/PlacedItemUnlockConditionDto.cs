/*
 * Holds an unlock condition on placed items, given by codes, a quantity, a grid code and an
 * operator string.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Settings.Dtos.Locks {
    public class PlacedItemUnlockConditionDto:IUnlockConditionDto
    {
        [XmlAttribute(AttributeName = "codes")]
        public String Codes { get; set;}
        
        [XmlAttribute(AttributeName = "quantity")]
        public int Quantity { get; set;}
 
 		[XmlAttribute(AttributeName = "gridCode")]
        public int GridCode { get; set; }
               
         /// <summary>
         /// No default is set for this property, so an absent operator attribute leaves Operator
         /// null, unlike the stocked-item and stateful conditions.
         /// </summary>
         [XmlAttribute(AttributeName = "operator")]
         public string Operator { get; set;}

    }
}
