/*
 * Declares a contract for an ordered list of JavaScript resources, each added by resource name
 * with assembly or by path, appended or inserted at an index, and read back in order.
 */
namespace Selvivik.Web
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Provides a signature for sorted JavaScript resource loading.
    /// </summary>
    public interface IOrderedJavaScriptLoader
    {
        Collection<string> GetOrderedJSResourceName();

        void RefreshJSResource();

        void AppendJSResource(string resourceName, string assembly);

        void AppendJSResource(string path);

        void InsertJSResource(string resourceName, string assembly, int index);

        void InsertJSResource(string path, int index);
    }
}
