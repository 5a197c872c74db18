using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a method whose calls are traced at the given level, with its arguments and returned value when asked.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class TMMTracingAttribute : Attribute
    {
        private readonly TraceEventLevel _level;
        private readonly bool _traceArguments;
        private readonly bool _traceReturnValue;

        public TMMTracingAttribute(TraceEventLevel level, bool traceArguments, bool traceReturnValue)
        {
            _level = level;
            _traceArguments = traceArguments;
            _traceReturnValue = traceReturnValue;
        }

        public TraceEventLevel Level
        {
            get { return _level; }
        }

        public bool TraceArguments
        {
            get { return _traceArguments; }
        }

        public bool TraceReturnValue
        {
            get { return _traceReturnValue; }
        }
    }
}
