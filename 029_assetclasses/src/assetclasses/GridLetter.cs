using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Letter of a letter grid.
    /// </summary>
    [Serializable]
    public class GridLetter
    {
        // Fields
        private int _line;
        private int _column;
        private char _letter;

        /// <summary>
        /// Line of the letter.
        /// </summary>
        public int Line
        {
            get { return _line; }
            set { _line = value; }
        }

        /// <summary>
        /// Column of the letter.
        /// </summary>
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        /// <summary>
        /// The letter.
        /// </summary>
        public char Letter
        {
            get { return _letter; }
            set { _letter = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GridLetter()
        {
        }
    }
}
#endregion
