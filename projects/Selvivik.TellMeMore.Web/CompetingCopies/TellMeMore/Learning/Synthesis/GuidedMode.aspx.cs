/*
 * Serves the guided mode page. On an asynchronous postback with a current product in the session,
 * it asks its guided mode user control to initialize.
 */
using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Account;
using Selvivik.TellMeMore.WebApplication;
using Selvivik.TellMeMore.Web.Generic;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The page for the Guided Mode.
    /// </summary>
    public partial class GuidedMode : BasePage
    {   
        new protected void Page_Load(object sender, EventArgs e)
        {
            if (ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
            {
                // With no current product, the control is left uninitialized for this request.
                if (TellMeMoreSessionState.CurrentProduct != null)
                {
                    ucGuidedMode.InitializeGuidedMode();
                }

            }
        }
    }
}
