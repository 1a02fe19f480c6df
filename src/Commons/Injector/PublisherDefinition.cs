/*
 * Parsed publisher: the referenced object's id and the name of its event.
 */
namespace Commons.Injector
{

    public class PublisherDefinition
    {

        public string refId;

        public string eventName;

    }
}
