/*
 * Extends StateActionDto with an acceptable flag, used for the help element of an action.
 */
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos
{
    public class StateActionHelpDto : StateActionDto
    {
        [XmlAttribute(AttributeName = "acceptable")]
        public bool Acceptable { get; set; }
    }
}
