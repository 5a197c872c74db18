/*
 * XmlSerializer model of one language's strings: a language root with a languageId attribute,
 * holding item children with key and value attributes, each read into a LocalizedElement.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using TorbeRia;

namespace UpdateSetup.Localization
{
    [Serializable]
    public class LocalizedElement
    {

        [XmlAttribute(AttributeName = "key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        [XmlAttribute(AttributeName = "value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        /// <summary>
        /// XmlSerializer calls this parameterless constructor. Both fields start as empty strings,
        /// so a missing attribute reads as empty, not null.
        /// </summary>
        public LocalizedElement()
        {
            _key = string.Empty;
            _value = string.Empty;
        }

        public LocalizedElement(string key, string value)
        {
            this._value = value;
            this._key = key;
        }

        private string _key;
        private string _value;
    }

    [Serializable]
    [XmlRoot(ElementName = "language")]
    public class Language
    {
        public Language()
        {
        }
        
        [XmlAttribute(AttributeName = "languageId")]
        public string LanguageId
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// XmlElement on the collection places the item elements directly under language, with no
        /// wrapping element.
        /// </summary>
        [XmlElement(ElementName = "item")]
        public Collection<LocalizedElement> Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }

        private string _language;
        private Collection<LocalizedElement> _elements;
    }
}
