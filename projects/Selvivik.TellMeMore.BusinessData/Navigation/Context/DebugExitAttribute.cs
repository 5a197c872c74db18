using System;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Marks a method whose exit (and returned value, through the <see cref="Message"/> format) is traced in
    /// debug under the given category.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class DebugExitAttribute : Attribute
    {
        private readonly string _category;
        private string _message;

        public DebugExitAttribute(string category)
        {
            _category = category;
        }

        public string Category
        {
            get { return _category; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
