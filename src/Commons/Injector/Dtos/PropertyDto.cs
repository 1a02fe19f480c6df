/*
 * Maps a property element. A nested dictionary takes priority over a nested list, and either one
 * replaces ref, value and type. The parser registers the nested collection as its own definition
 * and points the property at it through a generated id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{

    public class PropertyDto 
    {
        [XmlAttribute( AttributeName = "name" )]
        public string Name{ get; set; }

        [XmlAttribute( AttributeName = "type" )]
        public string Type{ get; set; }

        [XmlAttribute( AttributeName = "value" )]
        public string Value{ get; set; }

        [XmlAttribute( AttributeName = "ref" )]
        public string Ref{ get; set; }

        [XmlAttribute( AttributeName = "lazy" )]
        public bool Lazy { get; set; }

        [XmlElement( ElementName = "dictionary" )]
        public DictionaryDto Dictionary { get; set; }

        [XmlElement( ElementName = "list" )]
        public ListDto List { get; set; }
    }
}
