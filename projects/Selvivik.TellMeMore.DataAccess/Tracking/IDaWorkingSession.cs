using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Interface used to manage various session data.
    /// </summary>
    public interface IDaWorkingSession : IDaDataAccess<SessionData>, IDaDataReader<SessionData>, IDaTransaction
    {
        /// <summary>
        /// Duplicates the working session.
        /// </summary>
        /// <param name="oldWorkingSessionId">The old working session id.</param>
        /// <returns></returns>
        SelvivikId DuplicateWorkingSession(SelvivikId oldWorkingSessionId);
        
        /// <summary>
        /// Gets the last discipline worked by user.
        /// </summary>
        /// <param name="userId">The unique user identifier.</param>
        /// <returns>Returns the last discipline worked by a pupil</returns>
        SelvivikId GetLastDisciplineWorked(SelvivikId userId);

        /// <summary>
        /// Changes the current working session id for a specified working session.
        /// </summary>
        /// <param name="newCurrentWorkingSessionId">New current working session identifier.</param>
        void ChangeCurrentWorkingSessionId(SelvivikId newCurrentWorkingSessionId);

        /// <summary>
        /// Gets the current working session id.
        /// </summary>
        /// <param name="anyWorkingSessionId">any working session identifier.</param>
        /// <returns>Returns the WorkingSession Id</returns>
        SelvivikId GetCurrentWorkingSessionId(SelvivikId anyWorkingSessionId);
    }
}
