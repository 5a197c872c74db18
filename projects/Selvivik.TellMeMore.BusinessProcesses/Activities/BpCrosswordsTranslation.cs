using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{    
    /// <summary>
    /// Business process relatif à l'élément activité de mots mêlés traduction.
    /// </summary>
    public class BpCrosswordsTranslation : BpActivityExercise<ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpCrosswordsTranslation Instance
        {
            // The constructor is private, so this property is the only access point for this
            // exercise process.
            get { return Singleton<BpCrosswordsTranslation>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpCrosswordsTranslation()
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
        protected override BoActivity<ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // This returns the translation crossword business object. Its generic arguments must
            // match the ones this class passes to BpActivityExercise, otherwise it does not
            // compile as an override.
            return new BoActivityCrosswordsTranslation(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
