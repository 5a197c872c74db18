using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIDictation exercise.
    /// </summary>
    [Serializable]
    public class AIDictation : AIBase
    {
        // Fields
        private Collection<DictationSentence> _sentences;
        private Collection<char> _letters;

        /// <summary>
        /// Sentences.
        /// </summary>
        public Collection<DictationSentence> Sentences
        {
            get { return _sentences; }
        }

        /// <summary>
        /// Letters.
        /// </summary>
        public Collection<char> Letters
        {
            get { return _letters; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIDictation()
            : base()
        {
            _sentences = new Collection<DictationSentence>();
            _letters = new Collection<char>();
        }
    }
}
#endregion
