using System.Xml;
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

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }

        [XmlIgnore]
        public int? Repeat { get; set; }

        /// <summary>
        /// The repeat attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "repeat")]
        public string RepeatText
        {
            get { return Repeat.HasValue ? XmlConvert.ToString(Repeat.Value) : null; }
            set { Repeat = XmlConvert.ToInt32(value); }
        }

        [XmlIgnore]
        public int? FadeTime { get; set; }

        /// <summary>
        /// The fadeTime attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "fadeTime")]
        public string FadeTimeText
        {
            get { return FadeTime.HasValue ? XmlConvert.ToString(FadeTime.Value) : null; }
            set { FadeTime = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Unlike the other timing fields, delay is a string and is not parsed here.
        /// </summary>
        [XmlAttribute(AttributeName = "delay")]
        public string Delay { get; set; }

        /// <summary>
        /// Volume is read as a float, so a value such as 0.5 is kept as written.
        /// </summary>
        [XmlIgnore]
        public float? Volume { get; set; }

        /// <summary>
        /// The volume attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "volume")]
        public string VolumeText
        {
            get { return Volume.HasValue ? XmlConvert.ToString(Volume.Value) : null; }
            set { Volume = XmlConvert.ToSingle(value); }
        }

        [XmlAttribute(AttributeName = "type")]
        public string SoundType { get; set; }
    }
}
