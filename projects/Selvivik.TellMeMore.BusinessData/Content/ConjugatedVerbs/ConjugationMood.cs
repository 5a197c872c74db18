/*
 * Groups the tenses of one mood under a Sentence title and a numeric MoodId;
 * ActivityConjugatedVerbs.Moods holds these.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// A mood of the conjugation table, numbered by its position, with its tenses.
    /// </summary>
    [DataContract]
    public class ConjugationMood
    {
        /// <summary>
        /// The constructor leaves this at 0, so the code building the table must assign the
        /// position number.
        /// </summary>
        private int _moodId;
        private Sentence _title;
        private Collection<ConjugationTense> _tenses;

        [DataMember]
        public int MoodId
        {
            get { return _moodId; }
            set { _moodId = value; }
        }

        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [DataMember]
        public Collection<ConjugationTense> Tenses
        {
            get { return _tenses; }
            set { _tenses = value; }
        }

        /// <summary>
        /// Title and Tenses start as fresh empty objects, while MoodId stays 0.
        /// </summary>
        public ConjugationMood()
        {
            _title = new Sentence();
            _tenses = new Collection<ConjugationTense>();
        }
    }
}
