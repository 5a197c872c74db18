using System;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// The comparer to compare HistoryPointKey
    /// </summary>
    [System.Serializable]
    public class HistoryPointKeyEqualityComparer : IEqualityComparer<HistoryPointKey>
    {
        // HistoryPointKeyEqualityComparer methods

        #region Method

        #region Public Method

        /// <summary>
        /// Determines the equality of two HistoryPointKey objects.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        /// <c>true</c> if the objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(HistoryPointKey x, HistoryPointKey y)
        {
            // Null arguments are not handled; a null x or y throws NullReferenceException.
            if (x.PageId != y.PageId ||
                x.HistoryPointIndex != y.HistoryPointIndex ||
                x.NavigationType != y.NavigationType)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Gets hash code of the specified HistoryPointKey object.
        /// </summary>
        /// <param name="obj">The HistoryPointKey object.</param>
        /// <returns>The hash result of the HistoryPointKey.</returns>
        public int GetHashCode(HistoryPointKey obj)
        {
            // This hashes the comparer itself, not obj, so every key gets the same hash code and
            // lookups fall back to Equals.
            return base.GetHashCode();
        }
        #endregion
        #endregion
    }
}
