/*
 * Serves the free mode page, initializing its free mode user control only on asynchronous
 * postbacks and only when the session holds a current product.
 */
using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Account;
using Selvivik.TellMeMore.WebApplication;
using Selvivik.TellMeMore.Web.Generic;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The page for the Free Mode.
    /// </summary>
    public partial class FreeMode : BasePage
    {
        new protected void Page_Load(object sender, EventArgs e)
        {
            // GetCurrent needs a ScriptManager on the page, and full requests skip initialization.
            if (ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
            {
                if (TellMeMoreSessionState.CurrentProduct != null)
                {
                    ucFreeMode.InitializeFreeMode();
                }
            }
        }
    }
}
