/*
 * Defines the configuration collection that holds JavaScriptResource elements read from the
 * application configuration. Elements are keyed by resource name and can be reached by position
 * through an integer indexer, which JavaScriptResourceConfiguration uses to walk the entries in
 * order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Configuration;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Derive JavaScriptResourceCollection from ConfigurationElementCollection class.
    /// This class is custom collection for java script resource configuration elements.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class JavaScriptResourceCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Create a instance of ConfigurationElement to get all JavaScript resources for a user control or page
        /// </summary>
        /// <returns></returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new JavaScriptResource();
        }
      
        /// <summary>
        /// Get the key to find resource element
        /// </summary>
        /// <param name="element">ConfigurationElement instance for JavaScriptResource</param>
        /// <returns>Element key</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Elements are identified by ResourceName alone, so two entries with the same resource
            // name but different assemblies map to the same key.
            return ((JavaScriptResource)element).ResourceName;
        }

        /// <summary>
        /// Indexer to get resource element at specific index
        /// </summary>
        /// <param name="index">index position</param>
        /// <returns>JavaScriptResource instance</returns>
        public JavaScriptResource this[int index]
        {
            get
            {
                return (JavaScriptResource)BaseGet(index);
            }
            set
            {
                // When an element already sits at the index, it is removed first and the new one
                // is inserted at that same position, so assigning replaces an entry rather than
                // shifting the others.
                if (BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }
    }
}
