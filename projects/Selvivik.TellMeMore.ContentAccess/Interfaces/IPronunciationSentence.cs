namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for sentence pronunciation activities: the activity and its sub-activities, the dictionary forms they hold.
    /// </summary>
    internal interface IPronunciationSentence : IActivityReader, IContextualFormReader
    {
    }
}
