/*
 * Gives the business process for expression dialogues with reco as one shared object. Its only
 * logic is the factory override that the BpDialogue base relies on to get a
 * BoActivityDialogueExpressionWithReco, built from the caller's own arguments.
 */
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Types; 

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    public class BpDialogueExpressionWithReco : BpDialogue<ActivityDialogueExpressionWithReco, SubActivityDialogueExpressionWithReco>
    {
        #region Singleton Instantiation and Constructors

        /// <summary>
        /// Every caller gets the same object from Selvivik.Types.Singleton. Because the constructor
        /// is private, no other code can create its own instance.
        /// </summary>
        public static BpDialogueExpressionWithReco Instance
        {
            get { return Selvivik.Types.Singleton<BpDialogueExpressionWithReco>.Instance; }
        }
        private BpDialogueExpressionWithReco()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// The arguments go to the constructor unchanged and in the same order. Nothing is kept
        /// between calls, so each call makes a new business object.
        /// </summary>
        protected override BoActivity<ActivityDialogueExpressionWithReco, SubActivityDialogueExpressionWithReco> ConstructBoActivity(SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            return new BoActivityDialogueExpressionWithReco(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }
    }
}
