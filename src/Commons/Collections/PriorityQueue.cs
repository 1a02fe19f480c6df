using System.Collections.Generic;

namespace Commons.Collections {
    /// <summary>
    /// Binary heap of objects where the lowest priority comes out first. Elements are found again
    /// by Equals, so Reprioritize can raise or lower the priority of one already queued.
    /// </summary>
    public class PriorityQueue {
        private List<object> _items;
        private List<int> _priorities;
        private Dictionary<object, int> _index = new Dictionary<object, int>();

        public PriorityQueue(int capacity) {
            _items = new List<object>(capacity < 1024 ? capacity : 1024);
            _priorities = new List<int>(_items.Capacity);
        }

        public int count {
            get { return _items.Count; }
        }

        public void Add(object item, int priority) {
            _items.Add(item);
            _priorities.Add(priority);
            _index[item] = _items.Count - 1;
            Up(_items.Count - 1);
        }

        /// <summary>
        /// Removes and returns the element with the lowest priority, or null when empty.
        /// </summary>
        public object Shift() {
            if (_items.Count == 0) {
                return null;
            }
            object first = _items[0];
            int last = _items.Count - 1;
            Swap(0, last);
            _items.RemoveAt(last);
            _priorities.RemoveAt(last);
            _index.Remove(first);
            Down(0);
            return first;
        }

        /// <summary>
        /// An element that is not queued is ignored.
        /// </summary>
        public void Reprioritize(object item, int priority) {
            int i;
            if (_index.TryGetValue(item, out i)) {
                _priorities[i] = priority;
                Up(i);
                Down(i);
            }
        }

        private void Up(int i) {
            while (i > 0 && _priorities[(i - 1) / 2] > _priorities[i]) {
                Swap(i, (i - 1) / 2);
                i = (i - 1) / 2;
            }
        }

        private void Down(int i) {
            while (true) {
                int min = i, l = 2 * i + 1, r = l + 1;
                if (l < _items.Count && _priorities[l] < _priorities[min]) min = l;
                if (r < _items.Count && _priorities[r] < _priorities[min]) min = r;
                if (min == i) return;
                Swap(i, min);
                i = min;
            }
        }

        private void Swap(int a, int b) {
            object item = _items[a];
            _items[a] = _items[b];
            _items[b] = item;
            int p = _priorities[a];
            _priorities[a] = _priorities[b];
            _priorities[b] = p;
            _index[_items[a]] = a;
            _index[_items[b]] = b;
        }
    }
}
