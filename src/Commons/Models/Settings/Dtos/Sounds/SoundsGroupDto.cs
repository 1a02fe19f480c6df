/*
 * A named sound group that can nest further groups and individual sounds, giving a tree of sounds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Sounds
{
    public class SoundsGroupDto
    {
        /// <summary>
        /// The same element name recurses into this type, so groups can nest to any depth.
        /// </summary>
        [XmlElement(ElementName = "soundsgroup", Namespace = "http://www.calnorex.com/schema/game/sound")]
        public List<SoundsGroupDto> SoundsGroup;

        [XmlElement(ElementName = "sound", Namespace = "http://www.calnorex.com/schema/game/sound")]
        public List<SoundDto> Sound = null;

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }
    }
}
