using System;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{
    /// <summary>
    /// Index defaults to 0 when absent. Ref and value are alternatives.
    /// </summary>
    public class ParameterDto 
    {
        [XmlAttribute( AttributeName = "index", Type = typeof(int) )]
        public int Index{ get; set; }
        
        [XmlAttribute( AttributeName = "type", Type = typeof(string) )]
        public string Type{ get; set; }

        [XmlAttribute( AttributeName = "value", Type = typeof(string) )]
        public string Value{ get; set; }

        [XmlAttribute( AttributeName = "ref", Type = typeof(string) )]
        public string Ref{ get; set; }

        [XmlAttribute( AttributeName = "lazy", Type = typeof(bool) )]
        public bool Lazy { get; set; }

    }
}
