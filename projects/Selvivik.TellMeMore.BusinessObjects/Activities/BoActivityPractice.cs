using System;
using System.Collections.ObjectModel;

using Selvivik.LanguageRules;
using Selvivik.Types;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for Practice DerivedActivities.
    /// </summary>
    /// <typeparam name="TActivityPractice">Type of ActivityPractice.</typeparam>
    /// <typeparam name="TSubActivityPractice">Type of SubActivityPractice.</typeparam>
    public abstract partial class BoActivityPractice<TActivityPractice, TSubActivityPractice> : BoActivityWrittenExpression<TActivityPractice, TSubActivityPractice>

        where TActivityPractice : ActivityPractice

        where TSubActivityPractice : SubActivityPractice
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
        protected BoActivityPractice(SelvivikId activityId,
                                   ActivityParameters activityParameters,
                                   PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                   BusinessActivityBehaviorDictionary businessActivityBehavior,
                                   Collection<string> translationLanguages,
                                   IActivityReader activityReader) : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with data from other objects from content.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Grammar links are loaded here; derived practice activities call this base before
            // filling their own instruction.
            GetGrammarLinks();
        }
        #endregion
    }
}
