using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Dialogue pattern.
    /// </summary>
    [Serializable]
    public class FreeDialoguePattern
    {
        // Fields
        private string _transcription;
        /// <summary>
        /// Answers and suggested answers are separate lists.
        /// </summary>
        private Collection<FreeDialogueAnswer> _answers;
        /// <summary>
        /// GoodPattern stays false until set.
        /// </summary>
        private bool _goodPattern;
        private Collection<Sentence> _suggestedAnswers;

        /// <summary>
        /// The pattern's transcription.
        /// </summary>
        public string Transcription
        {
            get { return _transcription; }
            set { _transcription = value; }
        }

        /// <summary>
        /// Collection of answers.
        /// </summary>
        public Collection<FreeDialogueAnswer> Answers
        {
            get { return _answers; }
        }

        /// <summary>
        /// Indicate if the pattern is a good pattern.
        /// </summary>
        public bool GoodPattern
        {
            get { return _goodPattern; }
            set { _goodPattern = value; }
        }

        /// <summary>
        /// Suggested answers.
        /// </summary>
        public Collection<Sentence> SuggestedAnswers
        {
            get { return _suggestedAnswers; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialoguePattern()
        {
            // The transcription starts empty, not null, and both lists start empty.
            _transcription = string.Empty;
            _answers = new Collection<FreeDialogueAnswer>();
            _suggestedAnswers = new Collection<Sentence>();
        }

        /// <summary>
        /// Allow to add a answer to the collection of answers.
        /// </summary>
        /// <param name="freeDialogueAnswer">New answer.</param>
        public void AddAnswer(FreeDialogueAnswer freeDialogueAnswer)
        {
            // Duplicates are allowed and order is kept.
            _answers.Add(freeDialogueAnswer);
        }

        /// <summary>
        /// Allow to clear the collection of answers.
        /// </summary>
        public void ClearAnswer()
        {
            _answers.Clear();
        }

        /// <summary>
        /// Allow to add a suggestion to the collection of suggested answers.
        /// </summary>
        /// <param name="suggestedAnswer">New suggestion.</param>
        public void AddSuggestedAnswer(Sentence suggestedAnswer)
        {
            // Duplicates are allowed and order is kept.
            _suggestedAnswers.Add(suggestedAnswer);
        }

        /// <summary>
        /// Allow to clear the collection of suggestions.
        /// </summary>
        public void ClearSuggestedAnswer()
        {
            _suggestedAnswers.Clear();
        }
    }
}
#endregion
