using System;
using System.Globalization;

namespace Selvivik.Web
{
    #region Value

    /// <summary>
    /// History point key
    /// </summary>
    [System.Serializable]
    public class HistoryPointKey
    {
        #region Constant

        /// <summary>
        /// Format of the ToString result.
        /// </summary>
        private const string HISTORY_POINT_KEY_TOSTRING_FORMAT = "{0}|{1}|{2}";
        #endregion

        #region Value

        /// <summary>
        /// Value of the history point index.
        /// </summary>
        int _historyPointIndex;

        /// <summary>
        /// Value of the navigation type.
        /// </summary>
        int _navigationType;

        /// <summary>
        /// Value of the page id.
        /// </summary>
        string _pageId = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        /// The key of history point.
        /// </summary>
        /// <param name="pageId">The page id.</param>
        /// <param name="historyPointIndex">Index of the history point.</param>
        /// <param name="navigationType">Type of the navigation.</param>
        public HistoryPointKey(string pageId, int historyPointIndex, int navigationType)
        {
            _historyPointIndex = historyPointIndex;
            _navigationType = navigationType;
            _pageId = pageId;
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets current history point index.
        /// </summary>
        /// <value>The index of history point.</value>
        public int HistoryPointIndex
        {
            get
            {
                return _historyPointIndex;
            }
        }


        /// <summary>
        /// Gets the type of the navigation.
        /// </summary>
        /// <value>The type of the navigation.</value>
        public int NavigationType
        {
            get
            {
                return _navigationType;
            }
        }


        /// <summary>
        /// Gets the id of the page.
        /// </summary>
        /// <value>The id of the page.</value>
        public string PageId
        {
            get
            {
                return _pageId;
            }
        }
        #endregion

        #region Method

        #region Public Method

        /// <summary>
        /// Determines the equality of two HistoryPointKey objects.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if this key is equal to obj; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            HistoryPointKey objKey = obj as HistoryPointKey;
            if (objKey == null)
            {
                return false;
            }

            // Equal only when page id, index and navigation type all match; the type has no other
            // fields.
            if (objKey.PageId != _pageId ||
                objKey.HistoryPointIndex != HistoryPointIndex ||
                objKey.NavigationType != NavigationType)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Merges this instance to string.
        /// </summary>
        /// <returns>The string representation of the current object.</returns>
        public override string ToString()
        {
            // Gives "pageId|index|type", the form Parse expects. A page id that contains '|'
            // cannot be read back by Parse.
            return string.Format(CultureInfo.CurrentUICulture,
                HISTORY_POINT_KEY_TOSTRING_FORMAT,
                _pageId,
                _historyPointIndex,
                _navigationType);
        }


        /// <summary>
        /// Parses history point key from the specified string.
        /// </summary>
        /// <param name="historyPointKey">The serialized history point key.</param>
        /// <returns>A HistoryPointKey object.</returns>
        public static HistoryPointKey Parse(string historyPointKey)
        {
            if (string.IsNullOrEmpty(historyPointKey))
            {
                return null;
            }

            // The split must yield exactly three parts; any other count returns null rather than
            // throwing.
            string[] keys = historyPointKey.Split('|');

            if (keys.Length != 3)
            {
                return null;
            }

            // Non-numeric index or type parts make int.Parse throw a FormatException rather than
            // return null.
            return new HistoryPointKey(keys[0],
               int.Parse(keys[1], CultureInfo.CurrentUICulture),
               int.Parse(keys[2], CultureInfo.CurrentUICulture));
        }


        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>The hash code of the current object.</returns>
        public override int GetHashCode()
        {
            // Built from the same three values that Equals compares, so equal keys hash alike.
            unchecked
            {
                int hash = _pageId == null ? 0 : _pageId.GetHashCode();
                hash = (hash * 31) + _historyPointIndex;
                return (hash * 31) + _navigationType;
            }
        }


        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>The copy of current history point key.</returns>
        public HistoryPointKey Copy()
        {
            // Returns a new instance with the same three values, so it is equal to the original
            // and has the same hash.
            return new HistoryPointKey(this._pageId, this.HistoryPointIndex, this.NavigationType);
        }
        #endregion
        #endregion
    }
    #endregion
}
