using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIWordsGrid exercise.
    /// </summary>
    [Serializable]
    public class AIWordsGrid : AIBase
    {
        // Fields
        private int _size;
        private Collection<Word> _words;
        private Collection<GridLetter> _gridLetters;
        private Collection<char> _letters;

        /// <summary>
        /// Size of the grid.
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Words.
        /// </summary>
        public Collection<Word> Words
        {
            get { return _words; }
        }

        /// <summary>
        /// Letters of the grid.
        /// </summary>
        public Collection<GridLetter> GridLetters
        {
            get { return _gridLetters; }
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
        public AIWordsGrid()
            : base()
        {
            _words = new Collection<Word>();
            _gridLetters = new Collection<GridLetter>();
            _letters = new Collection<char>();
        }
    }
}
#endregion
