using System;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Names the navigation mode of a business process method. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NavigationModeAttribute : Attribute
    {
        private readonly NavigationModeType _mode;

        public NavigationModeAttribute(NavigationModeType mode)
        {
            _mode = mode;
        }

        public NavigationModeType Mode
        {
            get { return _mode; }
        }
    }
}
