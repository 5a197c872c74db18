// Stand-in for Selvivik.TellMeMore.Components.SpeechRecognition.SignalModule, written from its
// callers in projects/Selvivik.TellMeMore.Browser (TellMeMoreBrowser.PlayHistory / StopSound / HtmlRecordingSuccess).
// It plays the recorded wav files with System.Media.SoundPlayer; the signal analysis of the real
// module (the sound curves drawn by the page) is not rebuilt, so GetWaveCurves gives no curve.
using System;
using System.IO;
using System.Media;

namespace Selvivik.TellMeMore.Components.SpeechRecognition
{
    public class SignalModule
    {
        private IntPtr _handle;
        private SoundPlayer _player;

        public SignalModule(IntPtr handle)
        {
            _handle = handle;
        }

        public static string GetWaveCurves(string wavFile, int width, int height)
        {
            return String.Empty;
        }

        public void PlayWavSound(string wavFile)
        {
            if (!File.Exists(wavFile))
            {
                throw new SignalException("File not found: " + wavFile);
            }
            StopSound();
            _player = new SoundPlayer(wavFile);
            _player.Play();
        }

        /// <summary>Plays the current sound again (id "c" of the page's history list).</summary>
        public void ResumeCurrentSound()
        {
            if (_player == null)
            {
                throw new SignalException("No current sound.");
            }
            _player.Play();
        }

        public void StopSound()
        {
            if (_player != null)
            {
                _player.Stop();
            }
        }

        public void Unload()
        {
            if (_player != null)
            {
                _player.Stop();
                _player.Dispose();
                _player = null;
            }
        }
    }
}
