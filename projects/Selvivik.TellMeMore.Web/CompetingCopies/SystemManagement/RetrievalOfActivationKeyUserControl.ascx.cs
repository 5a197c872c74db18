/*
 * Declares the controls of a wizard step for getting an activation key: four licence text boxes,
 * an e-mail box, a choice between two activation routes, navigation buttons, two dialogue boxes
 * and a test launcher. Page_Load is empty, so the shown code has no logic of its own.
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
using Selvivik.TellMeMore.Business.SystemTools;
using Selvivik.TellMeMore.Business.Tools;
using Selvivik.TellMeMore.Web;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
	public partial class RetrievalOfActivationKeyUserControl : WizardStepBase
    {
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label lblIntroduction;
        protected System.Web.UI.WebControls.Label lblStep1Title;
        /// <summary>
        /// The licence key is typed into four separate boxes, numbered 1 to 4, instead of one
        /// field.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtLicence1;
        protected System.Web.UI.WebControls.TextBox txtLicence2;
        protected System.Web.UI.WebControls.TextBox txtLicence3;
        protected System.Web.UI.WebControls.TextBox txtLicence4;
        protected System.Web.UI.WebControls.HyperLink lnkHelp;
        protected System.Web.UI.WebControls.Label lblStep2Title;
        protected System.Web.UI.WebControls.TextBox txtEmailAddress;
        protected System.Web.UI.WebControls.Label lblStep3Title;
        /// <summary>
        /// Each of the two route choices has a radio button with a title label and a detail label:
        /// rbtnByTest with lblChoice1, and rbtnByList with lblChoice2.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rbtnByTest;
        protected System.Web.UI.WebControls.Label lblChoice1;
        protected System.Web.UI.WebControls.Label lblChoice1Detail;
        protected System.Web.UI.WebControls.RadioButton rbtnByList;
        protected System.Web.UI.WebControls.Label lblChoice2;
        protected System.Web.UI.WebControls.Label lblChoice2Detail;
        protected Selvivik.Web.WebControls.SelvivikButton btnPrevious;
        protected Selvivik.Web.WebControls.SelvivikButton btnNext;
        protected Selvivik.Web.WebControls.SelvivikButton btnCancel;
        /// <summary>
        /// There are two dialogue controls of the same type, one for information messages and one
        /// for error messages.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl infoDialogue;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
        protected Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;

        #region Load_Events
        /// <summary>
        /// Loading this step runs no code here, so the controls show whatever state the markup
        /// gives them.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        #endregion Load_Events
    }
}
