using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Sentence of a dictation with its accepted texts.
    /// </summary>
    [Serializable]
    public class DictationSentence
    {
        // Fields
        private Collection<Sentence> _alternativeTexts;

        /// <summary>
        /// Accepted texts, the first one holding the sound.
        /// </summary>
        public Collection<Sentence> AlternativeTexts
        {
            get { return _alternativeTexts; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DictationSentence()
        {
            _alternativeTexts = new Collection<Sentence>();
        }
    }
}
#endregion
