using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIRightWord exercise.
    /// </summary>
    [Serializable]
    public class AIRightWord : AIBase
    {
        // Fields
        private Sentence _sentence;
        private Collection<Sentence> _badCandidates;
        private Collection<string> _badCandidatesTranscription;

        /// <summary>
        /// The sentence.
        /// </summary>
        public Sentence Sentence
        {
            get { return _sentence; }
            set { _sentence = value; }
        }

        /// <summary>
        /// Bad candidates.
        /// </summary>
        public Collection<Sentence> BadCandidates
        {
            get { return _badCandidates; }
        }

        /// <summary>
        /// Transcriptions of the bad candidates.
        /// </summary>
        public Collection<string> BadCandidatesTranscription
        {
            get { return _badCandidatesTranscription; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIRightWord()
            : base()
        {
            _badCandidates = new Collection<Sentence>();
            _badCandidatesTranscription = new Collection<string>();
        }
    }
}
#endregion
