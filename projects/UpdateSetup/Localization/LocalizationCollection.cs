/*
 * Loads localized strings from an XML file and returns them by key for the current thread's UI
 * culture. Deserialize reads the file into a Localization tree and then calls BuildDictionary,
 * which turns it into a lookup from language id to key to value. GetResource builds that lookup if
 * it is still missing and falls back to en-US only when the culture has no language entry at all.
 * Serialize writes the tree back out, and both file methods swallow every exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;

namespace UpdateSetup.Localization
{
    /// <summary>
    /// Localization Collection
    /// </summary>
    [XmlRoot(ElementName = "selvivik")]
    [Serializable]
    public class LocalizationCollection
    {
        private Localization _locs = null;
        /// <summary>
        /// Null means the lookup has not been built or there were no languages to build it from.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _dic = null;

        /// <summary>
        /// Localizations
        /// </summary>
        [XmlElement(ElementName="localization")]
        public Localization Localizations
        {
            get { return _locs; }
            set { _locs = value; }
        }

        /// <summary>
        /// Gets resource
        /// </summary>
        /// <param name="key">resource key</param>
        /// <returns>The value corresponding to the key</returns>
        public String GetResource(string key)
        {
            // Matching is exact, so "de-DE" will not match an entry stored as "de".
            string langTag = Thread.CurrentThread.CurrentUICulture.Name;
            // A missing key gives its name with a hash in front, for example "#Title", so gaps
            // show up on screen.
            string value = "#" + key;

            if (_dic == null)
            {
                BuildDictionary();
            }

            // Still null when no tree or no languages are loaded.
            if (_dic == null)
            {
                return value;
            }

            // When the culture's language exists but lacks the key, the result is "#key" and en-US
            // is not tried.
            if (_dic.ContainsKey(langTag))
            {
                if (_dic[langTag].ContainsKey(key))
                {
                    value = _dic[langTag][key];
                }

            }
            else
            {
                langTag = "en-US";
                if (_dic.ContainsKey(langTag))
                {
                    if (_dic[langTag].ContainsKey(key))
                    {
                        value = _dic[langTag][key];
                    }
                }             
            }
            return value;
        }

        /// <summary>
        /// Serializes the object
        /// </summary>
        /// <param name="file"></param>
        public void Serialize(string file)
        {
            System.Xml.Serialization.XmlSerializer s = null;
            System.IO.TextWriter w = null;
            try
            {
                // Writes only the Localization tree, so the root element is selvivik with language
                // children.
                s = new System.Xml.Serialization.XmlSerializer(typeof(Localization));
                // An existing file is overwritten, and a failure here or in serialization is
                // silently ignored.
                w = new System.IO.StreamWriter(file);
                
                s.Serialize(w, _locs);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                s = null;
                if (w != null)
                {
                    w.Dispose();
                    w = null;
                }
            }
        }

        /// <summary>
        /// Builds the dictionary object
        /// </summary>
        private void BuildDictionary()
        {
            if ((_locs != null) && (_locs.Languages != null))
            {
                foreach (Language item in _locs.Languages)
                {
                    // Created only for the first language, so an empty language list leaves the
                    // lookup null.
                    if (_dic == null)
                    {
                        _dic = new Dictionary<string, Dictionary<string, string>>();
                    }

                    // When a language id repeats, the later element replaces the earlier one
                    // entirely. Languages from an earlier build that do not appear again are kept.
                    if (_dic.ContainsKey(item.LanguageId))
                    {
                        _dic.Remove(item.LanguageId);
                    }

                    _dic.Add(item.LanguageId, new Dictionary<string, string>());
                    if (item.Elements != null)
                    {
                        foreach (LocalizedElement e in item.Elements)
                        {
                            // For duplicate keys within one language, the last value wins.
                            if (_dic[item.LanguageId].ContainsKey(e.Key))
                            {
                                _dic[item.LanguageId].Remove(e.Key);
                            }

                            _dic[item.LanguageId].Add(e.Key, e.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deserialize the xml
        /// </summary>
        /// <param name="file">xml file fullname</param>
        public void Deserialize(string file)
        {
            System.IO.FileStream fs = null;
            System.Xml.Serialization.XmlSerializer s = null;
            System.IO.TextReader r = null;
            try
            {
                // A missing or unparsable file throws here or during deserialization, and the
                // exception is swallowed, leaving _locs unchanged.
                fs = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                r = new System.IO.StreamReader(fs);
                s = new System.Xml.Serialization.XmlSerializer(typeof(Localization));
                XmlReaderSettings settings = new XmlReaderSettings();
                // Any DOCTYPE makes the read fail, and the null resolver stops external resources
                // from being fetched.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader xr = XmlReader.Create(r, settings))
                {
                    _locs = (Localization)s.Deserialize(xr);
                }
                // Rebuilt at once so GetResource reflects the new file without waiting for the
                // lazy build.
                BuildDictionary();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Disposing the reader also closes the stream, and disposing the stream again does
                // no harm.
                if (r != null)
                {
                    r.Dispose();
                }
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }
    }
}
