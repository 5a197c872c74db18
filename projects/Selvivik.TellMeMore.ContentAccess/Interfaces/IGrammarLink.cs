namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

    /// <summary>
    /// Reader for grammar links: the activity and its sub-activities.
    /// </summary>
    internal interface IGrammarLink : IActivityReader
    {
    }
}
