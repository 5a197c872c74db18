namespace Selvivik.Web
{
    using AjaxControlToolkit;

    /// <summary>
    /// Provides class members to handle client callback.
    /// </summary>
    public interface ICallbackProcessorHost
    {
        /// <summary>
        /// Gets or sets the assembly name of page's callback event processor.
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyNameAttribute("processorAssembly")]
        string CallbackProcessorAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the type of page's callback event processor.
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyNameAttribute("processorType")]
        string CallbackProcessorTypeName { get; set; }
    }
}
