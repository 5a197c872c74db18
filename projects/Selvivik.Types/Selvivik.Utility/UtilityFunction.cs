/*
 * Provides small stateless helpers for ASP.NET pages. They include the names of the postback form
 * fields and a separator for packed event arguments. They also look up an already loaded assembly
 * by simple name, replace part of a string by position, and test whether a request address targets
 * a handler with a given extension.
 */
using System;using System.Data;using System.Configuration;using System.Collections;using System.Web;using System.Web.Security;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;using System.Text.RegularExpressions;using System.Globalization;using System.Reflection;using System.Collections.Generic;
using System.Security.Cryptography;
namespace Selvivik.Utility
{
    public static class UtilityFunction
    {
        /// <summary>
        /// Separates values packed into one postback event argument. The char and string forms hold
        /// the same character.
        /// </summary>
        public const char PostBackEventArgumentsSeparatorChar = '|';
        public const string PostBackEventArgumentsSeparatorString = "|";
        /// <summary>
        /// These are the names of the hidden form fields ASP.NET posts for the control that raised
        /// a postback and for its argument.
        /// </summary>
        public const string AspNetRequestEventTargetKey = "__EVENTTARGET";
        public const string AspNetRequestEventArgumentKey = "__EVENTARGUMENT";
        private const string AssemblyFileExtendedName = ".dll";
        /// <summary>
        /// 获取指定名称的程序集(只查找加载了的程序集)
        /// </summary>
        /// <param name="assemblyName">程序集的名称</param>
        /// <returns></returns>
        public static Assembly GetAssembly(string assemblyName)
        {
            //获取当前程序域加载的程序集
            Assembly[] assemblyList = AppDomain.CurrentDomain.GetAssemblies();
            // Compares the text of FullName before the first comma, which is the simple name, with
            // assemblyName after trimming both. The comparison is case-sensitive and the first
            // match wins. Assemblies not yet loaded are never found.
            foreach (Assembly assembly in assemblyList)
            {
                //获取程序集在运行时的名称(比如:Selvivik.Utility)
                string[] temp = assembly.FullName.Split(',');
                if (temp != null && temp[0].Trim() == assemblyName.Trim())
                    return assembly;
            }
            return null;
        }
        public const string JavaScriptNullValue = "null";

        /// <summary>
        /// Replaces length characters starting at position with value. For example, source
        /// "abcdef", value "XY", position 2 and length 3 give "ab" + "XY" + "f" = "abXYf".
        /// Out-of-range arguments return an empty string instead of throwing: position 4 with
        /// length 3 on a 6-character source exceeds the source length.
        /// </summary>
        public static string ReplaceStringByPosition(string source, string value, int position, int length)
        {
            if (position > source.Length || position < 0 || length < 0 || source.Length < position + length)
                return string.Empty;
            return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "{0}{1}{2}", source.Substring(0, position), value, source.Substring(position + length));
        }
        /// <summary>
        /// 根据避扎名称判断是否是某个处理程序类型
        /// </summary>
        /// <param name="address">请求地址</param>
        /// <param name="handlerExtendName">处理程序扩展名,将带"."与不带"."的都当成有效值进行处理.
        /// <para>如:设置为 .aspx 与 aspx处理结果一致</para></param>
        /// <returns>是否是指定扩展名的处理程序.true:是,false:不是</returns>
        public static bool IsSpecificHttpHandler(string address, string handlerExtendName)
        {
            // Null, empty or whitespace-only arguments return false.
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(address.Trim()) || string.IsNullOrEmpty(handlerExtendName) || string.IsNullOrEmpty(handlerExtendName.Trim()))
            {
                return false;
            }
            //初始化
            address = address.Trim();
            handlerExtendName = handlerExtendName.Trim();
            //确认扩名展名开始有"."
            if (!handlerExtendName.StartsWith(".", StringComparison.OrdinalIgnoreCase))
            {
                handlerExtendName = "." + handlerExtendName;
            }
            // Matches an address that ends with the extension, or with the extension followed by
            // '#', ignoring case. With "aspx", both "page.ASPX" and "page.aspx#" return true.
            if (address.EndsWith(handlerExtendName, StringComparison.OrdinalIgnoreCase) || address.EndsWith(handlerExtendName + "#", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // Otherwise the extension must be followed by '?', as in "page.aspx?id=1". IndexOf
            // must return more than 0, so an address that starts with ".aspx?" does not match.
            handlerExtendName += "?";
            //如果处理程可带参数情况
            if (address.IndexOf(handlerExtendName, StringComparison.OrdinalIgnoreCase) > 0)
            {
                return true;
            }
            return false;
        }
    }
}
