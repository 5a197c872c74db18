/*
 * Drives the cultural cards activity whose cards are grouped under themes and opened by id.
 * ComputeActivityData loads the collection of themes from the reader. If translation is enabled,
 * it walks every theme name, card title and card field and turns translation off at the first
 * missing translation. ComputeSubActivityData fetches a card by id and fills its instruction,
 * using the same instruction for every card.
 */
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityCulturalCards : BoActivityConsultationById<ActivityCulturalCards, SubActivityCulturalCards>
    {
        public BoActivityCulturalCards(Selvivik.Types.SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        static BoActivityCulturalCards()
        {
            TypeOfActivity = ActivityType.CulturalCards;
            HandlesNoAnswer = false;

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
            // The reader must implement ICulturalCards, otherwise this cast throws
            // InvalidCastException. Themes are loaded before the translation check because
            // CheckTranslations walks them.
            Activity.Themes = ((ICulturalCards)ActivityReader).GetCollectionOfThemes();

            if (Activity.TranslationEnabled)
            {
                Activity.TranslationEnabled = CheckTranslations();
            }
        }

        private bool CheckTranslations()
        {
            // With no themes, or with themes that have no cards, nothing fails and the method
            // returns true.
            foreach (Theme theme in Activity.Themes)
            {
                if (BoActivityCulturalCardCommon.SentenceIsMissingTranslation(theme.Name))
                {
                    return false;
                }
                foreach (CulturalCardTitle title in theme.CulturalCards)
                {
                    if (BoActivityCulturalCardCommon.SentenceIsMissingTranslation(title.Name))
                    {
                        return false;
                    }
                    // Loads each listed card by its title's Id, so every card in every theme is
                    // read during this check.
                    if (!BoActivityCulturalCardCommon.CheckTranslationInSubActivity(GetSubActivityData(title.Id)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override SubActivityCulturalCards ComputeSubActivityData(Selvivik.Types.SelvivikId subActivityId)
        {
            SubActivityCulturalCards sub = GetSubActivityData(subActivityId);

            // The same instruction keys are used whether or not the card has sound, unlike the
            // index-based cultural card activity.
            FillInstruction(sub.Instruction, "STR_CULTURAL_CARDS_CATCHPHRASE", "STR_CULTURAL_CARDS_INSTRUCTION", null, null);

            return sub;
        }
    }
}
