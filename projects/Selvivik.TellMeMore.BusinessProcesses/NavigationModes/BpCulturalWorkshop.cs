using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
	/// <summary>
	/// Process class for cultural workshop navigation.
	/// </summary>
    public class BpCulturalWorkshop : BpWorkshopBase
	{
		/// <summary>
		/// The instance of this singleton.
		/// </summary>
		public static BpCulturalWorkshop Instance
		{
			// Access goes through the shared singleton holder; the private constructor keeps
			// callers from making their own instance.
			get { return Singleton<BpCulturalWorkshop>.Instance; }
		}
		#region - Construction

		private BpCulturalWorkshop ()
		{
		}

		#endregion

		#region - Navigation

		/// <summary>
		/// Returns the items describing the categories for navigation.
		/// </summary>
		/// <param name="userId">The current user id.</param>
		/// <param name="disciplineId">The current discipline id.</param>
		/// <param name="translationLanguage">The translation language.</param>
		/// <returns>A collection of category items.</returns>
		public Collection <CategoryItem> GetCategoryItems (SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
		{
			// The level is resolved fresh on every call rather than cached in the singleton, so a
			// learner who changes level sees the categories for the new level on the next request.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			// A new business object is made per call, carrying this discipline and translation
			// language, so the shared singleton holds no per-request state.
			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop (disciplineId, translationLanguage);

			return boCulturalWorkshop.GetCategoryItems (disciplineId, currentLevelId);
		}

		/// <summary>
		/// Returns the items describing the activity type group for navigation.
		/// </summary>
		/// <param name="userId">The current user id.</param>
		/// <param name="disciplineId">The current discipline id.</param>
		/// <param name="categoryId">The category id.</param>
		/// <param name="translationLanguage">The translation language.</param>
		/// <returns>A collection of activity type group items.</returns>
		public Collection <ActivityTypeGroupItem> GetActivityTypeGroups (SelvivikId userId, SelvivikId disciplineId, SelvivikId categoryId, string translationLanguage)
		{
			// Activity type groups depend on both the learner and the current level; the user id
			// is passed on as well as the level.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop (disciplineId, translationLanguage);

			return boCulturalWorkshop.GetActivityTypeGroups (userId, disciplineId, currentLevelId, categoryId);
		}

		/// <summary>
		/// Returns the items describing the category type group for navigation.
		/// </summary>
		/// <param name="userId">The current user id.</param>
		/// <param name="disciplineId">The current discipline id.</param>
		/// <param name="categoryId">The category id.</param>
		/// <param name="translationLanguage">The translation language.</param>
		/// <returns>A collection of category type group items.</returns>
		public Collection <CategoryTypeGroupItem> GetCategoryTypeGroups (SelvivikId userId, SelvivikId disciplineId, SelvivikId categoryId, string translationLanguage)
		{
			// Category type groups are filtered the same way as activity type groups: by learner,
			// current level and category.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop (disciplineId, translationLanguage);

			return boCulturalWorkshop.GetCategoryTypeGroups (userId, disciplineId, currentLevelId, categoryId);
		}

		/// <summary>
		/// Returns the category id to be used for Did you know activities.
		/// </summary>
		/// <param name="userId">The current user id.</param>
		/// <param name="disciplineId">The current discipline id.</param>
		/// <returns>Returns the category id to be used for Did you know activities.</returns>
		public SelvivikId GetDidYouKnowCategoryId (SelvivikId userId, SelvivikId disciplineId)
		{
			// Unlike the navigation getters above, the business object here is built without
			// discipline or translation language, since the "did you know" lookup takes only the
			// discipline and the current level.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop ();

			return boCulturalWorkshop.GetDidYouKnowCategoryId (disciplineId, currentLevelId);
		}

		#endregion

		#region - Activities

		/// <summary>
		/// Computes the Navigation Context (the activities that should be played, in what order) according to the
		/// current activity type.
		/// </summary>
		/// <param name="userId">Current user id.</param>
		/// <param name="disciplineId">Selected discipline id.</param>
		/// <param name="categoryId">The category Id.</param>
		/// <param name="activityType">The activity type group for which items will be displayed.</param>
		public NavigationContextFree ComputeNavigationContext (SelvivikId userId, SelvivikId disciplineId, SelvivikId categoryId, ActivityType activityType)
		{
			// A null or empty user id is rejected before any lookup, because the activity list is
			// built per learner; the exception reports SelvivikId.Empty whichever of the two cases
			// occurred.
			if (userId == null || userId.Equals (SelvivikId.Empty))
				throw new InvalidSelvivikIdException (SelvivikId.Empty, "Missing userId for ComputeNavigationContext");

			// The level must be resolved before fetching activities, because the activity list is
			// filtered by it.
			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop ();

			// The order of this collection is the order handed to CreateContext, which yields the
			// list of activities to play.
			Collection <ActivityInstanceItem> activityInstanceItems =
				boCulturalWorkshop.GetActivityInstanceIdsForActivityGroup (userId, disciplineId, currentLevelId,
					categoryId, activityType);

			// The context is tagged as a cultural workshop so that the shared base can tell it
			// apart from other workshop types.
			NavigationContextFree navigationContext = CreateContext (disciplineId,
				WorkshopType.CulturalWorkshop, activityType, activityInstanceItems);

			return navigationContext;
		}

		/// <summary>
		/// Computes the Navigation Context (the activities that should be played, in what order) according to the
		/// current activity type.
		/// </summary>
		/// <param name="userId">Current user id.</param>
		/// <param name="disciplineId">Selected discipline id.</param>
		/// <param name="categoryTypeGroupId">The category type group Id.</param>
		/// <param name="activityType">The activity type group for which items will be displayed.</param>
		public NavigationContextFree ComputeNavigationContextByCategory (SelvivikId userId, SelvivikId disciplineId,
			SelvivikId categoryTypeGroupId, ActivityType activityType)
		{
			// Same guard as ComputeNavigationContext, and the message names that method too, so a
			// failure here reads as coming from ComputeNavigationContext.
			if (userId == null || userId.Equals (SelvivikId.Empty))
				throw new InvalidSelvivikIdException (SelvivikId.Empty, "Missing userId for ComputeNavigationContext");

			SelvivikId currentLevelId = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoCulturalWorkshop boCulturalWorkshop = new BoCulturalWorkshop ();

			// Here activities are picked by category type group rather than by category; otherwise
			// the steps match ComputeNavigationContext.
			Collection <ActivityInstanceItem> activityInstanceItems =
				boCulturalWorkshop.GetActivityInstanceIdsForCategoryGroup (userId, disciplineId, currentLevelId,
					categoryTypeGroupId, activityType);

			NavigationContextFree navigationContext = CreateContext (disciplineId,
				WorkshopType.CulturalWorkshop, activityType, activityInstanceItems);

			return navigationContext;
		}

		#endregion

	}
}
