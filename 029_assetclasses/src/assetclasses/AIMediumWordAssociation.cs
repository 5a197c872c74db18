using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIMediumWordAssociation exercise.
    /// </summary>
    [Serializable]
    public class AIMediumWordAssociation : AIBase
    {
        // Fields
        private Collection<Sentence> _words;
        /// <summary>
        /// The medium is paired with the words of the exercise.
        /// </summary>
        private Medium _medium;

        /// <summary>
        /// Collection of words.
        /// </summary>
        public Collection<Sentence> Words
        {
            // Getter only, but the returned collection itself can be changed by callers.
            get { return _words; }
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
        public AIMediumWordAssociation()
            : base()
        {
            // The default constructor creates an empty medium and word list, so AddWord works at
            // once.
            _medium = new Medium();
            _words = new Collection<Sentence>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="medium">Medium of the exercise.</param>
        /// <param name="words">Collection of words of the exercise.</param>
        public AIMediumWordAssociation(Medium medium, Collection<Sentence> words)
        {
            // Stores the given references without copying. A null words collection makes AddWord
            // and ClearWords throw.
            _medium = medium;
            _words = words;
        }

        /// <summary>
        /// Allow to add a word to the collection of words.
        /// </summary>
        /// <param name="word">New word.</param>
        public void AddWord(Sentence word)
        {
            _words.Add(word);
        }

        /// <summary>
        /// Allow to clear the collection of words.
        /// </summary>
        public void ClearWords()
        {
            _words.Clear();
        }
    }
}
#endregion
