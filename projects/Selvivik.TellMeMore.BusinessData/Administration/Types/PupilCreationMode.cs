/*
 * Six creation modes numbered 0 to 5; AdministrationTool is 0 and the default.
 */
namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    /// <summary>
    /// [Service] Admin
    /// </summary>
    public enum PupilCreationMode
    {
        AdministrationTool, Platform, RetailPortal,
        RHAutoRegistered, EducationAutoRegistered,
        BH_PM_Offline,
    }
}
