/*
 * Holds an unlock condition that pairs a transaction count with an operator string. The operator
 * defaults to the Name of OperatorType.Ge when the attribute is absent.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Settings.Dtos.Locks {

	public class PayingUserUnlockConditionDto : IUnlockConditionDto {

        [XmlAttribute(AttributeName = "txCount")]
		public int TxCount{get;set;}
		
        [XmlAttribute(AttributeName = "operator")]
        public String Operator { get; set;}

		public PayingUserUnlockConditionDto()
		{
		    Operator = OperatorType.Ge.Name;
		}
	}
}
