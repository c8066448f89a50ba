/*
 * Keeps key/value pairs in two places: a dictionary for lookup by key and a list of the same pairs
 * ordered by value, ascending or descending as fixed at construction. Add and Remove change both
 * and then re-sort the list while sorting is enabled. With DoSort set to false, changes only
 * append to or remove from the list, and setting it back to true sorts once. The integer indexer
 * reads list positions, the key indexer reads the dictionary, and Count comes from the dictionary.
 */
using System;
using System.Collections.Generic;

namespace QuadaVan.Collections {
    public sealed class SortedByValueDictionary<TKey, TValue> where TValue : IComparable<TValue> {
        //--------------------------------------------------------------------
        // fields
        private SortOrder _order;
        private Dictionary<TKey, TValue> _items;
        private List<KeyValuePair<TKey, TValue>> _isorted;
        private Comparison<KeyValuePair<TKey, TValue>> _comp;

        /// <summary>
        /// While false, Add and Remove leave _isorted unsorted, so position indexing follows
        /// insertion order until DoSort is set back to true.
        /// </summary>
        private bool _sort;
        //--------------------------------------------------------------------
        // constructor
        public SortedByValueDictionary( SortOrder order ) {
            this._order = order;
            this._items = new Dictionary<TKey, TValue>();
            this._isorted = new List<KeyValuePair<TKey, TValue>>();

            if ( this._order == SortOrder.Ascending )
                this._comp = DeleSortAscending;
            else
                this._comp = DeleSortDescending;

            _sort = true;
        }
        //--------------------------------------------------------------------
        // property
        public KeyValuePair<TKey, TValue> this[int i] {
            get { return _isorted[i]; }
        }

        public TValue this[TKey key] {
            get { return _items[key]; }
        }

        public int Count {
            get { return _items.Count; }
        }

        public bool DoSort {
            set {
                // Only a change from false to true sorts, catching up on the changes made while
                // sorting was off.
                if ( this._sort == false )
                    if ( value == true )
                        Sort();
                _sort = value;
            }
            get {
                return _sort;
            }
        }
        //--------------------------------------------------------------------
        // method
        public void Add( TKey key, TValue value ) {
            // Dictionary.Add throws on a duplicate key before the list is touched, so both
            // structures keep the same pairs.
            this._items.Add( key, value );
            KeyValuePair<TKey, TValue> pair = new KeyValuePair<TKey, TValue>( key, value );
            this._isorted.Add( pair );

            if ( _sort == true )
                this.Sort();
        }

        public void Remove( TKey key ) {
            // A missing key throws here, before either structure changes.
            TValue value = _items[key];
            KeyValuePair<TKey, TValue> pair = new KeyValuePair<TKey, TValue>( key, value );
            this._items.Remove( key );
            this._isorted.Remove( pair );

            if ( _sort == true )
                this.Sort();
        }

        public void Clear() {
            _items.Clear();
            _isorted.Clear();
        }

        public bool ContainsKey( TKey key ) {
            return _items.ContainsKey( key );
        }
        //--------------------------------------------------------------------
        // private methods
        private void Sort() {
            this._isorted.Sort( _comp );
        }

        private int DeleSortDescending( KeyValuePair<TKey, TValue> key1, KeyValuePair<TKey, TValue> key2 ) {
            // The operands are swapped compared with DeleSortAscending: for values 3 and 5 this
            // returns 5.CompareTo(3) > 0, so 5 sorts first.
            return key2.Value.CompareTo( key1.Value );
        }

        private int DeleSortAscending( KeyValuePair<TKey, TValue> key1, KeyValuePair<TKey, TValue> key2 ) {
            return key1.Value.CompareTo( key2.Value );
        }
        //--------------------------------------------------------------------
    }
}
