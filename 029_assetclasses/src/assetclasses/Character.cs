using System;
using System.Collections;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Character of a dialogue.
    /// </summary>
    [Serializable]
    public class Character
    {
        // Fields
        private Hashtable _information;
        private Medium _image;
        private FreeDialogueActorType _actorType;
        private bool _isPlayable;

        /// <summary>
        /// Strings per CharacterInformation.
        /// </summary>
        public Hashtable Information
        {
            get { return _information; }
        }

        /// <summary>
        /// Image of the character.
        /// </summary>
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Type of the actor.
        /// </summary>
        public FreeDialogueActorType ActorType
        {
            get { return _actorType; }
            set { _actorType = value; }
        }

        /// <summary>
        /// True when the user can play the character.
        /// </summary>
        public bool IsPlayable
        {
            get { return _isPlayable; }
            set { _isPlayable = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Character()
        {
            _information = new Hashtable();
        }
    }
}
#endregion
