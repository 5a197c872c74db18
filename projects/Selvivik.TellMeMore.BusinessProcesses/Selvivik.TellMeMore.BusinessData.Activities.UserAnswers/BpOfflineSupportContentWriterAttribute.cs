using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Names the data types a business process method writes to the offline support content. Plain
    /// marker: the aspect weaver that acted on it is not part of the build, so the method runs as
    /// written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpOfflineSupportContentWriterAttribute : Attribute
    {
        public Type[] DataTypes { get; set; }
    }
}
