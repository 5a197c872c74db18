using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Describes how a business process method's content is kept for offline use: library level and name,
    /// the parameters that hold the activity id, sentence id(s) and translation language, and the business
    /// object type and method that produce the content.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpAspectAttribute : Attribute
    {
        private LibraryLevel _level;
        private string _name;
        private string _activityIdParameterName;
        private string _sentenceIdParameterName;
        private string _sentenceIdCollectionParameterName;
        private string _translationLanguageParameterName;
        private string _boMethod;
        private Type _boType;

        public LibraryLevel Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ActivityIdParameterName
        {
            get { return _activityIdParameterName; }
            set { _activityIdParameterName = value; }
        }

        public string SentenceIdParameterName
        {
            get { return _sentenceIdParameterName; }
            set { _sentenceIdParameterName = value; }
        }

        public string SentenceIdCollectionParameterName
        {
            get { return _sentenceIdCollectionParameterName; }
            set { _sentenceIdCollectionParameterName = value; }
        }

        public string TranslationLanguageParameterName
        {
            get { return _translationLanguageParameterName; }
            set { _translationLanguageParameterName = value; }
        }

        public string BoMethod
        {
            get { return _boMethod; }
            set { _boMethod = value; }
        }

        public Type BoType
        {
            get { return _boType; }
            set { _boType = value; }
        }
    }
}
