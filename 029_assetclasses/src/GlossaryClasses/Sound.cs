using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Sound of the glossary.
    /// </summary>
    [Serializable]
    public class Sound
    {
        // Fields
        private int _id;
        private string _curvesData;
        private Hashtable _transcriptions;

        /// <summary>
        /// Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Curves of the sound.
        /// </summary>
        public string CurvesData
        {
            get { return _curvesData; }
            set { _curvesData = value; }
        }

        /// <summary>
        /// Transcription per TranscriptionType.
        /// </summary>
        public Hashtable Transcriptions
        {
            get { return _transcriptions; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Sound()
        {
            _curvesData = string.Empty;
            _transcriptions = new Hashtable();
        }
    }
}
#endregion
