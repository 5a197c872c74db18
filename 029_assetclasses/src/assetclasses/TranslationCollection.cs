using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Translations of a text in one language.
    /// </summary>
    [Serializable]
    public class TranslationCollection
    {
        // Fields
        private Collection<string> _translations;

        /// <summary>
        /// The translations.
        /// </summary>
        public Collection<string> Translations
        {
            get { return _translations; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TranslationCollection()
        {
            _translations = new Collection<string>();
        }
    }
}
#endregion
