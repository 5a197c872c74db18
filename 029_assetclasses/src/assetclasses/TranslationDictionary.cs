using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Translations of a glossary form per language.
    /// </summary>
    [Serializable]
    public class TranslationDictionary
    {
        // Fields
        private Hashtable _translations;

        /// <summary>
        /// Collection of strings per language.
        /// </summary>
        public Hashtable Translations
        {
            get { return _translations; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TranslationDictionary()
        {
            _translations = new Hashtable();
        }
    }
}
#endregion
