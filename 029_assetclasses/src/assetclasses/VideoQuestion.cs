using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Question about a video.
    /// </summary>
    [Serializable]
    public class VideoQuestion
    {
        // Fields
        private Sentence _question;
        private Collection<Sentence> _goodAnswers;
        private Collection<Sentence> _badAnswers;

        /// <summary>
        /// The question.
        /// </summary>
        public Sentence Question
        {
            get { return _question; }
            set { _question = value; }
        }

        /// <summary>
        /// Good answers.
        /// </summary>
        public Collection<Sentence> GoodAnswers
        {
            get { return _goodAnswers; }
        }

        /// <summary>
        /// Bad answers.
        /// </summary>
        public Collection<Sentence> BadAnswers
        {
            get { return _badAnswers; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoQuestion()
        {
            _goodAnswers = new Collection<Sentence>();
            _badAnswers = new Collection<Sentence>();
        }
    }
}
#endregion
