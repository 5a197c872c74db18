using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de cartes culturelles.
    /// </summary>
    public class BpCulturalCards : BpActivityConsultationById<ActivityCulturalCards, SubActivityCulturalCards>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpCulturalCards Instance
        {
             // This is the single instance for the cultural card list. It is distinct from
             // BpCulturalCard even though both share SubActivityCulturalCards.
             get { return Singleton<BpCulturalCards>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpCulturalCards()
        {
        }

        /// <summary>
        /// Construit un BoActivity.
        /// </summary>
        /// <param name="activityId">Identifiant de l'activité.</param>
        /// <param name="activityParameters">Parameters.</param>
        /// <param name="presentationActivityBehavior">PresentationActivityBehavior.</param>
        /// <param name="businessActivityBehavior">BusinessActivityBehavior.</param>
        /// <param name="translationLanguage">Langue de traduction.</param>
        /// <param name="activityReader">Reader.</param>
        /// <returns>Le BoActivity construit.</returns>
        protected override BoActivity<ActivityCulturalCards, SubActivityCulturalCards> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // The activity type here is ActivityCulturalCards, the plural form. Swapping this with
            // BpCulturalCard's object would break the override signature.
            return new BoActivityCulturalCards(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
