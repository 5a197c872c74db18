using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de mots mêlés diffusés par le son.
    /// </summary>
    public class BpCrosswordsAudioDiffusion : BpActivityExercise<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpCrosswordsAudioDiffusion Instance
        {
            // The constructor is private, so this property is the only access point for this
            // exercise process.
            get { return Singleton<BpCrosswordsAudioDiffusion>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpCrosswordsAudioDiffusion()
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
        protected override BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // The type built here must match the generic arguments of BpActivityExercise. It is
            // the business object the base exercise process works on for audio-diffused
            // crosswords.
            return new BoActivityCrosswordsAudioDiffusion(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
