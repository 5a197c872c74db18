using System;

namespace Selvivik.Types.Core
{
    /// <summary>
    /// Marks a method whose duration is measured.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class PerformanceAttribute : Attribute
    {
    }
}
