namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Threading;
    using System.Web;
    using Selvivik.Log;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.Web;

    /// <summary>
    /// Implemented class for all type of controls that are used
    /// as processor in BasePageCallback.
    /// </summary>
    [Serializable]
    public abstract class BasePageCallbackProcessor : CallbackProcess
    {
        /// <summary>
        /// The public data
        /// </summary>
        private PublicPageData _publicPageData;

        /// <summary>
        /// The environment arguments
        /// </summary>
        private BasePageCallbackEnvironmentArgs _environmentArgs;

        /// <summary>
        /// Callback event process function. This function is called
        /// while response for callback event on client side.
        /// </summary>
        /// <param name="environment">Execution environment</param>
        /// <param name="eventName">Name of the callback event</param>
        /// <param name="eventArguments">Event arguments</param>
        public abstract void OnProcessCallback(BasePageCallbackEnvironmentArgs environment, string eventName, string[] eventArguments);

        /// <summary>
        /// Initializes the culture.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void InitializeCulture(HttpContext context)
        {
            // Set on each callback because callbacks do not run the page's culture setup.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(UserContext.InterfaceCulture);

            LearningContext.InitializeLearningContext();
        }

        /// <summary>
        /// Gets the environment arguments.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <returns>Initialized EnvironmentArgument object.</returns>
        public override EnvironmentArgument GetEnvironmentArgument(string[] environment)
        {
            _environmentArgs = new BasePageCallbackEnvironmentArgs();
            // Expects the history point key then the host id; with fewer entries no page data is
            // attached and state stays null.
            if (environment != null && environment.Length > 1)
            {
                var historyPointKey = environment[0];
                _environmentArgs.HostId = environment[1];

                // Page data is only bound when there is a session and both keys are present;
                // otherwise ProcessCallback fails when saving state.
                if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty(HttpContext.Current.Session.SessionID) && !string.IsNullOrEmpty(historyPointKey) && !string.IsNullOrEmpty(_environmentArgs.HostId))
                {
                    _publicPageData = new PublicActivityPageData(HttpContext.Current.Session.SessionID, historyPointKey); 
                }

                if (_publicPageData != null)
                {
                    // State saved under the host id by the extender at render time is loaded for
                    // this processor.
                    _environmentArgs.ProcessorStateData = _publicPageData.GetData<Dictionary<string, object>>(_environmentArgs.HostId, new Dictionary<string, object>());
                }
            }

            return _environmentArgs;        
        }

        /// <summary>
        /// Sets the state of the processor.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetProcessorState(string key, object value)
        {
            _environmentArgs.SetProcessorState(key, value);
        }

        /// <summary>
        /// Gets the state data.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="nullValue">The null value.</param>
        /// <returns>The stored object if exists, otherwise it returns nullValue parameter.</returns>
        public TValue GetStateData<TValue>(string key, TValue nullValue)
        {
            return _environmentArgs.GetStateData<TValue>(key, nullValue);
        }

        /// <summary>
        /// Callback event process function. This function is called
        /// while response for callback event on client side.
        /// </summary>
        /// <param name="environment">Execution environment</param>
        /// <param name="eventName">Name of the callback event</param>
        /// <param name="eventArgument">Event arguments</param>
        public override void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument)
        {
            var callbackEnvironment = (BasePageCallbackEnvironmentArgs)environment;
            // Arguments arrive pipe-separated and URL-encoded, so a literal pipe inside an
            // argument must be encoded by the client.
            var eventArguments = eventArgument.Split('|');

            for (int i = 0; i < eventArguments.Length; i++)
            {
                eventArguments[i] = HttpUtility.UrlDecode(eventArguments[i]);
            }

            this.OnProcessCallback(callbackEnvironment, eventName, eventArguments);

            // The learning context and the processor state are saved only after the handler
            // returns; a throwing handler saves neither.
            LearningContext.SaveLearningContext();

            _publicPageData.SetData(callbackEnvironment.HostId, callbackEnvironment.ProcessorStateData);
        }

        /// <summary>
        /// Error callback proccess function. This function is called
        /// while an exception occured in service callback mechanism.
        /// </summary>
        /// <param name="ex">The exception that stops service callback.</param>
        public override void OnError(Exception ex)
        {
            CommonUtility.CacheLatestException(ex);
        }
    }
}
