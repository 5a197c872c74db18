/*
 * Practice sub-activity that adds a source Sentence to SubActivityWrittenExpression;
 * ActivityPractice holds one of these as its Sample.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Practice
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;

    [DataContract]
    public class SubActivityPractice : SubActivityWrittenExpression
    {
        private Sentence _sourceSentence;

        [DataMember]
        public Sentence SourceSentence
        {
            get { return _sourceSentence; }
            set { _sourceSentence = value; }
        }

        public SubActivityPractice()
        {
            // A fresh Sentence with an empty id, an empty translation and empty collections, so
            // the source sentence is not null on a new instance.
            _sourceSentence = new Sentence();
        }
    }
}
