/*
 * A named speed-up cost table made of entry elements, each pairing a from threshold with a credits
 * value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class SpeedUpCostDto
    {
        [XmlAttribute(AttributeName = "code", Type=typeof(string))]
        public string Code;

        [XmlElement("entry")]
        public List<SpeedUpCostEntryDto> Entries;
    }

    public class SpeedUpCostEntryDto
    {
        /// <summary>
        /// The from attribute fills SegsRequired, and value fills Credits.
        /// </summary>
        [XmlAttribute(AttributeName = "from", Type = typeof (int))]
        public int SegsRequired;

        [XmlAttribute(AttributeName = "value", Type = typeof (int))]
        public int Credits;
    }
}
