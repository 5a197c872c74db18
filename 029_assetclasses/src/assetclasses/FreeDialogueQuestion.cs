using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Question of a free dialogue.
    /// </summary>
    [Serializable]
    public class FreeDialogueQuestion
    {
        // Fields
        private bool _startQuestion;
        private Collection<FreeDialogueMessage> _messages;
        private Collection<FreeDialoguePattern> _patterns;

        /// <summary>
        /// True for a starting question.
        /// </summary>
        public bool StartQuestion
        {
            get { return _startQuestion; }
            set { _startQuestion = value; }
        }

        /// <summary>
        /// Messages of the question.
        /// </summary>
        public Collection<FreeDialogueMessage> Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// Patterns of the answers.
        /// </summary>
        public Collection<FreeDialoguePattern> Patterns
        {
            get { return _patterns; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialogueQuestion()
        {
            _messages = new Collection<FreeDialogueMessage>();
            _patterns = new Collection<FreeDialoguePattern>();
        }
    }
}
#endregion
