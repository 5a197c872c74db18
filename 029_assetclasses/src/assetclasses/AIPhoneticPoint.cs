using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIPhoneticPoint exercise.
    /// </summary>
    [Serializable]
    public class AIPhoneticPoint : AIBase
    {
        // Fields
        private string _IpaChar;
        /// <summary>
        /// The explanation and medium accompany the single IPA character.
        /// </summary>
        private Sentence _phoneticExplanation;
        private Medium _medium;

        /// <summary>
        /// The IPA character.
        /// </summary>
        public string IpaChar
        {
            get { return _IpaChar; }
            set { _IpaChar = value; }
        }

        /// <summary>
        /// The phonetic explanation.
        /// </summary>
        public Sentence PhoneticExplanation
        {
            get { return _phoneticExplanation; }
            set { _phoneticExplanation = value; }
        }

        /// <summary>
        /// Medium of the exercise.
        /// </summary>
        public Medium Medium
        {
            get { return _medium; }
            set { _medium = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIPhoneticPoint()
            : base()
        {
            // The default constructor starts with an empty string and new objects, never null.
            _IpaChar = string.Empty;
            _phoneticExplanation = new Sentence();
            _medium = new Medium();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ipaChar">IPA character of the exercise.</param>
        /// <param name="phoneticExplanation">Phonetic explanation of the exercise.</param>
        /// <param name="medium">AIPhoneticPoint's medium.</param>
        public AIPhoneticPoint(string ipaChar, Sentence phoneticExplanation, Medium medium)
        {
            // All three values are stored as given, so any of them may be null.
            _IpaChar = ipaChar;
            _phoneticExplanation = phoneticExplanation;
            _medium = medium;
        }
    }
}
#endregion
