/*
 * Root of the sound configuration, holding top-level soundsgroup elements without a wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Sounds
{
    [XmlRoot(ElementName = "config", Namespace = "http://www.calnorex.com/schema/game/sound")]
    [XmlInclude(typeof (SoundConfigDto))]
    public class SoundConfigDto
    {
        [XmlElement(ElementName = "soundsgroup", Namespace = "http://www.calnorex.com/schema/game/sound")]
        public List<SoundsGroupDto> SoundsGroup;
    }
}
