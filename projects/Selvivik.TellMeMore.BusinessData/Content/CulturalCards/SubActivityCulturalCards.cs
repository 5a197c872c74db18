/*
 * Holds the full content of one cultural card as a data contract sub-activity. Its texts are
 * Sentence objects, Keywords is a list of them, and Image is a Medium. The constructor gives every
 * reference member a fresh empty object, so a new card has no null parts until a caller or a
 * serializer replaces them. Besides these members, the card keeps only the HasSound flag.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// One cultural card: title, theme, introduction, detailed text, tip, keywords, image and instruction.
    /// HasSound tells that the card medium is played with its sound instead of shown as a still image.
    /// </summary>
    [DataContract]
    public class SubActivityCulturalCards : SubActivity
    {
        private Instruction _instruction;
        private Sentence _title;
        /// <summary>
        /// This is the card's theme text, held as a Sentence; it is not the Theme class that lists
        /// cards.
        /// </summary>
        private Sentence _theme;
        private Sentence _introduction;
        private Sentence _detailedText;
        private Sentence _tipText;
        private Collection<Sentence> _keywords;
        private Medium _image;
        /// <summary>
        /// The constructor never sets this flag, so it starts false, which means a still image.
        /// </summary>
        private bool _hasSound;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [DataMember]
        public Sentence Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        [DataMember]
        public Sentence Introduction
        {
            get { return _introduction; }
            set { _introduction = value; }
        }

        [DataMember]
        public Sentence DetailedText
        {
            get { return _detailedText; }
            set { _detailedText = value; }
        }

        [DataMember]
        public Sentence TipText
        {
            get { return _tipText; }
            set { _tipText = value; }
        }

        [DataMember]
        public Collection<Sentence> Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [DataMember]
        public bool HasSound
        {
            get { return _hasSound; }
            set { _hasSound = value; }
        }

        /// <summary>
        /// Each Sentence gets its own instance, so editing one text of a card never changes
        /// another. DataContractSerializer skips this constructor when it reads a card, so members
        /// absent from the data stay null.
        /// </summary>
        public SubActivityCulturalCards()
        {
            _instruction = new Instruction();
            _title = new Sentence();
            _theme = new Sentence();
            _introduction = new Sentence();
            _detailedText = new Sentence();
            _tipText = new Sentence();
            _keywords = new Collection<Sentence>();
            _image = new Medium();
        }
    }
}
