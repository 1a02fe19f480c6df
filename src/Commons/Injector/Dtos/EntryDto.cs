/*
 * One dictionary entry read from attributes; its value is used only when ref is absent and is
 * converted to the dictionary's value type.
 */
using System.Xml.Serialization;

namespace Commons.Injector.Dtos {

    public class EntryDto {

        [XmlAttribute( AttributeName = "key" )]
        public string Key { get; set; }

        [XmlAttribute( AttributeName = "value" )]
        public string Value { get; set; }

        [XmlAttribute( AttributeName = "ref" )]
        public string Ref { get; set; }

    }
}
