/*
 * One ref child of a list, giving the referenced object's id.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{
    public class ReferenceDto
    {
        [XmlAttribute( AttributeName = "id" )]
        public string Id{ get; set; }
        
    }
}
