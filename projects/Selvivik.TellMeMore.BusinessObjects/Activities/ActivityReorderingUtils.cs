/*
 * Scores reordering answers and builds their solutions from a presentation mix, where
 * presentationMix[d] is the correct slot of the item shown at index d. GetMistakeAllowingHoles
 * calls GetMistake, which checks each slot of the user's order and returns either a MistakeOrder
 * or a Mistake of type None. GetSolutionReordering inverts the mix to produce the expected order.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    internal static class ActivityReorderingUtils
    {
        public static Mistake GetMistakeAllowingHoles(ActivityType typeOfActivity, Collection<int> presentationMix, AnswerReordering answerReordering)
        {
            return GetMistake(typeOfActivity, presentationMix, answerReordering, true);
        }

        /// <summary>
        /// Each answer slot orderIndex holds a shown item index, and the slot is right when the mix
        /// maps that item back to orderIndex; with mix [2,0,1], order [1,2,0] has all three right.
        /// An item matches only one slot, so duplicates cannot inflate the correct count.
        /// </summary>
        private static Mistake GetMistake(ActivityType typeOfActivity, Collection<int> presentationMix, AnswerReordering answerReordering, bool treatNegativeAsHoles)
        {
            // A shorter order is accepted, but it can then never reach the full correct count
            // below.
            if (answerReordering.Order.Count > presentationMix.Count)
            {
                throw new InvalidUserAnswerException(typeOfActivity, "Bad count of items in answer order. Expected " + presentationMix.Count + " max, but received " + answerReordering.Order.Count);
            }

            MistakeOrder mistakeOrder = new MistakeOrder();

            for (int orderIndex = 0; orderIndex < answerReordering.Order.Count; orderIndex++)
            {
                if (!treatNegativeAsHoles && answerReordering.Order[orderIndex] < 0)
                {
                    throw new InvalidUserAnswerException(typeOfActivity, "Received an unexpected negative value in answer order (Order[" + orderIndex + "]=" +  answerReordering.Order[orderIndex] + ").");
                }
                if (answerReordering.Order[orderIndex] >= presentationMix.Count)
                {
                    throw new InvalidUserAnswerException(typeOfActivity, "Received a value out of bounds in answer order (Order[" + orderIndex + "]=" + answerReordering.Order[orderIndex] + ").");
                }

                // A negative entry is counted as a bad position here without indexing the mix; it
                // reaches this point only when holes are allowed.
                if ((answerReordering.Order[orderIndex] < 0) || presentationMix[answerReordering.Order[orderIndex]] != orderIndex)
                {
                    mistakeOrder.AreAtBadPosition.Add(answerReordering.Order[orderIndex]);
                }
                else
                {
                    mistakeOrder.AreAtCorrectPosition.Add(answerReordering.Order[orderIndex]);
                }
            }

            Mistake result = null;
            // None needs every mix item placed correctly, so any hole, misplaced value or short
            // answer yields the MistakeOrder.
            if (mistakeOrder.AreAtCorrectPosition.Count == presentationMix.Count)
            {
                result = new Mistake();
                result.TypeOfMistake = MistakeType.None;
            }
            else
            {
                result = mistakeOrder;
            }

            return result;
        }

        public static CorrectAnswer GetSolutionReordering(Collection<int> presentationMix)
        {
            CorrectAnswer result = new CorrectAnswer();

            AnswerReordering answerReordering = new AnswerReordering();
            answerReordering.TypeOfAnswer = AnswerType.Reordering;

            for (int i = 0; i < presentationMix.Count; ++i )
            {
                // Slot i receives the shown index whose mix value is i, so mix [2,0,1] gives
                // [1,2,0]; IndexOf yields -1 for a slot that no mix value names.
                answerReordering.Order.Add(presentationMix.IndexOf(i));
            }

            result.Answers.Add(answerReordering);
            return result;
        }
    }
}
