/*
 * Shows a wizard step where the user picks a licence and a level from a level list, then sees that
 * level's title and description. Page_Load fills the list on every request, including postbacks,
 * because it does not check IsPostBack. Two handlers take LevelListEventArgs: one fills the title
 * and description labels for the chosen level, and one shows or hides the title area depending on
 * the licence type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Selvivik.TellMeMore.Business.Configuration;
using Selvivik.TellMeMore.Business.Entities;
using Selvivik.TellMeMore.Business.WebControls;
using Selvivik.TellMeMore.Business.Models;
using Selvivik.TellMeMore.Business.Tools;
using Selvivik.TellMeMore.Business.VocalTools;
using Selvivik.TellMeMore.Web;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class LevelDeclarationNeedActivationByListUserControl : WizardStepBase
    {
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label lblIntroduction;
        protected Selvivik.TellMeMore.WebControls.LevelListControl levelList;
        protected System.Web.UI.WebControls.Label lblLevelTitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pnlLevelTitleArea;
        protected System.Web.UI.WebControls.Label lblLevelDescription;
        protected Selvivik.Web.WebControls.SelvivikButton btnPrevious;
        protected Selvivik.Web.WebControls.SelvivikButton btnActiviteLevel;
        protected Selvivik.Web.WebControls.SelvivikButton btnCancel;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl informationMessageBox;

        #region Load_Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // We set the level List.
            this.levelList.ReadLicencesAndLevels();
            // The list's style class is set in code on every load, so it does not depend on the
            // markup.
            this.levelList.CssClass = "levelList";
        }
        #endregion Load_Events

        public void LevelList_OnLevelSelectionChange(
            object sender, Selvivik.TellMeMore.WebControls.LevelListEventArgs e)
        {
            // The description is looked up from local configuration by the level value, while the
            // title on the next line comes straight from the event arguments, so the two can come
            // from different sources.
            string strLevelDescription = Tools.LocalConfigurator.RetrieveLevelDescription(e.SessionEvaluationLevel.Level);

            // Display the name of the selected level :
            this.lblLevelTitle.Text = e.SessionEvaluationLevel.Title;
            this.lblLevelDescription.Text = strLevelDescription;
        }

        public void LevelList_OnLicenceSelectionChange(
            object sender, Selvivik.TellMeMore.WebControls.LevelListEventArgs e)
        {
            // Only the Awt licence type hides the level title area; every other type shows it
            // again, so each licence change resets the visibility.
            if (e.LicenceType == BasicConfiguration.LicenceType.Awt)
            {
                this.pnlLevelTitleArea.Visible = false;
            }
            else
            {
                this.pnlLevelTitleArea.Visible = true;
            }
        }
    }
}
