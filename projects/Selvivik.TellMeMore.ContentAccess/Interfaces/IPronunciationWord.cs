namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for word pronunciation: the activity and its sub-activities, the dictionary forms it holds.
    /// </summary>
    internal interface IPronunciationWord : IActivityReader, IContextualFormReader
    {
    }
}
