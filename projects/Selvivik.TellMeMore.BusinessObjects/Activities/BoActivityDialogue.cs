using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Common base for dialogue exercises; it only forwards construction to the exercise base.
    /// </summary>
    public abstract class BoActivityDialogue<TActivityDialogue, TSubActivityDialogue>
        : BoActivityExercise<TActivityDialogue, TSubActivityDialogue>
        where TActivityDialogue : ActivityDialogue
        where TSubActivityDialogue : SubActivityDialogue
    {
        protected BoActivityDialogue(
            Selvivik.Types.SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Puts the answers of the sub-activity in the order stored in the presentation data,
        /// which lists for each displayed position the original index; answers left out of the
        /// mix are dropped.
        /// </summary>
        protected virtual void BuildSubActivityWithPresentationData(TSubActivityDialogue subActivity, PresentationData presentationData)
        {
            MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;
            CollectionMixer<Collection<DialogueAnswer>>.ReorderCollectionAccordingToMix(subActivity.Answers, mixCollectionIndexes.Items);
        }

        /// <summary>
        /// The dialogues have no activity-wide data: each step fills its own instruction.
        /// </summary>
        protected override void ComputeActivityData()
        {
        }
    }
}
