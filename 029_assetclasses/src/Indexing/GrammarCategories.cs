using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Grammar categories.
    /// </summary>
    [Serializable]
    public class GrammarCategories
    {
        // Fields
        private Hashtable _categories;

        /// <summary>
        /// GrammarCategory per id.
        /// </summary>
        public Hashtable Categories
        {
            get { return _categories; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarCategories()
        {
            _categories = new Hashtable();
        }
    }
}
#endregion
