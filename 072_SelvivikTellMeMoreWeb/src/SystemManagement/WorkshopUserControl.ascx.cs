namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// User control of the Workshop page (the free-mode workshop list). The page only holds it;
    /// no code calls a member of it.
    /// </summary>
    public partial class WorkshopUserControl : Selvivik.TellMeMore.Web.Common.UserControl
    {
    }
}
