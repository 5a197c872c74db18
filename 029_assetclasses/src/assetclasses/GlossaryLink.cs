using System;
using System.Collections;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Link from a part of a sentence to a glossary form.
    /// </summary>
    [Serializable]
    public class GlossaryLink : Slice
    {
        // Fields
        private string _writingText;
        private string _transcription;
        private string _nFWritingText;
        private int _idNF;
        private int _idSound;
        private Hashtable _translations;
        private Collection<int> _grammarCategories;
        private Hashtable _comments;

        /// <summary>
        /// Written form in the sentence.
        /// </summary>
        public string WritingText
        {
            get { return _writingText; }
            set { _writingText = value; }
        }

        /// <summary>
        /// Phonetic transcription of the form.
        /// </summary>
        public string Transcription
        {
            get { return _transcription; }
            set { _transcription = value; }
        }

        /// <summary>
        /// Written neutral form.
        /// </summary>
        public string NFWritingText
        {
            get { return _nFWritingText; }
            set { _nFWritingText = value; }
        }

        /// <summary>
        /// Id of the neutral form.
        /// </summary>
        public int IdNF
        {
            get { return _idNF; }
            set { _idNF = value; }
        }

        /// <summary>
        /// Id of the sound of the form.
        /// </summary>
        public int IdSound
        {
            get { return _idSound; }
            set { _idSound = value; }
        }

        /// <summary>
        /// Translations per language (TranslationCollection).
        /// </summary>
        public Hashtable Translations
        {
            get { return _translations; }
        }

        /// <summary>
        /// Ids of the grammar categories.
        /// </summary>
        public Collection<int> GrammarCategories
        {
            get { return _grammarCategories; }
        }

        /// <summary>
        /// Comments per CommentType (string).
        /// </summary>
        public Hashtable Comments
        {
            get { return _comments; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GlossaryLink()
            : base()
        {
            _writingText = string.Empty;
            _transcription = string.Empty;
            _nFWritingText = string.Empty;
            _translations = new Hashtable();
            _grammarCategories = new Collection<int>();
            _comments = new Hashtable();
        }
    }
}
#endregion
