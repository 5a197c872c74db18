/*
 * Holds the pupil-facing session operations shared by every activity process. StartActivity saves
 * the navigation position and resolves the pupil's learning project for the discipline. It then
 * creates a tracking activity and makes that activity's id the current web service session. The
 * returned id is what RestartActivity, Heartbeat and the data methods of BpActivity take.
 * RestartActivity and Heartbeat load the tracking activity by id and act on its session, and they
 * do not wrap their exceptions.
 */
using System;
using System.Security.Permissions;
using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	/// <summary>
	/// Not abstract, but the constructor is protected, so instances come only through derived
	/// classes.
	/// </summary>
	public class BpActivityBase
	{
		#region Protected constructors ---------------------------------
		protected BpActivityBase() {}
		#endregion

		#region Public methods -------------------------------------
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public SelvivikId StartActivity(SelvivikId userId, NavigationContext navigationContext)
		{
			BoNavigation boNavigation;
			SelvivikId learningProjectId;
			SelvivikId trackingActivityId;
			
			try
			{
				boNavigation = BoNavigationFactory.CreateBoNavigation(userId, navigationContext);
				boNavigation.SaveCurrentPosition();

				// The learning project is looked up from the pupil and the discipline of the
				// navigation context; the tracking activity is then created under it.
				learningProjectId = DaLearningProjectFactory.CreateFactory().GetLearningProjectIdFromPupil(userId, navigationContext.DisciplineId);

				trackingActivityId = BoTrackingActivityFactory.CreateTrackingActivity(learningProjectId, navigationContext).TrackingActivityId;

                // Store TrackingActivityId in the current web service session.
				SessionManager.SetAsCurrentSession(trackingActivityId, SessionDataAccessFactory.CreateSessionDataAccess(Selvivik.TellMeMore.BusinessData.Tracking.Sessions.SessionType.WebService));
			}
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }

			return trackingActivityId;
		}

		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public SelvivikId RestartActivity(SelvivikId trackingActivityId)
		{
			BoTrackingActivity boTrackingActivity;
			SelvivikId newTrackingActivityId;

			boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
			// The restart returns a new tracking activity id, which callers must use from then on
			// instead of the one they passed in.
			newTrackingActivityId = boTrackingActivity.RestartNewSession();

			return newTrackingActivityId;
		}

		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public void Heartbeat(SelvivikId trackingActivityId)
		{
			BoTrackingActivity boTrackingActivity;

			boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
			// Keeps the current session of the tracking activity updated, using cumulative
			// concurrent session sharing time.
			boTrackingActivity.UpdateCurrentSession(Selvivik.TellMeMore.BusinessData.Tracking.Sessions.ConcurrentSessionSharingTimeType.Cumulative);
		}
		#endregion
	}
}
