namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of every activity content: the course language and speech-recognition language of the
    /// activity, its keyboard, how many subactivities and items it holds, and its links.
    /// </summary>
    [DataContract]
    public class Activity
    {
        private string _courseLanguage;

        private int _recoLanguageId;

        private Keyboard _keyboardCharacters;

        private int _numberOfSubActivities;

        private int _numberOfItems;

        private bool _translationEnabled;

        private Collection<Link> _links;

        /// <summary>
        /// Culture name of the language taught by the activity.
        /// </summary>
        [DataMember]
        public string CourseLanguage
        {
            get { return _courseLanguage; }
            set { _courseLanguage = value; }
        }

        /// <summary>
        /// Language id given to the speech recognition engine.
        /// </summary>
        [DataMember]
        public int RecoLanguageId
        {
            get { return _recoLanguageId; }
            set { _recoLanguageId = value; }
        }

        /// <summary>
        /// Special characters offered to the learner; null when the activity has no keyboard.
        /// </summary>
        [DataMember]
        public Keyboard KeyboardCharacters
        {
            get { return _keyboardCharacters; }
            set { _keyboardCharacters = value; }
        }

        [DataMember]
        public int NumberOfSubActivities
        {
            get { return _numberOfSubActivities; }
            set { _numberOfSubActivities = value; }
        }

        [DataMember]
        public int NumberOfItems
        {
            get { return _numberOfItems; }
            set { _numberOfItems = value; }
        }

        /// <summary>
        /// Whether translations are offered for this activity.
        /// </summary>
        [DataMember]
        public bool TranslationEnabled
        {
            get { return _translationEnabled; }
            set { _translationEnabled = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Link> Links
        {
            get { return _links; }
            set { _links = value; }
        }

        /// <summary>
        /// Starts with an empty language, an empty keyboard and an empty link list.
        /// </summary>
        public Activity()
        {
            _courseLanguage = string.Empty;
            _keyboardCharacters = new Keyboard();
            _links = new Collection<Link>();
        }
    }
}
