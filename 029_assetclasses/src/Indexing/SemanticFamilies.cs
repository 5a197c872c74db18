using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Semantic families.
    /// </summary>
    [Serializable]
    public class SemanticFamilies
    {
        // Fields
        private Hashtable _families;

        /// <summary>
        /// SemanticFamily per id.
        /// </summary>
        public Hashtable Families
        {
            get { return _families; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SemanticFamilies()
        {
            _families = new Hashtable();
        }
    }
}
#endregion
