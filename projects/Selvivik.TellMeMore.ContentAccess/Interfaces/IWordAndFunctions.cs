namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for words and functions activities: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface IWordAndFunctions : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
