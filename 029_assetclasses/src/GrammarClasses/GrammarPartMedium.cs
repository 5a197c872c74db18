using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarPartMedium class.
    /// </summary>
    [Serializable]
    public class GrammarPartMedium
    {
        // Fields
        private int _mediumId;
        /// <summary>
        /// Holds ids of sub-points that refer to this medium.
        /// </summary>
        private Collection<string> _grammarSubPointListId;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarPartMedium()
        {
            // MediumId stays 0 until set.
            _grammarSubPointListId = new Collection<string>();
        }

        /// <summary>
        /// Allow to get or set the media ID.
        /// </summary>
        public int MediumId
        {
            get { return _mediumId; }
            set { _mediumId = value; }
        }

        /// <summary>
        /// Gets the collection of GrammarSubPoint list.
        /// </summary>
        public Collection<string> GrammarSubPointListId
        {
            // Getter only, but callers can change the list.
            get { return _grammarSubPointListId; }
        }

        /// <summary>
        /// Allow to add a Grammar SubPoint id to collection.
        /// </summary>
        /// <param name="grammarSubPointId">The sub-point unique id.</param>
        public void AddGrammarSubPointId(string grammarSubPointId)
        {
            // Duplicates are accepted.
            _grammarSubPointListId.Add(grammarSubPointId);
        }

        /// <summary>
        /// Allow to clear the grammarSubPoints collection.
        /// </summary>
        public void ClearGrammarSubPointListId()
        {
            // Clears only the sub-point ids.
            _grammarSubPointListId.Clear();
        }
    }
}
#endregion
