using System;
using System.Collections.Generic;

using Selvivik.TellMeMore.UserStateStorage;


namespace Selvivik.Web
{
    #region Value

    /// <summary>
    /// Manage page history data and provide related functions.
    /// </summary>
    [System.Serializable]
    public sealed class HistoryManager : DataDepository<HistoryPointKey, HistoryPointStateCollection>, IHistoryManager
    {
        /// <summary>
        /// Default navigation type
        /// </summary>
        public const int DefaultNavigationType = -1;

        #region Constant

        /// <summary>
        /// Default history point index
        /// </summary>
        private const int INIT_HISTORY_POINT_INDEX = -1;
        #endregion

        #region Value

        /// <summary>
        /// Store all history point identifiers stored earlier.
        /// </summary>
        private System.Collections.ObjectModel.Collection<HistoryPointKey> _historyPointKeys;

        /// <summary>
        /// Current history point data.
        /// </summary>
        private HistoryPointStateCollection _currentHistoryStateData;

        /// <summary>
        /// The primary key.
        /// </summary>
        /// <remarks>
        /// This key is used retrieving history point data.
        /// </remarks>
        string _primaryKey = string.Empty;

        /// <summary>
        /// The index of current history point.
        /// </summary>
        int _currentHistoryPointIndex = INIT_HISTORY_POINT_INDEX;

        /// <summary>
        /// Id of the page of current history point.
        /// </summary>
        string _pageId = string.Empty;
        #endregion

        #region Event

        /// <summary>
        /// Event will be raised when current history point data is going to save.
        /// </summary>
        public event EventHandler<SaveHistoryEventArgs> SaveHistoryEvent;


        /// <summary>
        /// Event will be raised when current HistoryPointKey changed.
        /// </summary>
        public event EventHandler<HistoryPointKeyChangedEventArgs> HistoryPointKeyChanged;
        #endregion

        #region Constructor

        /// <summary>
        /// HistoryManage constructor.
        /// </summary>
        /// <param name="primaryKey">The primaryKey.</param>
        /// <param name="pageId">The page id.</param>
        public HistoryManager(string primaryKey, string pageId)
        {
            // Kept so that later reads and writes in Navigate, SaveHistoryPoint and Persist use
            // the same user storage key.
            _primaryKey = primaryKey;
            _pageId = pageId;
            // Only keys that parse as HistoryPointKey and belong to this page are collected; keys
            // for other pages under the same primary key are ignored.
            _historyPointKeys = GetAllHistoryPointKeys(primaryKey, pageId);
            HistoryPointKey latestKey = null;
            foreach (HistoryPointKey historyPointKey in _historyPointKeys)
            {
                // Get the current history point.
                // The one has the biggest index value is the current history point.
                if (latestKey == null || _currentHistoryPointIndex < historyPointKey.HistoryPointIndex)
                {
                    // Starts at -1, so with no stored points the current index stays -1 and the
                    // first key is "pageId|-1|-1".
                    _currentHistoryPointIndex = historyPointKey.HistoryPointIndex;
                    latestKey = historyPointKey;
                }
            }
            // Initialize PresentKey
            this.CurrentKey = latestKey != null ? latestKey : new HistoryPointKey(pageId, _currentHistoryPointIndex, DefaultNavigationType);
            // A point that was never saved, or one holding a value of another type, yields null
            // here and is replaced by an empty collection.
            _currentHistoryStateData = UserStateStorageManager.GetObject(primaryKey, CurrentKey.ToString()) as HistoryPointStateCollection;
            if (_currentHistoryStateData == null)
            {
                _currentHistoryStateData = new HistoryPointStateCollection();
            }
        }


