namespace Selvivik.TellMeMore.Web.Common
{
    using Selvivik.Log;
    using Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles;
    using Selvivik.TellMeMore.Security;
    using Selvivik.Types;
    using Selvivik.Web;

    /// <summary>
    /// The callback processor for heartbeat.
    /// </summary>
    public class HeartbeatCallbackProcessor : BasePageCallbackProcessor
    {
        /// <summary>
        /// The heartbeat event name
        /// </summary>
        public const string HeartbeatEventName = "heartbeat";

        /// <summary>
        /// Called when [process callback].
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void OnProcessCallback(BasePageCallbackEnvironmentArgs environment, string eventName, string[] eventArguments)
        {
            // Only the heartbeat event of a connected user is handled; other events are ignored.
            if (eventName == HeartbeatEventName && !string.IsNullOrEmpty(UserContext.ConnectionSessionId))
            {
                try
                {
                    // Failures are swallowed so a failed heartbeat never breaks the callback.
                    BpUsers.Instance.Heartbeat(new SelvivikId(UserContext.ConnectionSessionId));
                }
                catch
                {
                    // Errors of the heartbeat are ignored.
                }
            }
        }
    }
}
