/*
 * Root of a settings file: a list of key elements, each holding a name and value pair.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Injector.Dtos 
{

    [XmlRoot( ElementName = "settings" )]
    [XmlInclude( typeof(ProfileDto) )]
    public class ProfileDto 
    {
        [XmlElement( ElementName = "key" )]
        public List<ProfileKeyDto> Objects;
    }
}
