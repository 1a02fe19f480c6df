/*
 * Maps a dictionary element: the type attribute names the value type, and each entry child
 * supplies one key.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{

    public class DictionaryDto
    {

        [XmlElement( ElementName = "entry" )]
        public List<EntryDto> Entries;

        [XmlAttribute( AttributeName = "type" )]
        public string Type { get; set; }
    }
}
