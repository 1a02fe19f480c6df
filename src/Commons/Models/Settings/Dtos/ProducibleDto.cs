/*
 * An empty class; deserializing it yields an instance carrying no values.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class ProducibleDto
    {
    }
}
