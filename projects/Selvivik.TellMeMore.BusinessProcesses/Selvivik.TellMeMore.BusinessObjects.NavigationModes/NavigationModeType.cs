namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Navigation mode a business process method belongs to (named by the NavigationMode aspects).
    /// </summary>
    public enum NavigationModeType
    {
        ComNav
    }
}
