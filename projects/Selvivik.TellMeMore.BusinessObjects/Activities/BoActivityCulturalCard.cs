/*
 * Drives a consultation activity over cultural cards reached by index, and holds the translation
 * checks it shares with the themed variant. ComputeActivityData can only turn translation off,
 * never on. It does so when any sub-activity has a detailed text, introduction, theme or title
 * whose translation is missing. ComputeSubActivityData chooses a different instruction text when
 * the card has sound. BoActivityCulturalCardCommon holds the checks, and in them a null sentence
 * counts as an untranslated one.
 */
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityCulturalCard : BoActivityConsultation<ActivityCulturalCard, SubActivityCulturalCards>
    {
        public BoActivityCulturalCard(Selvivik.Types.SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        static BoActivityCulturalCard()
        {
            TypeOfActivity = ActivityType.CulturalCard;
            HandlesNoAnswer = false;

            // Cultural-card threshold is the only answer type registered for this activity.
            AddExpectedUserAnswerType(AnswerType.CulturalCardThreshold);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewSubActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewItem);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewPresentation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNextToTheNext);
        }

        protected override void ComputeActivityData()
        {
            // The check runs only while translation is enabled. For example, if the second of
            // three cards has an empty title translation, the flag becomes false.
            if (Activity.TranslationEnabled)
            {
                Activity.TranslationEnabled = CheckTranslationInSubActivities();
            }
        }

        /// <summary>
        /// Stops at the first sub-activity that fails. With zero sub-activities the loop never
        /// runs, so this returns true and the flag stays on.
        /// </summary>
        private bool CheckTranslationInSubActivities()
        {
            for (int i = 0; i < Activity.NumberOfSubActivities; ++i)
            {
                if (!BoActivityCulturalCardCommon.CheckTranslationInSubActivity(GetSubActivityData(i)))
                {
                    return false;
                }
            }
            return true;
        }

        public override SubActivityCulturalCards ComputeSubActivityData(int subActivityIndex)
        {
            SubActivityCulturalCards sub = GetSubActivityData(subActivityIndex);

            // Cards with sound get the video instruction key, and the others get the plain one.
            if (sub.HasSound)
            {
                FillInstruction(sub.Instruction, "STR_CULTURAL_CARD_CATCHPHRASE", "STR_CULTURAL_CARD_INSTRUCTION_Video", null, null);
            }
            else
            {
                FillInstruction(sub.Instruction, "STR_CULTURAL_CARD_CATCHPHRASE", "STR_CULTURAL_CARD_INSTRUCTION", null, null);
            }

            // Reads the sub-activity data again for this index instead of returning the local
            // variable.
            return GetSubActivityData(subActivityIndex);
        }
    }

    /// <summary>
    /// Shared by the single-card and themed cultural card activities.
    /// </summary>
    internal static class BoActivityCulturalCardCommon
    {
        /// <summary>
        /// Checks the detailed text, introduction, theme and title in that order. It returns false
        /// at the first field whose translation is missing.
        /// </summary>
        internal static bool CheckTranslationInSubActivity(SubActivityCulturalCards subActivityCulturalCards)
        {
            if (SentenceIsMissingTranslation(subActivityCulturalCards.DetailedText))
            {
                return false;
            }
            if (SentenceIsMissingTranslation(subActivityCulturalCards.Introduction))
            {
                return false;
            }
            if (SentenceIsMissingTranslation(subActivityCulturalCards.Theme))
            {
                return false;
            }
            if (SentenceIsMissingTranslation(subActivityCulturalCards.Title))
            {
                return false;
            }
            return true;
        }

        internal static bool SentenceIsMissingTranslation(Selvivik.TellMeMore.BusinessData.Content.Global.Sentence toTest)
        {
            // A null sentence, or a null or empty translation, counts as missing. A translation
            // made only of whitespace passes.
            return toTest == null || string.IsNullOrEmpty(toTest.Translation);
        }
    }
}
