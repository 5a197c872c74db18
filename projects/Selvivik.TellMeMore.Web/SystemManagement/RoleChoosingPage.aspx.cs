using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// The page allow user to choose task until user click 'Confirm' button.
    /// </summary>
    public partial class RoleChoosingPage : BasePage
    {
    }
}
