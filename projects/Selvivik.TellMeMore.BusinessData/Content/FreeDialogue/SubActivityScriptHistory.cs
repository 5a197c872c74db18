/*
 * Ordered record of a sub-activity's script entries, held as base ScriptHistoryItem values so that
 * computer and user items share one list and are told apart by TypeOfScript.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    [DataContract]
    public class SubActivityScriptHistory
    {
        private Collection<ScriptHistoryItem> _scriptHistoryItems;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<ScriptHistoryItem> ScriptHistoryItems
        {
            get { return _scriptHistoryItems; }
            set { _scriptHistoryItems = value; }
        }

        public SubActivityScriptHistory()
        {
            // A new history starts with an empty list, not null.
            _scriptHistoryItems = new Collection<ScriptHistoryItem>();
        }
    }
}
