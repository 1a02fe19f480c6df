/*
 * Root of a section file, the objects element, whose object children the parser turns into
 * definitions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos
{

    [XmlRoot( ElementName = "objects" )]
    [XmlInclude( typeof(ContextDto) )]
    public class ContextDto
    {
        [XmlElement( ElementName = "object" )]
        public List<ObjectDto> Objects;

    }
}
