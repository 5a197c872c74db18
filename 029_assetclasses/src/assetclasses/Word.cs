using System;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Word placed in a letter grid.
    /// </summary>
    [Serializable]
    public class Word
    {
        // Fields
        private int _line;
        private int _column;
        private int _length;
        private TextOrientation _orientation;
        private Sentence _wordInfos;

        /// <summary>
        /// Line of the first letter.
        /// </summary>
        public int Line
        {
            get { return _line; }
            set { _line = value; }
        }

        /// <summary>
        /// Column of the first letter.
        /// </summary>
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        /// <summary>
        /// Number of letters.
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Direction of the word.
        /// </summary>
        public TextOrientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// The word and its information.
        /// </summary>
        public Sentence WordInfos
        {
            get { return _wordInfos; }
            set { _wordInfos = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Word()
        {
        }
    }
}
#endregion
