/*
 * Code-behind for the top navigation list built in FrameworkInitialize, which wires the disconnect
 * link button to LinkButtonDisconnect_Click with CausesValidation off, so a click skips page
 * validation.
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
    /// Disconnection User Control class
    /// </summary>
    public partial class DisconnectionUserControl : BaseUserControl
    {
        #region LinkButtons
        /// <summary>
        /// Link Button disconnect
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        protected void LinkButtonDisconnect_Click(object sender, EventArgs e)
        {
            // The handler changes no state; it sends the browser to default.aspx and ends the
            // response.
            this.Response.Redirect("default.aspx");
        }
        #endregion
    }
}
