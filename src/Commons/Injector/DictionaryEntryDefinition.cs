/*
 * One parsed dictionary entry: its key plus either a referenced id or a literal value.
 */
namespace Commons.Injector 
{
    public class DictionaryEntryDefinition
    {

        public string key;

        public string refId;

        public object value;

    }
}
