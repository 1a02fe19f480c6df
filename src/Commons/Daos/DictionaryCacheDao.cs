/*
 * Keeps values in an in-memory dictionary under a key that each subclass derives from the value
 * through GetKey. Insert and Update both overwrite any entry under the same key, so a duplicate
 * replaces the old value instead of failing. Reads never throw on a missing key.
 */
using System.Collections.Generic;

namespace Commons.Daos
{
    public abstract class DictionaryCacheDao<K, V> : ICacheControl
    {
        protected abstract K GetKey(V value);
        protected Dictionary<K, V> dictionary = new Dictionary<K, V>();

        protected DictionaryCacheDao()
        {}

        public Dictionary<K, V> GetDictionary()
        {
            return dictionary;
        }

        public virtual void Insert(V value)
        {
            dictionary[GetKey(value)] = value;
        }

        public virtual void InsertAll(IEnumerable<V> list)
        {
            foreach (var item in list)
            {
                Insert(item);
            }
        }

        public virtual void Update(V value)
        {
            // Update goes through Save, so a subclass that overrides Save changes Update too.
            Save(GetKey(value), value);
        }

        public virtual void Save(K key, V value)
        {
            dictionary[key] = value;
        }

        public virtual void Delete(K key)
        {
            dictionary.Remove(key);
        }

        public virtual void DeleteAll()
        {
            dictionary.Clear();
        }

        public virtual V this[K key]
        {
            get
            {
                return Get(key);
            }
        }

        public virtual V Get(K key)
        {
            V value;
            // A missing key gives default(V), for example null for a class or 0 for int.
            return dictionary.TryGetValue(key, out value) ? value : default(V);
        }

        public virtual IEnumerable<V> GetAll()
        {
            // Values is a live view, so later inserts and deletes show through it.
            return dictionary.Values;
        }

        public virtual void ClearCache()
        {
            dictionary.Clear();
        }
    }
}
