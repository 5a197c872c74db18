using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a business process method whose calls are counted. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class TMMAccountingTracingAttribute : Attribute
    {
    }
}
