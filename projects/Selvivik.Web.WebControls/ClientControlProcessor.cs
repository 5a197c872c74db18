using System;
using System.Web;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Client control callback process.
    /// </summary>
    public abstract class ClientControlProcessor : CallbackProcess
    {
        #region Public Methods
        /// <summary>
        /// Get the client html.
        /// </summary>
        /// <param name="environment">The client environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public abstract void GetClientControlHtml(EnvironmentArgument environment, string[] eventArguments);

        /// <summary>
        /// Process callback
        /// </summary>
        /// <param name="environment">The client info.</param>
        /// <param name="eventName">The event name, AsyncGetClientControlHtml asks for the client control html.</param>
        /// <param name="eventArgument">The event argument. Format : "dd||dsd||ddd^ed|"</param>
        public override void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument)
        {
            //Get events
            string[] evnets = eventArgument.Split('|');

            //Decode events.
            for (int i = 0; i < evnets.Length; i++)
            {
                evnets[i] = HttpUtility.UrlDecode(evnets[i]);
            }

            //Is clientControlHtml callback
            if (eventName == "AsyncGetClientControlHtml")
            {
                GetClientControlHtml(environment, evnets);
            }
            else
            {
                OnProcessCallback(environment, eventName, evnets);
            }
        }

        /// <summary>
        /// Executed when invoke the ProcessCallback method.
        /// </summary>
        /// <param name="environment">Client environment.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventArguments">Event arguments.</param>
        public virtual void OnProcessCallback(EnvironmentArgument environment, string eventName, string[] eventArguments)
        {

        }

        /// <summary>
        /// Get the environment argument which implemented by IEnvironmentProvider interface for event happened. 
        /// Process can pass your custom environment argument.
        /// </summary>
        /// <param name="environment">The most newest environment argument.</param>
        /// <returns>The new environment arguement.</returns>
        public override EnvironmentArgument GetEnvironmentArgument(string[] environment)
        {
            return base.GetEnvironmentArgument(environment);   
        }
        #endregion
    }
}
