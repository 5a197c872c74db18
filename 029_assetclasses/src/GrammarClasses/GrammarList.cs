using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarList class.
    /// </summary>
    [Serializable]
    public class GrammarList
    {
        // Fields
        private Hashtable _grammarPoints;

        /// <summary>
        /// Allow to get Grammar Points.
        /// </summary>
        public Hashtable GrammarPoints
        {
            // Maps a grammar point id string to a GrammarPoint. Getter only, but callers can
            // change the table.
            get { return _grammarPoints; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarList()
        {
            _grammarPoints = new Hashtable();
        }

        /// <summary>
        /// Allow to add a grammar point to grammarPoints collection.
        /// </summary>
        /// <param name="grammarPointId">The unique point id.</param>
        /// <param name="grammarPoint">A GrammarPoint object.</param>
        public void AddGrammarPoint(string grammarPointId, GrammarPoint grammarPoint)
        {
            // A repeated id is silently ignored, so the first point added wins.
            if (_grammarPoints.ContainsKey(grammarPointId))
            {
                return; // id already added
            }
            _grammarPoints.Add(grammarPointId, grammarPoint);
        }

        /// <summary>
        /// Allow to clear the grammarPoints collection.
        /// </summary>
        public void ClearGrammarPoint()
        {
            // Removes all points. The collection object itself is kept.
            _grammarPoints.Clear();
        }
    }
}
#endregion
