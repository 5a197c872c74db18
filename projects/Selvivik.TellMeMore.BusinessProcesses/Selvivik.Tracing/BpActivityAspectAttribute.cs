using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a business process method working on an activity. Plain marker: the aspect weaver that
    /// acted on it is not part of the build, so the method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class BpActivityAspectAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets whether the aspect works on the translation language of the activity.
        /// </summary>
        public bool FocusOnTranslationLanguage { get; set; }
    }
}
