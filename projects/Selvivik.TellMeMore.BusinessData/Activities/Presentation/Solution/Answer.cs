/*
 * Shapes for sending expected solutions. Two Answer subclasses carry lists of sentences, either
 * plain or with end-of-line data, and CorrectAnswer gathers any number of Answer objects. Each
 * constructor starts its list empty rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;

namespace Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution
{
    [DataContract]
    public class AnswerSentences : Answer
    {
        private Collection<Sentence> _sentences ;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> Sentences
        {
            get { return _sentences; }
            set { _sentences = value; }
        }

        public AnswerSentences()
        {
            TypeOfAnswer = AnswerType.Sentence;
            _sentences = new Collection<Sentence>();
        }
    }

    [DataContract]
    public class AnswerSentencesWithEndOfLine : Answer
    {
        private Collection<SentenceWithEndOfLine> _sentences ;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SentenceWithEndOfLine> Sentences
        {
            get { return _sentences; }
            set { _sentences = value; }
        }

        public AnswerSentencesWithEndOfLine()
        {
            // Both sentence classes set AnswerType.Sentence, so TypeOfAnswer alone cannot tell
            // them apart; the runtime type, or the element type of Sentences, does.
            TypeOfAnswer = AnswerType.Sentence;
            _sentences = new Collection<SentenceWithEndOfLine>();
        }
    }

    /// <summary>
    /// A new CorrectAnswer has an empty Answers list, not null, so callers can add answers to it
    /// straight away.
    /// </summary>
    [DataContract]
    public class CorrectAnswer
    {
        private Collection<Answer> _answers;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Answer> Answers
        {
            get { return _answers; }
            set { _answers = value; }
        }

        public CorrectAnswer()
        {
            _answers = new Collection<Answer>();
        }
    }
}
