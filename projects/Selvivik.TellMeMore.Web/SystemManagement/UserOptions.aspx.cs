using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// The page recreate to user the user options
    /// </summary>
    public partial class UserOptions : BasePage
    {
    }
}
