using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIDialogue exercise.
    /// </summary>
    [Serializable]
    public class AIDialogue : AIBase
    {
        // Fields
        private Collection<DialogueQuestion> _questions;
        private bool _canBeUsedInComprehensionMode;

        /// <summary>
        /// Questions.
        /// </summary>
        public Collection<DialogueQuestion> Questions
        {
            get { return _questions; }
        }

        /// <summary>
        /// True when usable in comprehension mode.
        /// </summary>
        public bool CanBeUsedInComprehensionMode
        {
            get { return _canBeUsedInComprehensionMode; }
            set { _canBeUsedInComprehensionMode = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIDialogue()
            : base()
        {
            _questions = new Collection<DialogueQuestion>();
        }
    }
}
#endregion
