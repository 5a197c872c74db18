/*
 * Describes the map consultation activity. The static constructor registers, once for the type,
 * the Map activity type, that a missing answer is not handled, the touchscreen-sequence answer
 * type and six display modes. Each instance passes every constructor argument unchanged to the
 * consultation base class. ComputeActivityData fills the instruction from two string keys.
 * ComputeSubActivityData returns the sub-activity that the base lookup finds by index, with no
 * further processing.
 */
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivityMap
    /// </summary>
    public class BoActivityMap : BoActivityConsultation<ActivityMap, SubActivityMaps>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="activityParameters"></param>
        /// <param name="presentationActivityBehavior"></param>
        /// <param name="businessActivityBehavior"></param>
        /// <param name="translationLanguages"></param>
        /// <param name="activityReader"></param>
        public BoActivityMap(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so these
        /// registrations are in place before any map activity is built.
        /// </summary>
        static BoActivityMap()
        {
            TypeOfActivity = ActivityType.Map;
            
            // Registered as false, so handling a missing answer is not among what this activity
            // declares.
            HandlesNoAnswer = false;

            // Touchscreen-sequence answers are the only answer type registered here.
            AddExpectedUserAnswerType(AnswerType.TouchscreenSequence);

            // Six display modes are accepted: display only, display and read, and display and read
            // slowly, each with and without the speaker. No repetition modes are registered.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithoutSpeaker);
        }

        /// <summary>
        /// ComputeActivityData
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Passes the catchphrase key first and the instruction key second to fill
            // Activity.Instruction.
            FillInstruction(Activity.Instruction, "STR_MAP_CONSULTATION_CATCHPHRASE", "STR_MAP_CONSULTATION_INSTRUCTION");
        }

        /// <summary>
        /// ComputeSubActivityData
        /// </summary>
        /// <param name="subActivityIndex"></param>
        public override SubActivityMaps ComputeSubActivityData(int subActivityIndex)
        {
            // Looks the sub-activity up by index. BoActivityMaps instead resolves its
            // sub-activities by id.
            return GetSubActivityData(subActivityIndex);
        }

    }
}
