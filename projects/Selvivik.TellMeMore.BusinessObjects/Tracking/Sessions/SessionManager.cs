namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
    using Selvivik.Types;

    /// <summary>
    /// Responsible for orchestrating the creation, removal or updating of Tell Me More sessions.
    /// </summary>
    public static class SessionManager
    {
        /// <summary>
        /// Starts a new session.
        /// </summary>
        /// <param name="userId">The user to start it against.</param>
        /// <param name="sessionDataAccess">The user sessions data access.</param>
        /// <returns>The new session id.</returns>
        public static SelvivikId StartNewSession(SelvivikId userId, ISessionDataAccess sessionDataAccess)
        {
            // The data access creates the session record and picks its id.
            SelvivikId newSessionId = sessionDataAccess.StartNewSession(userId);

            // A new session always becomes the current one, so the next UpdateSession call extends
            // it rather than an older one.
            sessionDataAccess.ChangeCurrentId(newSessionId);

            return newSessionId;
        }

        /// <summary>
        /// Sets the session as the current one to be updated.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="sessionDataAccess">The sessions data access.</param>
        public static void SetAsCurrentSession(SelvivikId sessionId, ISessionDataAccess sessionDataAccess)
        {
            sessionDataAccess.ChangeCurrentId(sessionId);
        }

        /// <summary>
        /// Updates both current and an eventually new session.
        /// </summary>
        /// <param name="sessionId">The new session id.</param>
        /// <param name="sharingTimeType">The sharing time type.</param>
        /// <param name="sessionDataAccess">The sessions data access.</param>
        public static void UpdateSession(SelvivikId sessionId, ConcurrentSessionSharingTimeType sharingTimeType, ISessionDataAccess sessionDataAccess)
        {
            // The current session is looked up using the caller's id, so it may be a different
            // session from sessionId.
            SessionData oldCurrentSession = sessionDataAccess.GetCurrentSessionData(sessionId);

            // The same session is still current, so it is only extended up to now. No time is
            // shared and the current id is kept.
            if (oldCurrentSession.Id == sessionId)
            {
                SessionUpdateRules.UpdateCurrentSession(GetNow(), oldCurrentSession);

                // For protection.
                if (!oldCurrentSession.IsValid())
                {
                    return;
                }

                // An invalid result is never written; the stored session then keeps its previous
                // state.
                sessionDataAccess.UpdateSession(oldCurrentSession);

                return;
            }

            // The current session is switching. Time elapsed since the old session's last end is
            // split between the two sessions by sharingTimeType.
            SessionData newCurrentSessionData = sessionDataAccess.GetSessionData(sessionId);

            SessionUpdateRules.UpdateAndExchangeCurrentSession(GetNow(), oldCurrentSession, newCurrentSessionData, sharingTimeType);

            // For protection.
            if (!oldCurrentSession.IsValid() || !newCurrentSessionData.IsValid())
            {
                return;
            }

            // Both sessions are saved before the current id moves. If the validity check fails,
            // neither session is saved and the old current id stays.
            sessionDataAccess.UpdateSession(oldCurrentSession);

            sessionDataAccess.UpdateSession(newCurrentSessionData);

            sessionDataAccess.ChangeCurrentId(newCurrentSessionData.Id);
        }

        private static DateTime GetNow()
        {
            return DateTime.UtcNow;
        }
    }
}
