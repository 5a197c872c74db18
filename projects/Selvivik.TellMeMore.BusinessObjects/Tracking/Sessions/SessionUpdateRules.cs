namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;

    /// <summary>
    /// Provides the rules for updating user sessions.
    /// </summary>
    public static class SessionUpdateRules
    {
        #region Public methods

        /// <summary>
        /// Updates the current user session.
        /// </summary>
        /// <param name="currentUtcTime">The current UTC time.</param>
        /// <param name="currentSession">The current user session.</param>
        public static void UpdateCurrentSession(DateTime currentUtcTime, SessionData currentSession)
        {
            // The session is extended up to now.
            currentSession.EndDate = currentUtcTime;

            // RealDuration is the time banked before LastStartDate plus the time since it. For
            // example, 10 minutes banked plus 5 minutes since LastStartDate gives 15 minutes, in
            // ticks.
            currentSession.RealDuration = currentSession.LastDuration +
                (currentSession.EndDate - currentSession.LastStartDate).Ticks;
        }

        /// <summary>
        /// Updates and exchanges the current user session for a new one.
        /// </summary>
        /// <param name="currentUtcTime">The current UTC time.</param>
        /// <param name="oldCurrentSession">The old current session.</param>
        /// <param name="newCurrentSession">The new current session.</param>
        /// <param name="sharingTimeType">The sharing time type.</param>
        public static void UpdateAndExchangeCurrentSession(DateTime currentUtcTime, SessionData oldCurrentSession, SessionData newCurrentSession, ConcurrentSessionSharingTimeType sharingTimeType)
        {
            // The old session is closed at its last recorded EndDate, not at currentUtcTime. Any
            // gap after that is handled by the sharing rule below.
            oldCurrentSession.RealDuration = oldCurrentSession.LastDuration +
                (oldCurrentSession.EndDate - oldCurrentSession.LastStartDate).Ticks;

            // For multiple changes.
            oldCurrentSession.LastStartDate = oldCurrentSession.StartDate;
            oldCurrentSession.LastDuration = 0;

            newCurrentSession.EndDate = currentUtcTime;
            // The new session's accumulated time is banked before its LastStartDate is moved.
            newCurrentSession.LastDuration = newCurrentSession.RealDuration;

            // This is the gap between the old session's last end and now. It is the time the
            // sharing rule splits.
            long lastSessionDuration = (currentUtcTime - oldCurrentSession.EndDate).Ticks;

            switch (sharingTimeType)
            {
                case ConcurrentSessionSharingTimeType.BothLittleBit:

                    // With a 10 minute gap, the old session gains 5 minutes and the new one starts
                    // 5 minutes before now. On an odd tick count, the extra tick goes to the new
                    // session.
                    long littleBitOfTime = lastSessionDuration / 2;
                    oldCurrentSession.EndDate = oldCurrentSession.EndDate.AddTicks(littleBitOfTime);
                    oldCurrentSession.RealDuration += littleBitOfTime;
                    newCurrentSession.LastStartDate = currentUtcTime.AddTicks(-(lastSessionDuration - littleBitOfTime));
                    break;
                case ConcurrentSessionSharingTimeType.BothLastingTime:
                    // Both the old session and the new session take the whole gap.
                    oldCurrentSession.RealDuration += lastSessionDuration;
                    oldCurrentSession.EndDate += new TimeSpan(lastSessionDuration);
                    newCurrentSession.LastStartDate = currentUtcTime.AddTicks(-lastSessionDuration);
                    break;
                case ConcurrentSessionSharingTimeType.SeparateWithNoSharing:
                    // The new session takes the whole gap and the old session is left unchanged.
                    newCurrentSession.LastStartDate = currentUtcTime.AddTicks(-lastSessionDuration);
                    break;
            }

            // For any other sharing value, the new session keeps its previous LastStartDate.
            newCurrentSession.RealDuration = newCurrentSession.LastDuration +
                (newCurrentSession.EndDate - newCurrentSession.LastStartDate).Ticks;
        }
        #endregion
    }
}
