using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Medium with a text.
    /// </summary>
    [Serializable]
    public class MediumText : Medium
    {
        // Fields
        private Sentence _text;

        /// <summary>
        /// Text of the medium.
        /// </summary>
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MediumText()
            : base()
        {
        }
    }
}
#endregion