        /// <summary>
        /// HistoryManage constructor.
        /// </summary>
        /// <param name="primaryKey">The primaryKey</param>
        /// <param name="pageId">The page id.</param>
        /// <param name="navigationType">The navigation type.</param>
        /// <param name="historyPointIndex">The history point index.</param>
        public HistoryManager(string primaryKey, string pageId, int navigationType, int historyPointIndex)
        {
            // This overload loads _historyPointKeys and starts _currentHistoryPointIndex at the
            // given historyPointIndex.
            _primaryKey = primaryKey;
            _pageId = pageId;
            _historyPointKeys = GetAllHistoryPointKeys(primaryKey, pageId);
            _currentHistoryPointIndex = historyPointIndex;
            // The caller picks the index and navigation type directly; nothing checks that a
            // stored point exists for this key.
            CurrentKey = new HistoryPointKey(pageId, historyPointIndex, navigationType);
            _currentHistoryStateData = UserStateStorageManager.GetObject(primaryKey, CurrentKey.ToString()) as HistoryPointStateCollection;
            if (_currentHistoryStateData == null)
            {
                _currentHistoryStateData = new HistoryPointStateCollection();
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets the current history point's index.
        /// </summary>
        /// <value>The index of current history point.</value>
        public int CurrentHistoryPointIndex
        {
            get { return _currentHistoryPointIndex; }
        }


        /// <summary>
        /// Gets the current history point's page id.
        /// </summary>
        /// <value>The id of the page of current history point.</value>
        public string PageId
        {
            get
            {
                return _pageId;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the current key.
        /// </summary>
        /// <value>The current key.</value>
        HistoryPointKey CurrentKey
        {
            get { return base.CurrentKey; }
            set
            {
                // Captured before the base key changes so handlers receive both the old and the
                // new key.
                HistoryPointKey previousKey = base.CurrentKey;
                base.CurrentKey = value;

                if (HistoryPointKeyChanged != null)
                {
                    HistoryPointKeyChangedEventArgs changedEventArgs = new HistoryPointKeyChangedEventArgs();
                    changedEventArgs.PreviousKey = previousKey;
                    changedEventArgs.NewKey = value;
                    HistoryPointKeyChanged(this, changedEventArgs);
                }
            }
        }


        /// <summary>
        /// Gets the current HistoryPointKey
        /// </summary>
        public HistoryPointKey CurrentHistoryPointKey
        {
            get { return this.CurrentKey; }
        }


        /// <summary>
        /// Gets the current history point data.
        /// </summary>
        /// <value>The current history data.</value>
        public HistoryPointStateCollection CurrentHistoryStateData
        {
            get { return _currentHistoryStateData; }
        }
        #endregion

        #region Method

        #region Private Method

        /// <summary>
        /// Get sorted history point key dictionary.
        /// </summary>
        /// <param name="historyPointKeys">The value must be collection of HistoryPointKey type.</param>
        /// <returns> The list of sorted history point keys.</returns>
        /// <remarks>
        /// The keys are sorted by ascending index.
        /// </remarks>
        List<HistoryPointKey> GetSortedHistoryPointKeys(System.Collections.ObjectModel.Collection<HistoryPointKey> historyPointKeys)
        {
            #region Value

            List<HistoryPointKey> result = new List<HistoryPointKey>();
            #endregion

            foreach (HistoryPointKey historyPointKey in historyPointKeys)
            {
                result.Add(historyPointKey);
            }

            // List.Sort is not stable, so keys with equal indexes may come out in any order.
            result.Sort(new HistoryPointKeySortRule());

            return result;
        }


        /// <summary>
        /// Gets all history point identifiers.
        /// </summary>
        /// <param name="primaryKey">The primary key.</param>
        /// <param name="pageId">Id of the page.</param>
        /// <returns>The HistoryPOintKeys.</returns>
        System.Collections.ObjectModel.Collection<HistoryPointKey> GetAllHistoryPointKeys(string primaryKey, string pageId)
        {
            #region Value

            // Returns every stored key for this user, including keys written by other pages and by
            // PublicPageData.
            System.Collections.ObjectModel.Collection<string> historyPointKeys = UserStateStorageManager.GetUserKeys(primaryKey);
            System.Collections.ObjectModel.Collection<HistoryPointKey> result = new System.Collections.ObjectModel.Collection<HistoryPointKey>();
            #endregion

            if (historyPointKeys != null && historyPointKeys.Count > 0)
            {
                for (int i = 0; i < historyPointKeys.Count; i++)
                {
                    // Parse the history point key from its string value.
                    HistoryPointKey historyPointKey = HistoryPointKey.Parse(historyPointKeys[i]);

                    // Only history points with same pageId are considered.
                    if (historyPointKey != null && historyPointKey.PageId == pageId)
                    {
                        result.Add(historyPointKey);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Load data cache from data source.
        /// </summary>
        protected override void LoadDataCache()
        {
            // create history point key comparer
            if (this.CacheContentComparer == null)
            {
                this.CacheContentComparer = new HistoryPointKeyEqualityComparer();
            }

            this.DataCache = new DataCacheCollection<HistoryPointKey, HistoryPointStateCollection>(this.CacheContentComparer);
        }
        #endregion

        #region IHistoryManager Members

        /// <summary>
        /// Handles history navigation.
        /// </summary>
        /// <param name="navigationType">Type of the navigation.</param>
        /// <param name="navigationStep">The navigation step.</param>
        /// <returns>
        /// <c>true</c> if navigation was successfully handled; otherwise, <c>false</c>.
        /// </returns>
        public bool Navigate(int navigationType, int navigationStep)
        {
            // A zero step means staying on the current point and always succeeds without reloading
            // state.
            if (navigationStep == 0)
            {
                return true;
            }

            List<HistoryPointKey> historyPointKeys = GetSortedHistoryPointKeys(_historyPointKeys);

            // Forward steps are never handled; only negative steps move back through history.
            if (navigationStep > 0)
            {
                return false;
            }

            // The list is sorted.
            for (int i = historyPointKeys.Count - 1; i >= 0; i--)
            {
                // Only points of the requested navigation type count as steps. For example, with
                // step -2 the walk from the newest point stops at the second matching key.
                if (historyPointKeys[i].NavigationType == navigationType)
                {
                    navigationStep++;
                }

                if (navigationStep == 0)
                {
                    CurrentKey = historyPointKeys[i];
                    break;
                }
            }
            // If there are too few matching points, the step never reaches zero, CurrentKey stays
            // unchanged, and false is returned.
            if (navigationStep == 0)
            {
                // After the current key is set, the state data must be reloaded.
                _currentHistoryStateData = UserStateStorageManager.GetObject(_primaryKey, CurrentKey.ToString()) as HistoryPointStateCollection;
                if (_currentHistoryStateData == null)
                {
                    _currentHistoryStateData = new HistoryPointStateCollection();
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Saves the history point.
        /// </summary>
        /// <param name="navigationType">Type of the navigation.</param>
        public void SaveHistoryPoint(int navigationType)
        {
            // Handlers run before the write, so any changes they make to the collection are
            // included in the saved state.
            if (SaveHistoryEvent != null)
            {
                SaveHistoryEventArgs saveHistoryEventArgs = new SaveHistoryEventArgs(CurrentKey, _currentHistoryStateData);
                SaveHistoryEvent(this, saveHistoryEventArgs);
            }

            // The collection is stored under the key for the current index and the same instance
            // is kept afterwards, so the next point starts with a copy-free reference to the same
            // data.
            HistoryPointKey savedKey = new HistoryPointKey(CurrentKey.PageId, CurrentKey.HistoryPointIndex, navigationType);
            UserStateStorageManager.SetObject(_primaryKey, savedKey.ToString(), _currentHistoryStateData);
            if (!_historyPointKeys.Contains(savedKey))
            {
                _historyPointKeys.Add(savedKey);
            }

            // The saved point stays in storage, and the index moves on so the next save writes a
            // new point. For example, after saving index 3 the current key becomes "pageId|4|-1".
            _currentHistoryPointIndex++;
            this.CurrentKey = new HistoryPointKey(PageId, CurrentHistoryPointIndex, DefaultNavigationType);
        }
        #endregion

        #region DataDepository<HistoryPointKey,HistoryPointStateCollection> Members

        /// <summary>
        /// Store current Histotypoint data.
        /// </summary>
        /// <param name="parentCacheKey">The parent cache key.</param>
        public override void Persist(object parentCacheKey)
        {
            // Writes the current state under the current key without advancing the index, unlike
            // SaveHistoryPoint.
            UserStateStorageManager.SetObject(_primaryKey, CurrentKey.ToString(), _currentHistoryStateData);
        }
        #endregion
        #endregion
    }
    #endregion
}
