namespace Selvivik.Web
{
    using System;
    using System.Web;

    /// <summary>
    /// Provides a member to implement callback handling object explicitly.
    /// </summary>
    public interface ICallbackProcessor
    {
        /// <summary>
        /// Holds the result, tags and error details that are sent back to the client after
        /// ProcessCallback runs.
        /// </summary>
        ICallbackResponse Response { get; }

        /// <summary>
        /// Name of the client event being handled. This is usually copied into the response so the
        /// client can match the reply to its request.
        /// </summary>
        string RequestEventName { get; set; }

        /// <summary>
        /// Processes a callback from control in page.
        /// </summary>
        /// <param name="environment">An argument that contains all parameters for processing.</param>
        /// <param name="eventName">A string that decribes the event that occured on the client.</param>
        /// <param name="eventArgument">Extra information about the event that occured.</param>
        void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument);

        /// <summary>
        /// Gets client environment values from JSON format into an instance of EnvironmentArgument.
        /// </summary>
        /// <param name="environment">An array of strings containing client environment values.</param>
        /// <returns>An instance of EnvironmentArgument.</returns>
        EnvironmentArgument GetEnvironmentArgument(string[] environment);

        /// <summary>
        /// Sets the culture for the request before processing, so text that depends on language is
        /// formatted correctly.
        /// </summary>
        void InitializeCulture(HttpContext context);

        /// <summary>
        /// Called when processing fails. Implementations are expected to record the failure in the
        /// response instead of throwing.
        /// </summary>
        void OnError(Exception ex);
    }
}
