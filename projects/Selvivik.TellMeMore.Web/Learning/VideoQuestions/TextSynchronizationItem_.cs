using System;

namespace Selvivik.TellMeMore.Web.Learning.VideoQuestions
{
    /// <summary>
    /// Represent an text synchronizition item.
    /// </summary>
    [Serializable]
    internal class TextSynchronizationItem_
    {
        #region Public Prooperties

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public Int32 StartTime
        {
            // The time at which this span becomes current. It uses the same units as the owning
            // support's StartTime.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the begin.
        /// </summary>
        /// <value>The index of the begin.</value>
        public Int32 BeginIndex
        {
            // Together with EndIndex, this marks a span in the owning Text. Whether the end index
            // is inclusive is not set by this class.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the end.
        /// </summary>
        /// <value>The index of the end.</value>
        public Int32 EndIndex
        {
            get;
            set;
        }

        #endregion
    }
}
