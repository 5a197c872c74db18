using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the grammar links.
    /// </summary>
    public class BoActivityGrammarLink : BoActivityConsultation<ActivityGrammarLink, SubActivityGrammarLink>
    {
        #region Attributes
        private GrammarLinkSubPoints _subPointsToBeHilighted;
        #endregion

        #region Properties
        /// <summary>
        /// Needed in the constructor, to init the attribute.
        /// </summary>
        protected override ActivityParameters ActivityParameters
        {
            set
            {
                // Unlike grammar explanations, grammar links require parameters, so null is
                // rejected here.
                if (value == null)
                {
                    throw new BusinessException("Need GrammarLinkSubPoints parameter");
                }
                _subPointsToBeHilighted = value as GrammarLinkSubPoints;
                if (_subPointsToBeHilighted == null)
                {
                    throw new BusinessException("Bad ActivityParameters type given for grammar explanations. Must be GrammarLinkSubPoints");
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityId">ID of the activity we want the BO.</param>
        /// <param name="activityParameters">Parameters of the activity (must be a <see cref="GrammarLinkSubPoints"/>).</param>
        /// <param name="presentationActivityBehavior">How subactivities should be presented.</param>
        /// <param name="businessActivityBehavior">How the business layer should handle the activity (not used here).</param>
        /// <param name="translationLanguages">Languages for the translations the user asked for.</param>
        /// <param name="activityReader">IActivityReader object used to read the activity into the database (<b>needed</b> by the business layer).</param>
        public BoActivityGrammarLink(SelvivikId activityId,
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

        #region Type Initializer
        /// <summary>
        /// Type init.
        /// </summary>
        static BoActivityGrammarLink()
        {
            TypeOfActivity = ActivityType.GrammarLink;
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
            FillInstruction(Activity.Instruction, null, null, null, null);
            // Translation stays disabled once off; when on, it is kept only if every subactivity
            // has translations.
            if (Activity.TranslationEnabled)
            {
                Activity.TranslationEnabled = CheckTranslationInSubActivities();
            }
        }
        #endregion

        #region Subactivity Computing
        /// <summary>
        /// Extract the data from subactivity metric for the given ID.
        /// <para>
        /// <see cref="SubActivityGrammarLink.SubPointsToBeHighlighted"/> filled here according to the instance's parameters.
        /// </para>
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity.</param>
        /// <returns>The subactivity asked for.</returns>
        public override SubActivityGrammarLink ComputeSubActivityData(int subActivityIndex)
        {
            SubActivityGrammarLink subActivityGrammarExplanations = GetSubActivityData(subActivityIndex);
            // Every subactivity gets the same sub-point list from the instance parameters.
            subActivityGrammarExplanations.SubPointsToBeHighlighted = _subPointsToBeHilighted.SubPointList;
            return subActivityGrammarExplanations;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Checks if all subactivities have translations, and if so returns true.
        /// </summary>
        /// <returns><b>true</b> if all translations are non-empty.</returns>
        protected bool CheckTranslationInSubActivities()
        {
            // This reads every subactivity, so its cost grows with the number of subactivities; it
            // stops at the first one that has no translations.
            for (int i = 0; i < Activity.NumberOfSubActivities; i++)
            {
                SubActivityGrammarLink subActivityGrammarExplanation = GetSubActivityData(i);
                if (subActivityGrammarExplanation.GrammarPoint.Translations.Count == 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
