using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Marks a business process method whose result is written to the offline support content, as the given
    /// data types.
    /// </summary>
    /// <remarks>Aspect marker: the aspect weaver that gave it behaviour is not available, so it only carries
    /// the arguments of its use sites.</remarks>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BpOfflineSupportContentWriterAttribute : Attribute
    {
        private Type[] _dataTypes;

        public Type[] DataTypes
        {
            get { return _dataTypes; }
            set { _dataTypes = value; }
        }
    }
}
