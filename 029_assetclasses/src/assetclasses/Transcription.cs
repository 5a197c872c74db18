using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Transcription of a part of a sentence.
    /// </summary>
    [Serializable]
    public class Transcription : Slice
    {
        // Fields
        private string _text;

        /// <summary>
        /// The transcription.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Transcription()
            : base()
        {
            _text = string.Empty;
        }
    }
}
#endregion
