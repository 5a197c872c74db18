/*
 * Records connection sessions: creates one for a user, attaches a pupil and discipline to it, and
 * reports connection time and periods. It also tracks which session id is current.
 */
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.DataAccess.Core;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaConnectionSession : IDaDataAccess<SessionData>,
        IDaDataReader<SessionData>, IDaTransaction
    {
        /// <summary>
        /// Returns the new session id, which AttachPupilToConnectionSession then takes as its first
        /// argument.
        /// </summary>
        SelvivikId Add(SelvivikId userId);

        /// <summary>
        /// Also returns an id, in addition to the one passed in, so callers should keep the
        /// returned value.
        /// </summary>
        SelvivikId AttachPupilToConnectionSession(SelvivikId connectionSessionId, SelvivikId userId, SelvivikId disciplineId);

        long GetPupilConnectionTime(SelvivikId userId, SelvivikId disciplineId);


        PeriodCollection GetListOfConnectionSession(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Takes only the new id, with no user or discipline, so this current-session setting is
        /// not keyed by user in the signature.
        /// </summary>
        void ChangeCurrentConnectionSessionId(SelvivikId newCurrentConnectionSessionId); 

        /// <summary>
        /// Maps any session id to the current one, so callers holding an older id can resolve the
        /// latest.
        /// </summary>
        SelvivikId GetCurrentConnectionSessionId(SelvivikId anyConnectionSessionId);
    }
}
