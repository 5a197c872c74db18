using System;
using System.IO;
using System.Xml;

namespace TellMeMoreBrowser
{
    /// <summary>
    /// Strings of the desktop browser in the language given on its command line (a TellMeMore
    /// language code such as AME or FRA), read from LocalizedStrings.xml beside the executable:
    /// &lt;language id="AME"&gt;&lt;string key="..."&gt;text&lt;/string&gt;...&lt;/language&gt;.
    /// A language that is not in the file, or an empty one, falls back to AME; a key that neither
    /// has gives an empty string.
    /// </summary>
    public class LocalizedStrings
    {
        private const string DefaultLanguage = "AME";

        private string _languageId;
        private XmlDocument _doc;

        public LocalizedStrings(string languageId)
        {
            _doc = new XmlDocument();
            _doc.XmlResolver = null;
            _doc.Load(Path.Combine(Path.GetDirectoryName(typeof(LocalizedStrings).Assembly.Location), "LocalizedStrings.xml"));

            _languageId = DefaultLanguage;
            if (!String.IsNullOrEmpty(languageId))
            {
                string id = languageId.ToUpperInvariant();
                if (_doc.SelectSingleNode("//language[@id='" + id.Replace("'", "") + "']") != null)
                {
                    _languageId = id;
                }
            }
        }

        public string Get(string key)
        {
            XmlNode node = _doc.SelectSingleNode("//language[@id='" + _languageId + "']/string[@key='" + key + "']");
            if (node == null)
            {
                node = _doc.SelectSingleNode("//language[@id='" + DefaultLanguage + "']/string[@key='" + key + "']");
            }
            return node == null ? String.Empty : node.InnerText;
        }

        /// <summary>
        /// The language code passed to the site (LanguageRedirect.aspx?languageID=).
        /// </summary>
        public string GetLanguageIdForTmm()
        {
            return _languageId;
        }
    }
}
