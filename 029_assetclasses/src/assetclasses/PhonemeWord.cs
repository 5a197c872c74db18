using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Word of a phoneme exercise.
    /// </summary>
    [Serializable]
    public class PhonemeWord
    {
        // Fields
        private Sentence _word;
        private Collection<Sentence> _sentences;

        /// <summary>
        /// The word.
        /// </summary>
        public Sentence Word
        {
            get { return _word; }
            set { _word = value; }
        }

        /// <summary>
        /// Sentences using the word.
        /// </summary>
        public Collection<Sentence> Sentences
        {
            get { return _sentences; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PhonemeWord()
        {
            _sentences = new Collection<Sentence>();
        }
    }
}
#endregion
