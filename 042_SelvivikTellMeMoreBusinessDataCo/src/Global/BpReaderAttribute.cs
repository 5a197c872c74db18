using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Marks a business process method that reads content (see <see cref="BpAspectAttribute"/>);
    /// <c>BpReader(false)</c> turns the reader off.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpReaderAttribute : Attribute
    {
        private readonly bool _isEnabled;

        public BpReaderAttribute()
            : this(true)
        {
        }

        public BpReaderAttribute(bool isEnabled)
        {
            _isEnabled = isEnabled;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }
    }
}
