using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Base of every exercise content (.ai file).
    /// </summary>
    [Serializable]
    public class AIBase
    {
        // Fields
        private Sentence _title;
        private int _numberOfItems;
        private Collection<Link> _links;

        /// <summary>
        /// Title of the exercise.
        /// </summary>
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Number of items of the exercise.
        /// </summary>
        public int NumberOfItems
        {
            get { return _numberOfItems; }
            set { _numberOfItems = value; }
        }

        /// <summary>
        /// Links from the exercise to other activities.
        /// </summary>
        public Collection<Link> Links
        {
            get { return _links; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIBase()
        {
            _title = new Sentence();
            _links = new Collection<Link>();
        }
    }
}
#endregion
