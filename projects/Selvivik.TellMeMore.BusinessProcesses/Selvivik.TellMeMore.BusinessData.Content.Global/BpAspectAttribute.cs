using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Describes the library content a business process method reads: its level, its name, the
    /// parameters holding the activity, sentence and translation language, and the business object
    /// method behind it. Plain marker: the aspect weaver that acted on it is not part of the build, so
    /// the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpAspectAttribute : Attribute
    {
        public LibraryLevel Level { get; set; }

        public string Name { get; set; }

        public string ActivityIdParameterName { get; set; }

        public string SentenceIdParameterName { get; set; }

        public string SentenceIdCollectionParameterName { get; set; }

        public string TranslationLanguageParameterName { get; set; }

        public string BoMethod { get; set; }

        public Type BoType { get; set; }
    }
}
