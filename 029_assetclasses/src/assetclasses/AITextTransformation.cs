using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AITextTransformation exercise.
    /// </summary>
    [Serializable]
    public class AITextTransformation : AIBase
    {
        // Fields
        private int _instructiontype;
        private Collection<PracticeSentence> _sentences;
        private Collection<bool> _newLineSourceSentences;
        private Collection<char> _letters;

        /// <summary>
        /// Instruction type.
        /// </summary>
        public int Instructiontype
        {
            get { return _instructiontype; }
            set { _instructiontype = value; }
        }

        /// <summary>
        /// Sentences.
        /// </summary>
        public Collection<PracticeSentence> Sentences
        {
            get { return _sentences; }
        }

        /// <summary>
        /// True when a sentence is followed by an end of line.
        /// </summary>
        public Collection<bool> NewLineSourceSentences
        {
            get { return _newLineSourceSentences; }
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
        public AITextTransformation()
            : base()
        {
            _sentences = new Collection<PracticeSentence>();
            _newLineSourceSentences = new Collection<bool>();
            _letters = new Collection<char>();
        }
    }
}
#endregion
