using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Marks a business process method whose result is written to the local database. Plain marker: the
    /// aspect weaver that acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpDatabaseWriterAttribute : Attribute
    {
    }
}
