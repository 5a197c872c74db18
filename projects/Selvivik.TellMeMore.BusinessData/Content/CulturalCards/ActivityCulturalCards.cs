/*
 * Top-level data of the cultural cards library. It extends ActivityCulturalCardsBase with a list
 * of Theme entries, each naming its cards, and Themes starts empty rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// The library of cultural cards, sorted by theme.
    /// </summary>
    [DataContract]
    public class ActivityCulturalCards : ActivityCulturalCardsBase
    {
        private Collection<Theme> _themes;

        [DataMember]
        public Collection<Theme> Themes
        {
            get { return _themes; }
            set { _themes = value; }
        }

        public ActivityCulturalCards()
        {
            _themes = new Collection<Theme>();
        }
    }
}
