/*
 * Holds the text and media of a free-dialogue setting: one Sentence plus four Medium slots, all
 * exposed as data members. The constructor fills the text, the icon and the background image,
 * while the video introduction and the foreground image stay null until something assigns them.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    [DataContract]
    public class Context
    {

        private Sentence _text;

        private Medium _icon;

        private Medium _videoIntroduction;

        private Medium _backgroundImage;

        private Medium _foregroundImage;

        [DataMember]
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DataMember]
        public Medium Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DataMember]
        public Medium VideoIntroduction
        {
            get { return _videoIntroduction; }
            set { _videoIntroduction = value; }
        }

        [DataMember]
        public Medium BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        [DataMember]
        public Medium ForegroundImage
        {
            get { return _foregroundImage; }
            set { _foregroundImage = value; }
        }
        
        public Context()
        {
            // A new Sentence brings its own empty id, empty translation and empty transcription,
            // highlighting and link collections.
            _text = new Sentence();
            _icon = new Medium();
            _backgroundImage = new Medium();
        }

    }
}
