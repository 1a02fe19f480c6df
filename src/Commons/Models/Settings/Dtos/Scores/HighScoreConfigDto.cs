/*
 * Root of the high score configuration: a highscores wrapper listing one highscore element per
 * HighScoreDefinitionDto.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Scores
{
    [XmlRoot(ElementName = "config", Namespace = "http://www.calnorex.com/schema/game/highscore")]
    [XmlInclude(typeof (HighScoreConfigDto))]
    public class HighScoreConfigDto
    {
        /// <summary>
        /// Because IsNullable is false, a null list is not written with xsi:nil.
        /// </summary>
        [XmlArray(ElementName = "highscores", Namespace = "http://www.calnorex.com/schema/game/highscore",
            IsNullable = false)]
        [XmlArrayItem(ElementName = "highscore", Namespace = "http://www.calnorex.com/schema/game/highscore")]
        public List<HighScoreDefinitionDto> HighScores;

        /// <summary>
        /// This default is emitted as xsi:schemaLocation on write. A value read from input replaces
        /// it.
        /// </summary>
        [XmlAttribute(AttributeName = "schemaLocation",
            Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "schema/highscore-config.xsd";
    }
}
