using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de type Dialogue Expression Without Reco.
    /// </summary>
    public class BpDialogueExpressionWithoutReco : BpDialogue<ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpDialogueExpressionWithoutReco Instance
        {
            // The constructor is private, so this property is the only access point. This process
            // covers expression dialogues without reco.
            get { return Singleton<BpDialogueExpressionWithoutReco>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpDialogueExpressionWithoutReco()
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
        protected override BoActivity<ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // This builds the expression-without-reco object. Its generic types must satisfy the
            // ActivityDialogue and SubActivityDialogue constraints of BpDialogue.
            return new BoActivityDialogueExpressionWithoutReco(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
