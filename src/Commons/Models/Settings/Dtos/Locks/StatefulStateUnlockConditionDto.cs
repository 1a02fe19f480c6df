using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Settings.Dtos.Locks {

    
    public class StatefulStateUnlockConditionDto : IUnlockConditionDto {

		/// <summary>
		/// This runs before attributes are read, so a missing operator attribute leaves
		/// OperatorType.Eq as text. Missing code and state read as 0.
		/// </summary>
		public StatefulStateUnlockConditionDto()
		{
		    Operator = OperatorType.Eq.ToString();
		}

        [XmlAttribute(AttributeName = "code", Type = typeof(int))]
        public int Code{get;set;}
        
        [XmlAttribute(AttributeName = "tag", Type = typeof(String))]
        public String Tag{get;set;}
        
        [XmlAttribute(AttributeName = "state", Type = typeof(int))]
        public int State { get; set;}
        
         [XmlAttribute(AttributeName = "operator", Type = typeof(String))]
         public string Operator { get; set;}
    }
}
