using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// SupportType Navigation item
    /// </summary>
    [DataContract]
    public class SupportTypeItem : Item
    {
        #region Fields

        /// <summary>
        /// Menu entry for a support type, keyed by ActivityType with display text.
        /// </summary>
        private ActivityType _typeOfActivity;
        private string _text;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the type of activity.
        /// </summary>
        /// <value>The type of activity.</value>
        [DataMember]
        public ActivityType TypeOfActivity
        {
            get { return _typeOfActivity; }
            set { _typeOfActivity = value; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportTypeItem"/> class.
        /// </summary>
        public SupportTypeItem()
        {
            // Undefined and empty text are the defaults when built in code.
            _typeOfActivity = ActivityType.Undefined;
            _text = string.Empty;
        }

        #endregion Constructor
    }
}
