using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// Base of the cultural card activities: one card (ActivityCulturalCard) or the library of cards sorted by theme
    /// (ActivityCulturalCards).
    /// </summary>
    [DataContract]
    public class ActivityCulturalCardsBase : Activity
    {
    }
}
