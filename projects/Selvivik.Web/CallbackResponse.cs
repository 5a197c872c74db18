/*
 * Callback result object that the handler serializes to JSON: Result, free-form Tags, an error
 * flag with its message, and the echoed event name.
 */
using System;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// 回调的响应
    /// </summary>
    [Serializable]
    public class CallbackResponse : ICallbackResponse
    {
        private object _result;
        /// <summary>
        /// Created with the instance and exposed without a setter, so Tags is never null.
        /// </summary>
        private Dictionary<string, object> _tags = new Dictionary<string, object>();

        public object Result { get { return _result; } set { _result = value; } }

        public Dictionary<string, object> Tags { get { return _tags; } }

        public bool Error { get; set; }

        public string ExceptionMessage { get; set; }

        public string RequestEventName { get; set; }
    }
}
