using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Marks a business process method that reads content. Plain marker: the aspect weaver that acted
    /// on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpReaderAttribute : Attribute
    {
        private readonly bool _enabled;

        public BpReaderAttribute()
            : this(true)
        {
        }

        public BpReaderAttribute(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
