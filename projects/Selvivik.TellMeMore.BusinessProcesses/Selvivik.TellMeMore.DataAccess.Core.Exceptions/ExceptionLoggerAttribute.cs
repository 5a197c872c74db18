using System;

namespace Selvivik.TellMeMore.DataAccess.Core.Exceptions
{
    /// <summary>
    /// Marks a business process method whose exceptions are logged. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExceptionLoggerAttribute : Attribute
    {
    }
}
