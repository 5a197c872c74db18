// Stand-in for Selvivik.TellMeMore.Components.SpeechRecognition.SignalException, written from its
// callers in projects/Selvivik.TellMeMore.Browser (TellMeMoreBrowser catches it around the sound-module calls).
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Components.SpeechRecognition
{
    [Serializable]
    public class SignalException : Exception
    {
        public SignalException() { }

        public SignalException(string message) : base(message) { }

        public SignalException(string message, Exception innerException) : base(message, innerException) { }

        protected SignalException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
