using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Paragraph of a script.
    /// </summary>
    [Serializable]
    public class Paragraph
    {
        // Fields
        private Sentence _text;
        private int _characterId;

        /// <summary>
        /// Text of the paragraph.
        /// </summary>
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Id of the speaking character.
        /// </summary>
        public int CharacterId
        {
            get { return _characterId; }
            set { _characterId = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Paragraph()
        {
        }
    }
}
#endregion
