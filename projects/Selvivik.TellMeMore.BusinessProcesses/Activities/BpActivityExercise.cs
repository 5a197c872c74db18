/*
 * Handles four pupil-only exercise actions: correcting an answer, revealing the solution, and
 * replaying the last correction or solution. Each method loads the tracking activity by id and
 * builds a mode from its navigation context. It then builds the exercise business object through
 * CreateBoActivity, passing the mode's presentation and business behaviors, and validates that
 * mode and activity fit together before reading any tracking data. The caller's relative
 * sub-activity index goes to the activity, and the absolute index to the tracking data. Only
 * CorrectSubActivity and GetSolution write results, and every method ends by updating the current
 * session as full time.
 */
#region Using

using System;
using System.Diagnostics;
using Selvivik.Tracing;
using System.Security.Permissions;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;

#endregion
namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	/// <summary>
	/// A Business Processes class which handles the operations available on
	/// an exercise sub-activity.
	/// </summary>
	/// <typeparam name="TActivity">
	/// The <see cref="Selvivik.TellMeMore.BusinessData.Content.Global.Activity"/>
	/// type of the exercise activity.
	/// </typeparam>
	/// <typeparam name="TSubActivity">
	/// The <see cref="Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity"/>
	/// type of the exercise sub-activity.
	/// </typeparam>
	public abstract class BpActivityExercise<TActivity, TSubActivity> :
		BpActivity<TActivity, TSubActivity>
		where TActivity : Activity
		where TSubActivity : SubActivity
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		protected BpActivityExercise()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Callers outside the Pupil role are rejected before the body runs. If the subclass's
		/// CreateBoActivity returns an object that is not a BoActivityExercise of the same type
		/// arguments, the cast below throws InvalidCastException, and the catch wraps it in a
		/// BusinessException.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		[BpActivityAspect]
		public virtual Mistake CorrectSubActivity(
			SelvivikId trackingActivityId,
			int subActivityIndex,
			UserAnswer userAnswer,
			string translationLanguage)
		{
			// Assigned only inside the try, so the value is returned only when every step,
			// including the tracking writes, has succeeded.
			Mistake mistake;
			try
			{
				// The tracking activity is rebuilt from its id on each call. It is the state
				// shared across calls, since it holds the navigation context, the options, the
				// presentation data and the recorded results.
				BoTrackingActivity boTrackingActivity =
					BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
				// The mode depends only on the navigation context, and its behavior dictionaries
				// are then chosen from TellMeMoreOptions.
				BoMode boMode =
					BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);

				BoActivityExercise<TActivity, TSubActivity> boActivity =
					(BoActivityExercise<TActivity, TSubActivity>)CreateBoActivity(
						boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
						boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						translationLanguage);

				// Runs before any tracking data is read or written here, so a failure at this
				// point leaves this call's scores, productions and session untouched.
				ValidateConsistentCallsOnActivityType(boMode, boActivity);

				// The relative index stays in use for GetMistake, while the absolute index is used
				// for every call on the tracking activity; swapping them would read or score the
				// wrong sub-activity.
				int absoluteSubActivityIndex =
					boActivity.GetAbsoluteSubActivityIndex(subActivityIndex);
				PresentationData presentationData =
					boTrackingActivity.GetPresentationData(absoluteSubActivityIndex);
				// The stored presentation data for this sub-activity is passed in, so the answer
				// is corrected against what was presented to the pupil.
				mistake = boActivity.GetMistake(subActivityIndex, presentationData, userAnswer);
				// Only no mistake (None) counts as correct. Any other mistake type scores the
				// attempt as wrong.
				bool isCorrect = mistake.TypeOfMistake == MistakeType.None;

				// NumberOfTries, ItemsDone and ItemsCorrect are read after GetMistake has run on
				// the same instance. Moving this call before GetMistake would record the counters
				// from before the correction.
				boTrackingActivity.UpdateScore(absoluteSubActivityIndex,
					boActivity.NumberOfTries, boActivity.ItemsDone,
					boActivity.ItemsCorrect, isCorrect);

				// The business behaviors are fetched from the mode again instead of reusing the
				// earlier value. The answer is stored after the score update, whatever the mistake
				// type.
				boTrackingActivity.AddUserProduction(
					absoluteSubActivityIndex, userAnswer,
					boMode.BusinessActivityBehaviors(
					boTrackingActivity.TellMeMoreOptions));

				// Every successful path in this class ends with this session update, so the
				// session is not updated when an earlier step throws.
				boTrackingActivity.UpdateCurrentSession(
					ConcurrentSessionSharingTimeType.FullTime);
			}
			catch (BusinessExceptions.BusinessException)
			{
				// Rethrows business exceptions unchanged; without this clause the general catch
				// below would wrap them a second time.
				throw;
			}
			catch (Exception exception)
			{
				// Analysis disable once NotResolvedInText
                throw new BusinessException(null, exception);
			}

			return mistake;
		}

		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		[BpActivityAspect]
		public virtual CorrectAnswer GetSolution(
			SelvivikId trackingActivityId,
			int subActivityIndex,
			UserAnswer userAnswer,
			string translationLanguage)
		{
			CorrectAnswer correctAnswer;
			try
			{
				BoTrackingActivity boTrackingActivity =
					BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
				BoMode boMode =
					BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);
				BoActivityExercise<TActivity, TSubActivity> boActivity =
					(BoActivityExercise<TActivity, TSubActivity>)CreateBoActivity(
						boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
						boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						translationLanguage);

				ValidateConsistentCallsOnActivityType(boMode, boActivity);

				int absoluteSubActivityIndex =
					boActivity.GetAbsoluteSubActivityIndex(subActivityIndex);
				PresentationData presentationData =
					boTrackingActivity.GetPresentationData(absoluteSubActivityIndex);

				// Unlike CorrectSubActivity, no score is updated and the answer is not stored; the
				// pupil's answer only helps to build the solution.
				correctAnswer = boActivity.GetSolution(subActivityIndex, presentationData, userAnswer);

				// Marks the sub-activity's items as done with the flag set to true, which is how
				// revealing the solution is recorded in place of a score.
				boTrackingActivity.FillDoneOnSubActivity(absoluteSubActivityIndex,
					boActivity.ItemsDone, true);

				boTrackingActivity.UpdateCurrentSession(
					ConcurrentSessionSharingTimeType.FullTime);
			}
			catch (BusinessExceptions.BusinessException)
			{
				throw;
			}
			catch (Exception exception)
			{
				// Analysis disable once NotResolvedInText
                throw new BusinessException(null, exception);
			}

			return correctAnswer;
		}

		/// <summary>
		/// Unlike the first two methods, this one is not virtual and takes no user answer; it
		/// replays a stored one.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		[BpActivityAspect]
		public Mistake GetLastCorrection(
			SelvivikId trackingActivityId,
			int subActivityIndex,
			string translationLanguage)
		{
			Mistake mistake;
			try
			{
				BoTrackingActivity boTrackingActivity =
					BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
				BoMode boMode =
					BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);
				BoActivityExercise<TActivity, TSubActivity> boActivity =
					(BoActivityExercise<TActivity, TSubActivity>)CreateBoActivity(
						boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
						boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						translationLanguage);

				ValidateConsistentCallsOnActivityType(boMode, boActivity);
				// As in the methods that record an answer, the relative index goes to the activity
				// and the absolute index to the tracking data.
				int absoluteSubActivityIndex =
					boActivity.GetAbsoluteSubActivityIndex(subActivityIndex);
				PresentationData presentationData = boTrackingActivity.GetPresentationData(absoluteSubActivityIndex);
				// The answer comes from the current session only, so answers stored in earlier
				// sessions are not replayed here.
				UserAnswer lastUserAnswer = boTrackingActivity.GetLastUserAnswerForCurrentSession(absoluteSubActivityIndex);
				// Only the session is written after this, so repeated calls do not change scores
				// or productions.
				mistake = boActivity.GetMistake(subActivityIndex, presentationData, lastUserAnswer);

				boTrackingActivity.UpdateCurrentSession(ConcurrentSessionSharingTimeType.FullTime);
			}
			catch (BusinessExceptions.BusinessException)
			{
				throw;
			}
			catch (Exception exception)
			{
				// Analysis disable once NotResolvedInText
                throw new BusinessException(null, exception);
			}

			return mistake;
		}

		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		[BpActivityAspect]
		public CorrectAnswer GetLastSolution(
			SelvivikId trackingActivityId,
			int subActivityIndex,
			string translationLanguage)
		{
			CorrectAnswer correctAnswer;
			try
			{
				BoTrackingActivity boTrackingActivity =
					BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
				BoMode boMode =
					BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);
				BoActivityExercise<TActivity, TSubActivity> boActivity =
					(BoActivityExercise<TActivity, TSubActivity>)CreateBoActivity(
						boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters,
						boMode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						boMode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions),
						translationLanguage);

				ValidateConsistentCallsOnActivityType(boMode, boActivity);
				// The relative index goes to the activity and the absolute index to the tracking
				// data, as in GetLastCorrection.
				int absoluteSubActivityIndex =
					boActivity.GetAbsoluteSubActivityIndex(subActivityIndex);
				PresentationData presentationData = boTrackingActivity.GetPresentationData(absoluteSubActivityIndex);
				UserAnswer lastUserAnswer = boTrackingActivity.GetLastUserAnswerForCurrentSession(absoluteSubActivityIndex);
				// Same read-only path as GetLastCorrection, but the stored answer is used to build
				// the solution, and no items are marked done.
				correctAnswer = boActivity.GetSolution(subActivityIndex, presentationData, lastUserAnswer);

				boTrackingActivity.UpdateCurrentSession(ConcurrentSessionSharingTimeType.FullTime);
			}
			catch (BusinessExceptions.BusinessException)
			{
				throw;
			}
			catch (Exception exception)
			{
				// Analysis disable once NotResolvedInText
                throw new BusinessException(null, exception);
			}

			return correctAnswer;
		}

		#endregion
	}
}
