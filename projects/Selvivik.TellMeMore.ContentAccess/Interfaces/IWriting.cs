namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for writing activities: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface IWriting : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
