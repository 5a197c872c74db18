namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
    using Selvivik.Types;

    /// <summary>
    /// Defines the regular session data access methods.
    /// </summary>
    public interface ISessionDataAccess
    {
        /// <summary>
        /// Starts a new session.
        /// </summary>
        /// <param name="userId">The user to start it against.</param>
        /// <returns>The new session id.</returns>
        SelvivikId StartNewSession(SelvivikId userId);

        /// <summary>
        /// Changes the current id.
        /// </summary>
        /// <param name="newId">The new id.</param>
        void ChangeCurrentId(SelvivikId newId);

        /// <summary>
        /// Gets current session.
        /// </summary>
        /// <param name="otherSessionId">The eventually different session id.</param>
        /// <returns>The session data.</returns>
        SessionData GetCurrentSessionData(SelvivikId otherSessionId);

        /// <summary>
        /// Gets a user session.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <returns>The session data.</returns>
        SessionData GetSessionData(SelvivikId sessionId);

        /// <summary>
        /// Updates the session.
        /// </summary>
        /// <param name="currentSessionData">The current session data.</param>
        void UpdateSession(SessionData currentSessionData);
    }
}
