using System;

namespace Selvivik.Types.Core
{
    /// <summary>
    /// Marks a business process method run as one transaction. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransactionAttribute : Attribute
    {
    }
}
