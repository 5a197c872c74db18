using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de type Dialogue avec compréhension avec reco.
    /// </summary>
    public class BpDialogueComprehensionWithReco : BpDialogue<ActivityDialogueComprehensionWithReco, SubActivityDialogueComprehensionWithReco>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpDialogueComprehensionWithReco Instance
        {
            // The constructor is private, so this property is the only access point. This process
            // is the with-reco counterpart of the comprehension dialogue.
            get { return Singleton<BpDialogueComprehensionWithReco>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpDialogueComprehensionWithReco()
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
        protected override BoActivity<ActivityDialogueComprehensionWithReco, SubActivityDialogueComprehensionWithReco> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // This builds the with-reco comprehension object. The arguments are forwarded in the
            // same order as in every other process of this family.
            return new BoActivityDialogueComprehensionWithReco(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
