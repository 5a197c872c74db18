/*
 * Serializable data pairing a tense with its conjugation lines; both data members start as new
 * objects, so a fresh instance has no null member, though the setters accept any value, null
 * included.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// The conjugation of a verb in one tense: one line per person.
    /// </summary>
    [DataContract]
    public class Conjugation
    {
        /// <summary>
        /// The tense carries its mood id and tense id, which together identify it.
        /// </summary>
        private ConjugationTense _tense;
        private Collection<ConjugationLine> _conjugationLines;

        [DataMember]
        public ConjugationTense Tense
        {
            get { return _tense; }
            set { _tense = value; }
        }

        [DataMember]
        public Collection<ConjugationLine> ConjugationLines
        {
            get { return _conjugationLines; }
            set { _conjugationLines = value; }
        }

        public Conjugation()
        {
            _tense = new ConjugationTense();
            _conjugationLines = new Collection<ConjugationLine>();
        }
    }
}
