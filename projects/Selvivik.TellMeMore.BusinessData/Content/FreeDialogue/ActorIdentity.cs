using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    /// <summary>
    /// Stores an actor specification
    /// </summary>
    [DataContract]
    public class ActorIdentity
    {
        /// <summary>
        /// Actor first name
        /// </summary>
        private String _firstName;

        /// <summary>
        /// Actor role
        /// </summary>
        private String _role;

        /// <summary>
        /// Picture
        /// </summary>
        private Medium _picture;

        /// <summary>
        /// ActorType if actor in activity, IndifferentActor if not
        /// </summary>
        private ActorType _typeOfActor;

        /// <summary>
        /// Actor first name
        /// </summary>
        [DataMember]
        public String FirstName
        {
            // Each of these properties has a DataMember attribute, so DataContractSerializer
            // carries them on this DataContract class.
            get { return _firstName; }
            set { _firstName = value; }
        }

        /// <summary>
        /// Actor role
        /// </summary>
        [DataMember]
        public String Role
        {
            get { return _role; }
            set { _role = value; }
        }

        /// <summary>
        /// Picture
        /// </summary>
        [DataMember]
        public Medium Picture
        {
            get { return _picture; }
            set { _picture = value; }
        }

        /// <summary>
        /// ActorType if actor in activity, IndifferentActor if not
        /// </summary>
        [DataMember]
        public ActorType TypeOfActor
        {
            // ActorType.Indifferent is the value used when the actor is not part of the activity.
            get { return _typeOfActor; }
            set { _typeOfActor = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ActorIdentity()
        {
            _firstName = string.Empty;
            _role = string.Empty;
            _picture = new Medium();
            // Names start as empty strings rather than null, and the type starts as Indifferent
            // until it is assigned.
            _typeOfActor = ActorType.Indifferent;
        }
    }
}
