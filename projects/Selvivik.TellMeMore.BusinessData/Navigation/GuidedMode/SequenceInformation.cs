using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Sequence infos operations
    /// </summary>
    [DataContract]
    public class SequenceInformation
    {
        #region Fields

        /// <summary>
        /// No constructor, so every field, including the collection, starts null.
        /// </summary>
        private string _title;
        /// <summary>
        /// Null by default, unlike the item classes that pre-create their lists; check before
        /// adding to it.
        /// </summary>
        private Collection<string> _overviewContext;
        /// <summary>
        /// Free text; no format is checked here.
        /// </summary>
        private string _europeanLevel;
        private TimeSpanView _estimatedTimeToComplete;
        /// <summary>
        /// Not derived from the other two durations; every value is supplied separately by the
        /// caller.
        /// </summary>
        private TimeSpanView _workingTime;
        private TimeSpanView _estimatedTimeLeftToComplete;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Gets or sets the overview context.
        /// </summary>
        /// <value>The overview context.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> OverviewContext
        {
            get { return _overviewContext; }
            set { _overviewContext = value; }
        }

        /// <summary>
        /// Gets or sets the european level.
        /// </summary>
        /// <value>The european level.</value>
        [DataMember]
        public string EuropeanLevel
        {
            get { return _europeanLevel; }
            set { _europeanLevel = value; }
        }

        /// <summary>
        /// Gets or sets the estimated time to complete.
        /// </summary>
        /// <value>The estimated time to complete.</value>
        [DataMember]
        public TimeSpanView EstimatedTimeToComplete
        {
            get { return _estimatedTimeToComplete; }
            set { _estimatedTimeToComplete = value; }
        }
        
        /// <summary>
        /// Gets or sets the working time.
        /// </summary>
        /// <value>The working time.</value>
        [DataMember]
        public TimeSpanView WorkingTime
        {
            get { return _workingTime; }
            set { _workingTime = value; }
        }
        
        /// <summary>
        /// Gets or sets the estimated time left to complete.
        /// </summary>
        /// <value>The estimated time left to complete.</value>
        [DataMember]
        public TimeSpanView EstimatedTimeLeftToComplete
        {
            get { return _estimatedTimeLeftToComplete; }
            set { _estimatedTimeLeftToComplete = value; }
        }
        #endregion Properties
    }
}
