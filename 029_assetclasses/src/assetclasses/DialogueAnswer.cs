using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Answer of a dialogue.
    /// </summary>
    [Serializable]
    public class DialogueAnswer
    {
        // Fields
        private Sentence _computerAnswer;
        private Collection<Sentence> _locutions;
        private int _nextQuestion;
        private bool _canBeUsedInComprehensionMode;

        /// <summary>
        /// Answer of the computer.
        /// </summary>
        public Sentence ComputerAnswer
        {
            get { return _computerAnswer; }
            set { _computerAnswer = value; }
        }

        /// <summary>
        /// Locutions of the answer.
        /// </summary>
        public Collection<Sentence> Locutions
        {
            get { return _locutions; }
        }

        /// <summary>
        /// Index of the next question.
        /// </summary>
        public int NextQuestion
        {
            get { return _nextQuestion; }
            set { _nextQuestion = value; }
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
        public DialogueAnswer()
        {
            _locutions = new Collection<Sentence>();
        }
    }
}
#endregion
