using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Grammatical natures.
    /// </summary>
    [Serializable]
    public class Natures
    {
        // Fields
        private Hashtable _table;

        /// <summary>
        /// Language id per nature id.
        /// </summary>
        public Hashtable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Natures()
        {
            _table = new Hashtable();
        }
    }
}
#endregion
