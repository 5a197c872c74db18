using System;
using System.Collections.Generic;
using System.Globalization;
using Selvivik.TellMeMore.UserStateStorage;

namespace Selvivik.Web
{
    #region Value

    /// <summary>
    /// Store public data for each page.
    /// </summary>
    [System.Serializable]
    public class PublicPageData
    {
        #region Constant

        /// <summary>
        /// Format for PageHistoryPointKeyHolder in DataCache.
        /// </summary>
        private const string PUBLIC_PAGE_DATA_KEY_FORMAT = "_PPD_{0}";
        #endregion

        #region Property

        /// <summary>
        /// Page Data key used to store PageHistoryPointKeyContainer 
        /// which identify the HistoryPoint of the page.
        /// </summary>
        private string PublicPageDataKey
        {
            get
            {
                // The key depends on PageHistoryPointKey, so changing that property moves reads
                // and writes to a different storage entry.
                return string.Format(CultureInfo.InvariantCulture, PUBLIC_PAGE_DATA_KEY_FORMAT, this.PageHistoryPointKey);
            }
        }


        /// <summary>
        /// Gets the primary key of the page history.
        /// </summary>
        /// <value>The primary key.</value>
        public string PrimaryKey { get; set; }


        /// <summary>
        /// Gets or sets the PageHistoryPointKey.
        /// </summary>
        /// <value>The page history point key.</value>
        public string PageHistoryPointKey { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="primaryKey">The primaryKey.</param>
        /// <param name="pageHistoryPointKey">The PageHistoryPointKey.</param>
        public PublicPageData(string primaryKey, string pageHistoryPointKey)
        {
            PrimaryKey = primaryKey;
            PageHistoryPointKey = pageHistoryPointKey;
        }
        #endregion

        #region Method

        #region Public Method

        /// <summary>
        /// Get data with a specified key values from current history point.
        /// </summary>
        /// <typeparam name="TValue">Type of the query result.</typeparam>
        /// <param name="key">The key of the state.</param>
        /// <param name="nullValue">The null value of result.</param>
        /// <returns>State value.</returns>
        public TValue GetData<TValue>(string key, TValue nullValue)
        {
            #region Value

            Dictionary<string, object> pageDataContent = GetPageDataContent();
            #endregion

            if (pageDataContent.ContainsKey(key))
            {
                // A stored value of another type makes this cast throw InvalidCastException.
                return (TValue)pageDataContent[key];
            }

            return nullValue;
        }


        /// <summary>
        /// Set data to current history point.
        /// </summary>
        /// <param name="key">The key to identify state.</param>
        /// <param name="value">The value of state.</param>
        /// <returns><c>true</c> if data was successfully set; otherwise, <c>false</c>.</returns>
        public bool SetData(string key, object value)
        {
            #region Value

            Dictionary<string, object> pageDataContent = GetPageDataContent();
            #endregion

            if (pageDataContent == null)
            {
                pageDataContent = new Dictionary<string, object>();
            }

            if (pageDataContent.ContainsKey(key))
            {
                pageDataContent[key] = value;
            }
            else
            {
                pageDataContent.Add(key, value);
            }

            // Every set writes the whole dictionary back to storage.
            UserStateStorageManager.SetObject(PrimaryKey, PublicPageDataKey, pageDataContent);

            return true;
        }


        /// <summary>
        /// Pages the history point key changed.
        /// </summary>
        /// <param name="newKey">The new key.</param>
        public void PageHistoryPointKeyChanged(HistoryPointKey newKey)
        {
            // The data is read under the old key before PageHistoryPointKey changes, then written
            // under the new key, so the page data follows the history point.
            Dictionary<string, object> pageDataContent = GetPageDataContent();

            // Update containing PageHistoryPointKey.
            PageHistoryPointKey = newKey.ToString();

            UserStateStorageManager.SetObject(PrimaryKey, PublicPageDataKey, pageDataContent);
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Gets the page data content.
        /// </summary>
        /// <returns>User data container.</returns>
        Dictionary<string, object> GetPageDataContent()
        {
            #region Value

            Dictionary<string, object> pageDataContent;
            #endregion

            // A missing entry or a value of another type is replaced by an empty dictionary, which
            // is stored at once. A plain read can therefore create a storage entry.
            pageDataContent = UserStateStorageManager.GetObject(PrimaryKey, PublicPageDataKey) as Dictionary<string, object>;
            if (pageDataContent == null)
            {
                pageDataContent = new Dictionary<string, object>();
                // Save new PageDataContent.
                UserStateStorageManager.SetObject(PrimaryKey, PublicPageDataKey, pageDataContent);
            }

            return pageDataContent;
        }
        #endregion
        #endregion
    }
    #endregion
}
