using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Marks a business process method whose result is written to the database.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpDatabaseWriterAttribute : Attribute
    {
    }
}
