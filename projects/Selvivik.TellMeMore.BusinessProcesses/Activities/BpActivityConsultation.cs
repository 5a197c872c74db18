using System;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// BpActivityConsultation is the class on which activities inherit in order to
    /// offer the functionality of loading a subactivity and updating the tracking infos
    /// </summary>
    public abstract class BpActivityConsultation<TActivity, TSubActivity> : BpActivity<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected BpActivityConsultation() { }

        /// <summary>
        /// Create a BoActivityConsultation from the activityId and the data from the 
        /// activityParameters ans presentation and business behaviors
        /// </summary>
        /// <param name="activityId">The id of the activity</param>
        /// <param name="activityParameters">The activity parameters</param>
        /// <param name="presentationActivityBehavior">The presentation behavior</param>
        /// <param name="businessActivityBehavior">The business acitivity behavior</param>
        /// <returns>The business object that will provide the activity functionality</returns>
        protected BoActivityConsultation<TActivity, TSubActivity> CreateBoActivityConsultation(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            string translationLanguage)
        {
            // The cast assumes CreateBoActivity builds a BoActivityConsultation for this activity
            // type; any other business object makes it throw InvalidCastException here rather than
            // later.
            return (BoActivityConsultation<TActivity, TSubActivity>) CreateBoActivity(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage);
        }

        /// <summary>
        /// Create a BoActivityConsultation from a trackingId. The first step is to recover the infos : activitId,
        /// activityParemters, mode and behaviors. The second is to create the BO
        /// </summary>
        /// <param name="trackingActivityId">The id of the activity</param>
        /// <returns>The business object that will provide the activity functionality</returns>
        protected BoActivityConsultation<TActivity, TSubActivity> GetBoActivityConsultationByTrackingId(
            SelvivikId trackingActivityId)
        {
            // The tracking record supplies everything needed to rebuild the activity: its id, the
            // navigation context with the parameters, and the options that pick the behaviors.
            BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
            BoMode boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

            // No translation language is passed, so the object is built with an empty language
            // string.
            BoActivityConsultation<TActivity, TSubActivity> boActivityConsultation = CreateBoActivityConsultation(
                boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
                boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), string.Empty);
                
            return boActivityConsultation;
        }

        /// <summary>
        /// Consult the subactivity; depending on the result of the consultation, fill the tracking accordingly.
        /// The subactivityIndex is the  the index as understood in the user interface and has to be corrected
        /// before being used in the update of the tracking
        /// </summary>
        /// <param name="trackingActivityId">The id of the activity</param>
        /// <param name="subActivityIndex">The index of the subactivity</param>
        /// <param name="userAnswer">The answer provided by the pupil</param>
        protected void ConsultSubActivity(SelvivikId trackingActivityId, int subActivityIndex, UserAnswer userAnswer)
        {
            // Every failure leaves this method as a BusinessException: existing ones pass through
            // unchanged, anything else is wrapped.
            try
            {
                // Get the business object tracking
                var boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
                // Create a Business Object with the data requested
                var boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

                // Create the BoActivityConsultation
                BoActivityConsultation<TActivity, TSubActivity> boActivityConsultation = CreateBoActivityConsultation(
                    boTrackingActivity.ActivityId,
                    boTrackingActivity.NavigationContext.ActivityParameters,
                    boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                    boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), string.Empty);

                // Checked before anything is consulted or written, so a mode that does not match
                // this activity type leaves the tracking untouched.
                ValidateConsistentCallsOnActivityType(boMode, boActivityConsultation);

                // execute the consultation
                boActivityConsultation.Consult(subActivityIndex, userAnswer);

                // The index received is the one shown in the user interface; the tracking is keyed
                // by the absolute index, so only the converted value is used below.
                int actualSubActivityIndex = boActivityConsultation.GetAbsoluteSubActivityIndex(subActivityIndex);
                // The number of items consulted is also passed as the best result, so after a
                // consultation the score equals the count of items viewed.
                int nbItemsConsulted = boActivityConsultation.ItemsConsulted;
                int bestResult = boActivityConsultation.ItemsConsulted;

                // Score, user production and session are updated in that order, all for the same
                // absolute index; a failure part way through is wrapped as a BusinessException
                // with the earlier updates not undone.
                boTrackingActivity.UpdateScore(actualSubActivityIndex, boActivityConsultation.NumberOfTries, nbItemsConsulted, bestResult, true);
                boTrackingActivity.AddUserProduction(actualSubActivityIndex, userAnswer, boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions));
                // The session update comes last so session time is only recorded once the score
                // and answer have been written.
                boTrackingActivity.UpdateCurrentSession(ConcurrentSessionSharingTimeType.Both);
            }
            catch (BusinessExceptions.BusinessException)
            {
                // Rethrown as is to keep its type and stack trace instead of wrapping it a second
                // time.
                throw;
            }
            catch (Exception e)
            {
                // The wrapped exception carries no message of its own; the cause is kept only as
                // the inner exception.
                throw new BusinessExceptions.BusinessException(null, e);
            }
        }

        /// <summary>
        /// some data are needed to create the BO; that information is contained in the BoTracking 
        /// and in the BoMode
        /// </summary>
        protected BoActivityConsultation<TActivity, TSubActivity> GetBoActivityConsultation(
            BoTrackingActivity businessObjectTrackingActivity,
            BoMode mode)
        {
            // Same construction as GetBoActivityConsultationByTrackingId, but reuses a tracking
            // and mode the caller has already loaded, avoiding a second load.
            return CreateBoActivityConsultation(
                businessObjectTrackingActivity.ActivityId,
                businessObjectTrackingActivity.NavigationContext.ActivityParameters,
                mode.PresentationActivityBehaviors(businessObjectTrackingActivity.TellMeMoreOptions),
                mode.BusinessActivityBehaviors(businessObjectTrackingActivity.TellMeMoreOptions),
                string.Empty);
        }

        /// <summary>
        /// this method is defined to take into consideration the case where the user eliminates
        /// the answering of a subactivity.
        /// </summary>
        /// <param name="trackingActivityId">Used to retrieve the tracking activity</param>
        /// <param name="subActivityIndex">Used to retrieve the subactivity to consult</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public void ConsultSubActivity(SelvivikId trackingActivityId, int subActivityIndex)
        {
            // With no answer from the learner, a single answer of type Consultation is recorded so
            // the viewing still counts in the tracking.
            ConsultSubActivity(trackingActivityId, subActivityIndex,BuildConsultedUserAnswer());
        }

        /// <summary>
        /// Builds a new answer each call, so the recorded production never shares an instance with
        /// another request.
        /// </summary>
        private UserAnswer BuildConsultedUserAnswer()
        {
            var userAnswer = new UserAnswer();
            userAnswer.Answers.Add(new Answer());
            userAnswer.Answers[0].TypeOfAnswer = AnswerType.Consultation;
            return userAnswer;
        }
    }
}
