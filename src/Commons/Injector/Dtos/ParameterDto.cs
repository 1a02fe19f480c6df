/*
 * Maps one constructor param element. Index becomes the parameter's key in the constructor
 * definition, so two params with the same index fail to parse. An untyped param on a var-args
 * constructor takes the var-args type.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{
    public class ParameterDto 
    {
        [XmlAttribute( AttributeName = "index" )]
        public int Index{ get; set; }
        
        [XmlAttribute( AttributeName = "type" )]
        public string Type{ get; set; }

        [XmlAttribute( AttributeName = "value" )]
        public string Value{ get; set; }

        [XmlAttribute( AttributeName = "ref" )]
        public string Ref{ get; set; }

        [XmlAttribute( AttributeName = "lazy" )]
        public bool Lazy { get; set; }

    }
}
