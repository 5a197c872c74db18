using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Grammar point categories.
    /// </summary>
    [Serializable]
    public class GrammarPointCategories
    {
        // Fields
        private Hashtable _categories;

        /// <summary>
        /// Category per id.
        /// </summary>
        public Hashtable Categories
        {
            get { return _categories; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarPointCategories()
        {
            _categories = new Hashtable();
        }
    }
}
#endregion
