using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the key grammar explanations.
    /// </summary>
    public class BoActivityKeyGrammarExplanations : BoActivityConsultationById<ActivityKeyGrammarExplanations, SubActivityGrammarExplanation>
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityId">ID of the activity we want the BO.</param>
        /// <param name="activityParameters">Parameters of the activity (not used here).</param>
        /// <param name="presentationActivityBehavior">How subactivities should be presented.</param>
        /// <param name="businessActivityBehavior">How the business layer should handle the activity (not used here).</param>
        /// <param name="translationLanguages">Languages for the translations the user asked for.</param>
        /// <param name="activityReader">IActivityReader object used to read the activity into the database (<b>needed</b> by the business layer).</param>
        public BoActivityKeyGrammarExplanations(SelvivikId activityId,
                                  ActivityParameters activityParameters,
                                  PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                  BusinessActivityBehaviorDictionary businessActivityBehavior,
                                  Collection<string> translationLanguages,
                                  IActivityReader activityReader) : base(activityId,
                                                                         activityParameters,
                                                                         presentationActivityBehavior,
                                                                         businessActivityBehavior,
                                                                         translationLanguages,
                                                                         activityReader)
        {
        }
        #endregion

        #region Static Initializer
        /// <summary>
        /// Type initializer.
        /// </summary>
        static BoActivityKeyGrammarExplanations()
        {
            TypeOfActivity = ActivityType.KeyGrammarExplanations;
            HandlesNoAnswer = false;
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Consulted);
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with data from other objects from content.
        /// </summary>
        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction, "STR_EXPLANATIONS_TO_KNOW_CATCHPHRASE", "STR_EXPLANATIONS_TO_KNOW_INSTRUCTION", null, null);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Extract the data from subactivity metric for the given ID.
        /// </summary>
        /// <param name="subActivityId">ID of the subactivity.</param>
        /// <returns>The subactivity asked for.</returns>
        public override SubActivityGrammarExplanation ComputeSubActivityData(SelvivikId subActivityId)
        {
            // The data is returned without changes: no comment decoration and no removal of
            // translations in immersion, unlike the glossary.
            return GetSubActivityData(subActivityId);
        }
        #endregion
    }
}
