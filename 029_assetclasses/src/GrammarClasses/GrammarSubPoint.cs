using System;
using System.Collections;
using System.Collections.ObjectModel;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarSubPoint class.
    /// </summary>
    [Serializable]
    public class GrammarSubPoint
    {
        // Fields
        private Hashtable _titles;
        /// <summary>
        /// LevelId and CategoryId stay 0 until set.
        /// </summary>
        private int _levelId;
        private int _categoryId;
        private Collection<string> _grammarPartListId;
        private GrammarSectionType _section;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GrammarSubPoint()
        {
            // The default constructor sets the section to None and creates empty collections.
            _titles = new Hashtable();
            _grammarPartListId = new Collection<string>();
            _section = GrammarSectionType.None;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="titles">Sub-point title</param>
        /// <param name="grammarPartListId">Collection of Id of GrammarPart objects.</param>
        public GrammarSubPoint(Hashtable titles, Collection<string> grammarPartListId)
        {
            // This constructor leaves the section at the enum's zero value instead of setting
            // None. It keeps the given collections without copying, so null makes the Add methods
            // throw.
            _titles = titles;
            _grammarPartListId = grammarPartListId;
        }

        /// <summary>
        /// Allow to get the title of the Sub-point. (use language to determine the sub-point title representation to use).
        /// </summary>
        public Hashtable Title
        {
            // Keyed by language tag. Getter only, but the table can be changed.
            get { return _titles; }
        }

        /// <summary>
        /// Allow to get the collection of GrammarPart listed.
        /// </summary>
        public Collection<string> GrammarPartListId
        {
            get { return _grammarPartListId; }
        }

        /// <summary>
        /// Allow to get or set the level number of the sub-point.
        /// </summary>
        public int LevelId
        {
            get { return _levelId; }
            set { _levelId = value; }
        }

        /// <summary>
        /// Allow to get or set the category number of the sub-point.
        /// </summary>
        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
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
        /// Allow to add a Sub-point title in a collection.
        /// </summary>
        /// <param name="language">The language tag (ISO 639-2/T) of the title description.</param>
        /// <param name="title">The title description.</param>
        public void AddGrammarSubPointTitle(string language, string title)
        {
            // The first title per language wins and later ones are ignored.
            if (_titles.ContainsKey(language))
            {
                return; // id already added
            }
            _titles.Add(language, title);
        }

        /// <summary>
        /// Allow to clear the sub-point titles collection.
        /// </summary>
        public void ClearGrammarSubPointTitle()
        {
            _titles.Clear();
        }

        /// <summary>
        /// Allow to add a part Id in the collection.
        /// </summary>
        /// <param name="grammarPartId">A part Id.</param>
        public void AddGrammarPartListId(string grammarPartId)
        {
            // Duplicates are accepted.
            _grammarPartListId.Add(grammarPartId);
        }

        /// <summary>
        /// Allow to clear the grammarPartListId collection.
        /// </summary>
        public void ClearGrammarPartListId()
        {
            // Clears only the part ids.
            _grammarPartListId.Clear();
        }
    }
}
#endregion
