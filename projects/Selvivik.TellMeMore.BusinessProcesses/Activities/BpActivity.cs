/*
 * Serves activity and sub-activity content to pupils, rebuilding the business objects from a
 * tracking activity id on every call. Each public method loads the tracking record and builds the
 * navigation mode from its context. It then gets a concrete BoActivity from the subclass through
 * CreateBoActivity and checks that the mode's activity type matches the type this subclass serves.
 * GetActivityData also records accessed notions. GetSubActivityData stores the first generated
 * presentation in tracking so that later calls rebuild the same sub-activity. Exceptions other
 * than BusinessException are wrapped in one.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;

using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	/// <summary>
	/// Subclasses fix the activity and sub-activity types and supply ConstructBoActivity; the rest
	/// of the request flow is shared.
	/// </summary>
	public abstract class BpActivity<TActivity, TSubActivity> : BpActivityBase
		where TActivity : Activity
		where TSubActivity : SubActivity
	{
		#region Protected abstract methods ----------------------------
		/// <summary>
		/// CreateBoActivity calls this with a null reader and assigns the reader afterwards.
		/// </summary>
		protected abstract BoActivity<TActivity, TSubActivity> ConstructBoActivity(
			SelvivikId activityId,
			ActivityParameters activityParameters,
			PresentationActivityBehaviorDictionary presentationActivityBehavior,
			BusinessActivityBehaviorDictionary businessActivityBehavior,
			Collection<string> translationLanguage,
			IActivityReader activityReader);
		#endregion

		#region Protected constructors --------------------------------
		protected BpActivity() {}
		#endregion

		#region Protected methods ------------------------------------------
		protected BoActivity<TActivity, TSubActivity> CreateBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, string translationLanguage)
		{
			// A null or empty language gives an empty collection; otherwise the collection holds
			// that language followed by its fallbacks down to the default languages.
			Collection<string> translationLanguages = !string.IsNullOrEmpty(translationLanguage) ? FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(translationLanguage) : new Collection<string>();

			BoActivity<TActivity, TSubActivity> boActivity = ConstructBoActivity(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, null);
			// The reader needs the constructed object's ActivityType, so it can only be set once
			// construction has finished.
			boActivity.ActivityReader = ActivityReaderFactory.GetActivityReader(activityId, boActivity.ActivityType, translationLanguages);
			return boActivity;
		}
		#endregion

		#region Public methods ------------------------------------------
		/// <summary>
		/// The demand runs before the body, so a caller outside the Pupil role gets a
		/// SecurityException that is not wrapped in a BusinessException.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public ActivityPresentation<TActivity> GetActivityData(SelvivikId trackingActivityId, String translationLanguage)
		{
			ActivityPresentation<TActivity> activityPresentation;

			try
			{
				BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
				BoMode mode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);
                
				BoActivity<TActivity, TSubActivity> boActivity = CreateBoActivity(boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters, mode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions), mode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), translationLanguage);

				// This throws before any content is read if the tracked activity was started with
				// a different activity type than this subclass serves.
				ValidateConsistentCallsOnActivityType(mode, boActivity);

				activityPresentation = boActivity.GetActivityPresentation();

				// TypeOfActivity is read from the closed generic type, so the branch taken depends
				// on the subclass's type parameters and not on the tracked record.
				switch (BoActivity<TActivity, TSubActivity>.TypeOfActivity)
				{
				    case ActivityType.DialogueExpressionWithoutReco:
                    case ActivityType.DialogueExpressionWithReco:
                    case ActivityType.DialogueComprehensionWithoutReco:
				    case ActivityType.DialogueComprehensionWithReco:
				        // The id recorded is the main activity of the tracked one, not the tracked
				        // id itself: the theme (dialogue) whose title the synthesis of accessed
				        // themes reads through DialogueAccess.
				        DaActivityFactory.CreateFactory().AddAccessedNotion(trackingActivityId, NotionType.Thematic, boTrackingActivity.NavigationContext.Mode, DialogueAccess.GetMainActivityId(boTrackingActivity.ActivityId));
				        break;
				    case ActivityType.GrammarLink:
				        // The grammar point the link window shows: the main activity of the link's activity id.
				        AddAccessedExplanation(trackingActivityId, boTrackingActivity, DialogueAccess.GetMainActivityId(boTrackingActivity.ActivityId));
				        break;
				}

                // Each link to a dialogue at the internal link level is recorded as an accessed
                // main activity; external links and links of other types are skipped.
                var activity = (Activity)activityPresentation.Activity;

                foreach (var linkX in activity.Links)
                {
                    if (linkX.ActivityType == ActivityType.Dialogue && linkX.LevelOfLink == LinkLevel.Internal)
                    {
                        DaActivityFactory.CreateFactory().AddAccessedNotion(trackingActivityId, NotionType.MainActivity, boTrackingActivity.NavigationContext.Mode, linkX.ActivityId);
                    }
                }

			}
            catch (BusinessException)
            {
                // Business exceptions pass through unchanged so that their messages reach the
                // caller.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is wrapped with a null message, keeping the original as the
                // inner exception.
                throw new BusinessException(null, e);
            }

			return activityPresentation;
		}


		/// <summary>
		/// The caller passes a relative sub-activity index, and tracking is keyed by the absolute
		/// index derived from it.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public virtual TSubActivity GetSubActivityData(SelvivikId trackingActivityId, int subActivityIndex, string translationLanguage)
		{
			TSubActivity subActivity;

			try
			{
				BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
                BoMode mode = BoModeFactory.CreateBoMode(boTrackingActivity.NavigationContext);
                BoActivity<TActivity, TSubActivity> boActivity = CreateBoActivity(boTrackingActivity.ActivityId, boTrackingActivity.NavigationContext.ActivityParameters, mode.PresentationActivityBehaviors(boTrackingActivity.TellMeMoreOptions), mode.BusinessActivityBehaviors(boTrackingActivity.TellMeMoreOptions), translationLanguage);

				ValidateConsistentCallsOnActivityType(mode, boActivity);

				// BoActivity calls below keep the relative index; only the tracking calls use the
				// absolute one.
				int absoluteIndex = boActivity.GetAbsoluteSubActivityIndex(subActivityIndex);

				// The sub-activity's tracking entry is created on first access so that the
				// presentation data read and update below have an entry to work on.
				if (!boTrackingActivity.HasTrackingForSubActivity(absoluteIndex))
					boTrackingActivity.CreateTrackingSubActivity(absoluteIndex);

				PresentationData presentationData = boTrackingActivity.GetPresentationData(absoluteIndex);

				// Stored data means the sub-activity was presented before, and rebuilding from it
				// reproduces that presentation instead of generating a new one.
				if (presentationData != null)
				{
					subActivity = boActivity.RebuildSubActivity(subActivityIndex, presentationData);
				}
				else
				{
					SubActivityPresentation<TSubActivity> subActivityPresentation = null;
					subActivityPresentation = boActivity.GetSubActivityPresentation(subActivityIndex);
					// The first presentation is stored so later calls take the rebuild branch.
					// This call passes the absolute index, the same one the read above used.
					boTrackingActivity.UpdatePresentationData(absoluteIndex, subActivityPresentation.PresentationData);
					subActivity = subActivityPresentation.SubActivity;
				}
			}
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }

			return subActivity;
		}
		#endregion

		#region Protected static methods -------------------------
		/// <summary>
		/// A grammar point read is an accessed explanation, which the synthesis of accessed notions lists.
		/// </summary>
		protected static void AddAccessedExplanation(SelvivikId trackingActivityId, BoTrackingActivity boTrackingActivity, SelvivikId grammarPointId)
		{
			// Records the given grammar point id, not the tracked activity id, under the tracking
			// activity and its navigation mode.
			DaActivityFactory.CreateFactory().AddAccessedNotion(trackingActivityId, NotionType.Explanation, boTrackingActivity.NavigationContext.Mode, grammarPointId);
		}

		protected static void ValidateConsistentCallsOnActivityType(BoMode mode, BoActivity<TActivity, TSubActivity> activity)
		{
			// The type recorded in the navigation context when the activity started must equal the
			// type of the object this subclass built; a mismatch means another BpActivity subclass
			// is being used for the same tracking activity.
			if (mode.NavigationContext.ActivityType != activity.ActivityType)
				throw new BusinessException("Activity accessed from different BpActivity APIs. Started with Bp" + mode.NavigationContext.ActivityType + " and now accessed with Bp" + activity.ActivityType + ".");
		}

		/// <summary>
		/// Builds the IActivityReader implementation for the activity.
        /// </summary>
		/// <param name="activityId">Activity Id</param>
		/// <param name="typeOfActivity">Type of Activity <see cref="ActivityType"/></param>
		/// <param name="translationLanguages">Language of translation</param>
		/// <returns>
		/// An IActivityReader implementation.
		/// </returns>
		protected IActivityReader GetActivityReader(SelvivikId activityId, ActivityType typeOfActivity, Collection<String> translationLanguages)
		{
			// This is the same factory call that CreateBoActivity makes directly.
			return ActivityReaderFactory.GetActivityReader(activityId, typeOfActivity, translationLanguages);
		}
		#endregion
	}
}
