#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes.ExportMedia;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities;
using Selvivik.TellMeMore.Types;
#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    ///CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ This class is the getaway to the media export functionality of the guided navigation.
    ///The class is responsible to manage the interfaces between the TMM media export use cases, and the
    ///export engine providing exports in all configured export modes (Audio, Android PDA, Samsung PDA)
    ///$ref $Business text$
    /// </summary>
    /// <CreationDate>20/0/2011</CreationDate>
    public class BpExportMediaGuidedMode : BpExportMediaBase
    {
        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Singleton $ref $Business text$
        /// </summary>
        /// <reqref>$selfref$</reqref>
        public static BpExportMediaGuidedMode Instance
        {
            get
            {
                // The shared instance comes from the generic singleton holder, which can create it
                // despite the private constructor; callers always go through Instance.
                return Singleton<BpExportMediaGuidedMode>.Instance;
            }
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Private constructor $ref $Business text$
        /// </summary>
        private BpExportMediaGuidedMode() { }

        #region PDA
        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Return if the PDA Export is enabled or not $ref $Business text$
        /// </summary>
        public bool PDAExportEnabled
        {
            // Read on every access, so the value reflects the business object's current state
            // rather than a value cached in this class.
            get { return BoExportPda.Instance.PDAExportEnabled; }
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Return the max number of files that can be exported assyncronously by the PDA export $ref $Business text$
        /// </summary>
        public int PDAMaxFilesLimit
        {
            // Also read live from the PDA business object on each access; callers should compare
            // their file count against it before starting an export.
            get { return BoExportPda.Instance.PDAMaxFilesLimit; }
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Export all media of the sequences ids passed as parameter in audio format $ref $Business text$
        /// </summary>
        /// <param name="sequenceIds">List of sequence ids such exporting</param>
        /// <param name="disciplineId">Discipline of the sequences</param>
        /// <param name="translationLanguage">Current interface language</param>
        /// <returns>Id of the last export taskId (assuming that multiple settings profiles exporter's loop was implemented in the business layer)</returns>
        public SelvivikId ExportAudioForSequences(Collection<SelvivikId> sequenceIds, SelvivikId disciplineId, String translationLanguage)
        {
            // Named arguments pin discipline and language to the right parameters of the builder;
            // the sequence ids go first as given, with no filtering or deduplication here.
            var audioExportCollection = BoExportMedia.Instance.CreateAudioMediaExportCollectionForSequences(sequenceIds, disciplineId: disciplineId, translationLanguage: translationLanguage);
            // Returns whatever task id the audio exporter gives back for the whole collection;
            // this method does not wait for the export to finish.
            return BoExportAudio.Instance.ExportAudioForSequences(audioExportCollection);
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Export all media of the sequences ids passed as parameter in an format suitable for a PDA $ref $Business text$
        /// </summary>
        /// <param name="sequenceIds">List of sequence ids such exporting</param>
        /// <param name="disciplineId">Discipline of the sequences</param>
        /// <param name="levelId">Level of the sequences</param>
        /// <param name="translationLanguage">Current interface language</param>
        /// <returns>Id of the last export taskId (assuming that multiple settings profiles exporter's loop was implemented in the business layer)</returns>
        public SelvivikId ExportPDAForSequences(Collection<SelvivikId> sequenceIds, SelvivikId disciplineId, SelvivikId levelId, String translationLanguage)
        {
            // Unlike the audio path, the PDA collection also carries the level id, and is built
            // with positional arguments, so their order must match the builder's parameter order.
            var mediaExportCollection = BoExportMedia.Instance.CreateBaseMediaExportCollectionForSequences(sequenceIds, disciplineId, levelId, translationLanguage);

            // The returned id identifies the PDA export task; completion and the file limit in
            // PDAMaxFilesLimit are handled by the exporter, not checked here.
            return BoExportPda.Instance.Export(mediaExportCollection);
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Gets information about the files that will be exported for a specific sequenceId $ref $Business text$
        /// </summary>
        /// <param name="sequenceId">id of the sequence to be exported</param>
        /// <param name="disciplineId">id of the discipline the sequence belows to</param>
        /// <param name="levelId">id of the level the sequence belows to</param>
        /// <returns>a PdaFileInfo object containing the file count and size</returns>
        public PdaFileInfo GetPDAFileInfoForSequence(SelvivikId sequenceId, SelvivikId disciplineId, SelvivikId levelId)
        {
            // The argument order differs from this method's own parameters: the business object
            // takes discipline and level before the sequence id, so reordering either signature
            // silently swaps ids of the same type.
            return BoExportPda.Instance.GetPDAFileInfoForSequence(disciplineId, levelId, sequenceId);
        }

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Returns the list of ids of the exportable activities (Audio or DBLite dependenly from what available) $ref $Business text$
        /// </summary>
        /// <param name="sequenceId">id of the sequence to be exported</param>
        /// <returns>collection of SelvivikIds representing activities ids</returns>
        public Collection<SelvivikId> GetListOfExportablePdaActivitiesForSequence(SelvivikId sequenceId)
        {
            // The PDA exporter already returns ids, so the collection is handed back as is,
            // without the copy made on the audio path.
            return BoExportPda.Instance.GetExportablePdaActivitiesForSequence(sequenceId);
        }

        #endregion PDA

        #region Audio

        /// <summary>
        /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Returns the list of ids of the exportable audio activities (Audio or DBLite dependenly from what available) $ref $Business text$
        /// </summary>
        /// <param name="sequenceId">id of the sequence to be exported</param>
        /// <returns>collection of SelvivikIds representing activities ids</returns>
        public Collection<SelvivikId> GetListOfExportableAudioActivitiesForSequence(SelvivikId sequenceId)
        {
            // The audio exporter returns full activity records, while callers of this method only
            // need ids, so the records are reduced to their ids below.
            Collection<ActivityInformation> info = BoExportAudio.Instance.GetExportableAudioActivitiesForSequence(sequenceId);
            var collection = new Collection<SelvivikId>();
            // Order of the ids follows the order of the returned records; duplicates, if any, are
            // kept. An empty result yields an empty collection, not null.
            foreach (var a in info)
            {
                collection.Add(a.Id);
            }
            return collection;
        }

        #endregion Audio
    }
}
