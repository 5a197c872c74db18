using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlaying
{
    /// <summary>
    /// Mapping between RolePlaying's script and reco Index
    /// </summary>
    [DataContract]
    public class RecoItem
    {
        public RecoItem()
        {
            // -1 marks an index or time that has not been set, since 0 is a valid position.
            // StartIndex and EndIndex form a half-open range. For example, 4 and 9 cover
            // characters 4 to 8, which is 5 characters.
            _startIndex = _endIndex = _startTime = _endTime = -1;
            _phoneticTranscription = string.Empty;
        }
        /// <summary>
        /// start index of a RecognizedItem in the ScriptParagraph
        /// </summary>
        private int _startIndex;
        [DataMember]
        public int StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        /// <summary>
        /// end index (+1) of a RecognizedItem in the ScriptParagraph
        /// </summary>
        private int _endIndex;
        [DataMember]
        public int EndIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }
        /// <summary>
        /// start index of a SpeechEvent in the category
        /// </summary>
        private int _startTime;
        /// <summary>
        /// This is also a half-open range, over speech events rather than text. EndTime is one past
        /// the last event.
        /// </summary>
        [DataMember]
        public int StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// end index (+1) of a SpeechEvent in the category
        /// </summary>
        private int _endTime;
        [DataMember]
        public int EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// corresponding phonetic transcription
        /// </summary>
        private string _phoneticTranscription;
        [DataMember]
        public string PhoneticTranscription
        {
            get { return _phoneticTranscription; }
            set { _phoneticTranscription = value; }
        }
    }
}
