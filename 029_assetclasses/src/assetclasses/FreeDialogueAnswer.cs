using System;
using System.Collections.ObjectModel;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Answer of the computer in a free dialogue.
    /// </summary>
    [Serializable]
    public class FreeDialogueAnswer
    {
        // Fields
        private int _nextQuestion;
        private FreeDialogueAnswerStatus _status;
        private Collection<FreeDialogueMessage> _answers;

        /// <summary>
        /// Index of the next question.
        /// </summary>
        public int NextQuestion
        {
            get { return _nextQuestion; }
            set { _nextQuestion = value; }
        }

        /// <summary>
        /// Status of the answer.
        /// </summary>
        public FreeDialogueAnswerStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Messages of the answer.
        /// </summary>
        public Collection<FreeDialogueMessage> Answers
        {
            get { return _answers; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialogueAnswer()
        {
            _answers = new Collection<FreeDialogueMessage>();
        }
    }
}
#endregion
