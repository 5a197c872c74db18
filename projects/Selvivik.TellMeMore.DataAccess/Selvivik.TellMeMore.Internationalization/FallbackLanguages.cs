using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Internationalization
{
    /// <summary>
    /// Builds the ordered language lists used to look up translated texts: the requested language
    /// first, then its alternatives of p_languages_alternatives (cached by DaResource).
    /// Each call returns a new list, which the caller may change.
    /// </summary>
    public sealed class FallbackLanguages
    {
        /// <summary>
        /// The single instance.
        /// </summary>
        public static FallbackLanguages Instance
        {
            get { return Singleton<FallbackLanguages>.Instance; }
        }

        private FallbackLanguages()
        {
        }

        /// <summary>
        /// The language followed by its fallback languages.
        /// </summary>
        /// <param name="languageId">The requested language, kept at index 0.</param>
        public Collection<string> GetFallbackTranslationLanguages(string languageId)
        {
            Collection<string> languages = new Collection<string>();
            languages.Add(languageId);
            if (!String.IsNullOrEmpty(languageId))
            {
                AddLanguages(languages, DaResourceFactory.CreateFactory().GetFallbackLanguages(languageId));
            }
            return languages;
        }

        /// <summary>
        /// The language and its fallback languages, then the language of the discipline, so that a
        /// text can still be found when no translation exists.
        /// </summary>
        /// <param name="languageId">The requested language, kept at index 0.</param>
        /// <param name="disciplineLanguageId">The language the discipline teaches.</param>
        public Collection<string> GetFallbackTranslationLanguages(string languageId, string disciplineLanguageId)
        {
            Collection<string> languages = GetFallbackTranslationLanguages(languageId);
            AddLanguage(languages, disciplineLanguageId);
            return languages;
        }

        /// <summary>
        /// The language and its fallback languages, then the default languages (the alternatives
        /// stored for the empty language id).
        /// </summary>
        /// <param name="languageId">The requested language, kept at index 0.</param>
        public Collection<string> GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(string languageId)
        {
            Collection<string> languages = GetFallbackTranslationLanguages(languageId);
            AddLanguages(languages, DaResourceFactory.CreateFactory().GetFallbackLanguages(string.Empty));
            return languages;
        }

        private static void AddLanguages(Collection<string> languages, Collection<string> fallbacks)
        {
            if (fallbacks == null)
            {
                return;
            }
            foreach (string language in fallbacks)
            {
                AddLanguage(languages, language);
            }
        }

        private static void AddLanguage(Collection<string> languages, string language)
        {
            if (!String.IsNullOrEmpty(language) && !languages.Contains(language))
            {
                languages.Add(language);
            }
        }
    }
}
