/*
 * Adapts the connection-session data access layer to ISessionDataAccess, so session tracking code
 * can start, look up and save connection sessions. One factory-created data access object is kept
 * per instance, and each interface method forwards to it. Reading the current session takes two
 * calls: the user's current session id is resolved first, then the session is loaded by that id.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    /// <summary>
    /// The interface members are implemented explicitly, so callers reach them only through an
    /// ISessionDataAccess reference.
    /// </summary>
    internal class ConnectionSessionDataAccess : ISessionDataAccess
    {
        IDaConnectionSession _dataAccess;

        public ConnectionSessionDataAccess()
        {
            _dataAccess = DaConnectionSessionFactory.CreateFactory();
        }

        #region ISessionDataAccess Membres

        SelvivikId ISessionDataAccess.StartNewSession(SelvivikId userId)
        {
            // Adds a new connection session row for the user and returns its id.
            return _dataAccess.Add(userId);
        }

        void ISessionDataAccess.ChangeCurrentId(SelvivikId newId)
        {
            _dataAccess.ChangeCurrentConnectionSessionId(newId);
        }

        SessionData ISessionDataAccess.GetCurrentSessionData(SelvivikId userId)
        {
            SelvivikId currentSessionId = _dataAccess.GetCurrentConnectionSessionId(userId);
            return _dataAccess.LoadById(currentSessionId);
        }

        SessionData ISessionDataAccess.GetSessionData(SelvivikId sessionId)
        {
            return _dataAccess.LoadById(sessionId);
        }

        void ISessionDataAccess.UpdateSession(SessionData currentSessionData)
        {
            // Persists the computed real duration as the stored duration just before saving.
            currentSessionData.Duration = currentSessionData.RealDuration;
            // Runs after Duration is set, so the saved row carries RealDuration and not any
            // Duration value the caller set earlier.
            _dataAccess.Change(currentSessionData);
        }
        #endregion
    }
}
