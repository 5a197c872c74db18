using System;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// Sort rule of history point keys
    /// </summary>
    [System.Serializable]
    public class HistoryPointKeySortRule : IComparer<HistoryPointKey>
    {
        #region IComparer<HistoryPointKey> Members

        /// <summary>
        /// Sort the HistoryPointKey by their indexes
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <returns>Interger result</returns>
        public int Compare(HistoryPointKey x, HistoryPointKey y)
        {
            // Only the index is compared; keys with the same index but a different page or
            // navigation type compare as equal.
            if (x.HistoryPointIndex > y.HistoryPointIndex)
            {
                return 1;
            }
            if (x.HistoryPointIndex < y.HistoryPointIndex)
            {
                return -1;
            }
            return 0;
        }
        #endregion
    }
}
