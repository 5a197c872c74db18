namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for riddles: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface IRiddle : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
