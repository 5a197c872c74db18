using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Crosswords
{
    /// <summary>
    /// Stores a Crosswords subactivity
    /// </summary>
    [DataContract]
    public class SubActivityCrosswords : SubActivity
    {
        /// <summary>
        /// Subactivity word
        /// </summary>
        private Word _word;

        /// <summary>
        /// Subactivity word
        /// </summary>
        [DataMember]
        public Word Word
        {
            // Each crosswords subactivity holds exactly one word.
            get { return _word; }
            set { _word = value; }
        }

        /// <summary>
        /// Constructor for Crosswords subactivity
        /// </summary>
        public SubActivityCrosswords()
            : base()
        {
            // The word starts as an empty Word, not null, for instances built in code.
            _word = new Word();
        }
    }
}
