using System;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// BpActivityConsultationById is the class on which activities inherit in order to
    /// offer the functionality of loading a subactivity in a cache and then get a subactivity by Id
    /// </summary>
    public abstract class BpActivityConsultationById<TActivity, TSubActivity> : BpActivity<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected BpActivityConsultationById() { }

        /// <summary>
        /// Method to get a SubActivity by its index
        /// </summary>
        /// <param name="trackingActivityId">The id of the Activity's tracking</param>
        /// <param name="subActivityIndex">The index of the subactivity</param>
        /// <param name="translationLanguage">The wanted translation</param>
        /// <returns>The subactivity requested</returns>
        /// <exception cref="NotSupportedException">This method is not accessible from this activity; ConsultationById</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public sealed override TSubActivity GetSubActivityData(SelvivikId trackingActivityId, int subActivityIndex, string translationLanguage)
        {
            // Items of this kind are reached only by identifier; lookup by position is closed off,
            // and the override is sealed so subclasses cannot reopen it.
            throw new NotSupportedException("Please use BpActivityConsultationById.GetSubActivityDataById");
        }

        /// <summary>
        /// Method to get a SubActivity by its Id
        /// </summary>
        /// <param name="trackingActivityId">The id of the Activity's tracking</param>
        /// <param name="subActivityId">The Id of the requested subactivity</param>
        /// <param name="translationLanguage">The wanted translation</param>
        /// <returns>The subactivity requested</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public virtual TSubActivity GetSubActivityDataById(SelvivikId trackingActivityId, 
            SelvivikId subActivityId, string translationLanguage)
        {
            // Assigned on both branches below, so it always has a value when the try block
            // completes.
            TSubActivity subActivity;

            // Existing BusinessExceptions pass through unchanged and every other exception is
            // wrapped in one, so callers see a single exception type.
            try
            {
                // Get the business object tracking
                var boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);

                // Create a Business Object with the data requested
                var boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

                // Create the BoActivityConsultationById
                BoActivityConsultationById<TActivity, TSubActivity> boActivityConsultationById = 
                    CreateBoActivityConsultationById(
                    boTrackingActivity.ActivityId,
                    boTrackingActivity.NavigationContext.ActivityParameters,
                    boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                    boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), translationLanguage);

                // Runs before any tracking is created or changed, so a call with the wrong mode
                // leaves no subactivity record behind.
                ValidateConsistentCallsOnActivityType(boMode, boActivityConsultationById);

                // Check if a tracking subactivity already exists or if its needed to create a new one
                if (!boTrackingActivity.HasTrackingForSubActivity(subActivityId))
                    boTrackingActivity.CreateTrackingSubActivity(subActivityId);

                //retrieve the presentation data
                PresentationData presentationData = boTrackingActivity.GetPresentationData(subActivityId);

                // Once stored, the presentation is reused, so the learner sees the item laid out
                // the same way on every later request.
                if (presentationData != null)
                    subActivity = boActivityConsultationById.RebuildSubActivity(subActivityId, presentationData);
                else
                {
                    // Execute the consultation of a subactivity
                    SubActivityPresentation<TSubActivity> subActivityPresentation = boActivityConsultationById.
                        GetSubActivityPresentation(subActivityId);

                    // Stored right after it is first built, which makes every later request take
                    // the rebuild path above.
                    boTrackingActivity.UpdatePresentationData(subActivityId, subActivityPresentation.PresentationData);
                    subActivity = subActivityPresentation.SubActivity;
                }
            }
            catch (BusinessExceptions.BusinessException)
            {
                // Rethrown unchanged to keep its type and stack trace.
                throw;
            }
            catch (Exception e)
            {
                // The wrapper has no message; the cause is kept as the inner exception.
                throw new BusinessExceptions.BusinessException(null, e);
            }
            
            // Both paths return the subactivity in the requested translation language, which is
            // the only thing that differs from the empty language used elsewhere.
            return subActivity;
        }

        /// <summary>
        /// Create a BoActivityConsultationById from the activityId and the data from the 
        /// activityParameters ans presentation and business behaviors
        /// </summary>
        /// <param name="activityId">The id of the activity</param>
        /// <param name="activityParameters">The activity parameters</param>
        /// <param name="presentationActivityBehavior">The presentation behavior</param>
        /// <param name="businessActivityBehavior">The business acitivity behavior</param>
        /// <param name="translationLanguage">The desired language of the activities</param>
        /// <returns>The business object that will provide the activity functionality</returns>
        protected BoActivityConsultationById<TActivity, TSubActivity> CreateBoActivityConsultationById(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            string translationLanguage)
        {
            // The cast needs CreateBoActivity to return a BoActivityConsultationById for this
            // activity type; any other object throws InvalidCastException.
            return (BoActivityConsultationById<TActivity, TSubActivity>) CreateBoActivity(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage);
        }

        /// <summary>
        /// Create a BoActivityConsultationById from a trackingId. The first step is to recover the infos : activitId,
        /// activityParemters, mode and behaviors. The second is to create the BO
        /// </summary>
        /// <param name="trackingActivityId">The id of the activity</param>
        /// <returns>The business object that will provide the activity functionality</returns>
        protected BoActivityConsultationById<TActivity, TSubActivity> GetBoActivityConsultationByTrackingId(
            SelvivikId trackingActivityId)
        {
            // Built with an empty translation language; use the overload below when a translation
            // is needed.
            BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
            BoMode boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

            // The behaviors are picked by the mode from the learner's options stored in the
            // tracking.
            BoActivityConsultationById<TActivity, TSubActivity> boActivityConsultationById = CreateBoActivityConsultationById(
                boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
                boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), string.Empty);
                
            // Nothing is checked or written to the tracking here; only the business object is
            // built.
            return boActivityConsultationById;
        }

        /// <summary>
        /// Create a BoActivityConsultationById from a trackingId and from a translation Language. The first step is to recover the infos : activitId,
        /// activityParemters, mode and behaviors. The second is to create the BO
        /// </summary>
        /// <param name="trackingActivityId">The id of the activity</param>
        /// <param name="translationLanguage">The translation's language</param>
        /// <returns>The business object that will provide the activity functionality</returns>
        protected BoActivityConsultationById<TActivity, TSubActivity> GetBoActivityConsultationByTrackingId(
            SelvivikId trackingActivityId, string translationLanguage)
        {
            // Same as the overload above, except that the given translation language is passed on.
            BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
            BoMode boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

            // The translation language is taken as given, with no check on its value.
            BoActivityConsultationById<TActivity, TSubActivity> boActivityConsultationById = CreateBoActivityConsultationById(
                boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
                boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), translationLanguage);

            // As with the other overload, the tracking is only read, never changed.
            return boActivityConsultationById;
        }

        /// <summary>
        /// Consult the subactivity and store the result in the tracking.
        /// </summary>
        /// <param name="trackingActivityId">The id of the activity</param>
        /// <param name="subActivityId">The id of the subactivity</param>
        /// <param name="userAnswer">The answer provided by the pupil</param>
        protected virtual void ConsultSubActivity(SelvivikId trackingActivityId, 
            SelvivikId subActivityId, UserAnswer userAnswer)
        {
            // Any failure comes out as a BusinessException, with non-business exceptions wrapped
            // so their cause is kept.
            try
            {
                // Retrieving the tracking of the current activity
                var boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);

                // Create a Business Object with the data requested
                var boMode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

                // Create the BoActivityConsultationById
                BoActivityConsultationById<TActivity, TSubActivity> boActivityConsultationById = 
                    GetBoActivityConsultationById(boTrackingActivity, boMode);
                
                
                // Checked before Consult so a mode that does not match the activity type makes no
                // change to the score or the answers.
                ValidateConsistentCallsOnActivityType(boMode, boActivityConsultationById);
                
                // execute the consultation
                boActivityConsultationById.Consult(subActivityId, userAnswer);

                // Updating the tracking with the score
                boTrackingActivity.UpdateScore(subActivityId, boActivityConsultationById.NumberOfTries,
                    boActivityConsultationById.ItemsConsulted, boActivityConsultationById.ItemsConsulted);
                
                // Unlike the index-based version, no index conversion is needed: the identifier is
                // the tracking key as given.
                boTrackingActivity.AddUserProduction(subActivityId, userAnswer,
                                                            boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions));

                // A grammar point read is an accessed explanation, which the synthesis of accessed notions lists
                if (typeof(TSubActivity) == typeof(SubActivityGrammarExplanation))
                {
                    AddAccessedExplanation(trackingActivityId, boTrackingActivity, subActivityId);
                }

                // Updating the tracking of the current session
                boTrackingActivity.UpdateCurrentSession(ConcurrentSessionSharingTimeType.Both);
            }
            catch (BusinessExceptions.BusinessException)
            {
                // Rethrown as is so it is not wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                // The wrapper has no message; the original exception is its inner exception.
                throw new BusinessExceptions.BusinessException(null, e);
            }
        }

        /// <summary>
        /// some data are needed to create the BO; that information is contained in the BoTracking 
        /// and in the BoMode
        /// </summary>
        protected BoActivityConsultationById<TActivity, TSubActivity> GetBoActivityConsultationById(
            BoTrackingActivity boTrackingActivity, BoMode boMode)
        {
            // Always uses an empty translation language; consulting does not depend on the item's
            // translation.
            BoActivityConsultationById<TActivity, TSubActivity> boActivityConsultationById =
                CreateBoActivityConsultationById(boTrackingActivity.ActivityId,
                    boTrackingActivity.NavigationContext.ActivityParameters,
                    boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
                    boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), string.Empty);

            // Only reads the tracking and the mode passed in; the caller keeps ownership of both.
            return boActivityConsultationById;
        }
        
        /// <summary>
        /// this method is defined to take into consideration the case where the user eliminates
        /// the answering of a subactivity.
        /// </summary>
        /// <param name="trackingActivityId">Used to retrieve the tracking activity</param>
        /// <param name="subActivityId">Used to retrieve the subactivity to consult</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public void ConsultSubActivity(SelvivikId trackingActivityId, SelvivikId subActivityId)
        {
            // With no answer from the learner, a single answer of type Consultation stands for the
            // viewing so it is still scored and recorded.
            ConsultSubActivity(trackingActivityId,subActivityId, BuildConsultedUserAnswer());
        }

        /// <summary>
        /// A new object each call, holding exactly one answer of type Consultation.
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
