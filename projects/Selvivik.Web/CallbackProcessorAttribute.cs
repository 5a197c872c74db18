/*
 * Attribute that records, on a class, the name of a callback processor type and of the assembly
 * holding it, both fixed at construction.
 */
using System;

namespace Selvivik.Web
{
    /// <summary>
    /// 标记回调处理器的类型及所在程序集
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CallbackProcessorAttribute : Attribute
    {
        private string _processorType;
        private string _assemblyName;

        public string ProcessorType { get { return _processorType; } }

        public string AssemblyName { get { return _assemblyName; } }

        public CallbackProcessorAttribute(string processorType, string assemblyName)
        {
            _assemblyName = assemblyName;
            _processorType = processorType;
        }
    }
}
