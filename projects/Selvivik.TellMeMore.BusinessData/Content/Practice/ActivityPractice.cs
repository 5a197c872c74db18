/*
 * Practice activity that extends ActivityWrittenExpression with one sample SubActivityPractice.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Practice
{
    using System.Runtime.Serialization;

    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;

    [DataContract]
    public class ActivityPractice : ActivityWrittenExpression
    {
        private SubActivityPractice _sample;

        [DataMember]
        public SubActivityPractice Sample
        {
            get { return _sample; }
            set { _sample = value; }
        }

        public ActivityPractice()
        {
            // A fresh sample brings its own empty source Sentence, so Sample.SourceSentence is not
            // null on a new activity.
            _sample = new SubActivityPractice();
        }
    }
}
