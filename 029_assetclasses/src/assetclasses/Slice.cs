using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Part of a sentence, from IndexStart to IndexEnd (inclusive).
    /// </summary>
    [Serializable]
    public class Slice
    {
        // Fields
        private int _indexStart;
        private int _indexEnd;

        /// <summary>
        /// Index of the first character.
        /// </summary>
        public int IndexStart
        {
            get { return _indexStart; }
            set { _indexStart = value; }
        }

        /// <summary>
        /// Index of the last character.
        /// </summary>
        public int IndexEnd
        {
            get { return _indexEnd; }
            set { _indexEnd = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Slice()
        {
        }
    }
}
#endregion
