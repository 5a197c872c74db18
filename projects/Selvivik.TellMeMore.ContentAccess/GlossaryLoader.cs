/*
 * Serves glossary items from the content cache and, on a cache miss, loads them from glossary
 * files and adds them to the cache before returning them. One process-wide instance, reached
 * through Instance, serializes every lookup and load on a lock held over its states dictionary.
 * Sound and translation loads depend on the neutral form list. They call back through
 * GlossaryAccess, which re-enters GetGlossaryItem on the same thread, so the neutral forms are
 * cached first and their offsets then select the bytes read by CompactedGlossaryAccess.
 */
namespace Selvivik.TellMeMore.ContentAccess
{
    using System.Collections.Generic;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
    using Selvivik.TellMeMore.Cache.Content;
    using Selvivik.TellMeMore.Cache.Manager.Content;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.Types;

    /// <summary>
    /// Handle the glossary loading.
    /// It's a singleton.
    /// </summary>
    public class GlossaryLoader
    {
        #region Members

        /// <summary>
        /// Use for lock protection.
        /// </summary>
        private Dictionary<ContentCacheType, bool> states;

        #endregion Members

        #region Instance

        /// <summary>
        /// Gets the singleton instance of GlossaryLoader class
        /// </summary>
        public static GlossaryLoader Instance
        {
            get
            {
                // Creation and storage of the single instance are left to
                // Singleton<GlossaryLoader>.
                return Singleton<GlossaryLoader>.Instance;
            }
        }

        #endregion Instance

        #region Constructor
        /// <summary>
        /// Private constructor of the singleton class
        /// </summary>
        private GlossaryLoader()
        {
            // Holds one flag for each of the five item types GetGlossaryItem accepts. The
            // dictionary is also the lock object, so all types share a single lock.
            states = new Dictionary<ContentCacheType, bool>();
            states.Add(ContentCacheType.GlossarySounds, false);
            states.Add(ContentCacheType.GlossaryTranslations, false);
            states.Add(ContentCacheType.GlossaryNeutralForms, false);
            states.Add(ContentCacheType.GlossaryNeutralFormsByLetter, false);
            states.Add(ContentCacheType.GlossaryNeutralFormsByLevel, false);
        }
        #endregion Constructor

