using System;

namespace Selvivik.Tracing
{
    /// <summary>
    /// Marks a business process method working on an activity (traced per activity); the focus can be put on the
    /// translation language.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpActivityAspectAttribute : Attribute
    {
        private bool _focusOnTranslationLanguage;

        public bool FocusOnTranslationLanguage
        {
            get { return _focusOnTranslationLanguage; }
            set { _focusOnTranslationLanguage = value; }
        }
    }
}
