/*
 * Hosts the level-declaration-by-test control with the navigation bar hidden. Only the first
 * request builds a StartPersonalHomePageParameter from the email and score query values and hands
 * it to the control. Postbacks assign no parameter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;

namespace Selvivik.TellMeMore.Web
{
    public class LevelDeclarationByTest : BasePage
    {
        #region Controls

        protected UpdatePanel upContainer;
        protected SystemManagement.LevelDeclarationNeedActivationByTestUserControl LevelDeclarationNeedActivationByTestUserControl1;

        #endregion

        #region Private Methods

        /// <summary>
        /// Hide navigation bar.
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            HideNavigationBar();
            LoadData();
        }

        #endregion

        #region Private Methods

        private void LoadData()
        {
            if (!Page.IsPostBack)
            {
                StartPersonalHomePageParameter parameter = new StartPersonalHomePageParameter();

                string emailAddress = Request.QueryString["email"];
                string score = Request.QueryString["score"];

                parameter.EmailAddress = emailAddress;
                // float.Parse uses the current culture, so the score must be present and written
                // in that culture's number format; otherwise it throws here. For example,
                // score=72.5 parses in an English culture but not in one that uses a comma as
                // decimal mark.
                parameter.TestResultScore = float.Parse(score);

                // PreviousPage gets the same "10" that the list variant sends.
                parameter.PreviousPage = "10";
                LevelDeclarationNeedActivationByTestUserControl1.ObjectParameter = parameter;
            }
        }

        #endregion
    }
}
