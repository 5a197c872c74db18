/*
 * Builds one WAV file per sequence in a temp folder named after the process id, joining audio
 * media, beep files, recordings and generated silence, while reporting progress through an
 * IDaProcess job. The step count of every sequence is registered before the process is started.
 * Each element then advances its sequence's step, and each finished file is reported with its name
 * and size before the whole process is finalized. The SelvivikCompactedContent setting decides
 * whether Ogg media are read through CompactedContentAccess into temporary files or used straight
 * from their paths. Any failure cancels the process, removes the temp folder and surfaces as a
 * ContentMappingException wrapping the cause.
 */
namespace Selvivik.TellMeMore.ContentAccess.Export
{
    using System;
    using System.IO;
    using System.Security.Permissions;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.DataAccess.Export;
    using Selvivik.TellMeMore.Internationalization;
    using Selvivik.Types;
    using System.Collections.ObjectModel;
    using Selvivik.EditorialContent.Exploitation;
    using System.Configuration;
    
    /// <summary>
    /// Class used to manage the export of sound of a discipline.
    /// </summary>
    public static class AudioExport
    {        
        /// <summary>
        /// Generate audio data from exported sequences.
        /// </summary>
        /// <param name="sequences">Sequences to be audio exported.</param>
        /// <param name="processId">Id of the process assigned to this exportation.</param>
        /// <param name="resourcesPath">Path to the Medias.</param>
        [SecurityPermission(SecurityAction.LinkDemand)]
        public static void GenerateAudioData(Collection<AudioExportCollection> sequences, SelvivikId processId, string resourcesPath)
        {
            // Starts as an instance with an empty path so the catch block has a writer to close
            // even when the failure happens before the first track is opened.
            MediumFile mediumFile = new MediumFile(string.Empty);
            IDaProcess daProcess;

            try
            {
                daProcess = DaProcessFactory.CreateFactory();

                // Each sequence's maximum step is its element count, which matches the index + 1
                // steps reported inside the element loop.
                foreach (AudioExportCollection collection in sequences)
                {
                    daProcess.DefineProcessItemMaxStep(processId, collection.SequenceId, collection.Count);
                }

                daProcess.StartProcess(processId);

                // All tracks and temporary Ogg copies go into this per-process folder, and the
                // catch block deletes this same folder.
                string tempPath = Paths.TempPath(true) + processId.ToString() + @"\";

                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // Read once for the whole export. Only "true" or "hybrid", compared
                // case-insensitively, route Ogg reads through CompactedContentAccess; any other or
                // missing value uses the medium path directly.
                string compactedContentFlag = ConfigurationManager.AppSettings["SelvivikCompactedContent"];

                int index;
                int blankLength;
                string tempMediaPath;

                foreach (AudioExportCollection collection in sequences)
                {
                    // Checked once per sequence, so a cancellation is only noticed between tracks.
                    // Returning here skips FinalizeProcess and leaves the tracks already written
                    // in the temp folder.
                    if (daProcess.ProcessStillAlive(processId) == false)
                    {
                        return;
                    }

                    string outputFile = tempPath + collection.TrackName + ".wav";
                    blankLength = 0;
                    // A new writer is opened for each sequence; the previous one was closed at the
                    // end of the previous iteration.
                    mediumFile = new MediumFile(outputFile);
                    mediumFile.OpenOutputFile();

                    for (index = 0; index < collection.Count; index++)
                    {                        
                        Element element = collection[index];
                        
                        AudioElement audioElement = element as AudioElement;

                        if (audioElement != null)
                        {
                            if (audioElement.TypeOfMedium == MediumType.Audio)
                            {
                                tempMediaPath = MediumFile.GetMediumPath(audioElement.AudioId, MediumFileType.Ogg);

                                if (!string.IsNullOrEmpty(compactedContentFlag))
                                {
                                    if (
                                        compactedContentFlag.Equals("true", System.StringComparison.OrdinalIgnoreCase) ||
                                        compactedContentFlag.Equals("hybrid", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        // The Ogg bytes are copied to a uniquely named temporary
                                        // file so AppendAudio can read them from disk; the copy is
                                        // deleted right after appending.
                                        string oggFile = tempPath + Guid.NewGuid() + ".ogg";
                                        FileStream fs = new FileStream(oggFile, FileMode.Create, FileAccess.Write);
                                        MemoryStream oggStream = CompactedContentAccess.Get(tempMediaPath);
                                        oggStream.WriteTo(fs);
                                        oggStream.Close();
                                        fs.Close();

                                        mediumFile.AppendAudio(oggFile);
                                        File.Delete(oggFile);
                                    }
                                    else
                                    {
                                        mediumFile.AppendAudio(tempMediaPath);
                                    }
                                }
                                else
                                {
                                    mediumFile.AppendAudio(tempMediaPath);
                                }
                            }
                            else
                            {
                                if (audioElement.TypeOfMedium == MediumType.Beep)
                                {
                                    // Beep files are looked up by id in the resources folder, e.g.
                                    // id 3 gives resourcesPath + "bip3.wav".
                                    tempMediaPath = resourcesPath + "bip" + audioElement.AudioId.ToString() + ".wav";
                                    mediumFile.AppendAudio(tempMediaPath);
                                }
                                else
                                {
                                    if (audioElement.TypeOfMedium == MediumType.Recording)
                                    {
                                        // The culture is taken from the last two characters of the
                                        // discipline id string, and the audio id is padded to two
                                        // digits, so id 7 gives resourcesPath + culture +
                                        // "\s07.wav". A medium type other than audio, beep or
                                        // recording appends nothing but still counts as a step.
                                        tempMediaPath = resourcesPath +
                                                        Core.GetCultureFromDisciplineId(
                                                            collection.DisciplineId.ToString().Substring(
                                                                collection.DisciplineId.ToString().Length - 2)) +
                                                        @"\s" +
                                                        audioElement.AudioId.ToString().PadLeft(2, '0') + ".wav";
                                        mediumFile.AppendAudio(tempMediaPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any element that is not an AudioElement is handled as a blank, whose
                            // length in bytes is computed and appended as silence.
                            BlankElement blankElement = element as BlankElement;                            
                            int blankBytesLength = 0;

                            if (blankElement.TypeOfBlank == BlankModeType.Duration)
                            {
                                // Value is in milliseconds and the arithmetic is integer: a Value
                                // of 500 gives 500 * 22050 / 1000 = 11025 bytes.
                                blankBytesLength = blankElement.Value * 22050 / 1000;
                            }
                            else
                            {
                                if (blankElement.TypeOfBlank == BlankModeType.AudioRelation)
                                {
                                    // same as audio lenght: 2 byte * 22050 t/s --> byte
                                    // * multtplying factor / 100 --> byte (keyframe based audio length)
                                    // byte --> sample per seconds (to get a whole number)
                                    // sample per seconds --> byte (because I have multiply per 22050 in download)
                                    if (!string.IsNullOrEmpty(compactedContentFlag))
                                    {
                                        if (
                                            compactedContentFlag.Equals(
                                                "true",
                                                System.StringComparison.OrdinalIgnoreCase) ||
                                            compactedContentFlag.Equals(
                                                "hybrid",
                                                System.StringComparison.OrdinalIgnoreCase))
                                        {
                                            string oggFile = tempPath + Guid.NewGuid() + ".ogg";
                                            FileStream fs = new FileStream(oggFile, FileMode.Create, FileAccess.Write);
                                            MemoryStream oggStream =
                                                CompactedContentAccess.Get(
                                                    MediumFile.GetMediumPath(
                                                        blankElement.RelatedAudioId,
                                                        MediumFileType.Ogg));
                                            oggStream.WriteTo(fs);
                                            oggStream.Close();
                                            fs.Close();
                                            // The related audio's byte length is measured on the
                                            // temporary copy before that copy is deleted.
                                            blankLength = mediumFile.GetAuddioBytesLength(oggFile);
                                            File.Delete(oggFile);
                                        }
                                        else
                                        {
                                            blankLength =
                                                mediumFile.GetAuddioBytesLength(
                                                    MediumFile.GetMediumPath(
                                                        blankElement.RelatedAudioId,
                                                        MediumFileType.Ogg));
                                        }
                                    }
                                    else
                                    {
                                        blankLength =
                                            mediumFile.GetAuddioBytesLength(
                                                MediumFile.GetMediumPath(
                                                    blankElement.RelatedAudioId,
                                                    MediumFileType.Ogg));
                                    }

                                    // Value is a percentage of the related audio's length, rounded
                                    // down to a whole multiple of 22050. For example, blankLength
                                    // 100000 and Value 50 give 100000 * 50 / 100 = 50000, then /
                                    // 22050 = 2, then * 22050 = 44100. Any result under 22050
                                    // becomes 0, and then no silence is appended.
                                    blankBytesLength = (blankLength * blankElement.Value / 100) / 22050 *
                                                       22050;
                                }
                            }

                            if (blankBytesLength > 0)
                            {
                                mediumFile.AppendAudio(blankBytesLength);
                            }
                        }

                        // Reports index + 1, so the last element of a sequence reaches the maximum
                        // step defined before StartProcess.
                        daProcess.StepInProcessItem(processId, collection.SequenceId, index + 1);
                    }

                    // The file must be closed before its length is read; the length is then cast
                    // to int for the report.
                    mediumFile.CloseOutputFile();                    

                    FileInfo fileInfo = new FileInfo(outputFile);

                    daProcess.FinalizeProcessItem(
                        processId,
                        collection.SequenceId,
                        collection.TrackName + ".wav",
                        (int)fileInfo.Length);
                }

                // Reached only when every sequence ran to the end without a cancellation being
                // seen.
                daProcess.FinalizeProcess(processId);
            }
            catch (Exception ex)
            {
                // A fresh job object is created because daProcess may be unassigned if the factory
                // call itself failed.
                IDaProcess job = DaProcessFactory.CreateFactory();
                job.RequestProcessCancellation(processId);

                try
                {
                    if (mediumFile != null)
                    {
                        mediumFile.CloseOutputFile();
                    }

                    // Rebuilds the same per-process folder path as the main path. Errors during
                    // this cleanup are swallowed so that the original exception is the one
                    // reported.
                    string folder = Paths.TempPath(true);
                    folder = folder + processId.ToString() + @"\";

                    if (Directory.Exists(folder))
                    {
                        Directory.Delete(folder, true);
                    }
                }
                catch (Exception)
                {
                }

                // Every failure is rethrown as a ContentMappingException, with the original
                // exception kept as the inner exception.
                throw new ContentMappingException("Exception during the Audio Export.", ex);
            }
        }
    }
}
