using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Navigation;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    /// <summary>
    /// Base class for business manipulation of tracking activity.
    /// </summary>
    public abstract class BoTrackingActivity
    {
        /// <summary>
        /// Identifier of the tracking row; every data-access call in this class is keyed on it, so
        /// it must be set before any member other than the constructors is used.
        /// </summary>
        private SelvivikId _trackingActivityId;
        private SelvivikId _activityId;
        private NavigationContext _navigationContext;
        private PupilTellMeMoreOptions _tellMoreOptions;
        /// <summary>
        /// Cached totals summed over all sub-activity trackings; -1 means not computed yet. They
        /// are never reset after the first computation, so later score updates are not reflected on
        /// the same instance.
        /// </summary>
        private int _itemsDone;
        private int _itemsCorrect;

        #region properties

        /// <summary>
        /// Each navigation mode rebuilds its own context from the stored tracking and must assign
        /// NavigationContext, otherwise the getter returns null and reloads on every call.
        /// </summary>
        protected abstract void LoadNavigationContext();

        public int ItemsDone
        {
            get
            {
                if (_itemsDone < 0)
                {
                    // Computes both totals at once, so reading either property fills the other as
                    // well.
                    ComputeItems();
                }
                return _itemsDone;
            }
        }

        public int ItemsCorrect
        {
            get
            {
                if (_itemsCorrect < 0)
                {
                    ComputeItems();
                }
                return _itemsCorrect;
            }
        }

        /// <summary>
        /// Collection of sub activity tracking for the current working session.
        /// </summary>
        public Collection<TrackingSubActivity> TrackingSubActivities
        {
            get
            {
                // Reads from the data layer on every access; nothing is cached, so each call costs
                // a round trip.
                return DaActivityFactory.CreateFactory().GetTrackingSubActivities(TrackingActivityId);
            }
        }

        /// <summary>
        /// Gets or sets id of tracking activity.
        /// </summary>
        public SelvivikId TrackingActivityId
        {
            get
            {
                return _trackingActivityId;
            }

            protected set
            {
                _trackingActivityId = value;
            }
        }

        /// <summary>
        /// Gets id of activity instance.
        /// </summary>
        public SelvivikId ActivityId
        {
            get
            {
                // Loaded lazily from the working-session tracking when the constructor did not
                // provide it. If the lookup itself returns Empty, the query is repeated on each
                // access.
                if (_activityId == SelvivikId.Empty)
                {
                    _activityId = DaActivityFactory.CreateFactory().GetActivityIdFromWorkingSessionTrackingId(TrackingActivityId);
                }
                return _activityId;
            }
            protected set
            {
                _activityId = value;
            }
        }

        /// <summary>
        /// Gets or sets navigation context of the activity.
        /// </summary>
        public NavigationContext NavigationContext
        {
            get
            {
                if (_navigationContext == null)
                {
                    LoadNavigationContext();
                }
                return _navigationContext;
            }

            protected set
            {
                _navigationContext = value;
            }
        }

        /// <summary>
        /// Gets tell me more options from tracking.
        /// </summary>
        public PupilTellMeMoreOptions TellMeMoreOptions
        {
            get
            {
                if (_tellMoreOptions == null)
                {
                    // Lazily loaded once; a null result is not cached and will be queried again.
                    _tellMoreOptions = DaPupilFactory.CreateFactory().GetPupilOptionsFromTracking(TrackingActivityId);
                }
                return _tellMoreOptions;
            }
        }

        #endregion

        /// <summary>
        /// Protected constructor to mark the class as abstract.
        /// </summary>
        protected BoTrackingActivity()
        {
            // Sentinels that force lazy loading: Empty for the activity id, -1 for the item totals
            // (a real total is never negative).
            _activityId = SelvivikId.Empty;
            _itemsDone = -1;
            _itemsCorrect = -1;
        }

        /// <summary>
        /// Protected constructor to mark the class as abstract.
        /// </summary>
        /// <param name="trackingActivityId"></param>
        protected BoTrackingActivity(SelvivikId trackingActivityId)
        {
            _trackingActivityId = trackingActivityId;
            _activityId = SelvivikId.Empty;
            _itemsDone = -1;
            _itemsCorrect = -1;
        }

        /// <summary>
        /// Updates the duration of the session.
        /// </summary>
        public void UpdateCurrentSession(ConcurrentSessionSharingTimeType sharingTimeType)
        {
            // increase working-session duration
            WorkingSessionDataAccess workingSessionDataAccess = SessionDataAccessFactory.CreateSessionDataAccess(SessionType.WorkingSession) as WorkingSessionDataAccess;
            // The cast yields null if the factory ever returns another type for WorkingSession;
            // SessionManager then receives null.
            SessionManager.UpdateSession(_trackingActivityId, sharingTimeType, workingSessionDataAccess as ISessionDataAccess);
        }
        
        /// <summary>
        /// Duplicates the tracking data of the working session for other descrement user.
        /// </summary>
        public SelvivikId RestartNewSession()
        {
            // duplicate the working session
            SelvivikId newSessionTrackingId = DaWorkingSessionFactory.CreateFactory().DuplicateWorkingSession(TrackingActivityId);

            // increase working-session duration
            WorkingSessionDataAccess workingSessionDataAccess = SessionDataAccessFactory.CreateSessionDataAccess(SessionType.WorkingSession) as WorkingSessionDataAccess;
            // The new session is charged once, regardless of the sharing type used for the current
            // one.
            SessionManager.UpdateSession(newSessionTrackingId, ConcurrentSessionSharingTimeType.Once, workingSessionDataAccess as ISessionDataAccess);

            // return new session id
            return newSessionTrackingId;
        }

        /// <summary>
        /// Returns true if tracking exists for subactivity.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        public bool HasTrackingForSubActivity(int subActivityIndex)
        {
            return DaActivityFactory.CreateFactory().TrackingSubActivityExists(_trackingActivityId, subActivityIndex);
        }

        /// <summary>
        /// Returns true if tracking exists for subactivity.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <returns></returns>
        public bool HasTrackingForSubActivity(SelvivikId subActivityId)
        {
            return DaActivityFactory.CreateFactory().TrackingSubActivityExists(_trackingActivityId, subActivityId);
        }

        /// <summary>
        /// Creates a tracking activity.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        public void CreateTrackingSubActivity(int subActivityIndex)
        {
            // Passing null creates the sub-activity row with no tracking data; later reads depend
            // on this row existing.
            DaActivityFactory.CreateFactory().SaveTrackingSubActivity(_trackingActivityId, subActivityIndex, null);
        }

        /// <summary>
        /// Returns true if the number of items passed as parameter is equivalent to ItemsDone.
        /// </summary>
        /// <param name="numberOfItems"></param>
        /// <returns></returns>
        public bool HasBeenCompleted(int numberOfItems)
        {
            // Compares against the cached total, so answers given after the first computation are
            // not counted. Example: totals 3 of 5 cached, then two more done, HasBeenCompleted(5)
            // still returns false.
            if (_itemsDone < 0)
            {
                ComputeItems();
            }
            return (_itemsDone == numberOfItems);
        }

        /// <summary>
        /// Creates a tracking activity.
        /// </summary>
        /// <param name="subActivityId"></param>
        public void CreateTrackingSubActivity(SelvivikId subActivityId)
        {
            DaActivityFactory.CreateFactory().SaveTrackingSubActivity(_trackingActivityId, subActivityId, null);
        }

        /// <summary>
        /// Gets current presentation data.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        public PresentationData GetPresentationData(int subActivityIndex)
        {
            return GetTrackingSubActivity(subActivityIndex).CurrentPresentationData;
        }

        /// <summary>
        /// Gets current presentation data.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <returns></returns>
        public PresentationData GetPresentationData(SelvivikId subActivityId)
        {
            return GetTrackingSubActivity(subActivityId).CurrentPresentationData;
        }

        /// <summary>
        /// Updates the current presentation data.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <param name="presentationData"></param>
        public void UpdatePresentationData(int subActivityIndex, PresentationData presentationData)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityIndex);
            ts.CurrentPresentationData = presentationData;
            UpdateTrackingSubActivity(subActivityIndex, ts);
        }

        /// <summary>
        /// Updates the current presentation data.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <param name="presentationData"></param>
        public void UpdatePresentationData(SelvivikId subActivityId, PresentationData presentationData)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityId);
            ts.CurrentPresentationData = presentationData;
            UpdateTrackingSubActivity(subActivityId, ts);
        }

        /// <summary>
        /// Adds user production to the current sub activity and records the presentation data.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <param name="userAnswer"></param>
        /// <param name="businessBehaviors"></param>
        public void AddUserProduction(int subActivityIndex, UserAnswer userAnswer, BusinessActivityBehaviorDictionary businessBehaviors)
        {
            UserProduction userProd = new UserProduction();

            // update cell status in presentation data
            userProd.PresentationData = GetTrackingSubActivity(subActivityIndex).CurrentPresentationData;
            userProd.UserAnswer = userAnswer;

            // Fill behavior
            foreach (BusinessActivityBehaviorType key in businessBehaviors.Keys)
            {
                // Add throws on a duplicate key if the new production already holds a behavior
                // with that key; the source dictionary keys are unique.
                userProd.BusinessActivityBehavior.Add(key, businessBehaviors[key]);
            }

            // save current user production
            DaActivityFactory.CreateFactory().AddUserProductionToTrackingSubActivity(_trackingActivityId, subActivityIndex, userProd);
        }

        /// <summary>
        /// Adds user production to the current sub activity and records the presentation data.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <param name="userAnswer"></param>
        /// <param name="businessBehaviors"></param>
        public void AddUserProduction(SelvivikId subActivityId, UserAnswer userAnswer, BusinessActivityBehaviorDictionary businessBehaviors)
        {
            UserProduction userProd = new UserProduction();

            // update cell status in presentation data
            userProd.PresentationData = GetTrackingSubActivity(subActivityId).CurrentPresentationData;
            userProd.UserAnswer = userAnswer;

            // Fill behavior
            foreach (BusinessActivityBehaviorType key in businessBehaviors.Keys)
            {
                userProd.BusinessActivityBehavior.Add(key, businessBehaviors[key]);
            }

            // save current user production
            DaActivityFactory.CreateFactory().AddUserProductionToTrackingSubActivity(_trackingActivityId, subActivityId, userProd);
        }

        /// <summary>
        /// Gets all user productions for the current session.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        public Collection<UserProduction> GetUserProductionForCurrentSession(int subActivityIndex)
        {
            return DaActivityFactory.CreateFactory().GetUserProductionWorkingSession(_trackingActivityId, subActivityIndex);
        }

        /// <summary>
        /// Gets the last user answer for the current session (working session, since a complete session).
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        public UserAnswer GetLastUserAnswerForCurrentSession(int subActivityIndex)
        {
            Collection<UserProduction> userProductionCollection = DaActivityFactory.CreateFactory().GetUserProductionWorkingSession(_trackingActivityId, subActivityIndex);

            if (userProductionCollection.Count == 0)
            {
                // An empty list means either no tracking or no answer yet; both cases are reported
                // as a bad index.
                throw new InvalidSubActivityIndexException(subActivityIndex, "SubActivityTracking not found or no UserProduction found. Check that this sub activity has previously been built.");
            }

            // The last element is taken as the latest answer, which relies on the data layer
            // returning productions in insertion order.
            return userProductionCollection[userProductionCollection.Count - 1].UserAnswer;
        }

        /// <summary>
        /// Updates the score for the current sub activity.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <param name="tries"></param>
        /// <param name="itemsDone"></param>
        /// <param name="itemsCorrect"></param>
        /// <param name="completed"></param>
        public void UpdateScore(
            int subActivityIndex,
            int tries,
            int itemsDone,
            int itemsCorrect,
            bool completed)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityIndex);
            // Tries accumulate across calls until CompleteSubActivity resets them; correct items
            // are overwritten, not summed.
            ts.CurrentTriesCount += tries;
            ts.ItemsCorrect = itemsCorrect;
            // Done items only ever grow, so a later smaller value, such as a retry with fewer
            // answers, keeps the best progress. Example: stored 4, update with 2, stays 4.
            if (itemsDone > ts.ItemsDone)
            {
                ts.ItemsDone = itemsDone;
            }
            // Completed is sticky: false never clears a true already stored.
            if (completed)
            {
                ts.Completed = true;
            }
            UpdateTrackingSubActivity(subActivityIndex, ts);
        }

        /// <summary>
        /// Fills the tracking's "Done" and "Completed" values, used only in specific case where the history was filled previously.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <param name="itemsDone"></param>
        /// <param name="completed"></param>
        public void FillDoneOnSubActivity(
            int subActivityIndex, 
            int itemsDone, 
            bool completed)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityIndex);
            if (itemsDone > ts.ItemsDone)
            {
                ts.ItemsDone = itemsDone;
            }
            if (completed)
            {
                ts.Completed = true;
            }
            UpdateTrackingSubActivity(subActivityIndex, ts);
        }

        /// <summary>
        /// Updates the score for the current sub activity.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <param name="tries"></param>
        /// <param name="itemsDone"></param>
        /// <param name="itemsCorrect"></param>
        public void UpdateScore(
            SelvivikId subActivityId,
            int tries,
            int itemsDone,
            int itemsCorrect)
        {
            // Unlike the index overload this one cannot mark the sub-activity completed.
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityId);
            ts.CurrentTriesCount += tries;
            ts.ItemsCorrect = itemsCorrect;
            if (itemsDone > ts.ItemsDone)
            {
                ts.ItemsDone = itemsDone;
            }
            UpdateTrackingSubActivity(subActivityId, ts);
        }

        /// <summary>
        /// Counts one more completion of the sub activity and resets its current tries.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        public void CompleteSubActivity(int subActivityIndex)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityIndex);

            // increase completions count of subActivity
            ts.TotalTriesCount = ts.CurrentTriesCount;
            ts.CurrentTriesCount = 0;
            ts.NumberOfSubActivityCompletion += 1;
            UpdateTrackingSubActivity(subActivityIndex, ts);
        }

        /// <summary>
        /// Counts one more completion of the sub activity and resets its current tries.
        /// </summary>
        /// <param name="subActivityId"></param>
        public void CompleteSubActivity(SelvivikId subActivityId)
        {
            TrackingSubActivity ts = GetTrackingSubActivity(subActivityId);

            // increase completions count of subActivity
            ts.TotalTriesCount = ts.CurrentTriesCount;
            ts.CurrentTriesCount = 0;
            ts.NumberOfSubActivityCompletion += 1;
            UpdateTrackingSubActivity(subActivityId, ts);
        }

        /// <summary>
        /// Gets the tracking subactivity for the specified index.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        protected TrackingSubActivity GetTrackingSubActivity(int subActivityIndex)
        {
            // Reads the stored sub-activity; it must have been created earlier through
            // CreateTrackingSubActivity.
            TrackingSubActivity ts = DaActivityFactory.CreateFactory().GetTrackingSubActivity(_trackingActivityId, subActivityIndex);
            if(ts != null)
            {
                return ts;
            }
            throw new InvalidSubActivityIndexException(subActivityIndex, "SubActivityTracking not found. Check that this sub activity has previously been built.");
        }

        /// <summary>
        /// Gets the tracking subactivity for the specified id.
        /// </summary>
        /// <param name="subActivityId"></param>
        /// <returns></returns>
        protected TrackingSubActivity GetTrackingSubActivity(SelvivikId subActivityId)
        {
            TrackingSubActivity ts = DaActivityFactory.CreateFactory().GetTrackingSubActivity(_trackingActivityId, subActivityId);
            if (ts != null)
            {
                return ts;
            }
            throw new InvalidSubActivityIdException(subActivityId, "SubActivityTracking not found. Check that this sub activity has previously been built.");
        }

        protected void UpdateTrackingSubActivity(int subActivityIndex, TrackingSubActivity trackingSubActivity)
        {
            // Overwrites the whole stored record, so callers must read, modify and save the same
            // instance to avoid losing fields.
            DaActivityFactory.CreateFactory().SaveTrackingSubActivity(_trackingActivityId, subActivityIndex, trackingSubActivity);
        }
        protected void UpdateTrackingSubActivity(SelvivikId subActivityId, TrackingSubActivity trackingSubActivity)
        {
            DaActivityFactory.CreateFactory().SaveTrackingSubActivity(_trackingActivityId, subActivityId, trackingSubActivity);
        }

        private void ComputeItems()
        {
            // Sums over all sub-activities of this tracking. Example: (2 done, 1 correct) and (3
            // done, 3 correct) give 5 and 4.
            _itemsDone = 0;
            _itemsCorrect = 0;
            foreach (TrackingSubActivity ts in TrackingSubActivities)
            {
                _itemsDone += ts.ItemsDone;
                _itemsCorrect += ts.ItemsCorrect;
            }
        }
    }
}
