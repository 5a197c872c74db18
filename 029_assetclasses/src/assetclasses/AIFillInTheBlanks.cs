using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIFillInTheBlanks exercise.
    /// </summary>
    [Serializable]
    public class AIFillInTheBlanks : AIBase
    {
        // Fields
        private Collection<Sentence> _sentences;

        /// <summary>
        /// Collection of sentences.
        /// </summary>
        public Collection<Sentence> Sentences
        {
            // Getter only, but callers can change the returned list.
            get { return _sentences; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIFillInTheBlanks()
            : base()
        {
            // Starts empty so AddSentence works at once.
            _sentences = new Collection<Sentence>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sentences">Collection of sentences of the exercise.</param>
        public AIFillInTheBlanks(Collection<Sentence> sentences)
        {
            // Keeps the caller's collection without copying. With null, AddSentence and
            // ClearSentences throw.
            _sentences = sentences;
        }

        /// <summary>
        /// Allow to add a sentence to the collection of sentences.
        /// </summary>
        /// <param name="sentence">New sentence.</param>
        public void AddSentence(Sentence sentence)
        {
            _sentences.Add(sentence);
        }

        /// <summary>
        /// Allow to clear the collection of sentences.
        /// </summary>
        public void ClearSentences()
        {
            // Empties the shared collection, including one supplied through the constructor.
            _sentences.Clear();
        }
    }
}
#endregion
