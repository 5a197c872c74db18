/*
 * Event data holding the history point key before and after a change.
 */
using System;

namespace Selvivik.Web
{
    public class HistoryPointKeyChangedEventArgs : EventArgs
    {
        #region Value

        public HistoryPointKey PreviousKey { get; set;}
        public HistoryPointKey NewKey { get; set;}
        #endregion
    }
}
