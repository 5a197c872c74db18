using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Export;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes.ExportMedia;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Export;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    #region BoExportMedia class

    /// <summary>
    /// Exports Medias (Audios/PDFs).
    /// </summary>
    public sealed class BoExportMedia
    {
        /// <summary>
        /// The private constructor leaves the Singleton helper as the only way to obtain an
        /// instance, so every caller shares one object.
        /// </summary>
        private BoExportMedia()
        { }

        #region Fields

        /// <summary>
		/// Returns the unique instance of this class
		/// </summary>
        public static BoExportMedia Instance { get { return Singleton<BoExportMedia>.Instance; } }

        #endregion Fields

        #region Methods

        #region Public Methods

        /// <summary>
        /// Gets the info of a Process
        /// </summary>
        /// <param name="processId">The Id of the process</param>
        /// <returns>The requested process object</returns>
        public Process GetProcess(SelvivikId processId)
        {
            // The data access factory is created on each call, so this class keeps no connection
            // or cache of its own between calls.
            return DaProcessFactory.CreateFactory().LoadById(processId);
        }


        /// <summary>
        /// Cancels a Media Export
        /// </summary>
        /// <param name="processId">The Id of the process</param>
        /// <returns>True if canceling is successful</returns>
        public bool CancelProcess(SelvivikId processId)
        {
            // The returned flag comes straight from the data layer. This only records a
            // cancellation request; the background export has to notice it and stop on its own.
            return DaProcessFactory.CreateFactory().RequestProcessCancellation(processId);
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Creates an export media record in the database and stores all tracepoints contained within the structure.
        /// </summary>
        /// <param name="elementIds">The Id of the sequence or topic for which the media export process is intended</param>
        /// <param name="exportType">Indicates if the export is for audio or PDF</param>
        /// <returns>Export Media ID generated from database</returns>
        internal SelvivikId CreateExportProcess(Collection<SelvivikId> elementIds, ExportType exportType)
        {
            // Each element Id becomes one ProcessItem under a single process, so progress and
            // cancellation can be tracked per sequence or topic.
            Process exportMediaStructure = new Process(exportType);

            // An empty collection still creates and stores a process, just with no items.
            // Duplicate Ids are rejected by the public Create methods before they get here.
            for (int i = 0; i < elementIds.Count; i++)
                exportMediaStructure.Add(elementIds[i], new ProcessItem());

            // The process must be stored before its Id is read, because ProcessId is returned
            // right after the Add call.
            DaProcessFactory.CreateFactory().Add(exportMediaStructure);

            return exportMediaStructure.ProcessId;
        }

        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        /// Initializes an audio export collection for sequences
        /// </summary>
        /// <param name="sequenceIds">A collection containing the sequence Ids</param>
        /// <param name="disciplineId">The Id of the discipline</param>
        /// <param name="translationLanguage">The interface language</param>
        /// <returns>The selected sequences ready to be exported as Audio</returns>
        public MediaExportAudio CreateAudioMediaExportCollectionForSequences(Collection<SelvivikId> sequenceIds, SelvivikId disciplineId, string translationLanguage)
        {
            // The check runs before any content lookup, so a duplicate list fails without touching
            // the database.
            if (HasDuplicateEntries(sequenceIds))
            {
                throw new InvalidArgumentsException("Duplicate Sequence Ids were found in the collection for Audio Export. They must be unique");
            }

            // The fallback list starts from the interface language and also takes the discipline's
            // own language into account, so a title can still be found when no translation exists.
            Collection<string> fallBackLanguages = FallbackLanguages.Instance.GetFallbackTranslationLanguages(translationLanguage, BoDiscipline.GetLanguageForDiscipline(disciplineId));

            // Sequence exports are not tied to a level, so an empty Id is passed where the topic
            // export passes a level.
            MediaExportAudio mediaExportCollection = new MediaExportAudio(sequenceIds, disciplineId, new SelvivikId(""), fallBackLanguages);

            // Get the sequence titles
            Collection<LocalizedTextDictionary> titles = new Collection<LocalizedTextDictionary>();
            // The first pass only gathers titles, so one language shared by all of them can be
            // chosen before any name is added.
            foreach (SelvivikId sequenceId in mediaExportCollection.ElementIds)
            {
                SequenceInformationView sequenceInformation = DaLearningContentFactory.CreateFactory().GetSequenceInformation(sequenceId, mediaExportCollection.TranslationLanguages);
                titles.Add(sequenceInformation.Title);
            }

            // One common language is picked for all titles, so the exported names don't switch
            // language from one sequence to the next.
            string bestlanguage = LocalizedTextDictionary.FindBestCommonLanguage(titles, fallBackLanguages);

            // Each sequence's information is loaded a second time. Names are added in the same
            // order as ElementIds, which keeps the two collections lined up by index.
            foreach (SelvivikId sequenceId in mediaExportCollection.ElementIds)
            {
                SequenceInformationView sequenceInformation = DaLearningContentFactory.CreateFactory().GetSequenceInformation(sequenceId, mediaExportCollection.TranslationLanguages);
                // This indexer is expected to hold bestlanguage for every title, since that
                // language was chosen from these same titles.
                mediaExportCollection.ElementNames.Add(sequenceInformation.Title[bestlanguage]);
            }

            return mediaExportCollection;
        }

        /// <summary>
        /// Initializes an audio export collection for topics
        /// </summary>
        /// <param name="topicIds">A collection containing the topic Ids</param>
        /// <param name="disciplineId">The Id of the discipline</param>
        /// <param name="levelId">The Id of the level</param>
        /// <param name="translationLanguage">The interface language</param>
        /// <returns>The selected topics ready to be exported as Audio</returns>
        public MediaExportAudio CreateAudioMediaExportCollectionForTopics(Collection<SelvivikId> topicIds, SelvivikId disciplineId, SelvivikId levelId, string translationLanguage)
        {
            // Duplicates would produce repeated process items and repeated names for the same
            // topic.
            if (HasDuplicateEntries(topicIds))
            {
                throw new InvalidArgumentsException("Duplicate Topic Ids were found in the collection for Audio Export. They must be unique");
            }
            
            // Topics fall back to the default languages instead of the discipline language, unlike
            // sequences.
            MediaExportAudio mediaExportCollection = new MediaExportAudio(topicIds, disciplineId, levelId, FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(translationLanguage));

            // Get the topic names
            BoThematicWorkshop thematicWorkshop = new BoThematicWorkshop(disciplineId, translationLanguage);

            foreach (SelvivikId topicId in mediaExportCollection.ElementIds)
            {
                // Topic names come from the thematic workshop in the interface language, not from
                // a best common language.
                TopicItem topic = thematicWorkshop.GetTopic(topicId);
                mediaExportCollection.ElementNames.Add(topic.Text);
            }

            return mediaExportCollection;
        }

        /// <summary>
        /// Initializes a PDA export collection for sequences.  Such a collection is used by other processes to detect valid PDA sequences
        /// for export.  This method does not return audio names.
        /// </summary>
        /// <param name="sequenceIds">The Id of the sequence for which the export is intended</param>
        /// <param name="disciplineId">The Id of the discipline</param>
        /// <param name="levelId">The Id of the level</param>
        /// <param name="translationLanguage">The interface language</param>
        /// <returns>Serialized media export structure</returns>
        public MediaExportBase CreateBaseMediaExportCollectionForSequences(Collection<SelvivikId> sequenceIds, SelvivikId disciplineId, SelvivikId levelId, string translationLanguage)
        {
            // This check happens when the collection is built, so Export can assume every Id is
            // unique.
            if (HasDuplicateEntries(sequenceIds))
            {
                throw new InvalidArgumentsException("Duplicate Sequence Ids were found in the collection for PDA Export. They must be unique");
            }

            // No names are filled in here. The collection only carries Ids, discipline, level and
            // languages, which is what the PDA export needs.
            return new MediaExportBase(sequenceIds, disciplineId, levelId, FallbackLanguages.Instance.GetFallbackTranslationLanguages(translationLanguage, BoDiscipline.GetLanguageForDiscipline(disciplineId)));
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Gets all of the activities related to the cells available in a sequence
        /// </summary>
        /// <param name="sequenceId">Sequence Id</param>
        /// <returns>Collection of ActivityInformation objects</returns>
        internal Collection<ActivityInformation> GetSequenceActivities(SelvivikId sequenceId)
        {
            // This returns activities; GetSequenceCells below returns the cell list, and that list
            // is what the PDA filter reads.
            return DaSequenceFactory.CreateFactory().GetSequenceActivitiesForExportation(sequenceId);
        }

        /// <summary>
        /// Gets all of the activities related to the cells available in a sequence
        /// </summary>
        /// <param name="sequenceId">Sequence Id</param>
        /// <returns>Collection of ActivityInformation objects</returns>
        internal Collection<ActivityInformation> GetSequenceCells(SelvivikId sequenceId)
        {
            return DaSequenceFactory.CreateFactory().GetSequenceCellsForExportation(sequenceId);
        }

        /// <summary>
        /// Gets all of the activities related to the cells available in a topic
        /// </summary>
        /// <param name="topicId">Topic Id</param>
        /// <param name="levelId">Level Id</param>
        /// <returns>Collection of ActivityInformation objects</returns>
        internal Collection<ActivityInformation> GetActivitiesByTopicForExport(SelvivikId topicId, SelvivikId levelId)
        {
            return DaGeneralFactory.CreateFactory().GetActivitiesByTopicForExportation(topicId, levelId);
        }

        #endregion Internal Methods

        /// <summary>
        /// Checks a collection of SelvivikIds to see if any duplicate entries exist
        /// </summary>
        /// <param name="sourceList">The list to check for duplicates</param>
        /// <returns>True if duplicate Ids are detected, false otherwise</returns>
        internal bool HasDuplicateEntries(System.Collections.Generic.ICollection<SelvivikId> sourceList)
        {
            // Only the keys matter here; the stored value is a placeholder. The method depends on
            // SelvivikId providing equality and hashing that work as dictionary keys.
            System.Collections.Generic.Dictionary<SelvivikId, int> resultSource = new System.Collections.Generic.Dictionary<SelvivikId, int>();

            foreach (SelvivikId selvivikId in sourceList)
            {
                if (resultSource.ContainsKey(selvivikId))
                {
                    // The method returns on the first duplicate found, and an empty list returns
                    // false.
                    return true;
                }
                else
                {
                    resultSource.Add(selvivikId, 0);
                }
            }

            return false;
        }
        #endregion Methods
    }
    #endregion BoExportMedia class
}
