#region Using directives

using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Abstract class for Association activities and Association like activities
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes", Justification = "This base class is not used directly.")]
    public abstract class BoActivityAssociation<TActivity, TSubActivity, TSourceListItem, TDestinationListItem>
        : BoActivityExercise<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivityAssociation<TSourceListItem, TDestinationListItem>
    {
        /// <summary>
        /// constructor
        /// </summary>
        protected BoActivityAssociation(
                        SelvivikId activityId,
                        ActivityParameters activityParameters,
                        PresentationActivityBehaviorDictionary presentationActivityBehavior,
                        BusinessActivityBehaviorDictionary businessActivityBehavior,
                        System.Collections.ObjectModel.Collection<string> translationLanguages,
                        IActivityReader activityReader)
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        { }

        /// <summary>
        /// Runs once per closed generic type, so every association-like activity accepts a
        /// reordering answer in addition to whatever its own static constructor registers.
        /// </summary>
        static BoActivityAssociation()
        {
            AddExpectedUserAnswerType(AnswerType.Reordering);
        }

        /// <summary>
        /// Return the number of items for a given SubActivity (0 based index).
        /// For an association activity, it's the number of items in the source list.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // The item count follows the source list; the destination list is the one that gets
            // shuffled, and it is expected to hold as many entries.
            return GetSubActivityData(subActivityIndex).SourceList.Count;
        }

        /// <summary>
        /// Gets the mistake.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="userAnswer">The user answer.</param>
        /// <returns></returns>
        public override Mistake GetMistake(System.Int32 subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // The presentation data must be the MixCollectionIndexes produced by
            // GetSubActivityPresentation; any other type makes this cast throw.
            System.Collections.ObjectModel.Collection<int> mapping = ((MixCollectionIndexes)presentationData).Items;
            // Only the first answer is read, and holes are allowed, so a learner may leave some
            // items unplaced.
            Mistake mistake = ActivityReorderingUtils.GetMistakeAllowingHoles(TypeOfActivity,
                                                                                    mapping,
                                                                                    (AnswerReordering)userAnswer.Answers[0]);

            switch (mistake.TypeOfMistake)
            {
                case MistakeType.Perfect:
                    // A perfect answer counts every mixed item as both done and correct.
                    ItemsDone = mapping.Count;
                    ItemsCorrect = ItemsDone;
                    break;
                default:
                    // Any non-perfect result is taken to be a MistakeOrder; a different mistake
                    // type would make this cast throw.
                    MistakeOrder order = (MistakeOrder)mistake;
                    this.ItemsCorrect = order.AreAtCorrectPosition.Count;
                    // Done counts only placed items, well or badly placed, so holes count as
                    // neither done nor correct. For example, 3 right and 1 wrong out of 5 gives 3
                    // correct and 4 done.
                    this.ItemsDone = order.AreAtCorrectPosition.Count + order.AreAtBadPosition.Count;
                    break;
            }

            return mistake;
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="userAnswer">The user answer.</param>
        /// <returns></returns>
        public override CorrectAnswer GetSolution(System.Int32 subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            System.Collections.ObjectModel.Collection<int> mapping = ((MixCollectionIndexes)presentationData).Items;
            // Showing the solution marks all items as done but leaves ItemsCorrect unchanged.
            ItemsDone = mapping.Count;
            return ActivityReorderingUtils.GetSolutionReordering(mapping);
        }

        /// <summary>
        /// Gets the SubActivity presentation.
        /// </summary>
        /// <param name="subActivityIndex">0 based index of the sub activity.</param>
        /// <returns>The presentation of the subActivity designated by subActivityIndex.</returns>
        public override SubActivityPresentation<TSubActivity> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<TSubActivity> subActivityPresentation =
                new SubActivityPresentation<TSubActivity>(CreatePresentationData());
            subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);

            // Mix the destination list
            MixCollectionIndexes mix;
            {
                TSubActivity subActivity = subActivityPresentation.SubActivity;
                // The second argument is true except for a two-item list, so a two-entry
                // destination list is shuffled under a different rule from longer ones.
                mix = new MixCollectionIndexes(CollectionMixer<System.Collections.ObjectModel.Collection<TDestinationListItem>>
                    .Shuffle(subActivity.DestinationList, subActivityPresentation.SubActivity.DestinationList.Count != 2));
            }

            // The mix is stored in the presentation data so that GetMistake, GetSolution and
            // RebuildSubActivity can later recover the same order.
            subActivityPresentation.UpdatePresentationData(mix);

            // Return
            return subActivityPresentation;
        }

        /// <summary>
        /// Re-builds the SubActivity
        /// </summary>
        /// <param name="subActivityIndex">0 based index of the sub activity.</param>
        /// <param name="presentationData">the data that can help rebuilding it.</param>
        public override TSubActivity RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            TSubActivity associationSubActivity = GetSubActivityData(subActivityIndex);
            MixCollectionIndexes mix = (MixCollectionIndexes)presentationData;
            // Reapplies the stored mix to freshly read data so the destination list comes back in
            // the order the learner saw.
            CollectionMixer<System.Collections.ObjectModel.Collection<TDestinationListItem>>.ReorderCollectionAccordingToMix(associationSubActivity.DestinationList, mix.Items);

            return associationSubActivity;
        }
    }
}
