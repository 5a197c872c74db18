namespace Selvivik.TellMeMore.ContentAccess
{
    using System;
    using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.TellMeMore.Cache.Content;
    using Selvivik.TellMeMore.Cache.Manager.Content;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Internationalization;
    using Selvivik.Log;

    /// <summary>
    /// Provide static methods for accessing glossary data.
    /// </summary>
    public static class GlossaryAccess
    {
        /// <summary>
        /// Defines the neutral forms file.
        /// </summary>
        private const string NeutralFormsFile = "Glossary.di";

        /// <summary>
        /// Defines the letter file.
        /// </summary>
        private const string LettersFile = "Letters.di";

        /// <summary>
        /// Defines the levels file.
        /// </summary>
        private const string LevelsFile = "Levels.di";

        /// <summary>
        /// Gets a glossary sound using a <see cref="GetGlossaryBasePath"/>.
        /// </summary>
        /// <param name="glossaryId">Id of the wanted glossary.</param>
        /// <param name="soundId">Id of the wanted sound.</param>
        /// <returns>A <see cref="Sound"/> instance.</returns>
        public static Sound GetGlossarySound(SelvivikId glossaryId, int soundId)
        {
            // Every glossary read goes through the loader, so the cache is checked first and the
            // content files are read only on a miss. A null result means the glossary has no sound
            // for this id, or the sound has zero size.
            return (Sound)GlossaryLoader.Instance.GetGlossaryItem(
                ContentCacheType.GlossarySounds,
                glossaryId,
                soundId);
        }

        /// <summary>
        /// Gets a glossary translation using a <see cref="GetGlossaryBasePath"/>.
        /// </summary>
        /// <param name="glossaryId">Id of the wanted glossary.</param>
        /// <param name="nfId">Id of the wanted neutral form translation.</param>
        /// <returns>A <see cref="TranslationDictionary"/> instance.</returns>
        public static TranslationDictionary GetGlossaryTranslation(SelvivikId glossaryId, int nfId)
        {
            // Throws ContentAccessException when the neutral form id is absent from the glossary.
            // Returns null when that neutral form has no translation.
            return (TranslationDictionary)GlossaryLoader.Instance.GetGlossaryItem(
                ContentCacheType.GlossaryTranslations,
                glossaryId,
                nfId);
        }

        /// <summary>
        /// Gets a glossary neutral form using a <see cref="GetGlossaryBasePath"/>.
        /// </summary>
        /// <param name="glossaryId">Id of the wanted glossary.</param>
        /// <param name="nfId">Id of the wanted neutral form.</param>
        /// <returns>A <see cref="NeutralForm"/> instance.</returns>
        public static NeutralForm GetGlossaryNeutralForm(SelvivikId glossaryId, int nfId)
        {
            return (NeutralForm)GlossaryLoader.Instance.GetGlossaryItem(
                ContentCacheType.GlossaryNeutralForms,
                glossaryId,
                nfId);
        }

        /// <summary>
        /// Gets a sorted glossary neutral form by letter (alphabetically) using a <see cref="GetGlossaryBasePath"/>.
        /// </summary>
        /// <param name="glossaryId">Id of the wanted glossary.</param>
        /// <returns>A <see cref="SortedNFByLetter"/> instance.</returns>
        public static SortedNFByLetter GetGlossaryNeutralFormSortedByLetter(SelvivikId glossaryId)
        {
            // The item id is ignored for sorted lists; the whole list for the glossary is returned
            // and cached.
            return (SortedNFByLetter)GlossaryLoader.Instance.GetGlossaryItem(
                ContentCacheType.GlossaryNeutralFormsByLetter,
                glossaryId,
                0);
        }

        /// <summary>
        /// Gets a sorted glossary neutral form by level (alphabetically) using a <see cref="GetGlossaryBasePath"/>.
        /// </summary>
        /// <param name="glossaryId">Id of the wanted glossary.</param>
        /// <returns>A <see cref="SortedNFByLevel"/> instance.</returns>
        public static SortedNFByLevel GetGlossaryNeutralFormSortedByLevel(SelvivikId glossaryId)
        {
            // The item id is ignored here as well; 0 is passed only to fill the argument.
            return (SortedNFByLevel)GlossaryLoader.Instance.GetGlossaryItem(
                ContentCacheType.GlossaryNeutralFormsByLevel,
                glossaryId,
                0);
        }

        /// <summary>
        /// Launch the cache preload of the glossary.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary id.</param>
        public static void PreLoad(SelvivikId glossaryId)
        {
            // The delegate is started asynchronously on a thread-pool thread, and the caller
            // returns straight away. EndInvoke is never called, so DoPreload must not let an
            // exception escape.
            GlossaryPreLoadDelegate del = new GlossaryPreLoadDelegate(DoPreload);
            // No callback or state is given, so the caller cannot learn when the preload finishes
            // or whether it failed.
            del.BeginInvoke(glossaryId, null, null);
        }

        /// <summary>
        /// Implements the preload process.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary id.</param>
        private static void DoPreload(SelvivikId glossaryId)
        {
            // Preloading fills the cache in this order: sorted by letter, sorted by level, then
            // the full neutral form list. After that, later reads for this glossary are cache
            // hits.
            try
            {
                LogDAFactory.Current.Info("Start preloading glossary " + glossaryId);

                // Load glossary neutral forms
                GlossaryLoader.Instance.GetGlossaryItem(
                    ContentCacheType.GlossaryNeutralFormsByLetter,
                    glossaryId,
                    -1);
                // The -1 item id is ignored for the sorted lists.
                GlossaryLoader.Instance.GetGlossaryItem(
                    ContentCacheType.GlossaryNeutralFormsByLevel,
                    glossaryId,
                    -1);
                // With a negative id the loader caches the whole neutral form list and returns
                // null. It does not look up an item, so it never throws for an id that isn't
                // found.
                GlossaryLoader.Instance.GetGlossaryItem(
                    ContentCacheType.GlossaryNeutralForms,
                    glossaryId,
                    -1);
                LogDAFactory.Current.Info("Finished preloading glossary " + glossaryId);
            }
            catch (Exception e)
            {
                // Catch exception when preloading else the exception is catch by the callback of the BeginInvoke
                // and thrown on the remoting.ExecuteOnAs.
                if (!(e is DataAccessException))
                {
                    // DataAccessException and its subclasses, including every
                    // ContentAccessException, are swallowed without logging. Only other exception
                    // types are written to the log.
                    LogDAFactory.Current.Error(e, true);
                }
            }
        }

        /// <summary>
        /// Get the fullpath to the XML file containing basic records of all items from the glossary.
        /// This file has the same format as SortedNFByletter.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary used.</param>
        /// <returns>The path of the Neutral Form List file.</returns>
        public static string GetGlossaryNeutralFormListPath(SelvivikId glossaryId)
        {
            // The neutral form list shares its directory with the sorted files. All of them sit
            // under the base path that the first 12 characters of the id give.
            return GetGlossaryBasePath(glossaryId.ToString()) + NeutralFormsFile;
        }

        /// <summary>
        /// Get the fullpath to the XML file containing a sorted list by letter of all items from the glossary.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary used.</param>
        /// <returns>The path of the sorted XML file.</returns>
        public static string GetGlossaryNFByLetterPath(SelvivikId glossaryId)
        {
            return GetGlossaryBasePath(glossaryId.ToString()) + LettersFile;
        }

        /// <summary>
        /// Get the fullpath to the XML file containing a sorted list by level of all items from the glossary.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary used.</param>
        /// <returns>The path of the sorted XML file.</returns>
        public static string GetGlossaryNFByLevelPath(SelvivikId glossaryId)
        {
            return GetGlossaryBasePath(glossaryId.ToString()) + LevelsFile;
        }

        /// <summary>
        /// Get the path of a glossary based on its glossaryId.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary used.</param>
        /// <returns>The base path of the glossary.</returns>
        public static string GetGlossaryBasePath(string glossaryId)
        {
            // A null or empty id is reported as missing content, not as an argument error.
            if (string.IsNullOrEmpty(glossaryId))
            {
                throw new ContentNotFoundException("Glossary Id is null");
            }

            // The id must have at least 12 characters, or Substring throws
            // ArgumentOutOfRangeException. Characters 0-1 name the discipline, 2-7 the module and
            // 8-11 the resource. For example, "ABCDEFGHIJKL" gives <content>DAB\CCDEFGH\RIJKL\.
            string disciplineDir = glossaryId.Substring(0, 2);
            string moduleDir = glossaryId.Substring(2, 6);
            string resourceDir = glossaryId.Substring(8, 4);

            // The result always ends with a backslash, so callers can append a file name directly.
            return String.Concat(
                Paths.Content(true),
                "D",
                disciplineDir,
                @"\C",
                moduleDir,
                @"\R",
                resourceDir,
                @"\");
        }

        /// <summary>
        /// Define a delegate to handle glossary preloading thread.
        /// </summary>
        /// <param name="glossaryId">Id of the glossary to load.</param>
        private delegate void GlossaryPreLoadDelegate(SelvivikId glossaryId);
    }
}
