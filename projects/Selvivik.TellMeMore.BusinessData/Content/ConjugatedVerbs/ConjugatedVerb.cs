/*
 * Describes one verb of the conjugation library: its name, its LibraryLevel, its translations and
 * one Conjugation per tense, all exposed as DataMember properties for serialization.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// A verb with its level, its translations and its conjugation in every tense.
    /// </summary>
    [DataContract]
    public class ConjugatedVerb
    {
        private string _verbName;
        private LibraryLevel _level;
        private Collection<string> _translations;
        private Collection<Conjugation> _conjugations;

        [DataMember]
        public string VerbName
        {
            get { return _verbName; }
            set { _verbName = value; }
        }

        [DataMember]
        public LibraryLevel Level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DataMember]
        public Collection<string> Translations
        {
            get { return _translations; }
            set { _translations = value; }
        }

        [DataMember]
        public Collection<Conjugation> Conjugations
        {
            get { return _conjugations; }
            set { _conjugations = value; }
        }

        /// <summary>
        /// An empty string and empty collections instead of null let a new verb be filled in
        /// directly. An object read back by DataContractSerializer skips this constructor and gets
        /// null for any member absent from the data.
        /// </summary>
        public ConjugatedVerb()
        {
            _verbName = string.Empty;
            // LibraryLevel.All remains the level until a caller sets a specific one.
            _level = LibraryLevel.All;
            _translations = new Collection<string>();
            _conjugations = new Collection<Conjugation>();
        }
    }
}
