/*
 * Provides a base for activities the learner only views rather than answers. Each sub-activity
 * counts as a single item, and the consulted count goes from 0 to 1 once Consult accepts a user
 * answer. Presentation and rebuild both go through the abstract ComputeSubActivityData, so a
 * subclass supplies the content for an index and nothing is shuffled or kept in the presentation
 * data.
 */
#region Using Directives

using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public abstract class BoActivityConsultation<TActivity, TSubActivity> : BoActivity<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivity
    {
        #region Constructors

        protected BoActivityConsultation(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            :
            base(activityId,
            activityParameters,
            presentationActivityBehavior,
            businessActivityBehavior,
            translationLanguages,
            activityReader)
        {
            _itemsConsulted = 0;
        }

        #endregion Constructors

        #region Members

        /// <summary>
        /// Set to 0 by the constructor and to 1 by Consult; it is not accumulated, so calling
        /// Consult twice still leaves 1.
        /// </summary>
        private int _itemsConsulted;

        #endregion Members

        public virtual int ItemsConsulted
        {
            get
            {
                return _itemsConsulted;
            }
        }

        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // A consultation sub-activity is one item whatever its index.
            return 1;
        }

        public virtual void Consult(int subActivityIndex, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // Set only after CheckUserAnswer has returned for this answer.
            _itemsConsulted = 1;
        }

        protected override PresentationData CreatePresentationData()
        {
            // The presentation data is a plain Consultation object, and RebuildSubActivity does
            // not read it back.
            return new Consultation();
        }

        public abstract TSubActivity ComputeSubActivityData(int subActivityIndex);

        public override SubActivityPresentation<TSubActivity> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<TSubActivity> subActivityPresentation =
                new SubActivityPresentation<TSubActivity>(CreatePresentationData());
            subActivityPresentation.SubActivity = ComputeSubActivityData(subActivityIndex);

            // Return
            return subActivityPresentation;
        }

        public override TSubActivity RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // presentationData is not used: the sub-activity is recomputed from its index alone,
            // the same way GetSubActivityPresentation builds it.
            return ComputeSubActivityData(subActivityIndex);
        }
    }
}
