using System;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Summary description for RolePlayingVideoSupportSubActivityProcessor
    /// </summary>
    [Serializable]
    public class RolePlayingVideoSupportSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Overrides of CallbackProcessorBase

        /// <summary>
        /// Keeps the video session alive by delegating to the generic heartbeat with the role-play
        /// video business process and its activity and sub activity types.
        /// </summary>
        public override void Heartbeat()
        {
            // The type arguments must match the ones used for consultation below, or the heartbeat
            // targets a different business process.
            Heartbeat<BpRolePlayingVideoSupport,
                      ActivityRolePlayingVideoSupport,
                      SubActivityRolePlayingVideoSupport>();
        }

        /// <summary>
        /// Correct User Answer
        /// </summary>
        /// <param name="environment">sub activity environment</param>
        /// <param name="eventArguments">call back event argument</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Role-play video parts have no answer to check, so correction is a no-op and no
            // result is set.
            return;
        }

        /// <summary>
        /// Get solution
        /// </summary>
        /// <param name="environment">sub activity environment</param>
        /// <param name="eventArguments">call back event argument</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // There is no solution to show for a video part, so this returns without setting a
            // result.
            return;
        }

        /// <summary>
        /// Occurs when [process callback].
        /// </summary>
        /// <param name="environment">environment.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // Get index of clicked button
            int buttonindex = int.Parse(eventArguments[0]);

            // Activity consultation
            ((BpActivityConsultation<ActivityRolePlayingVideoSupport,SubActivityRolePlayingVideoSupport>)BpRolePlayingVideoSupport.Instance)
                .ConsultSubActivity(TrackingId,buttonindex);
        }
        #endregion

    }
}
