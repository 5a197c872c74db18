using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a method whose execution (entry and exit) is traced.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class MethodExecutionTraceAttribute : Attribute
    {
    }
}
