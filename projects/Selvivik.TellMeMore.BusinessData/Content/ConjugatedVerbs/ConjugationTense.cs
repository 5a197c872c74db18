using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// A tense of a mood; TenseId restarts at 0 in each mood, so a tense is known by the pair (MoodId, TenseId).
    /// </summary>
    [DataContract]
    public class ConjugationTense
    {
        private int _moodId;
        private int _tenseId;
        private Sentence _title;

        [DataMember]
        public int MoodId
        {
            get { return _moodId; }
            set { _moodId = value; }
        }

        [DataMember]
        public int TenseId
        {
            get { return _tenseId; }
            set { _tenseId = value; }
        }

        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public ConjugationTense()
        {
            _title = new Sentence();
        }
    }
}
