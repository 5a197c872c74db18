using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;

using Selvivik.Tracing;
using Selvivik.Types;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
	/// <summary>
	/// The business process class for Writing Workshop
	/// </summary>
	public class BpWritingWorkshop : BpWorkshopBase
	{
		#region Singleton

		/// <summary>
		/// Instance of the singleton
		/// </summary>
		public static BpWritingWorkshop Instance
		{
			// All callers share the one instance held by Singleton, so this class keeps no
			// per-request state; every input arrives as a method argument.
			get { return Singleton<BpWritingWorkshop>.Instance; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private BpWritingWorkshop() { }

		#endregion Singleton

		/// <summary>
		/// business process method to get the free mode topics for Writing Workshop.
		/// </summary>
		/// <param name="userId">The user id.</param>
		/// <param name="disciplineId">The discipline id.</param>
		/// <param name="translationLanguage">The translation language (i.e. interface language)</param>
		/// <returns>The topics for the writing workshop.</returns>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public Collection<TopicItem> GetTopics(SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
		{
			// Topics are filtered by the learner's current level, so the level is looked up here
			// rather than taken from the caller.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);
			BoWritingWorkshop bo = new BoWritingWorkshop(disciplineId, translationLanguage);
			return bo.GetTopics(disciplineId, currentLevelId);
		}

		/// <summary>
		/// businness process method to retrieve the activity type groups.
		/// </summary>
		/// <param name="userId">The user Id.</param>
		/// <param name="disciplineId">The discipline Id.</param>
		/// <param name="topicId">The topic Id.</param>
		/// <param name="translationLanguage">The translation language (i.e. interface language)</param>
		/// <returns>A collection of <see cref="ActivityTypeGroupItem"/>.</returns>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId, string translationLanguage)
		{
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);
			// The business object is built per call with the discipline and interface language, so
			// translated labels follow the request.
			BoWritingWorkshop bo = new BoWritingWorkshop(disciplineId, translationLanguage);
			return bo.GetActivityTypeGroups(userId, disciplineId, currentLevelId, topicId);
		}

		/// <summary>
		/// Compute the navigation context free.
		/// </summary>
		/// <param name="userId">User id</param>
		/// <param name="disciplineId">Discipline id</param>
		/// <param name="topicId">Topic id</param>
		/// <param name="activityTypeGroup">The selected activityTypeGroup</param>
		/// <param name="activityType">The selected activityType</param>
		/// <returns>Navigation context free.</returns>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		public NavigationContextFree ComputeNavigationContext(SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
		{
			// Only the user id is checked here: without it no current level can be found for the
			// learner, and the empty id is rejected the same way as null.
			if (userId == null || userId.Equals(SelvivikId.Empty))
			{
				throw new BusinessExceptions.InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
			}

			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);
			// Unlike the other methods, this one builds the business object without discipline or
			// language, since only instance ids are needed, not translated text.
			BoWritingWorkshop bo = new BoWritingWorkshop();
			Collection<ActivityInstanceItem> ids = bo.GetActivityInstanceIds(userId, disciplineId,
				currentLevelId, topicId, activityTypeGroup, activityType);

			// The shared base builds the context from the ids found at the learner's level, tagged
			// as the writing workshop.
			return CreateContext(disciplineId, WorkshopType.WritingWorkshop, activityType, ids);
		}
	}
}
