/*
 * Operation context that reads values from a wrapped object through
 * ReflectionHelper.GetParameterValue, using the key as the parameter name.
 */
using Commons.Utils;

namespace Commons.Models.OperationsContext
{
    public class ReflectionOperationContext : IOperationContext
    {
        protected object data;

        public ReflectionOperationContext(object data)
        {
            this.data = data;
        }

        public bool ContainsKey(string key)
        {
            // A key that resolves to a null value is reported as absent.
            return ReflectionHelper.GetParameterValue(data, key) != null;
        }

        public object Get(string key)
        {
            return ReflectionHelper.GetParameterValue(data, key);
        }

        public T Get<T>(string key)
        {
            // If the value is null and T is a value type, the cast throws.
            return (T) ReflectionHelper.GetParameterValue(data, key);
        }
    }
}
