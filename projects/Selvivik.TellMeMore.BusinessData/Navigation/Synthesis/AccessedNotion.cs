using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    /// <summary>
    /// Notion accessed by the learner, with the time of the last access.
    /// </summary>
    public class AccessedNotion
    {
        #region Fields

        /// <summary>
        /// No DataContract on the class. With DataMember only on members and no DataContract,
        /// DataContractSerializer does not use these attributes.
        /// </summary>
        private string _text;
        private DateTime _lastAccessedDateTime;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the localized text.
        /// </summary>
        /// <value>The localized text.</value>
        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the last accessed date time stamp.
        /// </summary>
        /// <value>The last accessed date time stamp.</value>
        [DataMember]
        public DateTime LastAccessedDateTime
        {
            get { return _lastAccessedDateTime; }
            set { _lastAccessedDateTime = value; }
        }
        #endregion Properties
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessedNotion"/> class.
        /// </summary>
        public AccessedNotion()
        {
            _text = string.Empty;
            // Local time at construction, so an unset instance reports its creation time, not a
            // real access.
            _lastAccessedDateTime = DateTime.Now;
        }
        #endregion Constructor
    }
}
