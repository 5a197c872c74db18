namespace Selvivik.TellMeMore.BusinessObjects.Administration.Sokratis
{
    /// <summary>
    /// Identifiers of the localized strings of the administration business processes.
    /// </summary>
    public enum StringId
    {
        ExceptionBusinessHostDelete,
        ExceptionBusinessHostTimeZone,
        ExceptionBusinessHostInstantMessagingApplicationsList
    }
}
