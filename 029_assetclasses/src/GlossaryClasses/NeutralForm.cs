using System;
using System.Collections;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Neutral form of the glossary.
    /// </summary>
    [Serializable]
    public class NeutralForm
    {
        // Fields
        private int _id;
        private string _writing;
        private int _idLevel;
        private int _idSound;
        private int _soundBegin;
        private int _soundSize;
        private int _translationBegin;
        private int _translationSize;
        private Collection<int> _idGrammarCategories;
        private Collection<int> _idSemanticFamilies;
        private Hashtable _comments;

        /// <summary>
        /// Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Written form.
        /// </summary>
        public string Writing
        {
            get { return _writing; }
            set { _writing = value; }
        }

        /// <summary>
        /// Level.
        /// </summary>
        public int IdLevel
        {
            get { return _idLevel; }
            set { _idLevel = value; }
        }

        /// <summary>
        /// Id of the sound.
        /// </summary>
        public int IdSound
        {
            get { return _idSound; }
            set { _idSound = value; }
        }

        /// <summary>
        /// Offset of the sound in the glossary data.
        /// </summary>
        public int SoundBegin
        {
            get { return _soundBegin; }
            set { _soundBegin = value; }
        }

        /// <summary>
        /// Size of the sound in the glossary data.
        /// </summary>
        public int SoundSize
        {
            get { return _soundSize; }
            set { _soundSize = value; }
        }

        /// <summary>
        /// Offset of the translations in the glossary data.
        /// </summary>
        public int TranslationBegin
        {
            get { return _translationBegin; }
            set { _translationBegin = value; }
        }

        /// <summary>
        /// Size of the translations in the glossary data.
        /// </summary>
        public int TranslationSize
        {
            get { return _translationSize; }
            set { _translationSize = value; }
        }

        /// <summary>
        /// Grammar categories.
        /// </summary>
        public Collection<int> IdGrammarCategories
        {
            get { return _idGrammarCategories; }
        }

        /// <summary>
        /// Semantic families.
        /// </summary>
        public Collection<int> IdSemanticFamilies
        {
            get { return _idSemanticFamilies; }
        }

        /// <summary>
        /// Comment per CommentType.
        /// </summary>
        public Hashtable Comments
        {
            get { return _comments; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public NeutralForm()
        {
            _writing = string.Empty;
            _idGrammarCategories = new Collection<int>();
            _idSemanticFamilies = new Collection<int>();
            _comments = new Hashtable();
        }
    }
}
#endregion
