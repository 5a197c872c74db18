/*
 * Base for history entries that stores which ScriptType an entry is; the only constructor takes
 * that type, so every subclass has to pass one to it.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ScriptHistoryItem
    {
        private ScriptType _typeOfScript;

        [DataMember]
        public ScriptType TypeOfScript
        {
            get { return _typeOfScript; }
            set { _typeOfScript = value; }
        }
        
        public ScriptHistoryItem (ScriptType typeOfScript)
        {
            _typeOfScript = typeOfScript;
        }
    }
}
