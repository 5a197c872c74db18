namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for dialogue expression activities without speech recognition: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface IDialogueExpressionWithoutReco : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
