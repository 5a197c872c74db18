using System;
using System.Collections;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Question of a dialogue.
    /// </summary>
    [Serializable]
    public class DialogueQuestion
    {
        // Fields
        private Sentence _computerQuestion;
        private Hashtable _media;
        private Collection<DialogueAnswer> _goodAnswers;
        private Collection<DialogueAnswer> _badAnswers;

        /// <summary>
        /// Question of the computer.
        /// </summary>
        public Sentence ComputerQuestion
        {
            get { return _computerQuestion; }
            set { _computerQuestion = value; }
        }

        /// <summary>
        /// Medium per MediumType.
        /// </summary>
        public Hashtable Media
        {
            get { return _media; }
        }

        /// <summary>
        /// Good answers.
        /// </summary>
        public Collection<DialogueAnswer> GoodAnswers
        {
            get { return _goodAnswers; }
        }

        /// <summary>
        /// Bad answers.
        /// </summary>
        public Collection<DialogueAnswer> BadAnswers
        {
            get { return _badAnswers; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DialogueQuestion()
        {
            _media = new Hashtable();
            _goodAnswers = new Collection<DialogueAnswer>();
            _badAnswers = new Collection<DialogueAnswer>();
        }
    }
}
#endregion
