using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a method whose duration is written to the given category, with an entry and an exit message format
    /// ({0} type, {1} method, then the arguments and the result).
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class PerformanceTrackingAttribute : Attribute
    {
        private readonly TracingCategory _category;
        private readonly string _entryFormat;
        private readonly string _exitFormat;

        public PerformanceTrackingAttribute(TracingCategory category, string entryFormat, string exitFormat)
        {
            _category = category;
            _entryFormat = entryFormat;
            _exitFormat = exitFormat;
        }

        public TracingCategory Category
        {
            get { return _category; }
        }

        public string EntryFormat
        {
            get { return _entryFormat; }
        }

        public string ExitFormat
        {
            get { return _exitFormat; }
        }
    }
}
