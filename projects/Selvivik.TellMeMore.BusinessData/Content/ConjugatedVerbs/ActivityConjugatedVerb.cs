using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// The conjugation of one verb, opened from the verb list: the instruction and moods of the list and the id of the verb.
    /// </summary>
    [DataContract]
    public class ActivityConjugatedVerb : Activity
    {
        private Instruction _instruction;
        private Collection<ConjugationMood> _moods;
        private SelvivikId _verbId;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        [DataMember]
        public Collection<ConjugationMood> Moods
        {
            get { return _moods; }
            set { _moods = value; }
        }

        [DataMember]
        public SelvivikId VerbId
        {
            get { return _verbId; }
            set { _verbId = value; }
        }

        public ActivityConjugatedVerb()
        {
            _instruction = new Instruction();
            _moods = new Collection<ConjugationMood>();
            _verbId = SelvivikId.Empty;
        }
    }
}
