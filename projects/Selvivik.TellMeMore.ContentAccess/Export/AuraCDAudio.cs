/*
 * Wraps two native libraries: one turns sound files into raw PCM buffers and builds track-file
 * headers, the other converts between wave and Ogg files. The handle constructor initializes the
 * audio library and throws if it refuses. The parameterless constructor skips that step and leaves
 * the object uninitialized. Unload uninitializes only after a successful initialization and may be
 * called repeatedly. GetSoundBuffer hides Ogg input by decoding it to a temporary wave file,
 * reading that file and then deleting it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;

namespace Selvivik.TellMeMore.ContentAccess.Export
{
    public class AuraCDAudio
    {
        /// <summary>
        /// Strings go to native code as UTF-16 pointers and bool results come back as a single
        /// byte, as these declarations state.
        /// </summary>
        internal static class AuraCDAudioNativeMethods
        {
            [DllImport("AuraCDAudio.dll", EntryPoint = "DllInitialize")]
            [return: MarshalAs(UnmanagedType.U1)]
            internal extern static bool DllInitialize(IntPtr hWnd);
            [DllImport("AuraCDAudio.dll", EntryPoint = "DllUnInitialize")]
            [return: MarshalAs(UnmanagedType.U1)]
            internal extern static bool DllUnInitialize();
            /// <summary>
            /// Returns a pointer to the samples and their count through the out parameter; the
            /// memory comes from native code and nothing here frees it.
            /// </summary>
            [DllImport("AuraCDAudio.dll", EntryPoint = "GetBufferSound", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal extern static IntPtr GetBufferSound
                ([MarshalAs(UnmanagedType.LPWStr)] string soundPath, uint soundFormatType, out int soundSamplesLength);
            [DllImport("AuraCDAudio.dll", EntryPoint = "GetHeaderTrackFile", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal extern static IntPtr GetHeaderTrackFile(uint pcmDataSize);
            [DllImport("AuraCodecs.dll", EntryPoint = "EncodeFile", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            internal extern static bool EncodeFile([MarshalAs(UnmanagedType.LPWStr)] string waveFile, [MarshalAs(UnmanagedType.LPWStr)] string oggFile);
            [DllImport("AuraCodecs.dll", EntryPoint = "DecodeFile", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            internal extern static bool DecodeFile([MarshalAs(UnmanagedType.LPWStr)] string oggFile, [MarshalAs(UnmanagedType.LPWStr)] string waveFile);
        }

        /// <summary>
        /// Set only by the handle constructor, and it guards the DllUnInitialize call.
        /// </summary>
        private bool _isInitialized = false;

        public AuraCDAudio()
        {
        }

        public AuraCDAudio(IntPtr handle)
        {
            // init audio lib
            if (AuraCDAudioNativeMethods.DllInitialize(handle))
            {
                this._isInitialized = true;
            }
            else
            {
                throw new ContentAccessException("Can not initialize AuraCDAudio");
            }
        }

        public void Unload()
        {
            if (this._isInitialized)
            {
                // The native result is ignored, and the flag is cleared either way, so a second
                // Unload does nothing.
                AuraCDAudioNativeMethods.DllUnInitialize();                
            }
            this._isInitialized = false;
        }

        public AuraCDAudioBuffer GetSoundBuffer(string soundFile, uint soundType)
        {
            AuraCDAudioBuffer audioBuffer = new AuraCDAudioBuffer();
            string soundToLoad = null;
            // A case-sensitive substring test on the whole path, so a path containing ".ogg"
            // anywhere is decoded and ".OGG" is loaded directly.
            if (soundFile.Contains(".ogg"))
            {
                // audio is encoded, temporarily decode it
                soundToLoad = Paths.TempPath(true) + "Tmp.wav";
                // Tmp.wav is a fixed name in the temp folder, so each decode overwrites it.
                AuraCDAudioNativeMethods.DecodeFile(soundFile, soundToLoad);
            }
            else
            {
                soundToLoad = soundFile;
            }
            // get audio buffer
            int samplesLength = 0;
            // Reads the decoded copy for Ogg input and the caller's file otherwise.
            audioBuffer.Buffer = AuraCDAudio.AuraCDAudioNativeMethods.GetBufferSound(soundToLoad, soundType, out samplesLength);
            audioBuffer.SoundSamplesLength = samplesLength;
            // Same test as before, so only the temporary file is deleted, never the caller's file.
            if (soundFile.Contains(".ogg"))
            {
                // remove temporary decoded file
                File.Delete(soundToLoad);
            }
            return audioBuffer;
        }

        public IntPtr GetHeaderTrackFile(uint pcmDataSize)
        {
            // Returns a pointer to a header sized for pcmDataSize bytes of sample data; MediumFile
            // copies 44 bytes from it.
            return AuraCDAudioNativeMethods.GetHeaderTrackFile(pcmDataSize);
        }

        public bool EncodeFile(string waveFile, string oggFile)
        {
            return AuraCDAudioNativeMethods.EncodeFile(waveFile, oggFile);
        }

        public bool DecodeFile(string oggFile, string waveFile)
        {
            return AuraCDAudioNativeMethods.DecodeFile(oggFile, waveFile);
        }
    }
}
