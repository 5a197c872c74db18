/*
 * Exception type that ConjugationFactory throws when it has no tool for the requested language.
 */
using System;
using System.Runtime.Serialization;

namespace ConjugationLibrary {
    [Serializable]
    public class ConjugationException : Exception {
        public ConjugationException() { }
        public ConjugationException(string message) : base(message) { }
        public ConjugationException(string message, Exception innerException)
            : base(message, innerException) { }
        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        protected ConjugationException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
