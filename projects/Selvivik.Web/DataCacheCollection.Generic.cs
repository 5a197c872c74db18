/*
 * A dictionary-backed cache that raises events when entries are saved, removed or cleared, and
 * offers both a typed API and an object-keyed IDataCacheCollection API over the same dictionary.
 * Every write goes through Save, which adds or overwrites and then raises ItemSaved; reads through
 * the indexers and TryGetValue raise no event. The object-keyed members cast keys and values to
 * TKey and TValue, so a value of the wrong type throws InvalidCastException. Clone hands the whole
 * instance to Serializer.Clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// 强类型的数据缓存集合
    /// </summary>
    [Serializable]
    public class DataCacheCollection<TKey, TValue> : IDataCacheCollection<TKey, TValue>, IDataCacheCollection, IEnumerable<KeyValuePair<TKey, TValue>>, ICloneable where TValue : new()
    {
        /// <summary>
        /// The only storage. The comparer given at construction decides key equality, so a
        /// case-insensitive string comparer would make "A" and "a" one entry.
        /// </summary>
        private Dictionary<TKey, TValue> _dataDictionary;

        public event EventHandler<DataCacheEventArgs> ItemReading;
        public event EventHandler<DataCacheEventArgs> ItemSaved;
        public event EventHandler<DataCacheEventArgs> ItemRemoved;
        public event EventHandler<DataCacheEventArgs> Cleared;

        public DataCacheCollection()
        {
            _dataDictionary = new Dictionary<TKey, TValue>();
        }

        public DataCacheCollection(IEqualityComparer<TKey> comparer)
        {
            _dataDictionary = new Dictionary<TKey, TValue>(comparer);
        }

        protected Dictionary<TKey, TValue> DataDictionary { get { return _dataDictionary; } }

        /// <summary>
        /// For value types this is default(TValue), for example 0 for int; for reference types it
        /// is a new instance from the parameterless constructor that the new() constraint
        /// guarantees, for example an empty List&lt;string&gt;.
        /// </summary>
        public TValue EmptyValue
        {
            get
            {
                if (default(TValue) != null)
                {
                    return default(TValue);
                }
                return new TValue();
            }
        }

        /// <summary>
        /// A missing key throws an ArgumentException naming the key, whereas the object-keyed
        /// indexer returns null. A null key makes Dictionary.TryGetValue throw before that.
        /// </summary>
        public virtual TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (_dataDictionary.TryGetValue(key, out value))
                {
                    return value;
                }
                throw new ArgumentException("Key:[" + key.ToString() + "] doesn't exist.");
            }
            // Setting goes through Save, so ItemSaved is raised even when the value overwrites an
            // existing one.
            set { Save(key, value); }
        }

        public int Count { get { return _dataDictionary.Count; } }

        public bool ContainsKey(TKey key)
        {
            return _dataDictionary.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dataDictionary.TryGetValue(key, out value);
        }

        public bool Remove(TKey key)
        {
            bool removed = _dataDictionary.Remove(key);
            // ItemRemoved is raised after every call, with the key and default(TValue), whether or
            // not the key was present; the return value tells which.
            OnItemRemoved(new DataCacheEventArgs(key, default(TValue)));
            return removed;
        }

        public void Clear()
        {
            _dataDictionary.Clear();
            // The event carries default key and value, since it concerns no single entry.
            OnCleared(new DataCacheEventArgs(default(TKey), default(TValue)));
        }

        public IEnumerator GetEnumerator()
        {
            return _dataDictionary.GetEnumerator();
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return _dataDictionary.GetEnumerator();
        }

        private object Get(TKey key)
        {
            OnItemReading(new DataCacheEventArgs(key, default(TValue)));
            return _dataDictionary[key];
        }

        protected void Save(TKey key, TValue value)
        {
            if (_dataDictionary.ContainsKey(key))
            {
                // Adds or overwrites; ItemSaved is raised only after the dictionary holds the new
                // value, so handlers can read it back.
                _dataDictionary[key] = value;
            }
            else
            {
                _dataDictionary.Add(key, value);
            }
            OnItemSaved(new DataCacheEventArgs(key, value));
        }

        /// <summary>
        /// These virtual raisers let a subclass react to or suppress events; they do nothing while
        /// no handler is attached.
        /// </summary>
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

        #region IDataCacheCollection Members

        object IDataCacheCollection.this[object key]
        {
            get
            {
                // Returns null for a missing key instead of throwing, unlike the typed indexer.
                if (_dataDictionary.ContainsKey((TKey)key))
                {
                    return _dataDictionary[(TKey)key];
                }
                return null;
            }
            set { Save((TKey)key, (TValue)value); }
        }

        object IDataCacheCollection.EmptyValue { get { return EmptyValue; } }

        bool IDataCacheCollection.ContainsKey(object key)
        {
            return _dataDictionary.ContainsKey((TKey)key);
        }

        /// <summary>
        /// Found or not, value receives the typed result boxed as object, which is default(TValue)
        /// when the key is missing.
        /// </summary>
        bool IDataCacheCollection.TryGetValue(object key, out object value)
        {
            TValue typedValue;
            bool found = _dataDictionary.TryGetValue((TKey)key, out typedValue);
            value = typedValue;
            return found;
        }

        bool IDataCacheCollection.Remove(object key)
        {
            bool removed = _dataDictionary.Remove((TKey)key);
            // Raises ItemRemoved itself rather than through OnItemRemoved, with the object key and
            // a null value, after every call whether or not anything was removed.
            if (ItemRemoved != null)
            {
                ItemRemoved(this, new DataCacheEventArgs(key, null));
            }
            return removed;
        }

        #endregion

        public object Clone()
        {
            return Selvivik.Utility.Serializer.Clone(this);
        }
    }
}
