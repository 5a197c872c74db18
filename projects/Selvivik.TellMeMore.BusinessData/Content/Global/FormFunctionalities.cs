/*
 * Carries four independent flags telling which actions a contextual form offers: listening to it,
 * conjugating it, practising its pronunciation and translating it. Each flag is a plain DataMember
 * with no logic behind it.
 */
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// What the learner can do with a contextual form: hear it, conjugate it, practise its pronunciation, translate it.
    /// </summary>
    [DataContract]
    public class FormFunctionalities
    {
        /// <summary>
        /// The class has no constructor, so all four flags start false: a new instance offers
        /// nothing until each flag is switched on.
        /// </summary>
        private bool _audioAvailable;
        private bool _conjugationAvailable;
        private bool _pronunciationAvailable;
        private bool _translationAvailable;

        [DataMember]
        public bool AudioAvailable
        {
            get { return _audioAvailable; }
            set { _audioAvailable = value; }
        }

        [DataMember]
        public bool ConjugationAvailable
        {
            get { return _conjugationAvailable; }
            set { _conjugationAvailable = value; }
        }

        [DataMember]
        public bool PronunciationAvailable
        {
            get { return _pronunciationAvailable; }
            set { _pronunciationAvailable = value; }
        }

        [DataMember]
        public bool TranslationAvailable
        {
            get { return _translationAvailable; }
            set { _translationAvailable = value; }
        }
    }
}
