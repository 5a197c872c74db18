using System;

namespace Selvivik.TellMeMore.BusinessAspect.ExceptionHandling.WrapException
{
    /// <summary>
    /// Names the exception type a business process method lets out in place of another one. Plain
    /// marker: the aspect weaver that acted on it is not part of the build, so the method runs as
    /// written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class WrapExceptionAttribute : Attribute
    {
        private readonly Type _exceptionType;
        private readonly Type _wrappingExceptionType;

        public WrapExceptionAttribute(Type exceptionType, Type wrappingExceptionType)
        {
            _exceptionType = exceptionType;
            _wrappingExceptionType = wrappingExceptionType;
        }

        public Type ExceptionType
        {
            get { return _exceptionType; }
        }

        public Type WrappingExceptionType
        {
            get { return _wrappingExceptionType; }
        }
    }
}
