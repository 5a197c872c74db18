using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIRolePlaying exercise: a dubbing of the video support it links to.
    /// </summary>
    [Serializable]
    public class AIRolePlaying : AIBase
    {
        // Fields
        private int _characterIndex;

        /// <summary>
        /// Key, in the characters of the linked video support, of the character the learner plays.
        /// </summary>
        public int CharacterIndex
        {
            get { return _characterIndex; }
            set { _characterIndex = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIRolePlaying()
            : base()
        {
        }
    }
}
#endregion
