using System;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using mr=Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Log;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Summary description for VideoSupportSubActivityProcessor.
    /// </summary>
    [Serializable]
    public class VideoSupportSubActivityProcessor : SubActivityCallbackProcessor
    {
        // Script data for the video player
        public const string VideoScriptData = "VideoScriptData";

        #region SubActivityCallbackProcessor override

        /// <summary>
        /// The Hear Beat runs a BPVideoSupport process on the server.
        /// </summary>
        public override void Heartbeat()
        {
            // Passes the video-support business process and data types to the generic heartbeat.
            base.Heartbeat<BpVideoSupport, ActivityVideoSupport, SubActivityVideoSupport>();
        }

        /// <summary>
        /// Correcting user answer. 
        /// </summary>
        /// <param name="environment">environment</param>
        /// <param name="eventArguments">Event arguments of Javascript scene</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Nothing to do in this case : user has not answer 
        }

        /// <summary>
        /// Get the solution. 
        /// </summary>
        /// <param name="environment">environment</param>
        /// <param name="eventArguments">Event arguments of Javascript scene</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Nothing to do in this case : user has not solution 
        }

        /// <summary>
        /// Call process method depending of callback event.
        /// </summary>
        /// <param name="environment">environment</param>
        /// <param name="eventName">Event name of Javascript scene</param>
        /// <param name="eventArguments">Event arguments of Javascript scene</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // Argument 0 is a sub-activity index and argument 1 is an upper bound; the
            // sub-activity is marked consulted only when the index is below that bound. Both
            // arguments must parse as integers and both must be present, or a FormatException or
            // IndexOutOfRangeException is thrown.
            if (int.Parse(eventArguments[0].ToString()) < int.Parse(eventArguments[1].ToString()))
                BpVideoSupport.Instance.ConsultSubActivity(this.TrackingId, int.Parse(eventArguments[0].ToString()));
        }

        #endregion SubActivityCallbackProcessor override
    }
}
