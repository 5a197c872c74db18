using System;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Marks a business process method whose infrastructure errors (data access, cache) are handled by the navigation error aspect.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpOnTellMeMoreInfrastructureErrorAttribute : Attribute
    {
    }
}
