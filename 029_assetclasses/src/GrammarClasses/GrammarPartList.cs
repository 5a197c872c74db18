using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarPartList class.
    /// </summary>
    [Serializable]
    public class GrammarPartList
    {
        // Fields
        private Hashtable _grammarParts;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarPartList()
        {
            // Maps a grammar part id string to a GrammarPart.
            _grammarParts = new Hashtable();
        }

        /// <summary>
        /// Allow to get the hashtable of all grammar parts from the grammar sub-point id.
        /// </summary>
        public Hashtable GrammarParts
        {
            // Getter only, but callers can change the table.
            get { return _grammarParts; }
        }

        /// <summary>
        /// Allow to add a grammar part id of a sub-point list collection.
        /// </summary>
        /// <param name="grammarPartId">The unique grammar part id.</param>
        /// <param name="grammarPart">The GrammarPart object.</param>
        public void AddGrammarPart(string grammarPartId, GrammarPart grammarPart)
        {
            // A repeated id is ignored and the first part is kept.
            if(_grammarParts.ContainsKey(grammarPartId))
            {
                return; // id already added
            }
            _grammarParts.Add(grammarPartId, grammarPart);
        }

        /// <summary>
        /// Allow to clear the grammarParts collection.
        /// </summary>
        public void ClearGrammarPart()
        {
            // Removes all parts and keeps the collection object.
            _grammarParts.Clear();
        }
    }
}
#endregion
