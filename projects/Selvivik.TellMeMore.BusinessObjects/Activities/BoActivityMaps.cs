/*
 * Describes the consultation activity that presents a list of maps, where each sub-activity is
 * looked up by id rather than by index. The static constructor registers the same things as the
 * single-map consultation: the Maps type, no missing-answer handling, touchscreen-sequence answers
 * and six display modes. ComputeActivityData fills the instruction and then asks the activity
 * reader for the list of maps, which becomes the activity's sub-activities. ComputeSubActivityData
 * later returns one sub-activity by id through the base lookup.
 */
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivityMaps
    /// </summary>
    public class BoActivityMaps : BoActivityConsultationById<ActivityMaps, SubActivityMaps>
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
        public BoActivityMaps(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Runs once, before the type is first used, so these registrations are in place before any
        /// instance is built.
        /// </summary>
        static BoActivityMaps()
        {
            TypeOfActivity = ActivityType.Maps;
            
            HandlesNoAnswer = false;

            // Touchscreen-sequence answers are the only answer type registered.
            AddExpectedUserAnswerType(AnswerType.TouchscreenSequence);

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
            // Catchphrase key first, instruction key second, both written into
            // Activity.Instruction.
            FillInstruction(Activity.Instruction, "STR_MAPS_CONSULTATION_CATCHPHRASE", "STR_MAPS_CONSULTATION_INSTRUCTION");

            // The reader must implement IMaps, or the explicit cast throws InvalidCastException.
            // Each call replaces Activity.SubActivities with whatever GetListOfMaps returns.
            Activity.SubActivities = ((IMaps)ActivityReader).GetListOfMaps();
        }

        /// <summary>
        /// ComputeSubActivityData
        /// </summary>
        public override SubActivityMaps ComputeSubActivityData(SelvivikId subActivityId)
        {
            // Takes a SelvivikId rather than an index, as the by-id consultation base expects, and
            // returns the looked-up data unchanged.
            return GetSubActivityData(subActivityId);
        }
    }
}
