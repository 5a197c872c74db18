// Stand-in for Selvivik.TellMeMore.Components.SpeechRecognition.SpeechModule, written from its
// callers in projects/Selvivik.TellMeMore.Browser (TellMeMoreBrowser). The speech-recognition engine that the real module
// drives (Aura, with its acoustic data under Reco\) is not part of the repo and is not rebuilt:
// this stand-in has no engine, so Load, RecognizeFromMicro and GetBadWordIndex refuse with a
// RecoException, which the browser reports to the page as a recording error
// (dll_RecordingError). No result message is ever posted to the window.
using System;

namespace Selvivik.TellMeMore.Components.SpeechRecognition
{
    public class SpeechModule
    {
        private const string NoEngine = "No speech-recognition engine is installed.";

        private uint _languageId;

        internal SpeechModule(uint languageId)
        {
            _languageId = languageId;
        }

        /// <summary>Index of the recognised sentence of the vocabulary; none without an engine.</summary>
        public int RecognizedStringIndex
        {
            get { return -1; }
        }

        /// <summary>Pronunciation score of the last recognition; none without an engine.</summary>
        public int TmmScore
        {
            get { return 0; }
        }

        public void Init()
        {
        }

        public void Load(string vocabulary)
        {
            throw new RecoException(NoEngine);
        }

        public void RecognizeFromMicro(IntPtr handle, string wavFile)
        {
            throw new RecoException(NoEngine);
        }

        public int GetBadWordIndex(string vocabularySets, string wavFile)
        {
            throw new RecoException(NoEngine);
        }

        public void StopRecording()
        {
        }

        public void Unload()
        {
        }

        public void Terminate()
        {
        }
    }
}
