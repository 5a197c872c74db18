/*
 * Defines the XML-serializable root, named selvivik. Each language element under it becomes one
 * Language in Languages.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace UpdateSetup.Localization
{ 
    /// <summary>
    /// Localization
    /// </summary>
    [XmlRoot("selvivik")]
    [Serializable]
    public class Localization
    {
        /// <summary>
        /// Null until it is set or filled by the serializer, so readers must check it before use.
        /// </summary>
        private Collection<Language> _langs;

        /// <summary>
        /// Gets the Language items
        /// </summary>
        [XmlElement(ElementName="language")]
        public Collection<Language> Languages
        {
            get { return _langs; }
            set { _langs = value; }
        }
    }            
}
