using System;
using System.Collections.ObjectModel;

using Selvivik.LanguageRules;
using Selvivik.Types;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.GrammarPractice;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the grammar practice.
    /// </summary>
    public class BoActivityGrammarPractice : BoActivityPractice<ActivityGrammarPractice, SubActivityGrammarPractice>
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityId">ID of the activity we want the BO.</param>
        /// <param name="activityParameters">Parameters of the activity (not used here).</param>
        /// <param name="presentationActivityBehavior">How subactivities should be presented.</param>
        /// <param name="businessActivityBehavior">How the business layer should handle the activity.</param>
        /// <param name="translationLanguages">Languages for the translations the user asked for.</param>
        /// <param name="activityReader">IActivityReader object used to read the activity into the database (<b>needed</b> by the business layer).</param>
        public BoActivityGrammarPractice(SelvivikId activityId,
                                   ActivityParameters activityParameters,
                                   PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                   BusinessActivityBehaviorDictionary businessActivityBehavior,
                                   Collection<string> translationLanguages,
                                   IActivityReader activityReader) : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }
        #endregion

        #region Type Initializer
        /// <summary>
        /// Type init.
        /// </summary>
        static BoActivityGrammarPractice()
        {
            // Grammar practice expects a written answer (BoActivityWrittenExpression), accepts many
            // presentation modes and supports the ShowExplanations business behavior.
            TypeOfActivity = ActivityType.GrammarPractice;
            HandlesNoAnswer = false;
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.WrittenProduction);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Integral);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SlideShow);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExercisePlayer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Quiz);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RefSentence);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TranslationStaple);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Clipboard);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Evaluation);
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ShowExplanations);
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with data from other objects from content.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // The base call loads the grammar links before the instruction is filled.
            base.ComputeActivityData();
            // There is no catchphrase text, only the instruction and tip keys.
            FillInstruction(Activity.Instruction, null, "STR_GRAMMAR_PRACTICE_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_GRAMMAR_AND_SENTENCE_PRACTICE_TIP");
        }
        #endregion
    }
}
