/*
 * A glossary sub-activity holding the neutral form of an entry, its sound medium, comments keyed
 * by comment type, translation strings and a sentence id. The constructor creates the comment
 * dictionary, the medium and the translation list, and leaves NeutralForm and SentenceId at their
 * defaults.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// TMM SubActivity Glossary
    /// </summary>
    /// <remarks>
    /// Contains:
    ///		-neutral form of the identifier
    ///		-collection of comments associated to a type
    /// </remarks>
    [DataContract]
    public class SubActivityGlossary : SubActivity
    {
        private string _neutralForm;
        public string NeutralForm
        {
            get { return _neutralForm; }
            set { _neutralForm = value; }
        }

        private Medium _sound;
        public Medium Sound
        {
            get { return _sound; }
            set { _sound = value; }
        }

        /// <summary>
        /// Holds at most one comment per CommentType: the indexer overwrites an existing entry,
        /// while Add throws on a duplicate key.
        /// </summary>
        private Dictionary<CommentType, string> _comments;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<CommentType, string> Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// An ordered list of strings; Collection&lt;string&gt; allows duplicates and empty
        /// strings.
        /// </summary>
        private Collection<string> _translations;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> Translations
        {
            get { return _translations; }
            set { _translations = value; }
        }

        private SelvivikId _sentenceId;
        public SelvivikId SentenceId
        {
            get { return _sentenceId; }
            set { _sentenceId = value; }
        }

        /// <summary>
        /// Runs after the SubActivity base constructor. The setters may later replace any of these
        /// instances, including with null.
        /// </summary>
        public SubActivityGlossary()
        {
            _comments = new Dictionary<CommentType,
            string>();
            _sound = new Medium();
            _translations = new Collection<string>();
        }
    }
}
