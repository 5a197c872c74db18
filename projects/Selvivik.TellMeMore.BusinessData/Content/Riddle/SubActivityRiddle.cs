namespace Selvivik.TellMeMore.BusinessData.Content.Riddle
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents a sub activity of Riddle type.
    /// </summary>
    [DataContract]
    public class SubActivityRiddle : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the question excluding the letters what must be guessed.
        /// </summary>
        private Sentence _question;

        /// <summary>
        /// Represents the solution with all the letters.
        /// </summary>
        private Sentence _solution;

        /// <summary>
        /// Represents a collection of IsLetterUppercase variables.
        /// </summary>
        private Collection<bool> _isLetterUppercase;

        /// <summary>
        /// Represents Uppercase Letters.
        /// </summary>
        private string _uppercaseLetters;

        /// <summary>
        /// Represents Lowercase Letters.
        /// </summary>
        private string _lowercaseLetters;
        /// <summary>
        /// Represents a collection of hints.
        /// </summary>
        private Collection<Sentence> _hints;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Question.
        /// </summary>
        [DataMember]
        public Sentence Question 
        {
            get { return _question; }
            // Question holds the text with the letters to guess left out, while Solution holds the
            // full text. Nothing here checks that they agree.
            set { _question = value; }
        }

        /// <summary>
        /// Gets or sets Solution.
        /// </summary>
        [DataMember]
        public Sentence Solution
        {
            get { return _solution; }
            set { _solution = value; }
        }

        /// <summary>
        /// Gets or sets IsLetterUppercase.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<bool> IsLetterUppercase
        {
            // Holds one flag per entry, stored in order, with true meaning uppercase. Nothing here
            // enforces that its count matches the Solution.
            get { return _isLetterUppercase; }
            set { _isLetterUppercase = value; }
        }

        /// <summary>
        /// Gets or sets UppercaseLetters.
        /// </summary>
        public string UppercaseLetters
        {
            // This property has no [DataMember], so it is not serialized. It is never initialised
            // and stays null until assigned.
            get { return _uppercaseLetters; }
            set { _uppercaseLetters = value; }
        }

        /// <summary>
        /// Gets or sets LowercaseLetters.
        /// </summary>
        public string LowercaseLetters
        {
            // Like UppercaseLetters, this is not serialized and starts null.
            get { return _lowercaseLetters; }
            set { _lowercaseLetters = value; }
        }

        /// <summary>
        /// Gets or sets hints.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Sentence> Hints 
        {
            // Hints are kept in the order they were added. An empty collection means there are no
            // hints.
            get { return _hints; }
            set { _hints = value; }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityRiddle class.
        /// </summary>
        public SubActivityRiddle()
            : base()
        {
            _question = new Sentence();
            _solution = new Sentence();
            _hints = new Collection<Sentence>();
            // The two letter strings are deliberately not initialised here. Only the serialized
            // collections and sentences start non-null.
            _isLetterUppercase = new Collection<bool>();
        }
        #endregion
    }
}
