/*
 * One parsed list item: a referenced id or a literal value.
 */
namespace Commons.Injector 
{

    public class ListItemDefinition
    {

        public string refId;

        public object value;

        public ListItemDefinition()
        {
            refId = string.Empty;
            value = null;
        }

    }
}
