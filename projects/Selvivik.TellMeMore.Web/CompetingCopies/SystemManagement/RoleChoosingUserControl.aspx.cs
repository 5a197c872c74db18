/*
 * Code-behind for the role picker: FrameworkInitialize wires btnConfirm to ButtonConfirm_Click,
 * which copies the rblRoles choice onto the hosting page's UserContext and then redirects.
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

    using Selvivik.TellMeMore.WebApplication;

    /// <summary>
    /// Role Choosing User Control class
    /// </summary>
    public partial class RoleChoosingUserControl : BaseUserControl
    {
        #region  Buttons

        /// <summary>
        /// Button Confirm Clik
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        protected void ButtonConfirm_Click(object sender, EventArgs e)
        {
            // The as cast gives null instead of throwing when the control sits on a page of
            // another type.
            StandardPage standardPage = this.Page as StandardPage;

            if (standardPage != null)
            {
                // The role must be set before the redirect, because Redirect ends the response.
                standardPage.UserContext.Role = this.rblRoles.SelectedValue;
            }

            // Reached whether or not the page was a StandardPage, so the user always lands on
            // default.aspx.
            this.Response.Redirect("default.aspx");
        }
        #endregion
    }
}