        /// <summary>
        /// To be used in the glossary read process.
        /// The read process is the following:
        /// 1- Check if the glossary has been read and it's in the cache or not (thanks to the SelvivikId gotten by the type of glossary asked by the user) 
        /// 2- If the cache doesn't have it, the glossary is read and it's cached.
        /// 3- The process returns the value of the glossary user has asked.
        /// </summary>
        /// <param name="type">The type of glossary used.</param>
        /// <param name="glossaryId">Id of the glossary used.</param>
        /// <param name="id">Id of the item used in the glossary.</param>
        /// <returns>An object depending of the type of glossary.</returns>
        public object GetGlossaryItem(ContentCacheType type, SelvivikId glossaryId, int id)
        {
            // All the objet have the same "key" to make a cache request
            // (the first 12 characters hold the discipline, module and resource parts of the SelvivikId)
            lock (states)
            {
                // The cache key is the first 12 characters of the id, so all items of one glossary
                // share a key and are told apart by the id argument. An id string shorter than 12
                // characters makes Substring throw.
                string key = glossaryId.ToString().Substring(0, 12);
                object obj = null;
                // This first pass only queries the cache. An unsupported type throws here, before
                // anything is loaded or any flag changes.
                switch (type)
                {
                    case ContentCacheType.GlossarySounds:
                        obj = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.GetSound(key, id);
                        break;
                    case ContentCacheType.GlossaryTranslations:
                        obj = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.GetTranslation(
                            key,
                            id);
                        break;
                    case ContentCacheType.GlossaryNeutralForms:
                        obj = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.GetNeutralForm(
                            key,
                            id);
                        break;
                    case ContentCacheType.GlossaryNeutralFormsByLetter:
                        obj = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.GetSortedNFByLetter(
                            key);
                        break;
                    case ContentCacheType.GlossaryNeutralFormsByLevel:
                        obj = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.GetSortedNFByLevel(
                            key);
                        break;
                    default:
                        throw new ContentAccessException(
                            "This glossary item can't be accessed using the method GetGlossaryItem.");
                }

                // A null from the cache counts as a miss, so an item whose load yields null, such
                // as a missing sound, is looked up and loaded again on every call.
                if (obj == null)
                {
                    // Marks the type as loading until the load below ends; if a load throws, the
                    // flag stays true.
                    states[type] = true;
                    switch (type)
                    {
                        case ContentCacheType.GlossarySounds:
                            // Passing -1 makes the neutral-forms branch cache the whole list and
                            // return null. The call re-enters this method while the lock is held,
                            // which works because a C# lock is re-entrant on the owning thread.
                            GlossaryAccess.GetGlossaryNeutralForm(
                                glossaryId,
                                -1);
                            NeutralForm neutralForm = Selvivik.TellMeMore.Cache.Manager.Content.Glossary.
                                GetNeutralFormBySoundId(key, id);
                            // A missing neutral form for the sound, or a sound size of zero,
                            // returns null and caches nothing.
                            if (neutralForm == null || neutralForm.SoundSize == 0)
                            {
                                obj = null;
                            }
                            else
                            {
                                // SoundBegin and SoundSize locate the sound's bytes for
                                // CompactedGlossaryAccess inside the glossary folder under the
                                // content root.
                                Sound answer = CompactedGlossaryAccess.GetSound(
                                    neutralForm.SoundBegin,
                                    neutralForm.SoundSize,
                                    GlossaryAccess.GetGlossaryBasePath(glossaryId.ToString()),
                                    Paths.Content(true));
                                Selvivik.TellMeMore.Cache.Manager.Content.Glossary.AddSound(
                                    key,
                                    answer);
                                obj = answer;
                            }

                            break;
                        case ContentCacheType.GlossaryTranslations:
                            // Looks up the neutral form with the same id. This re-enters this
                            // method and loads the neutral form list if it is not cached yet.
                            NeutralForm neutralFormForTranslation = GlossaryAccess.GetGlossaryNeutralForm(
                                glossaryId,
                                id);
                            if (neutralFormForTranslation == null ||
                                neutralFormForTranslation.TranslationSize == 0)
                            {
                                obj = null;
                            }
                            else
                            {
                                TranslationDictionary answer = CompactedGlossaryAccess.GetTranslation(
                                    neutralFormForTranslation.TranslationBegin,
                                    neutralFormForTranslation.TranslationSize,
                                    GlossaryAccess.GetGlossaryBasePath(glossaryId.ToString()),
                                    Paths.Content(true));
                                // The translation is cached under both the glossary key and the
                                // neutral form id.
                                Selvivik.TellMeMore.Cache.Manager.Content.Glossary.AddTranslation(
                                    key,
                                    answer,
                                    id);
                                obj = answer;
                            }

                            break;
                        case ContentCacheType.GlossaryNeutralForms:
                            string path = GlossaryAccess.GetGlossaryNeutralFormListPath(glossaryId);
                            // On every miss the whole list file is deserialized and cached, even
                            // when only one form was asked for.
                            NeutralFormList neutralFormList = (NeutralFormList)Serializer.DeserializeFromFile(path);
                            Selvivik.TellMeMore.Cache.Manager.Content.Glossary.AddNeutralFormList(
                                key,
                                neutralFormList);
                            // A negative id, as used by the preload and by the sound branch, only
                            // fills the cache and returns null.
                            if (id < 0)
                            {
                                obj = null;
                            }
                            else
                            {
                                // A non-negative id missing from the list is an error rather than
                                // a null result, unlike in the sound and translation branches.
                                if (neutralFormList == null || !neutralFormList.NeutralFormCollection.ContainsKey(id))
                                {
                                    throw new ContentAccessException(
                                        "Can't find neutral form ID " + id + " for glossary ID " +
                                        glossaryId.ToString());
                                }

                                obj = neutralFormList.NeutralFormCollection[id];
                            }

                            break;
                        case ContentCacheType.GlossaryNeutralFormsByLetter:
                            // The sorted lists are not keyed by item, so the id argument plays no
                            // part in this branch or the by-level one.
                            string path2 = GlossaryAccess.GetGlossaryNFByLetterPath(glossaryId);
                            obj = Serializer.DeserializeFromFile(path2);
                            Selvivik.TellMeMore.Cache.Manager.Content.Glossary.AddSortedNFByLetter(
                                key,
                                obj as SortedNFByLetter);
                            break;
                        case ContentCacheType.GlossaryNeutralFormsByLevel:
                            string path3 = GlossaryAccess.GetGlossaryNFByLevelPath(glossaryId);
                            obj = Serializer.DeserializeFromFile(path3);
                            Selvivik.TellMeMore.Cache.Manager.Content.Glossary.AddSortedNFByLevel(
                                key,
                                obj as SortedNFByLevel);
                            break;
                        default:
                            throw new ContentAccessException(
                                "This glossary item can't be accessed using the method GetGlossaryItem.");
                    }
                    states[type] = false;
                }

                // Returns either the cached item or the freshly loaded one, which may be null for
                // sounds, translations and negative neutral form ids.
                return obj;
            }
        }
    }
}
