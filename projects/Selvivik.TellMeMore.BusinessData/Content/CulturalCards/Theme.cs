/*
 * One theme of the cultural card library: its id, a localized name and the titles of the cards
 * filed under it. ActivityCulturalCards.Themes holds these entries.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// A theme of the cultural card library: its name and the titles of its cards.
    /// </summary>
    [DataContract]
    public class Theme
    {
        private SelvivikId _id;
        private Sentence _name;
        private Collection<CulturalCardTitle> _culturalCards;

        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        public Sentence Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public Collection<CulturalCardTitle> CulturalCards
        {
            get { return _culturalCards; }
            set { _culturalCards = value; }
        }

        public Theme()
        {
            // SelvivikId.Empty stands for a theme with no id yet; Name and CulturalCards start as
            // empty objects, not null.
            _id = SelvivikId.Empty;
            _name = new Sentence();
            _culturalCards = new Collection<CulturalCardTitle>();
        }
    }
}
