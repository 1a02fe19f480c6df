/*
 * Maps a list element: the element type name plus ref children, each naming another object by id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{

    public class ListDto
    {

        [XmlElement( ElementName = "ref" )]
        public List<ReferenceDto> References;

        [XmlAttribute( AttributeName = "type" )]
        public string Type { get; set; }
    }
}
