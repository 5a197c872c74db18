using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIPronunciationPhoneme exercise.
    /// </summary>
    [Serializable]
    public class AIPronunciationPhoneme : AIBase
    {
        // Fields
        private Collection<PhonemeWord> _words;

        /// <summary>
        /// Words.
        /// </summary>
        public Collection<PhonemeWord> Words
        {
            get { return _words; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIPronunciationPhoneme()
            : base()
        {
            _words = new Collection<PhonemeWord>();
        }
    }
}
#endregion
