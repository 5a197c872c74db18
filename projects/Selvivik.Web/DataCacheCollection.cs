/*
 * Object-keyed dictionary wrapper that raises events around its operations. Reading through the
 * indexer raises ItemReading, writing raises ItemSaved, Remove raises ItemRemoved and Clear raises
 * Cleared, each carrying the key and value where they apply. Handlers run synchronously after the
 * dictionary change, except ItemReading, which runs before the lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.Web
{
    /// <summary>
    /// 数据缓存集合
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class DataCacheCollection : IDataCacheCollection, IEnumerable
    {
        private Dictionary<object, object> _dataDictionary = new Dictionary<object, object>();

        public event EventHandler<DataCacheEventArgs> ItemReading;
        public event EventHandler<DataCacheEventArgs> ItemSaved;
        public event EventHandler<DataCacheEventArgs> ItemRemoved;
        public event EventHandler<DataCacheEventArgs> Cleared;

        protected Dictionary<object, object> DataDictionary { get { return _dataDictionary; } }

        /// <summary>
        /// Reading a missing key throws KeyNotFoundException from the underlying Dictionary, while
        /// writing replaces any existing entry.
        /// </summary>
        public object this[object key]
        {
            get { return Get(key); }
            set { Save(key, value); }
        }

        /// <summary>
        /// Returns a fresh object on every read, so two EmptyValue results are never the same
        /// reference.
        /// </summary>
        public object EmptyValue { get { return new object(); } }

        public int Count { get { return DataDictionary.Count; } }

        public bool ContainsKey(object key)
        {
            return DataDictionary.ContainsKey(key);
        }

        /// <summary>
        /// A null key returns true with a null value instead of reaching the dictionary, which
        /// would throw for null.
        /// </summary>
        public bool TryGetValue(object key, out object value)
        {
            value = null;
            if (key == null)
            {
                return true;
            }
            return DataDictionary.TryGetValue(key, out value);
        }

        public bool Remove(object key)
        {
            bool removed = DataDictionary.Remove(key);
            // Raised whether or not the key existed; the returned flag tells which.
            OnItemRemoved(new DataCacheEventArgs(key, null));
            return removed;
        }

        public void Clear()
        {
            DataDictionary.Clear();
            // Cleared carries a null key and a null value.
            OnCleared(new DataCacheEventArgs(null, null));
        }

        public IEnumerator GetEnumerator()
        {
            return _dataDictionary.GetEnumerator();
        }

        private object Get(object key)
        {
            OnItemReading(new DataCacheEventArgs(key, null));
            return DataDictionary[key];
        }

        private void Save(object key, object value)
        {
            // Removing first turns Add into a replace, so a duplicate key overwrites instead of
            // throwing.
            if (DataDictionary.ContainsKey(key))
            {
                DataDictionary.Remove(key);
            }
            DataDictionary.Add(key, value);
            OnItemSaved(new DataCacheEventArgs(key, value));
        }

        protected virtual void OnItemReading(DataCacheEventArgs e)
        {
            if (ItemReading != null)
            {
                ItemReading(this, e);
            }
        }

        protected virtual void OnItemSaved(DataCacheEventArgs e)
        {
            if (ItemSaved != null)
            {
                ItemSaved(this, e);
            }
        }

        protected virtual void OnItemRemoved(DataCacheEventArgs e)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, e);
            }
        }

        protected virtual void OnCleared(DataCacheEventArgs e)
        {
            if (Cleared != null)
            {
                Cleared(this, e);
            }
        }
    }
}
