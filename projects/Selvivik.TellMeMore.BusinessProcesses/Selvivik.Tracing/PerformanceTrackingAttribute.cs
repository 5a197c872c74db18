using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a business process method whose duration is traced, with the formats of the entry and
    /// exit messages. Plain marker: the aspect weaver that acted on it is not part of the build, so the
    /// method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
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
