/*
 * Declares a dictionary that holds a list of values for each key. It offers three counts, adding
 * one value or a range, and moving a list from one key to another. Values can be removed by key,
 * by value or by index, and Pop and Shift each take one value from a key's list.
 */
using System.Collections.Generic;

namespace Calnorex.Commons.Utils.Collections {
    public interface IMultiDictionary<K, V> {
        int Count { get; }
        int ListCount(K key);
        int TotalCount { get; }

        IEnumerable<K> Keys { get; }
        IEnumerable<V> Values { get; }

        void Add(K key, V value);
        void AddRange(K key, IEnumerable<V> values);

        bool Move(K fromKey, K toKey);

        bool Remove(K key);
        bool Remove(K key, V value);
        bool RemoveAt(K key, int index);
        void Clear();

        bool ContainsKey(K key);

        IList<V> Get(K key);
        IList<V> this[K key] { get; }

        V Pop(K key);
        V Shift(K key);
    }
}
