/*
 * One paragraph of a role-playing script: the integer index of its speaking character, its text as
 * a sentence, and a serialized list of RecoItem entries.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlaying
{
    /// <summary>
    /// Paragraph of a RolePlaying's script, with its reco items
    /// </summary>
    [DataContract]
    public class ScriptParagraph
    {
        private int _characterIndex;
        [DataMember]
        public int CharacterIndex
        {
            get { return _characterIndex; }
            set { _characterIndex = value; }
        }

        private Sentence _paragraphText;
        [DataMember]
        public Sentence ParagraphText
        {
            get { return _paragraphText; }
            set { _paragraphText = value; }
        }

        /// <summary>
        /// Each RecoItem marks a span of this paragraph with start and end indexes and times, which
        /// a new RecoItem sets to -1.
        /// </summary>
        private Collection<RecoItem> _recoItems;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<RecoItem> RecoItems
        {
            get { return _recoItems; }
            set { _recoItems = value; }
        }

        /// <summary>
        /// CharacterIndex is not set here, so it stays at 0.
        /// </summary>
        public ScriptParagraph()
        {
            _paragraphText = new Sentence();
            _recoItems = new Collection<RecoItem>();
        }
    }
}
