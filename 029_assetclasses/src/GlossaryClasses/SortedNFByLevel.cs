using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Neutral forms sorted by level.
    /// </summary>
    [Serializable]
    public class SortedNFByLevel
    {
        // Fields
        private Hashtable _sortedNeutralFormByLevel;

        /// <summary>
        /// SortedNFByLetter per level.
        /// </summary>
        public Hashtable SortedNeutralFormByLevel
        {
            get { return _sortedNeutralFormByLevel; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SortedNFByLevel()
        {
            _sortedNeutralFormByLevel = new Hashtable();
        }
    }
}
#endregion
