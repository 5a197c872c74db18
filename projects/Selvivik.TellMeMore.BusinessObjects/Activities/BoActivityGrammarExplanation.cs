using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.ContentAccess.Interfaces;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the grammar explanations.
    /// </summary>
    public class BoActivityGrammarExplanation : BoActivityConsultationById<ActivityGrammarExplanation, SubActivityGrammarExplanation>
    {
        #region Attributes
        private GrammarExplanationParameters _grammarExplanationParameters;
        #endregion

        #region Properties Dealing With Attributes
        /// <summary>
        ///  Needed to avoid passing another object to clients with no extra benefit.
        /// </summary>
        protected override ActivityParameters ActivityParameters
        {
            set
            {
                // A null value is accepted and leaves the parameters unset; any non-null value of
                // another type is rejected.
                _grammarExplanationParameters = value as GrammarExplanationParameters;
                if (value != null && _grammarExplanationParameters == null)
                {
                    throw new BusinessException("Bad ActivityParameters type given for grammar explanations. Must be GrammarExplanationParameters");
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityId">ID of the activity we want the BO.</param>
        /// <param name="activityParameters">Parameters of the activity (must be a <see cref="GrammarExplanationParameters"/> or null).</param>
        /// <param name="presentationActivityBehavior">How subactivities should be presented.</param>
        /// <param name="businessActivityBehavior">How the business layer should handle the activity (not used here).</param>
        /// <param name="translationLanguages">Languages for the translations the user asked for.</param>
        /// <param name="activityReader">IActivityReader object used to read the activity into the database (<b>needed</b> by the business layer).</param>
        public BoActivityGrammarExplanation(SelvivikId activityId,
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

        #region Types Initializer
        /// <summary>
        /// Type initializer.
        /// </summary>
        static BoActivityGrammarExplanation()
        {
            TypeOfActivity = ActivityType.GrammarExplanation;
            HandlesNoAnswer = false;
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Consulted);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the list of grammar points possible according to the given criteria.
        /// </summary>
        /// <param name="level">Level of the points needed.</param>
        /// <param name="section">Only get points in this section.</param>
        /// <param name="grammaticalCategoryId">Only get points with this grammatical category.</param>
        /// <exception cref="BusinessException">If the points were explicitly given.</exception>
        /// <returns>The points requested if all criteria were fulfilled.</returns>
        public Collection<GrammarPointTitle> GetGrammarPointsFiltered(LibraryLevel level, GrammarSection section, SelvivikId grammaticalCategoryId)
        {
            // The two ways of choosing points exclude each other: filtering is allowed only when
            // no explicit point list was given.
            if (_grammarExplanationParameters != null && _grammarExplanationParameters.GrammarPoints.Count != 0)
            {
                throw new BusinessException("Can't filter grammar points when the list has been explicitly given.");
            }
            return ((IGrammarExplanation)ActivityReader).GetGrammarPointsFiltered(level, section, grammaticalCategoryId);
        }

        /// <summary>
        /// Gets the list of grammar points that were given to the business layer.
        /// </summary>
        /// <exception cref="BusinessException">If the points were not already given.</exception>
        /// <returns>The grammar points for the business layer in construction.</returns>
        public Collection<GrammarPointTitle> GetListedGrammarPoints()
        {
            // This is the opposite case of GetGrammarPointsFiltered and needs a non-empty explicit
            // list.
            if (_grammarExplanationParameters == null || _grammarExplanationParameters.GrammarPoints.Count == 0)
            {
                throw new BusinessException("Can't get grammar points when no grammar points were given.");
            }
            return ((IGrammarExplanation)ActivityReader).GetGrammarPointsTitle(_grammarExplanationParameters.GrammarPoints);
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with data from other objects from content.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Custom instruction texts are used only when a synthetic text ID is supplied; the
            // detailed ID is taken along with it, even if empty.
            if(_grammarExplanationParameters != null && !String.IsNullOrEmpty(_grammarExplanationParameters.InstructionSyntheticTextId))
            {
                FillInstruction(Activity.Instruction, _grammarExplanationParameters.InstructionSyntheticTextId, _grammarExplanationParameters.InstructionDetailedTextId, null, null);
            }
            else
            {
                FillInstruction(Activity.Instruction, "STR_EXPLANATIONS_ON_LANGUAGE_CATCHPHRASE", "STR_EXPLANATIONS_ON_LANGUAGE_INSTRUCTION", null, null);
            }
            FillActivityLevels(Activity.Levels,LibraryLevelsUsed.ShowAllLevels);
        }
        #endregion

        #region Subactivity Computing
        /// <summary>
        /// Extract the data from subactivity metric for the given ID.
        /// <para>
        /// Checks if the translation is enabled or not.
        /// </para>
        /// </summary>
        /// <param name="subActivityId">ID of the subactivity.</param>
        /// <returns>The subactivity asked for.</returns>
        public override SubActivityGrammarExplanation ComputeSubActivityData(SelvivikId subActivityId)
        {
            SubActivityGrammarExplanation subActivityGrammarExplanation = GetSubActivityData(subActivityId);
            // Translation is offered only when the activity allows it and this grammar point
            // actually has translations.
            subActivityGrammarExplanation.TranslationEnabled = Activity.TranslationEnabled && subActivityGrammarExplanation.GrammarPoint.Translations.Count > 0;

            return subActivityGrammarExplanation;
        }
        #endregion
    }
}
