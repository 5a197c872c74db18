using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarSubPointList class.
    /// </summary>
    [Serializable]
    public class GrammarSubPointList
    {
        // Fields
        private Hashtable _grammarSubPoints;

        /// <summary>
        /// Allow to get the list of GrammarSubPoint objects.
        /// </summary>
        public Hashtable GrammarSubPoints
        {
            // Maps a sub-point id string to a GrammarSubPoint.
            get { return _grammarSubPoints; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarSubPointList()
        {
            _grammarSubPoints = new Hashtable();
        }

        /// <summary>
        /// Allow to add a Grammar SubPoint to grammarSubPoints collection.
        /// </summary>
        /// <param name="grammarSubPointId">The sub-point unique id.</param>
        /// <param name="grammarSubPoint">A GrammarSubPoint object.</param>
        public void AddGrammarSubPoint(string grammarSubPointId, GrammarSubPoint grammarSubPoint)
        {
            // A repeated id is ignored and the first entry is kept.
            if (_grammarSubPoints.ContainsKey(grammarSubPointId))
            {
                return; // id already added
            }
            _grammarSubPoints.Add(grammarSubPointId, grammarSubPoint);
        }

        /// <summary>
        /// Allow to clear the grammarSubPoints collection.
        /// </summary>
        public void ClearGrammarSubPoint()
        {
            // Removes all sub-points and keeps the collection object.
            _grammarSubPoints.Clear();
        }
    }
}
#endregion
