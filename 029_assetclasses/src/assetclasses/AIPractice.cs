using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIPractice exercise.
    /// </summary>
    [Serializable]
    public class AIPractice : AIBase
    {
        // Fields
        int _instructionType;
        /// <summary>
        /// Letters are kept in insertion order and duplicates are allowed.
        /// </summary>
        Collection<char> _letters;
        PracticeSentence _example;
        Collection<PracticeSentence> _sentences;

        /// <summary>
        /// Instructional type.
        /// </summary>
        public int Instructiontype
        {
            // Instructiontype is a plain int with no range check.
            get { return _instructionType; }
            set { _instructionType = value; }
        }

        /// <summary>
        /// Collection of letters.
        /// </summary>
        public Collection<char> Letters
        {
            get { return _letters; }
        }

        /// <summary>
        /// Example of the exercise.
        /// </summary>
        public PracticeSentence Example
        {
            get { return _example; }
            set { _example = value; }
        }

        /// <summary>
        /// Collection of sentences.
        /// </summary>
        public Collection<PracticeSentence> Sentences
        {
            get { return _sentences; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIPractice()
            : base()
        {
            // The default constructor leaves the instruction type at 0.
            _example = new PracticeSentence();
            _sentences = new Collection<PracticeSentence>();
            _letters = new Collection<char>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">The instructional type of the exercise.</param>
        /// <param name="example">The example of the exercise.</param>
        public AIPractice(int type, PracticeSentence example)
        {
            // The example is kept by reference. The two lists are always created here, so they are
            // never null.
            _instructionType = type;
            _example = example;
            _letters = new Collection<char>();
            _sentences = new Collection<PracticeSentence>();
        }

        /// <summary>
        /// Allow to add a letter to the collection of letters.
        /// </summary>
        /// <param name="letter">A letter.</param>
        public void AddLetter(char letter)
        {
            _letters.Add(letter);
        }

        /// <summary>
        /// Allow to clear the collection of letters.
        /// </summary>
        public void ClearLetters()
        {
            _letters.Clear();
        }

        /// <summary>
        /// Allow to add sentence to collection of sentences.
        /// </summary>
        /// <param name="sentence">A sentence.</param>
        public void AddSentence(PracticeSentence sentence)
        {
            // Duplicates are allowed and order is kept.
            _sentences.Add(sentence);
        }

        /// <summary>
        /// Allow to clear the collection of sentences.
        /// </summary>
        public void ClearSentence()
        {
            _sentences.Clear();
        }
    }
}
#endregion
