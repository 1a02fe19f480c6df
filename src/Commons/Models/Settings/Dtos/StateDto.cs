/*
 * One state of a stateful object. It has an id, a name, an optional target state to transform
 * into, a keep string, and lists of steps, actions and transitions.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class StateDto
    {
        public StateDto()
        {
            // Null means no transformTo attribute was present.
            TransformTo = null;
        }

        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }

        [XmlIgnore]
        public int? TransformTo { get; set; }

        /// <summary>
        /// The transformTo attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "transformTo")]
        public string TransformToText
        {
            // A null return omits transformTo on write.
            get { return TransformTo.HasValue ? XmlConvert.ToString(TransformTo.Value) : null; }
            // The text is parsed as an invariant xs:int. For example, "3" gives 3.
            set { TransformTo = XmlConvert.ToInt32(value); }
        }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Steps, actions and transitions are each read from repeated, unwrapped elements in the
        /// stateful namespace.
        /// </summary>
        [XmlElement(ElementName = "step", Namespace = "http://www.calnorex.com/schema/game/stateful")]
        public List<StateStepDto> Steps;

        [XmlElement(ElementName = "action", Namespace = "http://www.calnorex.com/schema/game/stateful")]
        public List<StateActionDto> Actions;

        [XmlElement(ElementName = "transition", Namespace = "http://www.calnorex.com/schema/game/stateful")]
        public List<StateTransitionDto> Transitions;

        /// <summary>
        /// keep is read as a raw string.
        /// </summary>
        [XmlAttribute(AttributeName = "keep")]
        public string Keep { get; set; }

    }
}
