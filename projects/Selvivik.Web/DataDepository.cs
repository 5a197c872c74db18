/*
 * Holds a keyed cache of values that is either its own new collection or one taken from a parent
 * store's cache under a parent key. When a parent is given, the store listens to the parent's
 * ParentCurrentKeyChanged event to learn which parent entry it belongs to. Setting its own
 * CurrentKey raises the same event, so stores can be chained. When buffering is off, each save or
 * removal in the cache writes the whole collection back into the parent's cache. Otherwise,
 * Persist must be called explicitly.
 */
using System;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// 数据仓库，可挂在上级仓库的缓存之下
    /// </summary>
    [Serializable]
    public class DataDepository<TKey, TValue> : IDataDepository<TKey, TValue>, IDataDepository where TValue : new()
    {
        private IEqualityComparer<TKey> _cacheContentComparer;
        private IDataCacheCollection<TKey, TValue> _dataCache;
        private TKey _currentKey;
        private TValue _currentValue;
        private object _parentCacheKey;
        private IDataDepository _parentDataDepository;
        private bool _enableBuffering = true;

        public event EventHandler<DataCacheEventArgs> ParentCurrentKeyChanged;

        public DataDepository()
            : this(null, null, null)
        {
        }

        public DataDepository(IEqualityComparer<TKey> comparer)
            : this(null, null, comparer)
        {
        }

        public DataDepository(IDataDepository parentDataDepository, object parentCacheKey, IEqualityComparer<TKey> comparer)
        {
            _parentDataDepository = parentDataDepository;
            _parentCacheKey = parentCacheKey;
            _cacheContentComparer = comparer;
            if (_parentDataDepository != null)
            {
                // Subscribing here means later key changes in the parent only retarget
                // _parentCacheKey. The cache already loaded is not reloaded.
                _parentDataDepository.ParentCurrentKeyChanged += OnParentCurrentKeyChanged;
            }
            // Init must run after the parent fields are assigned, because LoadDataCache reads both
            // of them.
            Init();
        }

        public IEqualityComparer<TKey> CacheContentComparer
        {
            get { return _cacheContentComparer; }
            set { _cacheContentComparer = value; }
        }

        public IDataCacheCollection<TKey, TValue> DataCache
        {
            get { return _dataCache; }
            protected set { _dataCache = value; }
        }

        IDataCacheCollection IDataDepository.DataCache { get { return _dataCache; } }

        public TKey CurrentKey
        {
            get { return _currentKey; }
            protected set
            {
                _currentKey = value;
                if (ParentCurrentKeyChanged != null)
                {
                    // The event args carry the new key and a null value. Child stores listening to
                    // this store take that key as their parent cache key.
                    ParentCurrentKeyChanged(this, new DataCacheEventArgs(value, null));
                }
            }
        }

        object IDataDepository.CurrentKey { get { return _currentKey; } }

        public TValue CurrentValue { get { return _currentValue; } }

        object IDataDepository.CurrentValue { get { return _currentValue; } }

        public bool EnableBuffering
        {
            get { return _enableBuffering; }
            set { _enableBuffering = value; }
        }

        protected object ParentCacheKey
        {
            get { return _parentCacheKey; }
            set { _parentCacheKey = value; }
        }

        protected IDataDepository ParentDataDepository
        {
            get { return _parentDataDepository; }
            set { _parentDataDepository = value; }
        }

        public void Persist()
        {
            Persist(_parentCacheKey);
        }

        public virtual void Persist(object parentCacheKey)
        {
            if (_parentDataDepository != null)
            {
                // The whole collection object is stored under the given key, replacing any entry
                // already there. Without a parent, Persist does nothing.
                _parentDataDepository.DataCache[parentCacheKey] = _dataCache;
            }
        }

        public virtual void OnParentCurrentKeyChanged(object sender, DataCacheEventArgs e)
        {
            // Only the key changes. A later Persist writes the current collection under this new
            // parent key.
            _parentCacheKey = e.Key;
        }

        private void Init()
        {
            LoadDataCache();
            // The handlers are attached to whichever collection LoadDataCache chose. Assigning
            // DataCache afterwards leaves them on the old collection.
            _dataCache.ItemSaved += OnDataCacheItemSaved;
            _dataCache.ItemRemoved += OnDataCacheItemRemoved;
        }

        protected virtual void LoadDataCache()
        {
            if (_parentDataDepository != null)
            {
                // The cast requires the parent's entry to be an IDataCacheCollection<TKey,
                // TValue>. If the lookup gives null, the parent cache's EmptyValue is used
                // instead.
                _dataCache = (IDataCacheCollection<TKey, TValue>)_parentDataDepository.DataCache[_parentCacheKey];
                if (_dataCache == null)
                {
                    _dataCache = (IDataCacheCollection<TKey, TValue>)_parentDataDepository.DataCache.EmptyValue;
                }
            }
            else if (_cacheContentComparer == null)
            {
                // With no comparer given, the collection's default key comparison applies.
                _dataCache = new DataCacheCollection<TKey, TValue>();
            }
            else
            {
                _dataCache = new DataCacheCollection<TKey, TValue>(_cacheContentComparer);
            }
        }

        private void OnDataCacheItemSaved(object sender, DataCacheEventArgs e)
        {
            if (!_enableBuffering)
            {
                Persist();
                // The fields are set directly rather than through CurrentKey, so
                // ParentCurrentKeyChanged is not raised. With buffering on, CurrentKey and
                // CurrentValue are not updated here.
                _currentKey = (TKey)e.Key;
                _currentValue = (TValue)e.Value;
            }
        }

        private void OnDataCacheItemRemoved(object sender, DataCacheEventArgs e)
        {
            if (!_enableBuffering)
            {
                // Removals persist the same way as saves but leave CurrentKey and CurrentValue
                // untouched.
                Persist();
            }
        }
    }
}
