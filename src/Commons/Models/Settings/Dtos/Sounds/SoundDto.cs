using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Sounds
{
    public class SoundDto
    {
        /// <summary>
        /// The nullable members separate an absent attribute from an explicit 0.
        /// </summary>
        public SoundDto()
        {
            Repeat = null;
            FadeTime = null;
            Delay = null;
            Volume = null;
        }

        [XmlAttribute(AttributeName = "name", Type = typeof (string))]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "id", Type = typeof (int))]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "repeat", Type = typeof (int?))]
        public int? Repeat { get; set; }

        [XmlAttribute(AttributeName = "fadeTime", Type = typeof (int?))]
        public int? FadeTime { get; set; }

        /// <summary>
        /// Unlike the other timing fields, delay is a string and is not parsed here.
        /// </summary>
        [XmlAttribute(AttributeName = "delay", Type = typeof (string))]
        public string Delay { get; set; }

        /// <summary>
        /// Volume is read as a float, so a value such as 0.5 is kept as written.
        /// </summary>
        [XmlAttribute(AttributeName = "volume", Type = typeof(float?))]
        public float? Volume { get; set; }

        [XmlAttribute(AttributeName = "type", Type = typeof (string))]
        public string SoundType { get; set; }
    }
}
