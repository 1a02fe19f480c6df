using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos
{

    /// <summary>
    /// Defaults apply when an attribute is absent: global scope and singleton true.
    /// </summary>
    public class ObjectDto
    {
        [XmlElement( ElementName = "property" )]
        public List<PropertyDto> Properties;

        [XmlElement( ElementName = "subscription" )]
        public List<SubscriptionDto> Subscriptions;

        public ObjectDto ()
        {
            Scope = "global";
            Singleton = true;
        }

        [XmlAttribute( AttributeName = "id" )]
        public string Id{ get; set; }

        [XmlAttribute( AttributeName = "class" )]
        public string Class{ get; set; }

        [XmlAttribute( AttributeName = "factory-class" )]
        public string FactoryClass{ get; set; }

        [XmlAttribute( AttributeName = "factory-method" )]
        public string FactoryMethod{ get; set; }

        /// <summary>
        /// Specifies the type parameters to be used with the factory generic method, comma delimited
        /// E.g. FactoryMethodGenerics="GameObject" or FactoryMethodGenerics="GameObject, System.Int"
        /// Requires full namespace if a type in System namespace is defined.
        /// </summary>
        [XmlAttribute( AttributeName = "factory-method-generics" )]
        public string FactoryMethodGenerics{ get; set; }

        [XmlAttribute( AttributeName = "init-method" )]
        public string InitMethod{ get; set; }

        [XmlAttribute( AttributeName = "scope" )]
        public string Scope{ get; set; }

        [XmlAttribute( AttributeName = "singleton" )]
        public bool Singleton{ get; set; }

        [XmlElement( ElementName = "constructor" )]
        public ConstructorDto Constructor{ get; set; }
    }

}
