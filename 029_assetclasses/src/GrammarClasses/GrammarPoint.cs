using System;
using System.Collections;
using System.Collections.ObjectModel;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarPoint class.
    /// </summary>
    [Serializable]
    public class GrammarPoint
    {
        // Fields
        private Hashtable _titles;
        /// <summary>
        /// Titles map a language string to a title string.
        /// </summary>
        private Collection<string> _grammarPartListId;
        private GrammarSectionType _section;

        /// <summary>
        /// Allow to get the collection of GrammarPoint titles.
        /// </summary>
        public Hashtable Titles
        {
            get { return _titles; }
        }

        /// <summary>
        /// Allow to get the collection of Id of grammar parts.
        /// </summary>
        public Collection<string> GrammarPartListId
        {
            get { return _grammarPartListId; }
        }

        /// <summary>
        /// Allow to get or set the section of the grammarList.
        /// </summary>
        public GrammarSectionType Section
        {
            get { return _section; }
            set { _section = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarPoint()
        {
            _titles = new Hashtable();
            _grammarPartListId = new Collection<string>();
            // The section starts as None.
            _section = GrammarSectionType.None;
        }

        /// <summary>
        /// Allow to add a grammar title to titles collection.
        /// </summary>
        /// <param name="language">The language treaded.</param>
        /// <param name="title">The title description.</param>
        public void AddGrammarTitle(string language, string title)
        {
            // A second title for the same language is silently dropped.
            if (_titles.ContainsKey(language))
            {
                return; // id already added
            }
            _titles.Add(language, title);
        }

        /// <summary>
        /// Allow to clear the titles collection.
        /// </summary>
        public void ClearGrammarTitles()
        {
            _titles.Clear();
        }

        /// <summary>
        /// Allow to add a part Id of a grammar.
        /// </summary>
        /// <param name="grammarPartId">A part Id.</param>
        public void AddGrammarPart(string grammarPartId)
        {
            // Part ids are not checked for duplicates, unlike titles.
            _grammarPartListId.Add(grammarPartId);
        }

        /// <summary>
        /// Allow to clear the grammarPartId collection.
        /// </summary>
        public void ClearGrammarPart()
        {
            // Clears only the part ids. Titles and section are left unchanged.
            _grammarPartListId.Clear();
        }
    }
}
#endregion
