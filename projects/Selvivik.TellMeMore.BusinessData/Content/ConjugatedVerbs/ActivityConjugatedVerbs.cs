/*
 * Holds the data of the conjugated verbs activity as a data contract: one instruction, the moods
 * of the conjugation table, each holding its own tenses, and the named levels offered for the verb
 * list.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// The conjugated verbs activity: its instruction, the moods and tenses of the conjugation table and the levels of the verb list.
    /// </summary>
    [DataContract]
    public class ActivityConjugatedVerbs : Activity
    {
        private Instruction _instruction;
        private Collection<ConjugationMood> _moods;
        private Collection<LibraryLevelName> _levels;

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
        public Collection<LibraryLevelName> Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }

        /// <summary>
        /// Every member starts non-null and empty, so a caller can add to Moods or Levels at once.
        /// DataContractSerializer rebuilds objects without running this constructor, so a member
        /// missing from the incoming data stays null.
        /// </summary>
        public ActivityConjugatedVerbs()
        {
            _instruction = new Instruction();
            _moods = new Collection<ConjugationMood>();
            _levels = new Collection<LibraryLevelName>();
        }
    }
}
