using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Question;


namespace Selvivik.TellMeMore.Web.Learning.VideoQuestions
{
    /// <summary>
    /// Represent sub activity video support content.
    /// </summary>
    [Serializable]
    internal class SubActivityVideoSupport_
    {
        #region Public Prooperties
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public Int32 StartTime
        {
            // Start time within the video. Units are not fixed by the code shown here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text synchronization.
        /// </summary>
        /// <value>The text synchronization.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TextSynchronizationItem_> TextSynchronization
        {
            // List of timed text spans. Each item marks a range of Text by its begin and end
            // index, starting at its own start time.
            get;
            set;
        }
        #endregion
    }

}
