// Stand-in for Selvivik.TellMeMore.Components.SpeechRecognition.RecoException, written from its
// callers in projects/Selvivik.TellMeMore.Browser (TellMeMoreBrowser catches it around every speech-module call).
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Components.SpeechRecognition
{
    [Serializable]
    public class RecoException : Exception
    {
        public RecoException() { }

        public RecoException(string message) : base(message) { }

        public RecoException(string message, Exception innerException) : base(message, innerException) { }

        protected RecoException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
