/*
 * Describes the map placement activity, an association between sentences and map positions that is
 * handled by the association base class. The static constructor registers, once for the type, the
 * MapPlacement activity type, that a missing answer is not handled, and eight presentation modes,
 * including the two repetition modes. ComputeChronometerDuration sizes the timer from the source
 * list of the first sub-activity. ComputeActivityData fills the instruction from two string keys.
 */
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivityMapPlacement
    /// </summary>
    public class BoActivityMapPlacement : BoActivityAssociation<ActivityMapPlacement, SubActivityMapPlacement, Sentence, MapPosition>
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
        public BoActivityMapPlacement(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Runs once, before the type is first used, so the registrations below are in place before
        /// any instance exists.
        /// </summary>
        static BoActivityMapPlacement()
        {
            TypeOfActivity = ActivityType.MapPlacement;

            HandlesNoAnswer = false;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithoutSpeaker);
            
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithoutSpeaker);

            // Repetition modes, with and without the speaker, are accepted here on top of the six
            // display modes. The map consultation activities do not register them.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RepetitionWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RepetitionWithSpeaker);                
        }

        /// <summary>
        /// ComputeChronometerDuration
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            // The duration is two units plus four for each source item of the sub-activity at
            // index 0; other sub-activities are not counted. For example, 5 sources give 2 + 4 * 5
            // = 22, and an empty source list gives 2.
            return 2 + 4 * GetSubActivityData(0).SourceList.Count;
        }
        
        /// <summary>
        /// ComputeActivityData
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Catchphrase key first, instruction key second, both written into
            // Activity.Instruction.
            FillInstruction(Activity.Instruction, "STR_MAP_PLACEMENT_CATCHPHRASE", "STR_MAP_PLACEMENT_INSTRUCTION");
        }
    }
}
