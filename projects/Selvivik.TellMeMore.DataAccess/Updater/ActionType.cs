/*
 * Labels what an update progress event concerns: script, compaction or internal message.
 */
namespace Selvivik.TellMeMore.DataAccess.Updater
{
    public enum ActionType
    {
        VersionUpdate,
        DatabaseCompaction,
        InternalMessage,
        Undefined
    }
}
