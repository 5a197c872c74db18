/*
 * Describes which control a DynamicControlLoader builds and is fixed after creation except for
 * Tag. The user-control factory sets only VirtualPath, the web-control factory sets only the type
 * and assembly names, and the rest stay null. Because it is Serializable, serialization succeeds
 * only when the value in Tag is serializable too.
 */
using System;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// 动态控件请求参数
    /// </summary>
    [Serializable]
    public class DynamicControlLoaderParameter
    {
        public bool IsUserControl { get; private set; }
        public string VirtualPath { get; private set; }
        public string ControlTypeName { get; private set; }
        /// <summary>
        /// 控件类型所在程序集名称
        /// 为空时表示当前程序集
        /// </summary>
        public string AssemblyName { get; private set; }
        public object Tag
        {
            get;
            set;
        }
        public static DynamicControlLoaderParameter GetLoadUserControlParameter(string virtualPath, object tag)
        {
            return new DynamicControlLoaderParameter{VirtualPath = virtualPath, Tag = tag, IsUserControl = true};
        }
        public static DynamicControlLoaderParameter GetLoadWebControlParameter(string typeName, string assemblyName, object tag)
        {
            return new DynamicControlLoaderParameter { AssemblyName = assemblyName, ControlTypeName = typeName, Tag = tag, IsUserControl = false};
        }
    }
}
