using System;
using System.Collections.ObjectModel;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Message of an actor of a free dialogue.
    /// </summary>
    [Serializable]
    public class FreeDialogueMessage
    {
        // Fields
        private Sentence _sentence;
        private int _robotActorIdentityIndex;
        private FreeDialogueActorType _messageForActorType;
        private Medium _backgroundImage;
        private Collection<Medium> _foregroundImages;

        /// <summary>
        /// Text of the message.
        /// </summary>
        public Sentence Sentence
        {
            get { return _sentence; }
            set { _sentence = value; }
        }

        /// <summary>
        /// Index of the robot actor.
        /// </summary>
        public int RobotActorIdentityIndex
        {
            get { return _robotActorIdentityIndex; }
            set { _robotActorIdentityIndex = value; }
        }

        /// <summary>
        /// Actor type the message is for.
        /// </summary>
        public FreeDialogueActorType MessageForActorType
        {
            get { return _messageForActorType; }
            set { _messageForActorType = value; }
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
        /// Foreground images.
        /// </summary>
        public Collection<Medium> ForegroundImages
        {
            get { return _foregroundImages; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeDialogueMessage()
        {
            _foregroundImages = new Collection<Medium>();
        }
    }
}
#endregion
