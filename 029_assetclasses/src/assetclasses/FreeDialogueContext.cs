using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Context of a free dialogue.
    /// </summary>
    [Serializable]
    public class FreeDialogueContext
    {
        // Fields
        private Sentence _context;
        private Medium _icon;
        private Medium _backgroundImage;
        private Medium _foregroundImage;
        private Medium _videoIntroduction;

        /// <summary>
        /// Text of the context.
        /// </summary>
        public Sentence Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Icon.
        /// </summary>
        public Medium Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Background image.
        /// </summary>
        public Medium BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        /// <summary>
        /// Foreground image.
        /// </summary>
        public Medium ForegroundImage
        {
            get { return _foregroundImage; }
            set { _foregroundImage = value; }
        }

        /// <summary>
        /// Introduction video.
        /// </summary>
        public Medium VideoIntroduction
        {
            get { return _videoIntroduction; }
            set { _videoIntroduction = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialogueContext()
        {
        }
    }
}
#endregion
