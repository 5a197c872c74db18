/*
 * Script-history entry that its constructor fixes to ScriptType.Computer and that holds a list of
 * ActorReply values, so it can sit in one ScriptHistoryItem list beside the other entry kinds.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    [DataContract]
    public class ComputerScriptItem : ScriptHistoryItem
    {
        private Collection<ActorReply> _reply;

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ActorReply> Reply
        {
            get { return _reply; }
            set { _reply = value; }
        }

        public ComputerScriptItem ()
            : base (ScriptType.Computer)
        {
            // The list starts empty rather than null, though the public setter can still replace
            // it with null later.
            _reply = new Collection<ActorReply>();
        }
    }
}
