using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Tenses.
    /// </summary>
    [Serializable]
    public class Tenses
    {
        // Fields
        private Hashtable _table;

        /// <summary>
        /// Language id per tense id.
        /// </summary>
        public Hashtable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Tenses()
        {
            _table = new Hashtable();
        }
    }
}
#endregion
