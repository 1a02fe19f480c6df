/*
 * Maps a goal definition to and from XML with XmlSerializer. Scalar settings are attributes, while
 * the lock, reward, task list and data view are child elements, each in its own schema namespace.
 * The serializer builds the object with the parameterless constructor and then sets only what the
 * XML contains, so the constructor's defaults hold for any attribute that is absent.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos.Goals {

    public class GoalDefinitionDto {

        [XmlAttribute(AttributeName="code", Type=typeof(int))]
        public int Code {get; set;}
 
        [XmlAttribute(AttributeName="name", Type=typeof(string))]
        public string Name {get; set;}


        [XmlAttribute(AttributeName="initSpare", Type=typeof(int))]
        public int InitSpare {get; set;}

        [XmlAttribute(AttributeName="expirationDate", Type=typeof(string))]
        public string ExpirationDate {get; set;}
        
        [XmlAttribute(AttributeName="firstOne", Type=typeof(bool))]
        public bool FirstOne {get; set;}

        [XmlAttribute(AttributeName="visible", Type=typeof(bool))]
        public bool Visible {get; set;}
        
        [XmlAttribute(AttributeName="categories", Type=typeof(string))]
        public string Categories {get; set;}


        [XmlElement(ElementName="lock", Namespace="http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock {get;set;}

        [XmlElement(ElementName="reward", Namespace="http://www.calnorex.com/schema/game/tradevalue")]
        public RewardDto Reward {get;set;}

        /// <summary>
        /// The tasks sit inside a tasks wrapper element. Because IsNullable is false, a null list
        /// writes no tasks element at all, rather than one marked xsi:nil.
        /// </summary>
        [XmlArray(ElementName="tasks", Namespace="http://www.calnorex.com/schema/game/goal", IsNullable=false)]
        [XmlArrayItem(ElementName="task", Namespace="http://www.calnorex.com/schema/game/goal")]
        public List<TaskDefinitionDto> Tasks;
 
        [XmlElement(ElementName="data", Namespace="http://www.calnorex.com/schema/game/view")]
        public DataViewableDto Data {get;set;}
	
        public GoalDefinitionDto()
		{
		    // These defaults mean that a goal with no firstOne and no visible attribute reads as
		    // not first and visible.
		    FirstOne = false;
		    Visible = true;
		}
    }
}
