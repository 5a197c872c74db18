/*
 * Code-behind for the log-on box, whose user name and password fields, login button and
 * forgotten-name links are built in FrameworkInitialize; ButtonLogin_Click reads none of the
 * entered fields and only redirects to default.aspx.
 */
namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Authentication User Control class
    /// </summary>
    public partial class AuthenticationUserControl : BaseUserControl
    {
        #region Buttons

        /// <summary>
        /// Button Login Clik
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        protected void ButtonLogin_Click(object sender, EventArgs e)
        {
            // Redirect with just a URL also ends the response, so nothing after this call runs.
            this.Response.Redirect("default.aspx");
        }
        #endregion
    }
}
