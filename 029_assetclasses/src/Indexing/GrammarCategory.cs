using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Grammar category.
    /// </summary>
    [Serializable]
    public class GrammarCategory
    {
        // Fields
        private Hashtable _abbreviations;

        /// <summary>
        /// Abbreviation per language.
        /// </summary>
        public Hashtable Abbreviations
        {
            get { return _abbreviations; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarCategory()
        {
            _abbreviations = new Hashtable();
        }
    }
}
#endregion
