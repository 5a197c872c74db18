namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;

    using Selvivik.Types;

    /// <summary>
    /// One learner turn. SoundDataId refers to the learner's recorded sound.
    /// </summary>
    [DataContract]
    public class UserScriptItem : ScriptHistoryItem
    {

        private SelvivikId _soundDataId;

        [DataMember]
        public SelvivikId SoundDataId
        {
            get { return _soundDataId; }
            set { _soundDataId = value; }
        }

        /// <summary>
        /// Always tags the item as ScriptType.User. Starts with SelvivikId.Empty for the sound id,
        /// so that no sound is referenced.
        /// </summary>
        public UserScriptItem ()
            : base (ScriptType.User)
        {
            _soundDataId = SelvivikId.Empty;
        }
    }
}
