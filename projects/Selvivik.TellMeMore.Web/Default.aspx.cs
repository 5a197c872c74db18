using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.Web.SystemManagement;
using Selvivik.TellMeMore.Web.Learning;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Main page of application TMM.
    /// </summary>
    public partial class Default : BasePage
    {
    }
}
