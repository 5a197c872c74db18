namespace Selvivik.TellMeMore.BusinessData.Content.VideoSupport
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// Represents an activity of VideoSupport type.
    /// </summary>
    [DataContract]
    public class ActivityVideoSupport : Activity
    {
        #region Fields

        /// <summary>
        /// Represents the activity instruction.
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Represents the activity video's medium.
        /// </summary>
        private Medium _videoMedium;

        /// <summary>
        /// Represents the activity video's title.
        /// </summary>
        private Sentence _videoTitle;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            // All three members are serialized. Setting any of them replaces the object created in
            // the constructor, and null is accepted.
            set { _instruction = value; }
        }

        /// <summary>
        /// Gets or sets Medium.
        /// </summary>
        [DataMember]
        public Medium VideoMedium
        {
            get { return _videoMedium; }
            // The sub activities' StartTime values are offsets in milliseconds into this video.
            set { _videoMedium = value; }
        }

        /// <summary>
        /// Gets or sets sentence title.
        /// </summary>
        [DataMember]
        public Sentence VideoTitle
        {
            get { return _videoTitle; }
            // Kept separate from the instruction so that it can be shown as the video's own title.
            set { _videoTitle = value; }
        }
        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the ActivityVideoSupport class.
        /// </summary>
        public ActivityVideoSupport()
        {
            _instruction = new Instruction();
            _videoMedium = new Medium();
            // Not run during deserialization, so members absent from the message stay null.
            _videoTitle = new Sentence();
        }
        #endregion
    }
}
