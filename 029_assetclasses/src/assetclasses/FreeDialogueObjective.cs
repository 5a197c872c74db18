using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Objective of a free dialogue.
    /// </summary>
    [Serializable]
    public class FreeDialogueObjective
    {
        // Fields
        private Collection<FreeDialogueQuestion> _questions;
        private Collection<FreeDialoguePattern> _patterns;

        /// <summary>
        /// Questions.
        /// </summary>
        public Collection<FreeDialogueQuestion> Questions
        {
            get { return _questions; }
        }

        /// <summary>
        /// Patterns common to the questions.
        /// </summary>
        public Collection<FreeDialoguePattern> Patterns
        {
            get { return _patterns; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialogueObjective()
        {
            _questions = new Collection<FreeDialogueQuestion>();
            _patterns = new Collection<FreeDialoguePattern>();
        }
    }
}
#endregion
