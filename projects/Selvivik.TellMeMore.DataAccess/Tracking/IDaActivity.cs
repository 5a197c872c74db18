using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Interface used to manage the tracking of activities.
    /// </summary>
    public interface IDaActivity : IDaDataAccess<TrackingSubActivity>, IDaDataReader<TrackingSubActivity>, IDaTransaction
    {
        /// <summary>
        /// Effective the exsistence of the GuidedMode.
        /// </summary>
        /// <param name="learningProjectId">The identifier of the learning project.</param>
        /// <param name="learningPathId">The identifier of the learning path.</param>
        /// <param name="sequenceId">The identifier of the session.</param>
        /// <param name="cellId">The identifier of the cell.</param>
        /// <param name="activityId">The identifier of the activity.</param>
        /// <param name="subActivityIds">The identifier of the subActivity.</param>
        /// <returns>
        /// Returns true if a tracking exists in the specified subActivity.
        /// </returns>
        bool TrackingActivityExistsGuidedMode(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId, Collection<int> subActivityIds);

        /// <summary>
        /// Creates the tracking activity in guided mode.
        /// </summary>
        /// <param name="learningProjectId">The identifier of the learning project.</param>
        /// <param name="learningPathId">The identifier of the learning path.</param>
        /// <param name="sequenceId">The identifier of the sequence.</param>
        /// <param name="cellId">The identifier of the cell.</param>
        /// <param name="activityId">The identifier of the activity.</param>
        /// <param name="typeOfActivity">Type of the activity</param>
        /// <param name="subActivityIds">The identifier of the subactivity.</param>
        /// <param name="activityParameters">The activity parameters.</param>
        /// <returns>id of the guidedActivity</returns>
        SelvivikId CreateTrackingActivityGuidedMode(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters);

        /// <summary>
        /// Gets the tracking activity in guided mode.
        /// </summary>
        /// <param name="trackingId">The identifier of the tracking.</param>
        /// <returns>Returns the tracking activity guided</returns>
        TrackingActivityGuided GetTrackingActivityGuidedMode(SelvivikId trackingId);

        /// <summary>
        /// Gets the tracking subactivity in guided mode.
        /// </summary>
        /// <param name="userId">The identifier of the pupil.</param>
        /// <param name="learningPathId">The identifier of the learningPath.</param>
        /// <param name="sequenceId">The identifier of the sequence.</param>
        /// <returns>Returns the tracking sub activities in a sequence</returns>
        TrackingSubActivities GetTrackingSubActivitiesOfSequence(SelvivikId userId, SelvivikId learningPathId, SelvivikId sequenceId);

        /// <summary>
        /// Gets the tracking subactivity in guided mode.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="levelId"></param>
        /// <param name="sequenceId"></param>
        /// <returns>trackingSubActivities</returns>
        TrackingSubActivities GetTrackingSubActivitiesOfSequenceInLevel(SelvivikId userId, SelvivikId levelId, SelvivikId sequenceId);

        /// <summary>
        /// Checks if at least one free
        /// mode activity has been tracked for this
        /// user and this discipline.
        /// </summary>
        /// <param name="userId">The identifier of the user.</param>
        /// <param name="disciplineId">The identifier of the discipline.</param>
        /// <returns>
        ///   <c>true</c> if at least one tracking exists; otherwise, <c>false</c>.
        /// </returns>
        bool HasFreeModeTracking(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Creates the tracking activity in free mode.
        /// </summary>
        /// <param name="learningProjectId">The identifier of the learning project.</param>
        /// <param name="activityId">The identifier of the activity.</param>
        /// <param name="typeOfActivity">The type of the activity.</param>
        /// <param name="subActivityIds">The identifier of the subactivity.</param>
        /// <param name="activityParameters">The activity parameters.</param>
        SelvivikId CreateTrackingActivityFreeMode(SelvivikId learningProjectId, SelvivikId activityId,  ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters);

        /// <summary>
        /// Gets the tracking of a free mode activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <returns>A TrackingActivity Object</returns>
        TrackingActivity GetTrackingActivityFreeMode(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Get TrackingActivity id, identifier by learningProjectId and activityId. 
        /// If not exist create it.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <param name="activityId">The activity id.</param>
        /// <param name="subActivityIds">The sub activity ids.</param>
        /// <returns></returns>
        SelvivikId GetTrackingActivityIdFreeMode(SelvivikId learningProjectId, SelvivikId activityId, Collection<int> subActivityIds);

        /// <summary>
        /// Creates the tracking activity in link mode.
        /// </summary>
        /// <param name="learningProjectId">The identifier of the learning project.</param>
        /// <param name="trackingActivityLinkFrom"></param>
        /// <param name="activityId">The identifier of the activity.</param>
        /// <param name="typeOfActivity">Type of the activity</param>
        /// <param name="subActivityIds">The subActivityIds.</param>
        /// <param name="activityParameters">The activity parameters.</param>
        SelvivikId CreateTrackingActivityLinkMode(SelvivikId learningProjectId, SelvivikId trackingActivityLinkFrom, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters);

        /// <summary>
        /// Gets the tracking activity in link mode.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <returns>returns a trackingActivity link</returns>
        TrackingActivityLink GetTrackingActivityLinkMode(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Creates the tracking activity in library mode.
        /// </summary>
        /// <param name="learningProjectId">The identifier of the learning project.</param>
        /// <param name="activityId">The identifier of the activity.</param>
        /// <param name="typeOfActivity">Type of the activity.</param>
        /// <param name="subActivityIds">The identifier of the subactivity.</param>
        /// <param name="activityParameters">The activity parameters.</param>
        SelvivikId CreateTrackingActivityLibraryMode(SelvivikId learningProjectId, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters);

        /// <summary>
        /// Gets the tracking activity in library mode.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <returns></returns>
        TrackingActivity GetTrackingActivityLibraryMode(SelvivikId workingSessionTrackingId);
        
        /// <summary>
        /// Add a notion to tracking accessed notion
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="notionType"></param>
        /// <param name="navigationMode"></param>
        /// <param name="notionId"></param>
        void AddAccessedNotion(SelvivikId workingSessionTrackingId, NotionType notionType,
                               NavigationMode navigationMode, SelvivikId notionId);

        /// <summary>
        /// Get the number of accessed notions for each notionType
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="disciplineId"></param>
        /// <returns></returns>
        Dictionary<NotionType, int> GetAccessedNotionSize(
            SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Get a page of accessed notions
        /// </summary>
        /// <param name="userId">the user id</param>
        /// <param name="disciplineId">the discipline id</param>
        /// <param name="notionType">the notion type</param>
        /// <param name="pageSize">the page size</param>
        /// <param name="pageNumber">the page number starting at 0</param>
        /// <returns>a list of accessed notions</returns>
        Collection<TrackingAccessedNotion> GetPaginatedAccessedNotion(
            SelvivikId userId, SelvivikId disciplineId, NotionType notionType,
            int pageSize, int pageNumber);

        #region WorkingSessionTrackingId has only 3 informations it is not good but work
        /// <summary>
        /// Gets the tracking of a working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <returns>A TrackingActivity object</returns>
        SelvivikId GetLearningProjectFromWorkingSessionTrackingId(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Gets the tracking of a working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <returns>A TrackingActivity object</returns>
        SelvivikId GetActivityIdFromWorkingSessionTrackingId(SelvivikId workingSessionTrackingId);
        #endregion WorkingSessionTrackingId has only 3 informations

        /// <summary>
        /// Gets the tracking activity of a working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="subActivityId">The identifier of the subActivy.</param>
        /// <returns>A TrackingActivity subactivity object</returns>
        TrackingSubActivity GetTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId);

        /// <summary>
        /// Gets the tracking activity of a working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="indexOfSubActivity">Index of the subactivity.</param>
        /// <returns>Returns  the subactivity tracking</returns>
        TrackingSubActivity GetTrackingSubActivity(SelvivikId workingSessionTrackingId, int indexOfSubActivity);

		/// <summary>
		/// Gets the tracking activity of a working session.
		/// </summary>
		/// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
		/// <returns>Return the subactivities tracking</returns>
        Collection<TrackingSubActivity> GetTrackingSubActivities(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Trackings the sub activity exists.
        /// </summary>
        /// <param name="workingSessionTrackingId">The IDentifier of the working session tracking.</param>
        /// <param name="indexOfSubActivity">Index of the sub activity.</param>
        /// <returns>True if the tracking sub activity exists; false otherwise</returns>
        bool TrackingSubActivityExists(SelvivikId workingSessionTrackingId, int indexOfSubActivity);

        /// <summary>
        /// Trackings the sub activity exists.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="subActivityId">The sub activity id.</param>
        /// <returns></returns>
        bool TrackingSubActivityExists(SelvivikId workingSessionTrackingId, SelvivikId subActivityId);

        /// <summary>
        /// Saves the tracking sub activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="subActivityId">The sub activity id.</param>
        /// <param name="subActivity">The sub activity.</param>
        void SaveTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId, TrackingSubActivity subActivity);

        /// <summary>
        /// Saves the tracking sub activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="indexOfSubActivity">Index of the sub activity.</param>
        /// <param name="subActivity">The sub activity.</param>
        void SaveTrackingSubActivity(SelvivikId workingSessionTrackingId, int indexOfSubActivity, TrackingSubActivity subActivity);

        /// <summary>
        /// Adds the user production to the tracking sub activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session tracking.</param>
        /// <param name="subActivityId">The sub activity id.</param>
        /// <param name="userProd">The user prod.</param>
        void AddUserProductionToTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId, UserProduction userProd);

        /// <summary>
        /// Adds the user production to the tracking sub activity.
        /// </summary>
        /// <param name="trackingId">The tracking id.</param>
        /// <param name="indexOfSubActivity">Index of the sub activity.</param>
        /// <param name="userProd">The user prod.</param>
        void AddUserProductionToTrackingSubActivity(SelvivikId trackingId, int indexOfSubActivity, UserProduction userProd);

        /// <summary>
        /// Gets the navigation mode of the specified working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The identifier of the working session.</param>
        /// <returns>Returns the navigation mode on the specified working session or null.</returns>
        NavigationMode GetNavigationMode(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Gets the specified user production in the specified working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The working session tracking id.</param>
        /// <returns>Returns a collection of user production</returns>
        Collection<UserProduction> GetUserProductionWorkingSession(SelvivikId workingSessionTrackingId);

        /// <summary>
        /// Gets the specified user production in the specified working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">The working session tracking id.</param>
        /// <param name="subActivityIndex">The sub activity index.</param>
        /// <returns>Returns a Collection of user production</returns>
        Collection<UserProduction> GetUserProductionWorkingSession(SelvivikId workingSessionTrackingId, int subActivityIndex);

        /// <summary>
        /// Removes all tracking associated to the current working environment, without possibility to save or restore.
        /// </summary>
        /// <returns>Returns true if the working environment is empty of tracking</returns>
        bool RemovePermanentlyAllTracking();
    }
}
