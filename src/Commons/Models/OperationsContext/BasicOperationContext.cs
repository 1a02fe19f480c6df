/*
 * Key-value operation context backed by an in-memory dictionary, where values are added by key and
 * read back either raw or cast to a requested type.
 */
using System.Collections.Generic;

namespace Commons.Models.OperationsContext
{
    public class BasicOperationContext :  IOperationContext
    {
        public const string ProcessRewardKey = "ProcessReward";
        public const string ProcessCostKey = "ProcessCost";

        IDictionary<string, object> dictionary = new Dictionary<string, object>();

        public BasicOperationContext()
        {
        }


        public void Add(string key, object value)
        {
            // Assigning through the indexer overwrites an existing key, where Dictionary.Add would
            // throw.
            dictionary[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return dictionary.ContainsKey(key);
        }


        public object Get(string key)
        {
            // A missing key throws KeyNotFoundException, so check ContainsKey first.
            return dictionary[key];
        }

        public T Get<T>(string key)
        {
            return (T)dictionary[key];
        }
    }
}
