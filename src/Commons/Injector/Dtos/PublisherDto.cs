/*
 * One publisher of a subscription: the id of the object raising the event, and the event's name.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos
{
    public class PublisherDto
    {
        [XmlAttribute( AttributeName = "ref" )]
        public string Ref{ get; set; }

        [XmlAttribute( AttributeName = "event" )]
        public string Event{ get; set; }
    }
}
