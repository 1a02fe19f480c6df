using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos
{

    /// <summary>
    /// Maps the constructor element. The type attribute names the var-args element type.
    /// </summary>
    public class ConstructorDto
    {
        [XmlElement( ElementName = "param" )]
        public List<ParameterDto> Parameters;

        [XmlAttribute( AttributeName = "var-args", Type = typeof(bool) )]
        public bool VarArgs { get; set; }

        [XmlAttribute( AttributeName = "type", Type = typeof(string) )]
        public string Type { get; set; }
    }
}
