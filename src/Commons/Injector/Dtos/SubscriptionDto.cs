using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{

    public class SubscriptionDto
    {
        /// <summary>
        /// Name of the handler method invoked when a publisher raises its event. An example:
        /// <subscription handler="NextButtonClick" args="System.EventArgs">
        /// 	<publisher ref="next_btn" event="BTN_CLICK"/>
        /// </subscription>
        /// 
        /// E.g. "public void NextButtonClick( object obj, System.EventArgs args )"
        /// </summary>
        [XmlAttribute( AttributeName = "handler" )]
        public string Handler{ get; set; }

        /// <summary>
        /// Defines the type of args passed in, default is System.EventArgs.
        /// </summary>
        [XmlAttribute( AttributeName = "args" )]
        public string Args{ get; set; }

        /// <summary>
        /// A subscription without an args attribute keeps System.EventArgs.
        /// </summary>
        public SubscriptionDto ()
        {
            Args = "System.EventArgs";
        }

        [XmlElement( ElementName = "publisher" )]
        public List<PublisherDto> Publishers;
    }
}
