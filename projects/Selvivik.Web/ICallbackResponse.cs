namespace Selvivik.Web
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides a class definition for client-side processing.
    /// </summary>
    public interface ICallbackResponse
    {
        /// <summary>
        /// Gets or sets callback result information.
        /// </summary>
        object Result { get; set; }

        /// <summary>
        /// Gets additional collection of data to be sent back to the client.
        /// </summary>
        Dictionary<string, object> Tags { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the processor encounter an error.
        /// </summary>
        bool Error { get; set; }

        /// <summary>
        /// Gets or sets the exception message that occurs during processing.
        /// </summary>
        string ExceptionMessage { get; set; }

        /// <summary>
        /// Echoes the name of the event that produced this response, so the client can route the
        /// result.
        /// </summary>
        string RequestEventName { get; set; }
    }
}
