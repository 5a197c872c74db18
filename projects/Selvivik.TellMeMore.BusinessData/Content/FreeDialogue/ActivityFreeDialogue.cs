using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    /// <summary>
    ///  Stores an activity to be displayed
    /// </summary>
    [DataContract]
    public class ActivityFreeDialogue : Activity
    {
        /// <summary>
        /// Activity instruction
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Actors identities
        /// </summary>
        private Collection<ActorIdentity> _robotActorIdentities;

        /// <summary>
        /// User actor identity
        /// </summary>
        private ActorIdentity _userActorIdentity;

        /// <summary>
        /// Context of the activity
        /// </summary>
        private Context _context;

        /// <summary>
        /// Activity instruction
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Actor identity
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ActorIdentity> RobotActorIdentities
        {
            // ActorReply.RobotActorIdentityIndex is a position in this collection, so reordering
            // or removing entries changes which actor speaks.
            get { return _robotActorIdentities; }
            set { _robotActorIdentities = value; }
        }

        /// <summary>
        ///  User actoridentity
        /// </summary>
        [DataMember]
        public ActorIdentity UserActorIdentity
        {
            // The user is kept apart from the robot actors and is not addressed by any index.
            get { return _userActorIdentity; }
            set { _userActorIdentity = value; }
        }

        /// <summary>
        /// Context of the activity
        /// </summary>
        [DataMember]
        public Context Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        public ActivityFreeDialogue()
        {
            _instruction = new Instruction();
            _robotActorIdentities = new Collection<ActorIdentity>();
            _userActorIdentity = new ActorIdentity();
            // Every member starts non-null here; the user identity defaults to
            // ActorType.Indifferent through the ActorIdentity constructor.
            _context = new Context();
        }
    }

    /// <summary>
    /// <para>Contains the script of the free dialogue without the software's speech parameters</para>
    /// <para>(no instruction and no global context)</para>
    /// </summary>
    [DataContract]
    public class ActivityScriptHistory
    {
        /// <summary>
        /// History of script to play
        /// </summary>
        private Collection<SubActivityScriptHistory> _subActivitiesScriptHistories;

        /// <summary>
        /// Activity context
        /// </summary>
        private Context _context;

        /// <summary>
        /// History of script to play
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<SubActivityScriptHistory> SubActivitiesScriptHistories
        {
            // Only the script histories and the context are carried, not the instruction or actor
            // identities.
            get { return _subActivitiesScriptHistories; }
            set { _subActivitiesScriptHistories = value; }
        }

        /// <summary>
        /// Activity context
        /// </summary>
        [DataMember]
        public Context Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Constructor for ActivityScriptHistory activity
        /// </summary>
        public ActivityScriptHistory()
        {
            _context = new Context();
            // Both members start non-null for instances built in code.
            _subActivitiesScriptHistories = new Collection<SubActivityScriptHistory>();
        }
    }
}
