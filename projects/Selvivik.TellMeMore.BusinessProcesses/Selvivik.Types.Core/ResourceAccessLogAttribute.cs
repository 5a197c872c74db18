using System;

namespace Selvivik.Types.Core
{
    /// <summary>
    /// Marks a business process method whose resource accesses are logged. Plain marker: the aspect
    /// weaver that acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ResourceAccessLogAttribute : Attribute
    {
    }
}
