using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.ContentAccess.Export;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes.ExportMedia
{
    /// <summary>
    /// Exports PDFs.
    /// </summary>
    public class BoExportPda
    {
        #region members

        /// <summary>
        /// Flag indicating whether pda exports are enabled
        /// </summary>
        private static bool _pdaExportEnabled = true;

        /// <summary>
        /// Maximum number of files to export from the product
        /// </summary>
        private static int _pdaMaxFilesLimit = 998;

        #endregion members

        #region constructors

        /// <summary>
        /// BoExportPda's Constructor (Private due to singleton)
        /// </summary>
        private BoExportPda()
        { }

        #endregion constructors

        #region Properties

        /// <summary>
		/// Gets the unique instance of this class
		/// </summary>
        public static BoExportPda Instance
        {
            // The settings below are held in static fields, so they are shared across the whole
            // process, whatever instance is used.
            get { return Singleton<BoExportPda>.Instance; }
        }

        /// <summary>
        /// Gets or sets the boolean flag indicating if PDAs are enabled or disabled for export
        /// </summary>
        public bool PDAExportEnabled
        {
            get
            {
                return _pdaExportEnabled;
            }
            set
            {
                // The flag is only stored here; nothing shown in this class checks it before an
                // export runs.
                _pdaExportEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of files of export from the product
        /// </summary>
        public int PDAMaxFilesLimit
        {
            get
            {
                return _pdaMaxFilesLimit;
            }
            set
            {
                // The limit is only stored here. No value is checked, and nothing shown applies
                // the limit in this class.
                _pdaMaxFilesLimit = value;
            }
        }

        #endregion Properties

        #region methods

        #region Public Methods

        /// <summary>
        /// Method to retrieve the required file info for an individual sequence
        /// </summary>
        /// <param name="disciplineId">The discipline Id</param>
        /// <param name="levelId">The level Id</param>
        /// <param name="sequenceId">The sequence Id</param>
        /// <returns>A sequenceInformation object populated for the required sequence</returns>
        public PdaFileInfo GetPDAFileInfoForSequence(SelvivikId disciplineId, SelvivikId levelId, SelvivikId sequenceId)
        {
            // A PDA file is found through the learning path that holds the sequence within the
            // given level, so the same sequence can resolve differently in another level.
            SelvivikId learningPathId = BoGuidedMode.GetLearningPathIdForSequenceInLevel(sequenceId, levelId);
            return PdaExport.GetSequenceInformation(disciplineId, learningPathId, sequenceId);
        }
        #endregion Public methods

        #region Private methods


        /// <summary>
        /// Delegate to call when starting a asychronous thread
        /// </summary>
        /// <param name="processId">The Id of the process</param>
        /// <param name="pdaExportCollection">A collection of PDF info classes indicating how many pdfs need to be exported</param>
        /// <param name="instructions">Written Instructions</param>
        private delegate void ExportGeneratorDelegate(SelvivikId processId, PdaExportCollection pdaExportCollection, Dictionary<string, string> instructions);

        /// <summary>
        /// Called asynchronously to generate PDF & audio data
        /// </summary>
        /// <param name="processId">The Id of the process</param>
        /// <param name="pdaExportCollection">A collection of PDF info classes indicating how many pdfs need to be exported</param>
        /// <param name="instructions">Written Instructions</param>
        private void ExportGenerator(SelvivikId processId, PdaExportCollection pdaExportCollection, Dictionary<string, string> instructions)
        {
            // This runs on a thread-pool thread through BeginInvoke. An exception thrown here is
            // never collected, because EndInvoke is never called; progress can only be read
            // through the process record.
            PdaExport.GeneratePdaData(pdaExportCollection, processId, instructions);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Exports PDAs, can consist of a mixture of sequences belonging to the same discipline/level
        /// </summary>
        /// <param name="mediaExportCollection">Collection of SelvivikIds for both Sequences (It does not support Topics, passing a topicId will throw an invalid argument exception)</param>
        /// <returns>Returns Process Id</returns>
        public SelvivikId Export(MediaExportBase mediaExportCollection)
        {
            // Learning paths are resolved before the process is created, so a lookup failure
            // leaves no process record behind.
            PdaExportCollection pdaExportCollection = CreatePdaExportCollection(mediaExportCollection);

            SelvivikId processId = BoExportMedia.Instance.CreateExportProcess(mediaExportCollection.ElementIds, ExportType.Pda);

            Dictionary<string, string> instructions = new Dictionary<string, string>();
            // Labels are resolved on the calling thread, in the export's fallback languages, and
            // passed as plain strings, so the background work needs no language lookup of its own.
            instructions.Add("STR_AUDIOS", Strings.Instance.GetString("STR_AUDIOS", pdaExportCollection.TranslationLanguages));
            instructions.Add("STR_AUDIO_PHRASES", Strings.Instance.GetString("STR_AUDIO_PHRASES", pdaExportCollection.TranslationLanguages));
            instructions.Add("STR_AUDIO_DIALOGUES", Strings.Instance.GetString("STR_AUDIO_DIALOGUES", pdaExportCollection.TranslationLanguages));
            instructions.Add("STR_VIDEOS", Strings.Instance.GetString("STR_VIDEOS", pdaExportCollection.TranslationLanguages));
            instructions.Add("STR_WORDS_TO_LEARN", Strings.Instance.GetString("STR_WORDS_TO_LEARN", pdaExportCollection.TranslationLanguages));
            instructions.Add("STR_TOPIC_CONSULTATION", Strings.Instance.GetString("STR_TOPIC_CONSULTATION", pdaExportCollection.TranslationLanguages));

            // Depending on the server load and the number of sequences that need to be generated this call could take a
            // significant amount of time to return.  As the data being returned is not critical to the application we
            // can just blast this out as an asynchronous thread and have the client application check for completion of
            // this process at an appropriate time.
            ExportGeneratorDelegate generator = new ExportGeneratorDelegate(ExportGenerator);
            // No callback is given and EndInvoke is never called, so this method returns at once.
            // Completion and failure are only visible through the process record.
            generator.BeginInvoke(processId, pdaExportCollection, instructions, null, null);

            return processId;
        }

        /// <summary>
        /// Method to create a Pda Selvivik ID collection from a base media export collection
        /// </summary>
        /// <param name="mediaExportCollection">The base media export collection to use</param>
        /// <returns>The populated PDA export collection</returns>
        private PdaExportCollection CreatePdaExportCollection(MediaExportBase mediaExportCollection)
        {
            PdaSelvivikIdCollection learningPathSequenceIds = new PdaSelvivikIdCollection();

            foreach (SelvivikId sequenceId in mediaExportCollection.ElementIds)
            {
                // Ids are resolved against the collection's level. A topic Id or a sequence that
                // is not in that level fails here, during the synchronous part of Export.
                SelvivikId learningPathId = BoGuidedMode.GetLearningPathIdForSequenceInLevel(sequenceId, mediaExportCollection.LevelId);
                learningPathSequenceIds.AddItem(new PdaSelvivikId(sequenceId, learningPathId));
            }

            return new PdaExportCollection(mediaExportCollection.DisciplineId, learningPathSequenceIds, mediaExportCollection.TranslationLanguages);
        }

        /// <summary>
        /// Returns a list of activities that are allowed to be exported for a given sequence
        /// </summary>
        /// <param name="sequenceId">Sequence id</param>
        /// <returns>List of Activity Ids that are valid for export</returns>
        public Collection<SelvivikId> GetExportablePdaActivitiesForSequence(SelvivikId sequenceId)
        {
            return GetPdaActivities(BoExportMedia.Instance.GetSequenceCells(sequenceId));
        }

        /// <summary>
        /// Filters a list of activity information objects to return a list of exportable activities.
        /// </summary>
        /// <param name="cellInfos">Collection of ActivityInformation serialized objects</param>
        /// <returns>Collection of Activity ids that are valid for PDA export</returns>
        private Collection<SelvivikId> GetPdaActivities(Collection<ActivityInformation> cellInfos)
        {
            Collection<SelvivikId> pdaActivities = new Collection<SelvivikId>();

            // A null result from the data layer is treated the same as no cells, giving an empty
            // list.
            if (cellInfos != null)
            {
                foreach (ActivityInformation activityInfo in cellInfos)
                {
                    // Only the activity types listed here can be exported to a PDA; any other type
                    // is silently left out.
                    switch (activityInfo.Type)
                    {
                        case ActivityType.ContrastStressPhrase:
                        case ActivityType.EnglishStressSwapPhrase:
                        case ActivityType.TellMeMoreStructurePhraseBuild:
                        case ActivityType.ContentCountWords:
                        case ActivityType.SpeakerTurnPhrase:
                        case ActivityType.TellMeMoreMeaningPhraseBuild:
                        case ActivityType.TellMeMoreGrammarPhraseBuild:
                        case ActivityType.TranslationPhraseATT:
                            pdaActivities.Add(activityInfo.Id);
                            break;
                    }
                }
            }

            return pdaActivities;
        }

        #endregion Public Methods

        #endregion methods
    }
}
