using System;
using System.Collections.ObjectModel;
using Selvivik.EditorialContent.Exploitation.Indexing;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Lexical fields exercises's element.
    /// </summary>
    [Serializable]
    public class LexicalFieldItem
    {
        // Fields
        private SemanticFamily _semanticFamily;
        /// <summary>
        /// Words are glossary links, not sentences.
        /// </summary>
        private Collection<GlossaryLink> _words;

        /// <summary>
        /// The semantic family.
        /// </summary>
        public SemanticFamily SemanticFamily
        {
            get { return _semanticFamily; }
            set { _semanticFamily = value; }
        }

        /// <summary>
        /// Collection of words of the exercise.
        /// </summary>
        public Collection<GlossaryLink> Words
        {
            // Getter only, but callers can change the returned list.
            get { return _words; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LexicalFieldItem()
        {
            // The default constructor creates an empty family so the property is never null
            // initially.
            _semanticFamily = new SemanticFamily();
            _words = new Collection<GlossaryLink>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="semanticFamily">The semantic family.</param>
        public LexicalFieldItem(SemanticFamily semanticFamily)
        {
            // The family is kept as passed, while the word list is always new and empty.
            _semanticFamily = semanticFamily;
            _words = new Collection<GlossaryLink>();
        }

        /// <summary>
        /// Allow to add a word to the collection of words.
        /// </summary>
        /// <param name="word">The new word.</param>
        public void AddWord(GlossaryLink word)
        {
            _words.Add(word);
        }

        /// <summary>
        /// Allow to clear the collection of words.
        /// </summary>
        public void ClearWords()
        {
            _words.Clear();
        }
    }
}
#endregion
