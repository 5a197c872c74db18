using System;

namespace Selvivik.TellMeMore.BusinessAspect.ExceptionHandling.WrapException
{
    /// <summary>
    /// Marks a method whose exceptions of the source type are wrapped into exceptions of the target type.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class WrapExceptionAttribute : Attribute
    {
        private readonly Type _sourceExceptionType;
        private readonly Type _targetExceptionType;

        public WrapExceptionAttribute(Type sourceExceptionType, Type targetExceptionType)
        {
            _sourceExceptionType = sourceExceptionType;
            _targetExceptionType = targetExceptionType;
        }

        public Type SourceExceptionType
        {
            get { return _sourceExceptionType; }
        }

        public Type TargetExceptionType
        {
            get { return _targetExceptionType; }
        }
    }
}
