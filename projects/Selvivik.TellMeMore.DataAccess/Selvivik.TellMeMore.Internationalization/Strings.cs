using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Internationalization
{
    /// <summary>
    /// Translated interface strings, read through DaResource (resource cache, then the
    /// Global.xml file of the language). A string missing in the requested language is looked up
    /// in its fallback languages, then in the default languages; when none has it, the key itself
    /// is returned, so the result is never null or empty.
    /// </summary>
    public sealed class Strings
    {
        /// <summary>
        /// The single instance.
        /// </summary>
        public static Strings Instance
        {
            get { return Singleton<Strings>.Instance; }
        }

        private Strings()
        {
        }

        /// <summary>
        /// Gets the string of the given key in the given language or, failing that, in its
        /// fallback and default languages. Returns the key when no language has it.
        /// </summary>
        public string GetString(string key, string languageId)
        {
            return GetString(key, GetLanguages(languageId));
        }

        /// <summary>
        /// Gets the string of the given key in the first of the languages that has it. Returns the
        /// key when none has it.
        /// </summary>
        public string GetString(string key, Collection<string> languageIds)
        {
            IDaResource resources = DaResourceFactory.CreateFactory();
            foreach (string languageId in languageIds)
            {
                try
                {
                    string value = resources.GetResource(languageId, key);
                    if (!String.IsNullOrEmpty(value))
                    {
                        return value;
                    }
                }
                catch (DataAccessException exception)
                {
                    LogDAFactory.Current.Error("Error while reading the string " + key + " for language " + languageId, exception);
                }
            }
            return key;
        }

        /// <summary>
        /// Gets the string of the given numeric resource id in the given language or, failing
        /// that, in its fallback and default languages. Returns the id when no language has it.
        /// </summary>
        public string GetString(int resourceId, string languageId)
        {
            IDaResource resources = DaResourceFactory.CreateFactory();
            foreach (string language in GetLanguages(languageId))
            {
                try
                {
                    string value = resources.GetResource(language, resourceId);
                    if (!String.IsNullOrEmpty(value))
                    {
                        return value;
                    }
                }
                catch (DataAccessException exception)
                {
                    LogDAFactory.Current.Error("Error while reading the string " + resourceId.ToString(CultureInfo.InvariantCulture) + " for language " + language, exception);
                }
            }
            return resourceId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The requested language, its fallbacks and the default languages; only the requested
        /// language when the fallback list cannot be read.
        /// </summary>
        private static Collection<string> GetLanguages(string languageId)
        {
            try
            {
                return FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(languageId);
            }
            catch (DataAccessException exception)
            {
                LogDAFactory.Current.Error("Error while reading the fallback languages of " + languageId, exception);
                Collection<string> languages = new Collection<string>();
                languages.Add(languageId);
                return languages;
            }
        }
    }
}
