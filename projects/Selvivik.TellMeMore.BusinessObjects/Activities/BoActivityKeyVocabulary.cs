using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the Key Vocabulary.
    /// </summary>
    public class BoActivityKeyVocabulary : BoActivityConsultationById<ActivityKeyVocabulary, SubActivityGlossary>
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
        public BoActivityKeyVocabulary(SelvivikId activityId,
                                         ActivityParameters activityParameters,
                                         PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                         BusinessActivityBehaviorDictionary businessActivityBehavior,
                                         Collection<string> translationLanguages,
                                         IActivityReader activityReader) : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }
        #endregion

        #region Type Initializer
        static BoActivityKeyVocabulary()
        {
            TypeOfActivity = ActivityType.KeyVocabulary;
            HandlesNoAnswer = false;
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Consulted);
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with all activity data.
        /// </summary>
        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction, "STR_VOCABULARY_TO_KNOW_CATCHPHRASE", "STR_VOCABULARY_TO_KNOW_INSTRUCTION", null, null);
        }
        #endregion

        #region Subactivity Computing
        /// <summary>
        /// Extract the data from subactivity metric for the given ID.
        /// </summary>
        /// <param name="subActivityId">ID of the subactivity to be updated.</param>
        /// <returns>The subactivity asked for.</returns>
        public override SubActivityGlossary ComputeSubActivityData(SelvivikId subActivityId)
        {
            SubActivityGlossary subActivityGlossary = GetSubActivityData(subActivityId);
            // The glossary's processing is reused here, so the comments are wrapped and
            // translations are removed in immersion; the first translation language must exist.
            BoActivityGlossary.UpdateSubActivityGlossaryData(subActivityGlossary, Activity.CourseLanguage, TranslationLanguages[0]);
            return subActivityGlossary;
        }
        #endregion
    }
}
