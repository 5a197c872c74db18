namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using System.Collections.Generic;
    using Selvivik.Web;

    /// <summary>
    /// Common parameters collector for callback methods registred in BasePage.js which is inherited
    /// from "extended pageMethods"
    /// </summary>
    [Serializable]
    public class BasePageCallbackEnvironmentArgs : EnvironmentArgument
    {
        /// <summary>
        /// The processor state data
        /// </summary>
        private Dictionary<string, object> _processorStateData;

        /// <summary>
        /// Gets or sets the host id.
        /// </summary>
        /// <value>
        /// The host id.
        /// </value>
        public string HostId { get; set; }

        /// <summary>
        /// Gets or sets the state of the processor.
        /// </summary>
        /// <value>
        /// The state of the processor.
        /// </value>
        public Dictionary<string, object> ProcessorStateData
        {
            get
            {
                return _processorStateData;
            }

            set
            {
                _processorStateData = value;
            }
        }

        /// <summary>
        /// Sets the state of the processor.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetProcessorState(string key, object value)
        {
            // Created on demand so setting works even when no state was loaded.
            if (_processorStateData == null)
            {
                _processorStateData = new Dictionary<string, object>();
            }

            if (_processorStateData.ContainsKey(key))
            {
                _processorStateData[key] = value;
            }
            else
            {
                _processorStateData.Add(key, value);
            }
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
            // Returns nullValue if no state dictionary was ever set; a stored value of another type throws on
            // the cast.
            if (_processorStateData != null && _processorStateData.ContainsKey(key))
            {
                return (TValue)_processorStateData[key];
            }
            else
            {
                return nullValue;
            }
        }
    }
}
