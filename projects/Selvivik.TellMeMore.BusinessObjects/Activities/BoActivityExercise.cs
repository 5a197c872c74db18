using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Class abstracting activity access to <see cref="ActivityExercise"/>s. If the activity to be handled is not an exercise,
    /// then a conventional <see cref="BoActivity{TActivity,TSubActivity}"/> should be used.
    /// </summary>
    public abstract class BoActivityExercise<TActivity,TSubActivity> : BoActivity<TActivity, TSubActivity> where TActivity : Activity where TSubActivity : SubActivity
    {
        #region Fields

        /// <summary>
        /// The counters start at 0 in the constructor, and only subclasses can change them through
        /// the protected setters.
        /// </summary>
        private int _itemsDone;

        private int _itemsCorrect;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets the mistake performed by the user.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity played by the user.</param>
        /// <param name="presentationData">Presentation data of the activity.</param>
        /// <param name="userAnswer">The <see cref="UserAnswer"/> of a user to a <see cref="SubActivity"/> identified by subActivityIndex.</param>
        /// <returns>The relevant <see cref="Mistake"/>.</returns>
        public abstract Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer);

        /// <summary>
        /// Gets the pedagogical presentation of the solution for a item of an activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub Activity.</param>
        /// <param name="presentationData">The data to be presented for an Activity.</param>
        /// <param name="userAnswer">The <see cref="UserAnswer"/> of a user to a <see cref="SubActivity"/> identified by subActivityIndex.</param>
        /// <returns>The solution.</returns>
        /// <example>
        /// E.g. if we consider that the user tries to answer the question
        /// "What is the colour of snow?" with "blue" as an answer.
        /// The solution to this is "white".
        /// </example>
        public abstract CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer);

        #endregion Methods

        #region Properties

        /// <summary>
        /// The number of items the user has done.
        /// </summary>
        public virtual int ItemsDone
        {
            get { return _itemsDone; }
            protected set { _itemsDone = value; }
        }

        /// <summary>
        /// The number of items that were correct.
        /// </summary>
        public virtual int ItemsCorrect
        {
            get { return _itemsCorrect; }
            protected set { _itemsCorrect = value; }
        }

        #endregion Properties

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoActivityExercise{T,U}"/> class.
        /// </summary>
        /// <param name="activityId">Identifier of the Activity.</param>
        /// <param name="activityParameters"><see cref="ActivityParameters"/> for the Activity.</param>
        /// <param name="presentationActivityBehavior">Activity PEDAGOGICAL behavior.</param>
        /// <param name="businessActivityBehavior">Activity LOGIC behaviors.</param>
        /// <param name="translationLanguages">Ordered list of languages in which the translations for the activity are shown.</param>
        /// <param name="activityReader">Reader in charge of reading the activity data.</param>
        protected BoActivityExercise(SelvivikId activityId, ActivityParameters activityParameters,
                                     PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                     BusinessActivityBehaviorDictionary businessActivityBehavior,
                                     Collection<string> translationLanguages,
                                     IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior,
                            businessActivityBehavior, translationLanguages, activityReader)
        {
            ItemsDone = 0;
            ItemsCorrect = 0;
        }

        #endregion Constructors

        protected override PresentationData CreatePresentationData()
        {
            // Exercises default to a MixCollectionIndexes as their presentation data. Reordering
            // subclasses pass this kind of mix collection to ActivityReorderingUtils.
            return new MixCollectionIndexes();
        }
    }
}
