namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for word order activities without speech recognition: the activity and its sub-activities, the dictionary forms and the sentences they hold.
    /// </summary>
    internal interface IWordOrderWithoutReco : IActivityReader, IContextualFormReader, ISentenceReader
    {
    }
}
