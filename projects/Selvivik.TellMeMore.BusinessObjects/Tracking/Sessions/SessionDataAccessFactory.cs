/*
 * Maps a session type to a new data-access object for that kind of session; tracking activities
 * ask for the working-session one when extending a session.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking.Sessions
{
    public static class SessionDataAccessFactory
    {
        public static ISessionDataAccess CreateSessionDataAccess(SessionType sessionType)
        {
            switch (sessionType)
            {
                case SessionType.ConnectionSession:
                    return new ConnectionSessionDataAccess();
                case SessionType.WorkingSession:
                    return new WorkingSessionDataAccess();
                default:
                    // Any other session type throws rather than returning null.
                    throw new InvalidArgumentsException("Unsupported session type");
            }
        }
    }
}
