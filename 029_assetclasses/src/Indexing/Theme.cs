using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Cultural theme.
    /// </summary>
    [Serializable]
    public class Theme
    {
        // Fields
        private int _id;
        private int _lanId;
        private Collection<CulturalCard> _culturalCards;

        /// <summary>
        /// Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Language id of the name.
        /// </summary>
        public int LanId
        {
            get { return _lanId; }
            set { _lanId = value; }
        }

        /// <summary>
        /// Cards.
        /// </summary>
        public Collection<CulturalCard> CulturalCards
        {
            get { return _culturalCards; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Theme()
        {
            _culturalCards = new Collection<CulturalCard>();
        }
    }
}
#endregion
