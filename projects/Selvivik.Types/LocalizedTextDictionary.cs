namespace Selvivik.Types
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable generic dictionary - to be use for the database binding.
    /// </summary>
    [Serializable]
    public class LocalizedTextDictionary : SerializableDictionary<string, string>
    {
        #region Constructors
        /// <summary>
        /// Keys are culture names such as "en-GB" and values are the text in that culture.
        /// </summary>
        public LocalizedTextDictionary()
            : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">SerializationInfo Default</param>
        /// <param name="context">StreamingContext Default</param>
        protected LocalizedTextDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the string for a given language.
        /// </summary>
        /// <param name="cultureName">A culture value; should be given with the .NET format
        /// (e.g: en-GB, fr-FR, nl-NL).</param>
        /// <returns>The text string in the given language.</returns>
        public string GetStringForLanguage(string cultureName)
        {
            // Throws KeyNotFoundException when there is no text for the culture; the lookup is
            // exact, so "en-gb" misses "en-GB".
            return this[cultureName];
        }

        /// <summary>
        /// Gets the string for a given language.
        /// </summary>
        /// <param name="cultureInfo">A culture info object. for example the one
        /// given by CultureInfo.CurrentCulture</param>
        /// <returns>The text string in the given language</returns>
        public string GetStringForLanguage(CultureInfo cultureInfo)
        {
            return this[cultureInfo.Name];
        }

        /// <summary>
        /// Gets the string for a language id (as defined in Selvivik's databases).
        /// </summary>
        /// <param name="languageCultureIdentifier">The language culture id.</param>
        /// <returns>The text string in the given language.</returns>
        /// <exception cref="ArgumentException">Raised by Globalization.CultureInfo if the  
        /// language culture id is not supported or not a valid value.</exception>
	    /// <exception cref="KeyNotFoundException">
	    /// Raised by this method if no text is available in this culture id
	    /// </exception>
        public string GetStringForLanguage(int languageCultureIdentifier)
        {
            // Builds a culture from a Windows LCID; an unsupported id throws before the lookup.
            return this[(new CultureInfo(languageCultureIdentifier)).Name];
        }

        /// <summary>
        /// Gets the string for one of the given languages : if some text is available in 
        /// the first language, use it. If only one in the second (and not in the first), 
        /// then use the second language text etc...
        /// </summary>
        /// <param name="cultureNameList">A list of available language names to return;
        /// give the list in the preferred order,
        /// with the .NET culture information names (e.g: en-GB, fr-FR, nl-NL).</param>
        /// <returns>The text string for one of the given languages.
        /// Empty string if not in any of the given languages.</returns>
        public string GetStringForLanguages(Collection<string> cultureNameList)
        {
            // The first culture in preference order that has text wins; an empty list returns an
            // empty string.
            foreach (string languageString in cultureNameList)
            {
                if (ContainsKey(languageString))
                {
                    return this[languageString];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the text for a given language in the dictionary.
        /// </summary>
        /// <param name="cultureName">The culture name of the language to add
        /// in the .NET format. For example: en-US.</param>
        /// <param name="text">The text for this language.</param>
        public void SetTextForLanguage(string cultureName, string text)
        {
            // Normalises the key to the canonical culture name, so "EN-us" is stored as "en-US";
            // an unknown culture throws, as does a second text for the same culture.
            Add(CultureInfo.GetCultureInfo(cultureName).Name, text);
        }

        /// <summary>
        /// If an instance of this type contain more than one text (and one of the texts
        /// correspond to the given name) then all texts are removed save the
        /// text in the given name.
        /// </summary>
        /// <param name="languageToKeep">The name of the language to save, all others will be removed
        /// (example: en-US).</param>
	    /// <exception cref="SelvivikException">
	    /// Raised by this method if the language to keep was not initially found
	    /// </exception>
        public void RemoveAllLanguagesExceptOne(string languageToKeep)
        {
            // Checked before removing anything so a failure leaves the dictionary unchanged.
            if (!ContainsKey(languageToKeep))
            {
                throw new SelvivikException("Could not find the language to keep (" + languageToKeep + ")");
            }
            // Remove all but the one selected language
            foreach (string key in new List<string>(Keys))
            {
                if (key != languageToKeep)
                {
                    Remove(key);
                }
            }
        }

        /// <summary>
        /// If the collection of LocalizedTextDictionary contains more than one text 
        /// (and one of the texts correspond to the given name) then all texts are removed save the
        /// text given in the languageToKeep for each LocalizedTextDictionary object.
        /// </summary>
        /// <param name="localizedTexts">The collection of LocalizedTextDictionary objects.</param>
        /// <param name="languageToKeep">The name of the language to save, all others will be removed
        /// (example: en-US).</param>
        public static void RemoveAllLanguagesExceptOne(Collection<LocalizedTextDictionary> localizedTexts, string languageToKeep)
        {
            // Stops at the first dictionary lacking the language, leaving earlier ones already
            // trimmed.
            foreach (LocalizedTextDictionary texts in localizedTexts)
            {
                texts.RemoveAllLanguagesExceptOne(languageToKeep);
            }
        }

        /// <summary>
        /// Returns the list of available languages, as a string, useful for debugging.
        /// </summary>
        /// <returns>A string representing all the available languages in this dictionary of text.</returns>
        public override string ToString()
        {
            return (DumpLanguagesCollection(Keys));
        }

        /// <summary>
        /// Converts a collection of languages into a string, useful for debugging.
        /// </summary>
        /// <param name="languages">Collection of language names.</param>
        /// <returns>A string representation of a collection of languages.</returns>
        static string DumpLanguagesCollection(ICollection<string> languages)
        {
            // Capacity guesses about seven characters per culture name, for example 2 + 7 * 3 = 23
            // for three cultures.
            StringBuilder output = new StringBuilder(2 + 7 * languages.Count);

            output.Append("{");
            foreach (string str in languages)
            {
                output.Append(str);
                output.Append(", ");
            }
            if (languages.Count > 0)
            {
                // Remove the last comma
                output.Remove(output.Length - 2, 2);
            }
            output.Append("}");

            return (output.ToString());
        }

        /// <summary>
        /// Takes a collection of LocalizedTextDictionary object and the list of
        /// allowed language and returns the first allowed language that is common to
        /// all the LocalizedTextDictionary objects.
        /// </summary>
        /// <param name="localizedTexts">A collection of LocalizedTextDictionary objects of which 
        /// we wan't to find the first common language (from those allowed).</param>
        /// <param name="allowedLanguages">An ordered list of allowed languages. The first of those
        /// allowed languages that is common to all the LocalizedTextDictionary objects will
        /// be returned. Example: allowedLanguages: en-US, fr-FR</param>
        /// <returns>The first common allowed language as a string. If no common language can be
        /// found then an exception will be trown.</returns>
        public static string FindBestCommonLanguage(Collection<LocalizedTextDictionary> localizedTexts, Collection<string> allowedLanguages)
        {
            // Allowed languages are tried in order; the first present in every dictionary is
            // returned, so an empty localizedTexts returns the first allowed language.
            for (int i = 0; i < allowedLanguages.Count; i++)
            {
                // Loop on all the LocalizedTexts
                bool found = true;
                foreach (LocalizedTextDictionary texts in localizedTexts)
                {
                    if (!texts.ContainsKey(allowedLanguages[i]))
                    {
                        found = false;
                        break;
                    }
                }
                if (found)
                {
                    // Found one common language
                    return (allowedLanguages[i]);
                }
            }
            // Failed so far we have to throw an exception
            string textRepresentation = "{ " + localizedTexts.Count + " items ";
            foreach (LocalizedTextDictionary collection in localizedTexts)
            {
                textRepresentation += collection.ToString();
            }
            textRepresentation += " }";
            // Throws when none matches, including when allowedLanguages is empty.
            throw new SelvivikException("Could not find an appropriate language in LocalizedTexts (allowedLanguages: " +
                DumpLanguagesCollection(allowedLanguages) +
                ", availablelanguages: " + textRepresentation + ")");
        }
        #endregion

        #region public methods for serialization

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">Stream from which the object is deserialized.</param>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // This form stores entries as key and value attributes on item, unlike the element
            // form used by the base class.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
            {
                return;
            }

            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                // Skips whitespace nodes; any other node is read as an item, and missing
                // attributes give a null key that Add rejects.
                if (reader.NodeType != System.Xml.XmlNodeType.Whitespace)
                {
                    string key = reader.GetAttribute("key");
                    string value = reader.GetAttribute("value");
                    Add(key, value);
                }
                // Read steps past the current node, and MoveToContent then skips any whitespace
                // to the next item or to the end tag.
                reader.Read();
                reader.MoveToContent();
            }
            // Consumes the end tag of the enclosing element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">Stream to which the object is serialized.</param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Must stay in step with ReadXml, which expects these two attribute names.
            foreach (string key in Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteAttributeString("key", key);
                writer.WriteAttributeString("value", this[key]);

                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
