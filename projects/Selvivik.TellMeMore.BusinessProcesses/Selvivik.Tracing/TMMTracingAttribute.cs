using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a business process method whose calls are traced. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class TMMTracingAttribute : Attribute
    {
        private readonly TraceEventLevel _level;
        private readonly bool _traceParameters;
        private readonly bool _traceReturnValue;

        public TMMTracingAttribute(TraceEventLevel level, bool traceParameters, bool traceReturnValue)
        {
            _level = level;
            _traceParameters = traceParameters;
            _traceReturnValue = traceReturnValue;
        }

        public TraceEventLevel Level
        {
            get { return _level; }
        }

        public bool TraceParameters
        {
            get { return _traceParameters; }
        }

        public bool TraceReturnValue
        {
            get { return _traceReturnValue; }
        }
    }
}
