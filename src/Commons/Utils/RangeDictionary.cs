/*
 * Maps comparable keys to values and finds the value for the nearest stored key when a query falls
 * between keys. Add puts each pair in a sorted dictionary, appends the key to a separate list and
 * marks that list unsorted; the search and the integer indexer sort it on their first use after an
 * add. A lookup binary-searches that list for a position, then reads the value from the dictionary
 * by the key at that position.
 */
namespace Commons.Utils
{
    using Commons.Models.Settings.Serialization;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    [Serializable]
    public class RangeDictionary<K, V> : IEnumerable, IEnumerable<KeyValuePair<K, V>> where K: IComparable
    {
        private bool needSort;
        private SortedDictionary<K, V> list = new SerializableSortedDictionary<K, V>();
        /// <summary>
        /// When true, a query between two keys resolves to the lower key; otherwise it resolves to
        /// the higher one.
        /// </summary>
        private bool useLowerLimits;
        private List<K> sortedList = new List<K>();


        public RangeDictionary() : this(false)
        {
            needSort = false;
        }

        public RangeDictionary(bool useLowerLimits)
        {
            this.useLowerLimits = useLowerLimits;
        }

        public void Add(K key, V value)
        {
            // Dictionary Add throws on a duplicate key before the list is touched, so the
            // dictionary and the list keep the same keys.
            this.list.Add(key, value);
            sortedList.Add(key);
            needSort = true;
        }

        /// <summary>
        /// An exact match returns its own index in either limit mode.
        /// </summary>
        private int BinarySearch(K key) {
            if (needSort) {
                needSort = false;
                sortedList.Sort();
            }
            int low = 0;
            int high = sortedList.Count - 1;
            while (low <= high)
            {
                
                int middle = low + ((high - low) >> 1);
                int comparison = (sortedList[middle] == null) ? ((key == null) ? 0 : -1) : sortedList[middle].CompareTo(key);
                if (comparison == 0)
                {
                    return middle;
                }
                if (comparison < 0)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle - 1;
                }
            }
            // The loop leaves low at the first key above the query and high one below it. With
            // keys 10, 20, 30 and query 25, this returns index 2 (30) by default, or index 1 (20)
            // with lower limits.
            return (!this.useLowerLimits) ? low : high;
        }

        public V Get(K key)
        {
            int index = this.BinarySearch(key);
            // Queries past either end land here. With keys 10, 20, 30, a query of 35 gives index
            // 3, and a query of 5 with lower limits gives -1; both return default(V).
            if ((index >= 0) && (index < this.list.Count))
            {
                return this[index];
            }
            return default(V);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        public SortedDictionary<K, V>.ValueCollection Values {
            get {
                return list.Values;
            }
        }

        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        /// <summary>
        /// The index counts positions in ascending key order, not insertion order.
        /// </summary>
        public V this[int index] {
            get {
                if (needSort) {
                    needSort = false;
                    sortedList.Sort();
                }
                V value;
                list.TryGetValue(sortedList[index], out value);
                return value;
            }
        }
    }
}
