using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// ObservableCollection that enforces a maximum size and tracks an "Most Recently Used" ordering.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableMruList<T> : ObservableCollection<T>
    {
        private readonly IEqualityComparer<T> _itemComparer; // can be null; then we use default comparer.
        /// <summary>
        /// Any value of 0 or less counts as unlimited, because RemoveOverflow only trims when
        /// MaxSize &gt; 0.
        /// </summary>
        private readonly int _maxSize = -1; // default is unlimited

        public ObservableMruList()
        {
        }

        public ObservableMruList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public ObservableMruList(List<T> list)
            : base(list)
        {
        }

        public ObservableMruList(int maxSize, IEqualityComparer<T> itemComparer = null)
            : base()
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
        }

        public ObservableMruList(IEnumerable<T> collection, int maxSize, IEqualityComparer<T> itemComparer = null)
            : base(collection)
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
            // Trimming drops items from the end. For example, 12 items with a maxSize of 10 keep
            // the first 10.
            RemoveOverflow();
        }

        public ObservableMruList(List<T> list, int maxSize, IEqualityComparer<T> itemComparer = null)
            : base(list)
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
            RemoveOverflow();
        }

        public int MaxSize => _maxSize;

        /// <summary>
        //  Add the item, if it doesn't already exist.
        //  If it already exists, move it to the top of the list.
        /// </summary>
        public new void Add(T item)
        {
            // moved a previously-selected item to the top
            var idxPrevious = IndexOf(item);
            if (idxPrevious < 0)
            {
                Insert(0, item);
            }
            else if (idxPrevious > 0)
            {
                // An item already at index 0 is left alone, so no change notification is raised
                // for it.
                Move(idxPrevious, 0);
            }
            // After inserting at the front, the overflow removed is the least recently used item
            // at the end.
            RemoveOverflow();
        }

        /// <summary>
        ///  Check if an item exists, using our item comparer if possible.
        /// </summary>
        public new bool Contains(T item)
        {
            // If _itemComparer is null, Enumerable.Contains falls back to the default equality
            // comparer.
            return this.Contains(item, _itemComparer);
        }

        /// <summary>
        ///  Find index of an item, using our item comparer if possible.
        /// </summary>
        public new int IndexOf(T item)
        {
            int idx = -1;
            if (_itemComparer != null)
            {
                // This is a linear scan that returns the first match, the same way the base
                // IndexOf behaves.
                for (var i = 0; i < Count; i++)
                {
                    if (_itemComparer.Equals(item, this[i]))
                    {
                        idx = i;
                        break;
                    }
                }
            }
            else
            {
                idx = base.IndexOf(item);
            }
            return idx;
        }

        /// <summary>
        /// Remove the item, using our item comparer.
        /// </summary>
        public new bool Remove(T item)
        {
            bool removedItem = false;
            var idx = IndexOf(item);
            if (idx > -1)
            {
                RemoveAt(idx);
                removedItem = true;
            }
            return removedItem;
        }

        /// <summary>
        /// Remove any items that represent an overflow (re: MaxSize) condition.
        /// </summary>
        private void RemoveOverflow()
        {
            if (MaxSize > 0)
            {
                while (Count > MaxSize)
                {
                    RemoveAt(Count - 1);
                }
            }
        }
    }
}
