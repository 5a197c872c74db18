/*
 * Serves the synthesis page, initializing its synthesis user control from Page_Load only when the
 * request is an asynchronous postback and the session has a current product. Initial loads and
 * full postbacks leave the control untouched.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.Harmony.MiscUtilities.Thread;
using Selvivik.TellMeMore.Licensing.API;
using Selvivik.TellMeMore.FCLib.Reporting.TmmModel;
using Selvivik.TellMeMore.Web.Account;
using Selvivik.TellMeMore.WebApplication;
using Selvivik.TellMeMore.Web.Navigation;
using Selvivik.TellMeMore.Web.UserControls.Navigation;
using Selvivik.TellMeMore.Web.UserControls.Statistics.Synthesis;
using Selvivik.TellMeMore.Web.UserControls.Navigation.NavigationUserControl;
using Selvivik.TellMeMore.Web.UserControls.Learning;
using Selvivik.TellMeMore.Web.Generic;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The page for the Synthesis.
    /// </summary>
    public partial class Synthesis : BasePage
    {
        new protected void Page_Load(object sender, EventArgs e)
        {
            // ScriptManager.GetCurrent returns null when the page has no ScriptManager, so this
            // line relies on one being present to read IsInAsyncPostBack.
            if (ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
            {
                // The control's initialization is skipped entirely when no product is selected in
                // the session.
                if (TellMeMoreSessionState.CurrentProduct != null)
                {
                    ucSynthesis.InitializeSynthesis();
                }
            }
        }
    }
}
