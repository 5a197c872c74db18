using System.Collections.ObjectModel;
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
    }
}
