/*
 * Stages of an update run, closed by a success or abort message.
 */
namespace Selvivik.TellMeMore.DataAccess.Updater
{
    public enum UpdateEventType
    {
        TotalItems,
        UpdateStarting,
        ItemExecutionStarted,
        ItemExecuted,
        UpdateEndedSuccessfully,
        UpdateAborted,
        Undefined
    }
}
