/*
 * Declares the protected control fields of QuestionsActivityControl, a BaseActivityControl. In an
 * ASP.NET partial code-behind class, the page parser fills each field with the server control
 * whose ID matches its name, so renaming a field without its control breaks that binding.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Web.Controls;
using Selvivik.TellMeMore.Web.ClientScripting.Extensions;
using System.Resources;
using Selvivik.TellMeMore.WebControls;


namespace Selvivik.TellMeMore.Web.Learning
{
   public partial class QuestionsActivityControl : BaseActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::Selvivik.TellMeMore.Web.Learning.Toolbar tmmToolbar;
        protected global::Selvivik.Web.WebControls.SelvivikLabel lblInstruction;
        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        /// <summary>
        /// As a Panel, this field can act as a container that other controls are added to or shown
        /// and hidden through.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
