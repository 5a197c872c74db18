using System;

namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    /// <summary>
    /// Carries one recognition result to server-side handlers. All five values come from the
    /// constructor, and every property stays settable afterwards.
    /// </summary>
    public class SpeechRecognitionEventArgs : EventArgs
    {
        private RecoEventType _eventType;
        /// <summary>
        /// Type of the event, can have values of RecoEventType
        /// </summary>
        public RecoEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        private int _answerIndex;
        /// <summary>
        /// Zero-based index of the option that has been recognized
        /// </summary>
        public int AnswerIndex
        {
            // Zero-based index into the answer options. Nothing here checks it against the
            // vocabulary size.
            get { return _answerIndex; }
            set { _answerIndex = value; }
        }

        private int _setsIndex;
        /// <summary>
        /// Zero-based index of the sentence that has been recognized
        /// </summary>
        public int SetsIndex
        {
            // Zero-based sentence index. It is separate from AnswerIndex.
            get { return _setsIndex; }
            set { _setsIndex = value; }
        }

        /// <summary>
        /// TmmScore of the sentence that has been recognized
        /// </summary>
        private byte _tmmScore;
        /// <summary>
        /// Kept in a byte, so the score can only be 0 to 255.
        /// </summary>
        public byte TmmScore
        {
            get { return _tmmScore; }
            set { _tmmScore = value; }
        }

        private string _curvesData;
        /// <summary>
        /// Data of Curves if Curves are enabled
        /// </summary>
        public string CurvesData
        {
            // May be null or empty when curves are not generated. Check it before parsing.
            get { return _curvesData; }
            set { _curvesData = value; }
        }
        /// <summary>
        /// Creates new instance of SpeechRecognitionEventArgs class
        /// </summary>
        /// <param name="eventType">Type of the event, can have values of RecoEventType</param>
        /// <param name="answerIndex">Zero-based index of the option that has been recognized</param>
        /// <param name="setsIndex">Zero-based index of the sentence that has been recognized</param>
        public SpeechRecognitionEventArgs(
            RecoEventType eventType,
            int answerIndex,
            int setsIndex,
            byte tmmScore,
            string curvesData)
        {
            // Fields are assigned directly with no range or null checks, so index values are
            // stored exactly as the caller passes them.
            _eventType = eventType;
            _answerIndex = answerIndex;
            _setsIndex = setsIndex;
            _tmmScore = tmmScore;
            _curvesData = curvesData;
        }
    }
}
