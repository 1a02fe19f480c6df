/*
 * Holds the list of rule elements that make up a matcher.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Matchers
{
    public class MatcherDto
    {
        [XmlElement(ElementName = "rule", Namespace = "http://www.calnorex.com/schema/game/matcher")]
        public List<RuleDto> Rules;
    }
}
