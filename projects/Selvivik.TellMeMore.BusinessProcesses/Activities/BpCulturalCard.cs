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
    /// Business process relatif à l'élément activité de type carte culturelle.
    /// </summary>
    public class BpCulturalCard : BpActivityConsultation<ActivityCulturalCard, SubActivityCulturalCards>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpCulturalCard Instance
        {
            // This is the single instance for one cultural card. The plural BpCulturalCards is a
            // separate process that consults by id.
            get { return Singleton<BpCulturalCard>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpCulturalCard()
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
        protected override BoActivity<ActivityCulturalCard, SubActivityCulturalCards> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // This class derives from BpActivityConsultation rather than the by-id variant. The
            // object built here still uses SubActivityCulturalCards, the same sub-activity type as
            // the plural process.
            return new BoActivityCulturalCard(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
