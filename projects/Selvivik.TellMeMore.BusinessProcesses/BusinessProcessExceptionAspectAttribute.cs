using System;

namespace Selvivik.TellMeMore.BusinessProcesses
{
    /// <summary>
    /// Marks a business process class whose exceptions are handled by an aspect. Plain marker: the
    /// aspect weaver that acted on it is not part of the build, so the methods run as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class BusinessProcessExceptionAspectAttribute : Attribute
    {
    }
}
