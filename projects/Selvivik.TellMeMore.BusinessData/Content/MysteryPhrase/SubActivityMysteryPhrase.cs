namespace Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents a sub activity of MysteryPhrase type.
    /// </summary>
    [DataContract]
    public class SubActivityMysteryPhrase : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents a sentence.
        /// </summary>
        private Sentence _definition;

        /// <summary>
        /// Represents a solution.
        /// </summary>
        private Sentence _solution;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Definition.
        /// </summary>
        [DataMember]
        public Sentence Definition
        {
            // Definition and Solution are both Sentence objects. Nothing here links them or checks
            // that Solution is non-empty.
            get { return _definition; }
            set { _definition = value; }
        }

        /// <summary>
        /// Gets or sets solution.
        /// </summary>
        [DataMember]
        public Sentence Solution
        {
            get { return _solution; }
            set { _solution = value; }
        }

        #endregion
        
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityMysteryPhrase class.
        /// </summary>
        public SubActivityMysteryPhrase()
            : base()
        {
            _definition = new Sentence();
            // Each instance gets its own Sentence objects, so editing one sub activity never
            // changes another's.
            _solution = new Sentence();
        }

        #endregion
    }
}
