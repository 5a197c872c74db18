using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Resources.Types
{
    /// <summary>
    /// The resources of one resource file (read with the XmlSerializer) and their language.
    /// </summary>
    [Serializable]
    public class ResourceElementCollection
    {
        private string _language;
        private List<ResourceElement> _elements = new List<ResourceElement>();

        /// <summary>
        /// Gets or sets the language of the resources.
        /// </summary>
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Gets or sets the resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Read by the XmlSerializer")]
        public List<ResourceElement> Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }
    }
}
