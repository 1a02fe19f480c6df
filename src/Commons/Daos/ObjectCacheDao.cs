/*
 * Gets the cache key from a caller-given function, so a value type can be cached without writing a
 * subclass for it.
 */
using System;

namespace Commons.Daos
{
    public class ObjectCacheDao<K, V> : DictionaryCacheDao<K, V>
    {
        protected Func<V, K> KeyMapper;

        public ObjectCacheDao(Func<V, K> keyMapper)
        {
            if (keyMapper == null)
            {
                throw new ArgumentNullException("keyMapper");
            }
            this.KeyMapper = keyMapper;
        }

        protected override K GetKey(V value)
        {
            return KeyMapper(value);
        }
    }
}
