using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// This class containt all functions.
    /// </summary>
    [Serializable]
    public class Functions
    {
        /// <summary>
        /// List of functions.
        /// </summary>
        private Hashtable _table;

        /// <summary>
        /// Table of functions.
        /// </summary>
        public Hashtable Table
        {
            // Maps a function id to a language id. Keys and values are boxed ints.
            get { return _table; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Functions()
        {
            _table = new Hashtable();
        }

        /// <summary>
        /// Allow to add function to function list.
        /// </summary>
        /// <param name="id">Function's id.</param>
        /// <param name="idLan">Language's id of the key.</param>
        public void AddFunction(int id, int idLan)
        {
            // A repeated id overwrites the stored language id, so the last call wins. The grammar
            // Add methods instead keep the first value.
            if (_table.ContainsKey(id))
            {
                _table[id] = idLan;
            }
            else
            {
                _table.Add(id, idLan);
            }
        }
    }
}
#endregion
