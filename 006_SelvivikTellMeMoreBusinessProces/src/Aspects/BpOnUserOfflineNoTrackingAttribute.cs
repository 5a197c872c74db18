using System;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    /// <summary>
    /// Marks a business process method that keeps no tracking while the user works offline. Plain
    /// marker: the aspect weaver that acted on it is not part of the build, so the method runs as
    /// written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpOnUserOfflineNoTrackingAttribute : Attribute
    {
    }
}
