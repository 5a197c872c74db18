using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.Tracing;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.Types;
using System.Collections.Generic;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// Business process for Export Media (Free Mode)
    /// </summary>
	public class BpExportMediaFreeMode : BpExportMediaBase
	{
        #region Singleton

        /// <summary>
        /// Instance of the singleton
        /// </summary>
        public static BpExportMediaFreeMode Instance
        {
            get { return Singleton<BpExportMediaFreeMode>.Instance; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BpExportMediaFreeMode"/> class.
        /// </summary>
        private BpExportMediaFreeMode()
        {
        }

        #endregion Singleton

        /// <summary>
        /// Exports the audio for list of given topics. 
        /// </summary>
        /// <param name="topicIds">Topic ids</param>
        /// <param name="disciplineId">Discipline id</param>
        /// <param name="levelId">Level id</param>
        /// <param name="translationLanguage">The translation language (i.e. interface language)</param>
        /// <returns>Process id</returns>
        public SelvivikId ExportAudioForTopics(Collection<SelvivikId> topicIds, SelvivikId disciplineId, SelvivikId levelId, string translationLanguage)
        {
            // The export description is built first from topics, level and language, then handed
            // to the audio exporter, which starts the job and returns its process id for later
            // polling.
            MediaExportAudio mediaExportAudio = BoExportMedia.Instance.CreateAudioMediaExportCollectionForTopics(topicIds, disciplineId, levelId, translationLanguage);
            return BoExportAudio.Instance.ExportAudioForTopics(mediaExportAudio);
        }

        /// <summary>
        /// Gets the list of exportable audio activities for topic in free mode
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="levelId">The level id.</param>
        /// <returns>List of activity types which can be exported to audio</returns>
        public Collection<ActivityType> GetListOfExportableAudioActivitiesForTopic(SelvivikId topicId, SelvivikId levelId)
        {
            // Several activities of a topic can share one type, so the raw list may hold repeats.
            Collection<ActivityInformation> activities = BoExportAudio.Instance.GetExportableAudioActivitiesForTopic(topicId, levelId);

            Collection<ActivityType> result = new Collection<ActivityType>();

            foreach (ActivityInformation activity in activities)
            {
                // Keeps each type once, in the order it is first seen; for example types A, B, A
                // give A, B. Contains is a linear scan, which stays cheap for the short list of
                // activity types.
                if(!result.Contains(activity.Type))
                {
                    result.Add(activity.Type);
                }
            }

            // An empty activity list yields an empty collection, never null.
            return result;
        }
	}
}
