using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Neutral forms sorted by letter.
    /// </summary>
    [Serializable]
    public class SortedNFByLetter
    {
        // Fields
        private Hashtable _sortedNeutralFormByLetter;

        /// <summary>
        /// Neutral forms per letter.
        /// </summary>
        public Hashtable SortedNeutralFormByLetter
        {
            get { return _sortedNeutralFormByLetter; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SortedNFByLetter()
        {
            _sortedNeutralFormByLetter = new Hashtable();
        }
    }
}
#endregion
