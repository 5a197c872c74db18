using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// A single cultural card activity.
    /// </summary>
    [DataContract]
    public class ActivityCulturalCard : ActivityCulturalCardsBase
    {
    }
}
