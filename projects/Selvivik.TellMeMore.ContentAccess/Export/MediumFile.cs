/*
 * Builds one audio file by concatenating sound files and stretches of silence as raw PCM bytes
 * behind a header that is written last. OpenOutputFile must come first: it creates the file with
 * 44 zero bytes reserved for the header and creates the audio wrapper that the other instance
 * methods use. Each append adds its byte count to a running PCM size. CloseOutputFile then asks
 * the native library for a header matching that size, writes it over the reserved bytes and closes
 * the file. GetMediumPath does not depend on this sequence and maps a medium id to a path under
 * the media folder.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.Types;
using System.Globalization;

namespace Selvivik.TellMeMore.ContentAccess.Export
{
    internal class MediumFile : IDisposable
    {
        public const int SampleRate = 22050;
        public const int MediumQuality = 50;
        private string _outputFilePath;
        private FileStream _fsOutput;
        private AuraCDAudio _auraCdAudio;
        /// <summary>
        /// Total PCM bytes written after the header, used to build the header in CloseOutputFile.
        /// </summary>
        private uint _dwPcmDataSize;

        public MediumFile(string outputFilePath)
        {
            this._outputFilePath = outputFilePath;
        }

        public void OpenOutputFile()
        {
            // open export file & write empty header
            int sizeHeaderTrackFile = 44;    
            // 44 bytes is the size of a canonical WAV header; a new array is all zeros.
            byte[] toWrite = new byte[sizeHeaderTrackFile];
            // Create mode truncates an existing file, so this header space starts at offset 0,
            // where CloseOutputFile seeks back to.
            _fsOutput = new FileStream(_outputFilePath, FileMode.Create, FileAccess.Write);
            _fsOutput.Write(toWrite, 0, sizeHeaderTrackFile);

            // create audio lib wrapper
            this._auraCdAudio = new AuraCDAudio();
        }


        /// <summary>
        /// Appends the audio sample to the open wav file.
        /// </summary>
        /// <param name="audioPath">Path of the audio file.</param>
        /// <returns>The file length</returns>
        [SecurityPermission(SecurityAction.LinkDemand)]
        public int AppendAudio(string audioPath)
        {
            AuraCDAudioBuffer audioBuffer = _auraCdAudio.GetSoundBuffer(audioPath, 0);
            // Doubling turns the sample count into bytes, treating each sample as two bytes; for
            // example 22050 samples become 44100 bytes.
            audioBuffer.SoundSamplesLength = audioBuffer.SoundSamplesLength * 2;
            byte[] toWrite = new byte[audioBuffer.SoundSamplesLength];
            // Copies out of native memory. This happens outside the try, so only write errors are
            // wrapped in ContentMappingException.
            Marshal.Copy(audioBuffer.Buffer, toWrite, 0, audioBuffer.SoundSamplesLength);
            try
            {
                _fsOutput.Write(toWrite, 0, audioBuffer.SoundSamplesLength);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while appending audio", exception);
            }
            this._dwPcmDataSize = this._dwPcmDataSize + (uint)audioBuffer.SoundSamplesLength;
            // Returns the byte count of this sound only, not the running total.
            return audioBuffer.SoundSamplesLength;
        }

        /// <summary>
        /// Appends silence to the open wav file.
        /// </summary>
        /// <param name="silenceBytesLength">The silence bytes length.</param>
        public void AppendAudio(int silenceBytesLength)
        {
            // A negative length throws OverflowException here, before anything is written; the
            // zeros count as silence in PCM data.
            byte[] toWrite = new byte[silenceBytesLength];
            // zeroed buffer is written as silence
            try
            {
                _fsOutput.Write(toWrite, 0, silenceBytesLength);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while appending audio", exception);
            }
            this._dwPcmDataSize = this._dwPcmDataSize + (uint)silenceBytesLength;
        }


        /// <summary>
        /// Closes the output file.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand)]
        public void CloseOutputFile()
        {
            // write header
            int sizeHeaderTrackFile = 44;
            // The header is built from every byte appended since OpenOutputFile, and 44 bytes of
            // it are copied out of native memory.
            IntPtr headerPointer = this._auraCdAudio.GetHeaderTrackFile(this._dwPcmDataSize);
            byte[] header = new byte[sizeHeaderTrackFile];
            Marshal.Copy(headerPointer, header, 0, sizeHeaderTrackFile);
            // Seeking back makes the header replace the placeholder instead of being appended
            // after the audio.
            this._fsOutput.Seek(0, SeekOrigin.Begin);
            this._fsOutput.Write(header, 0, sizeHeaderTrackFile);

            // close import file
            this._fsOutput.Close();

            // unload audio lib
            this._auraCdAudio.Unload();
        }

        /// <summary>
        /// Loads the file only to measure it and returns its PCM length in bytes, doubled as in
        /// AppendAudio; nothing is written to the output.
        /// </summary>
        public int GetAuddioBytesLength(string audioPath)
        {
            AuraCDAudioBuffer audioBuffer = _auraCdAudio.GetSoundBuffer(audioPath, 0);
            audioBuffer.SoundSamplesLength = audioBuffer.SoundSamplesLength * 2;
            return audioBuffer.SoundSamplesLength;
        }

        /// <summary>
        /// Gets the medium path.
        /// </summary>
        /// <param name="mediumId">The medium id.</param>
        /// <param name="mediumType">Type of the medium.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification="We are not making security decision based on the result of ToLowerInvariant().")]
        public static string GetMediumPath(SelvivikId mediumId, MediumFileType mediumType)
        {
            // Quality and skill level are fixed, so only the id and the extension change the
            // result.
            int medRate = MediumFile.MediumQuality;
            string ogMedFilePath = null;
            // The extension is the lowercase name of the enum value.
            string medExt = mediumType.ToString().ToLowerInvariant();
            int skillLevel = 0;
            try
            {
                //Os type
                string mddev = mediumId.ToString().Substring(0, 2);
                // Media language
                string mdlg = mediumId.ToString().Substring(2, 6);
                // Media type
                string mdtype = mediumId.ToString().Substring(8, 4);
                // First header type
                string mdhtype = mediumId.ToString().Substring(12, 2);
                //Hearder version number
                string mdnr = mediumId.ToString().Substring(14, 8);

                string basePath = Paths.Media(true);
                // Adds a trailing backslash so the folder part can be appended directly.
                if (!basePath.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    basePath = basePath + "\\";
                }

                // The id parts are strings, so numeric formats such as {0:00} do not pad them and
                // each part goes in exactly as cut. Only medRate, an int, is formatted, which
                // gives "Q50".
                ogMedFilePath = basePath + String.Format(CultureInfo.InvariantCulture, "D{0:00}\\C{1:000000}\\MEDIA\\R{2:0000}\\{3:00}\\Q{4:00}\\", mddev, mdlg, mdtype, mdhtype, medRate);
                // Type 1001 adds a folder named by the first six characters of the number part.
                // Type 1002 adds its first four, then a folder named by everything from character
                // 22 on. Other types add neither.
                if ("1001" == mdtype)
                {
                    ogMedFilePath = ogMedFilePath + mdnr.Substring(0, 6) + "\\";
                }

                if ("1002" == mdtype)
                {
                    ogMedFilePath = ogMedFilePath + mdnr.Substring(0, 4) + "\\";
                    ogMedFilePath = ogMedFilePath + mediumId.ToString().Substring(22) + "\\";
                }                

                // Example: id "0112345610010200000042" gives folder
                // "D01\C123456\MEDIA\R1001\02\Q50\000000\" and file name
                // "011234561001020000000042", where "00" is the int skill level.
                ogMedFilePath = ogMedFilePath + String.Format(CultureInfo.InvariantCulture, "{0:00}{1:000000}{2:0000}{3:00}{4:00}{5:00000000}", mddev, mdlg, mdtype, mdhtype, skillLevel, mdnr);

                ogMedFilePath = ogMedFilePath + "." + medExt;

            }
            catch (Exception exception)
            {
                // Any failure, such as an id shorter than 22 characters, is rethrown with the id
                // in the message.
                throw new ContentMappingException("Can not find medium: " + mediumId.ToString(), exception);
            }
            return ogMedFilePath;
        }

        /// <summary>
        /// Explicit implementation, so it runs through a using block or an IDisposable cast. After
        /// CloseOutputFile it disposes the already closed stream again and calls Unload, which then
        /// does nothing more.
        /// </summary>
        void IDisposable.Dispose()
        {

            if (this._fsOutput != null)
            {
                ((IDisposable)this._fsOutput).Dispose();
            }
            if (this._auraCdAudio != null)
            {
                this._auraCdAudio.Unload();
            }
            GC.SuppressFinalize(this);
        }
    }
}
