/*
 * One key element of a settings file, giving a name and its string value from attributes.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{
    public class ProfileKeyDto {

        [XmlAttribute( AttributeName = "name" )]
        public string Name{ get; set; }

        [XmlAttribute( AttributeName = "value" )]
        public string Value{ get; set; }
    }
}
