using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.Types;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Dictation
{
    /// <summary>
    /// Stores a sub activity to be displayed
    /// </summary>
    [DataContract]
    public class SubActivityDictation : SubActivityWrittenExpression
    {
        /// <summary>
        /// Audio containing the sentence to be typed
        /// </summary>
        private Medium _audio;
        /// <summary>
        /// Audio containing the sentence to be typed
        /// </summary>
        [DataMember]
        public Medium Audio
        {
            // The audio carries the sentence to be typed, while the inherited SolutionSentences
            // hold the text it is compared with.
            get { return _audio; }
            set { _audio = value; }
        }
        /// <summary>
        /// Constructor for Dictation subactivity
        /// </summary>
        public SubActivityDictation()
            : base()
        {
            // The audio starts as an empty Medium rather than null for instances built in code.
            _audio = new Medium();
        }
    }
}
