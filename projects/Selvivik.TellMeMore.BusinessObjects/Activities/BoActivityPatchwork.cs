using System.Collections.ObjectModel;

using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.Patchwork;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    ///     Represents an activity of type Patchwork.
    ///     It is derived from the BoActivityAssociation class.
    /// </summary>
    public class BoActivityPatchwork : BoActivityAssociation<ActivityPatchwork, SubActivityPatchwork, Medium, Sentence>
    {
        /// <summary>
        ///     Initializes a new instance of the BoActivityPatchwork class without a specific id.
        ///     Whether or not a context is needed is determinded by activityType.
        /// </summary>
        /// <param name="activityId">Id of the activity</param>
        /// <param name="activityParameters">Parameters of the activity</param>
        /// <param name="presentationActivityBehavior">Presentation behavior to apply</param>
        /// <param name="businessActivityBehavior">Business behavior to apply</param>
        /// <param name="translationLanguages">The languages in which the activity should be displayed if available</param>
        /// <param name="activityReader">The factory of data readers</param>
        public BoActivityPatchwork(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId,
                    activityParameters,
                    presentationActivityBehavior,
                    businessActivityBehavior,
                    translationLanguages,
                    activityReader)
        {

        }


        /// <summary>
        ///     Static constructor.
        /// </summary>
        static BoActivityPatchwork()
        {
            TypeOfActivity = ActivityType.Patchwork;

            // An empty answer is not accepted by this activity.
            HandlesNoAnswer = false;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfInstruction);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfAudioFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfVisualFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfNavigation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfActivityType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfScreen);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfChronometer);
        }


        /// <summary>
        ///     Computes the chronometer duration
        ///     Default = Basic time + 3 x Number of association(Source) in Activity
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            // There are 2 seconds of base time plus 3 per source item. For example, 4 sources give
            // 14.
            return 2 + 3 * GetSubActivityData(0).SourceList.Count;
        }


        /// <summary>
        ///     Computes the parameters related to the game itself:
        ///     - the instruction
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Only one instruction is filled, because this game has a single step.
            FillInstruction(Activity.Instruction,
                            "STR_PATCHWORK_CATCHPHRASE",
                            "STR_PATCHWORK_INSTRUCTION",
                            null,
                            null);
        }
    }
}
