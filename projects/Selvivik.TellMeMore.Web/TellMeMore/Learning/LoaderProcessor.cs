/*
 * Serves the Loader page's client callbacks that start, poll and cancel media exports.
 * OnProcessCallback parses the arguments by their first entry, export or get. It then dispatches
 * on the event name to one of five actions: the audio or PDA export for sequences, the audio
 * export for topics, a status query or a cancel. Each start call returns processId;status from
 * GetExportProcess. The client passes that id back in later get calls to poll or cancel.
 */
using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    /// <summary>
    /// LoaderProcessor
    /// </summary>
    public class LoaderProcessor : BasePageCallbackProcessor
    {
        /// <summary>
        /// Exports the audio for sequences.
        /// </summary>
        /// <param name="sequenceIds">The sequence ids.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>The export process identifier and status separated by semicolon.</returns>
        private string ExportAudioForSequences(Collection<SelvivikId> sequenceIds, SelvivikId disciplineId, string translationLanguage)
        {
            // Duplicates are removed before the export starts, keeping the order of first
            // appearance.
            Collection<SelvivikId> uniqueSequenceIds = this.GetUniqueSequenceIds(sequenceIds);

            SelvivikId processId = BpExportMediaGuidedMode.Instance.ExportAudioForSequences(uniqueSequenceIds, disciplineId, translationLanguage);

            return GetExportProcess(processId).ToString();
        }

        /// <summary>
        /// Exports the PDA for sequences.
        /// </summary>
        /// <param name="sequenceIds">The sequence ids.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>The export process identifier and status separated by semicolon.</returns>
        private string ExportPDAForSequences(Collection<SelvivikId> sequenceIds, 
            SelvivikId disciplineId,
            string translationLanguage)
        {
            // The PDA export request carries the current user's level in this discipline.
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(userId, disciplineId);

            // Call the business process
            SelvivikId processId = BpExportMediaGuidedMode.Instance.ExportPDAForSequences(sequenceIds, disciplineId, levelId, translationLanguage);

            return GetExportProcess(processId).ToString();
        }

        /// <summary>
        /// Gets the unique sequences in collection.
        /// </summary>
        /// <param name="sequenceIds">The sequence ids.</param>
        /// <returns>The sequence ids without duplicates.</returns>
        private Collection<SelvivikId> GetUniqueSequenceIds(Collection<SelvivikId> sequenceIds)
        {
            // Order-preserving de-duplication: [A, B, A] yields [A, B]. Contains compares through
            // SelvivikId equality and scans the list for every item, so the cost grows with the
            // square of the count.
            Collection<SelvivikId> uniqueSequenceIds = new Collection<SelvivikId>();

            foreach (SelvivikId sequenceId in sequenceIds)
            {
                if (!uniqueSequenceIds.Contains(sequenceId))
                {
                    uniqueSequenceIds.Add(sequenceId);
                }
            }

            return uniqueSequenceIds;
        }

        /// <summary>
        /// Exports the audio for topics.
        /// </summary>
        /// <param name="topicIds">The Topic ids.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>The export process identifier and status separated by semicolon.</returns>
        private string ExportAudioForTopics(Collection<SelvivikId> topicIds, SelvivikId disciplineId, string translationLanguage)
        {
            // Topic ids go through the same de-duplication as sequence ids.
            Collection<SelvivikId> uniqueSequenceIds = this.GetUniqueSequenceIds(topicIds);
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(userId, disciplineId);            
            // Topic exports are started through the free-mode business process, with the user's
            // current level.
            SelvivikId processId = BpExportMediaFreeMode.Instance.ExportAudioForTopics(uniqueSequenceIds, disciplineId, levelId, translationLanguage);

            return GetExportProcess(processId).ToString();
        }        

        /// <summary>
        /// Gets the export process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns>The export process identifier and status separated by semicolon.</returns>
        private string GetExportProcess(SelvivikId processId)
        {
            // Status is always read through BpExportMediaGuidedMode, whichever business process
            // started the export.
            Process process = BpExportMediaGuidedMode.Instance.GetExportProcess(processId);
            // Result format: the id's text, a semicolon, then the Process value's ToString. The
            // client splits on the semicolon to get back the id for later get calls.
            return processId.ToString() + ";" + process.ToString();
        }

        /// <summary>
        /// Cancels the export process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        private void CancelExportProcess(SelvivikId processId)
        {
            BpExportMediaGuidedMode.Instance.CancelExportProcess(processId);
        }        
        
        /// <summary>
        /// Handles the javascript callback on the server: starts, polls or cancels
        /// the media export processes.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void OnProcessCallback(BasePageCallbackEnvironmentArgs environment, string eventName, string[] eventArguments)
        {
            SelvivikId disciplineId = null;
            string translationLanguage = null;
            string[] sequenceStr = null;
            SelvivikId processId = null;
            Collection<SelvivikId> sequenceIds = null;


            // With export, eventArguments[1] is a comma-separated id list: 1,2,1 becomes three
            // SelvivikIds, with duplicates kept at this point. Discipline and translation language
            // come from the session and user context, not from the arguments.
            if (eventArguments[0] == "export")
            {
                disciplineId = new SelvivikId(UserSession.GetSession(SessionType.ProductClient));
                translationLanguage = UserContext.TranslationCulture;

                sequenceStr = eventArguments[1].Split(new char[] { ',' });
                sequenceIds = new Collection<SelvivikId>();
                foreach (string s in sequenceStr)
                {
                    sequenceIds.Add(new SelvivikId(s));
                }

            }
            else if(eventArguments[0] == "get")
            {
                // With get, eventArguments[1] is the process id returned by an earlier export
                // call.
                processId = new SelvivikId(eventArguments[1]);
            }

            // The event name picks the action independently of eventArguments[0]. Variables not
            // set by the branch above stay null.
            switch (eventName)
            {
                case "ExportAudioForSequences":
                    base.Response.Result = ExportAudioForSequences(sequenceIds, disciplineId, translationLanguage);
                    break;
                case "ExportPDAForSequences":
                    base.Response.Result = ExportPDAForSequences(sequenceIds, disciplineId, translationLanguage);
                    break;
                case "ExportAudioForTopics":
                    base.Response.Result = ExportAudioForTopics(sequenceIds, disciplineId, translationLanguage);
                    break;
                case "GetExportProcess":
                    base.Response.Result = GetExportProcess(processId);
                    break;
                case "CancelExportProcess":
                    CancelExportProcess(processId);
                    // Cancel and unknown events both answer with a null result.
                    base.Response.Result = null;
                    break;
                default:
                    base.Response.Result = null;
                    break;
            }
        }
        
    }
}
