using System;

namespace Selvivik.TellMeMore.BusinessProcesses.Sanitization
{
    /// <summary>
    /// Marks a business process method whose text entries are sanitized, with their maximum length.
    /// Plain marker: the aspect weaver that acted on it is not part of the build, so the method runs as
    /// written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class EntrySanitizationAttribute : Attribute
    {
        private readonly int _maximumLength;

        public EntrySanitizationAttribute(int maximumLength)
        {
            _maximumLength = maximumLength;
        }

        public int MaximumLength
        {
            get { return _maximumLength; }
        }
    }
}
