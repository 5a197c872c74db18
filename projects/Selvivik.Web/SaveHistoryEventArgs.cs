using System;

namespace Selvivik.Web
{
    #region Value

    /// <summary>
    /// Event argument of saved history.
    /// </summary>
    public class SaveHistoryEventArgs : EventArgs
    {
        #region Value

        /// <summary>
        /// The key of history point.
        /// </summary>
        private HistoryPointKey _historyPointKey;


        /// <summary>
        /// Collection of history point state.
        /// </summary>
        private HistoryPointStateCollection _historyPointStateCollection;
        #endregion

        #region Constructor

        /// <summary>
        /// Event argument of saved history.
        /// </summary>
        /// <param name="historyPointKey">The key of history point.</param>
        /// <param name="historyPointStateCollection">Collection of history point state.</param>
        public SaveHistoryEventArgs(HistoryPointKey historyPointKey, HistoryPointStateCollection historyPointStateCollection)
        {
            // The collection is passed by reference, so handlers can change the state that is
            // about to be saved.
            _historyPointKey = historyPointKey;
            _historyPointStateCollection = historyPointStateCollection;
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets the history point key.
        /// </summary>
        /// <value>The key of history point.</value>
        public HistoryPointKey HistoryPointKey
        {
            get
            {
                return _historyPointKey;
            }
        }


        /// <summary>
        /// Gets the history point state collection.
        /// </summary>
        /// <value>Collection of history point state.</value>
        public HistoryPointStateCollection HistoryPointStateCollection
        {
            get
            {
                return _historyPointStateCollection;
            }
        }
        #endregion
    }
    #endregion
}
