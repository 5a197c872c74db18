/*
 * Implements the session data access contract over a working-session data layer built by a
 * factory, so SessionManager can load, save and switch the current working session. Reads go
 * through the data reader view of that one object and saves through its data access view; starting
 * a session is not supported here and throws.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Tracking;
    using Selvivik.Types;

    /// <summary>
    /// Defines a working session data access.
    /// </summary>
    internal class WorkingSessionDataAccess : ISessionDataAccess
    {
        /// <summary>
        /// The maximum duration, in ticks, stored in the database.
        /// </summary>
        private const long MaxDurationStoredInDatabase = 36000000000L;

        /// <summary>
        /// The session data access.
        /// </summary>
        private IDaWorkingSession _dataAccess;

        /// <summary>
        /// Initialize the data access factory.
        /// </summary>
        public WorkingSessionDataAccess()
        {
            _dataAccess = DaWorkingSessionFactory.CreateFactory();
        }

        #region ISessionDataAccess Members
        SelvivikId ISessionDataAccess.StartNewSession(SelvivikId userId)
        {
            throw new NotImplementedException("This is implemented by the tracking creation.");
        }

        void ISessionDataAccess.ChangeCurrentId(SelvivikId newId)
        {
            _dataAccess.ChangeCurrentWorkingSessionId(newId);
        }

        SessionData ISessionDataAccess.GetCurrentSessionData(SelvivikId otherSessionId)
        {
            // The data layer resolves the current working session id from otherSessionId, and it
            // can differ from it, which is why SessionManager compares the loaded Id with its own
            // id.
            SelvivikId workingSessionId = _dataAccess.GetCurrentWorkingSessionId(otherSessionId);

            return ((IDaDataReader<SessionData>)_dataAccess).LoadById(workingSessionId);
        }

        SessionData ISessionDataAccess.GetSessionData(SelvivikId sessionId)
        {
            return ((IDaDataReader<SessionData>)_dataAccess).LoadById(sessionId);
        }

        void ISessionDataAccess.UpdateSession(SessionData currentSessionData)
        {
            // The cap is 36,000,000,000 ticks, one hour: a RealDuration of 50,000,000,000 is
            // stored as 36,000,000,000, while RealDuration itself stays unchanged.
            currentSessionData.Duration = currentSessionData.RealDuration > MaxDurationStoredInDatabase ? MaxDurationStoredInDatabase : currentSessionData.RealDuration;

            ((IDaDataAccess<SessionData>)_dataAccess).Change(currentSessionData);
        }
        #endregion
    }
}
