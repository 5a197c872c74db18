using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AICulturalCard exercise.
    /// </summary>
    [Serializable]
    public class AICulturalCard : AIBase
    {
        // Fields
        private Sentence _cardTitle;
        private Sentence _introduction;
        private Sentence _text;
        private MediumText _image;
        private Collection<Sentence> _keywords;
        private int _themeId;

        /// <summary>
        /// Title of the card.
        /// </summary>
        public Sentence CardTitle
        {
            get { return _cardTitle; }
            set { _cardTitle = value; }
        }

        /// <summary>
        /// Introduction.
        /// </summary>
        public Sentence Introduction
        {
            get { return _introduction; }
            set { _introduction = value; }
        }

        /// <summary>
        /// Text.
        /// </summary>
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Image and its text.
        /// </summary>
        public MediumText Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Keywords.
        /// </summary>
        public Collection<Sentence> Keywords
        {
            get { return _keywords; }
        }

        /// <summary>
        /// Id of the theme.
        /// </summary>
        public int ThemeId
        {
            get { return _themeId; }
            set { _themeId = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AICulturalCard()
            : base()
        {
            _keywords = new Collection<Sentence>();
        }
    }
}
#endregion
