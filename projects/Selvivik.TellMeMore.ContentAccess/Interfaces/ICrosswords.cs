namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for crosswords: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface ICrosswords : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
