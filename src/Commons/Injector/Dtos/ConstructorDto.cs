/*
 * Maps a constructor element: its param children, a var-args flag, and a type that is used only as
 * the var-args element type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos
{

    public class ConstructorDto
    {
        [XmlElement( ElementName = "param" )]
        public List<ParameterDto> Parameters;

        [XmlAttribute( AttributeName = "var-args" )]
        public bool VarArgs { get; set; }

        [XmlAttribute( AttributeName = "type" )]
        public string Type { get; set; }
    }
}
