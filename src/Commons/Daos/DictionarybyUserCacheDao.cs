/*
 * Keeps a separate ObjectCacheDao for each user id, and all of them share the key mapper given at
 * construction. Each per-user call first runs CheckUser, which creates an empty cache for an id
 * not seen before. Reads for an unknown user therefore return empty results or default(V) instead
 * of throwing, and leave that empty cache in place.
 */
using System;
using System.Collections.Generic;

namespace Commons.Daos
{
    public class DictionarybyUserCacheDao<K, V> : ICacheControl
    {
        protected Func<V, K> keyMapper;
        protected Dictionary<long, DictionaryCacheDao<K, V>> userCaches = new Dictionary<long, DictionaryCacheDao<K, V>>();

        public DictionarybyUserCacheDao(Func<V, K> keyMapper)
        {
            // A null mapper fails here, before any user's cache is built with it.
            if (keyMapper == null)
            {
                throw new ArgumentNullException("keyMapper");
            }
            this.keyMapper = keyMapper;
        }

        
        public virtual void Insert(long userId, V value)
        {
            CheckUser(userId);
            userCaches[userId].Insert(value);
        }

        public virtual void InsertAll(long userId, IEnumerable<V> list)
        {
            CheckUser(userId);
            // The user's cache is looked up again on each pass, and duplicate keys in the list
            // keep the last value.
            foreach (var item in list)
            {
                userCaches[userId].Insert(item);
            }
        }
        
        public virtual void Update(long userId, V value)
        {
            CheckUser(userId);
            userCaches[userId].Update(value);
        }

        public virtual void Delete(long userId, K key)
        {
            CheckUser(userId);
            userCaches[userId].Delete(key);
        }

        public virtual void DeleteAll(long userId)
        {
            CheckUser(userId);
            userCaches[userId].DeleteAll();
        }

        public virtual V Get(long userId, K key)
        {
            CheckUser(userId);
            return userCaches[userId].Get(key);
        }

        public virtual IEnumerable<V> GetAll(long userId)
        {
            CheckUser(userId);
            return userCaches[userId].GetAll();
        }

        public virtual void ClearCache()
        {
            // Drops the per-user caches themselves, so the next call for any user starts from a
            // new empty cache.
            userCaches.Clear();
        }

        protected void CheckUser(long userId)
        {
            DictionaryCacheDao<K, V> cache;
            if (!userCaches.TryGetValue(userId, out cache))
            {
                // Only an absent id gets a new cache, and an existing one keeps its entries.
                userCaches[userId] = new ObjectCacheDao<K, V>(keyMapper);
            }
        }
    }

   
}
