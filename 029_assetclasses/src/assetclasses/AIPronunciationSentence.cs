using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIPronunciationSentence exercise.
    /// </summary>
    [Serializable]
    public class AIPronunciationSentence : AIBase
    {
        // Fields
        private Collection<Sentence> _sentences;

        /// <summary>
        /// Sentences.
        /// </summary>
        public Collection<Sentence> Sentences
        {
            get { return _sentences; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIPronunciationSentence()
            : base()
        {
            _sentences = new Collection<Sentence>();
        }
    }
}
#endregion
