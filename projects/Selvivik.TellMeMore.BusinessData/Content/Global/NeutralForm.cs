/*
 * Holds a conjugation id and flag, transcriptions keyed by TranscriptionType, a list of
 * translations, comments keyed by CommentType and a list of grammatical categories. Two separator
 * constants are published for joining the translations and the comments into single strings, but
 * the class does no joining itself. The constructor creates the four collections and leaves
 * ConjugationId and CanBeConjugated at their defaults.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    [DataContract]
    public class NeutralForm
    {
        /// <summary>
        /// Used with string.Join, translations "a" and "b" give "a; b".
        /// </summary>
        public const string TranslationsSeparator = "; ";

        /// <summary>
        /// A single space, so comments "x" and "y" joined with it give "x y".
        /// </summary>
        public const string CommentsSeparator = " ";

        /// <summary>
        /// Not set by the constructor, and nothing here links it to CanBeConjugated, so the id and
        /// the flag can disagree.
        /// </summary>
        private SelvivikId _conjugationId;

        private Dictionary<TranscriptionType, string> _transcriptions;

        private Collection<string> _translations;

        /// <summary>
        /// Holds one comment string per CommentType; a second Add with the same key throws, while
        /// the indexer replaces the earlier value.
        /// </summary>
        private Dictionary<CommentType, string> _comments;

        private Collection<GrammaticalCategory> _grammaticalCategories;

        [DataMember]
        public SelvivikId ConjugationId
        {
            get { return _conjugationId; }
            set { _conjugationId = value; }
        }   

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<TranscriptionType, string> Transcriptions
        {
            get { return _transcriptions; }
            set { _transcriptions = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> Translations
        {
            get { return _translations; }
            set { _translations = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<CommentType, string> Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<GrammaticalCategory> GrammaticalCategories
        {
            get { return _grammaticalCategories; }
            set { _grammaticalCategories = value; }
        }

        /// <summary>
        /// Starts false on a new instance.
        /// </summary>
        private bool _canBeConjugated;
        [DataMember]
        public bool CanBeConjugated
        {
            get { return _canBeConjugated; }
            set { _canBeConjugated = value; }
        }

        public NeutralForm()
        {
            _transcriptions = new Dictionary<TranscriptionType, string>();
            _translations = new Collection<string>();
            _comments = new Dictionary<CommentType, string>();
            _grammaticalCategories = new Collection<GrammaticalCategory>();
        }

    }
}
