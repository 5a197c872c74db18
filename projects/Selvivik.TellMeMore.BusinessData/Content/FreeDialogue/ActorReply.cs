using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    /// <summary>
    /// <para>Stores a reply of the Robot</para>
    /// <para>a reply contains a message, and animations.</para>
    /// </summary>
    [DataContract]
    public class ActorReply
    {
        /// <summary>
        /// A Message corresponding to one actor speech
        /// </summary>
        private Sentence _message;

        /// <summary>
        /// Index of the actor
        /// </summary>
        private Int32 _robotActorIdentityIndex;

        /// <summary>
        /// Type of Actor for the message (Woman/Indifferent)
        /// </summary>
        private ActorType _messageForActorType;

        /// <summary>
        /// Background image of a scene
        /// </summary>
        private Medium _backgroundImage;

        /// <summary>
        /// Array of image for ForeGround Layer
        /// </summary>
        private Collection<Medium> _foregroundImages;

        /// <summary>
        /// Message
        /// </summary>
        [DataMember]
        public Sentence Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Index of the actor
        /// </summary>
        [DataMember]
        public Int32 RobotActorIdentityIndex
        {
            // The index is 0 unless set, which selects the first robot actor in
            // ActivityFreeDialogue.RobotActorIdentities; no range check is made here.
            get { return _robotActorIdentityIndex; }
            set { _robotActorIdentityIndex = value; }
        }

        /// <summary>
        /// Type of Actor for the message(Woman/Indifferent)
        /// </summary>
        [DataMember]
        public ActorType MessageForActorType
        {
            // The actor type, background and foreground images are serialized along with
            // Message and RobotActorIdentityIndex.
            get { return _messageForActorType; }
            set { _messageForActorType = value; }
        }

        /// <summary>
        /// Background image of a scene
        /// </summary>
        [DataMember]
        public Medium BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        /// <summary>
        /// Array of image for ForeGround Layer
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Medium> ForegroundImages
        {
            // Foreground images are a layer set drawn over the background; an empty collection
            // means there is no foreground.
            get { return _foregroundImages; }
            set { _foregroundImages = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ActorReply()
        {
            _message = new Sentence();
            // This line assigns through the property, unlike the other lines, which write the
            // fields directly; the result is the same.
            MessageForActorType = ActorType.Indifferent;
            _backgroundImage = new Medium();
            _foregroundImages = new Collection<Medium>();
        }
    }
}
