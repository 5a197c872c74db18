using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de type Dialogue avec compréhension sans reco.
    /// </summary>
    public class BpDialogueComprehensionWithoutReco : BpDialogue<ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpDialogueComprehensionWithoutReco Instance
        {
            // The constructor is private, so callers get the process only through this property.
            // The shared dialogue base adds nothing beyond its type constraints.
            get { return Singleton<BpDialogueComprehensionWithoutReco>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpDialogueComprehensionWithoutReco()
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
        protected override BoActivity<ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // The generic constraints of BpDialogue require the activity and sub-activity types
            // here to derive from ActivityDialogue and SubActivityDialogue. The object built must
            // use those same arguments.
            return new BoActivityDialogueComprehensionWithoutReco(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
