/*
 * Builds the page-level control for the media-word association activity with recognition.
 * InitControlProperties sets the title, the catchphrase and the toolbar tools. It also sets paging
 * so that all sub-activities load into pnlSubActivity on one page, and it registers the sound
 * player script. LoadControls then gives the ActivityExtender the title label's client ID and sets
 * the master page's discipline from RecoLanguageId. When activity data arrives, the instruction
 * label and the screen helper are filled from the activity's Instruction. When sub-activity data
 * arrives, each data item is handed to the sub-activity control at the same index.
 */
using System;
using System.Globalization;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using System.Diagnostics;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// User control supporting the presentation of the MediaWordAssociation.
    /// </summary>
    public class MediaWordAssociationWithRecoActivityControl : ActivityControl<BpMediumWordAssociationWithReco, ActivityMediumWordAssociationWithReco, SubActivityMediumWordAssociationWithReco>
    {
        #region Control virtual path

        /// <summary>
        /// The virtual path of the control.
        /// </summary>
        private const string CONTROL_VPATH_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationWithRecoSubActivity.ascx";
        /// <summary>
        /// CSS class that SetHelpInfoOnScreen gives to the screen helper.
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";
        #endregion

        #region Special treatment for Tooltips context help

        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;

        #endregion

        #region Controls

        protected System.Web.UI.WebControls.Label lblTitle;
        protected Toolbar tmmToolbar;
        protected System.Web.UI.WebControls.Label lblInstructions;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        #endregion

        #region Activity Instructions

        /// <summary>
        /// Displays the specific lesson information.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(ActivityMediumWordAssociationWithReco activity)
        {
            // The synthetic text replaces the catchphrase that InitControlProperties put in
            // lblInstructions. Tip title, tip text and detailed text go to the screen helper,
            // whose visible text is a fixed localized string rather than instruction data.
            Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;
            this.lblInstructions.Text = instruction.SyntheticText;
            this.screenHelper.Text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Backed directly by lblTitle, so reading or writing this property is the same as reading
        /// or writing the label's text; no separate value is stored.
        /// </summary>
        public override string ActivityTitle
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        /// <summary>
        /// Backed by lblInstructions, so the catchphrase set here is later overwritten by
        /// SetHelpInfoOnScreen once activity data is loaded.
        /// </summary>
        public override string ActivityDescription
        {
            get
            {
                return this.lblInstructions.Text;
            }
            set
            {
                this.lblInstructions.Text = value;
            }

        }

        /// <summary>
        /// Read-only access to the toolbar for code outside this control.
        /// </summary>
        public Toolbar Toolbar
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return tmmToolbar;
            }

        }

        #endregion

        #region ActivityControlBase override methods

        /// <summary>
        /// The base initialization runs first, then this control's settings. The ActivityExtender
        /// created here must exist before LoadControls, which writes the title client ID into it.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION_RECO");
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION_RECO");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION_RECO_CATCHPHRASE");
            // Enables the conjugation, grammar, pronunciation and play-sound entries of the
            // pedagogical tools menu.
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            // The base class uses this virtual path to create each sub-activity control, which it
            // places inside SubActivityContainer.
            this.SubActivityVirtualPath = CONTROL_VPATH_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO;

            // Set the current subActivity to 0 to remove variability
            this.CurrentSubActivityIndex = 0;

            // Both per-page limits equal the sub-activity count, so every control and every data
            // item belongs to a single page. For example, 5 sub-activities give limits of 5 and 5.
            this.MaxSubActivityControlNumberPerPage = this.SubActivityCount;
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
            this.LoadsSubActivitiesOnEachLoad = true;
            this.SubActivityContainer = this.pnlSubActivity;
            // The extender takes this control's UniqueID as its ID.
            this.ActivityExtender = new ActivityExtender();
            this.ActivityExtender.ID = this.UniqueID;
            this.activityInformation.ActivityControl = this;
            #region RegisterScriptResources for sound player

            // The startup script passes the sound player component path to sp_insert. A fresh Guid
            // serves as the key because ScriptManager registers a script only once for a given
            // type and key.
            Selvivik.TellMeMore.Web.Common.ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string script = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), script, true);

            #endregion
        }



        /// <summary>
        /// Used for link mode: the title, the instructions and the toolbar are hidden, and
        /// contextual help on words is switched off as well.
        /// </summary>
        public override void SetLinkModePresentation()
        {

            // no title and catchprase at this point
            lblTitle.Visible = false;
            lblInstructions.Visible = false;
            tmmToolbar.DisableContextualHelpOnWord = true;
            tmmToolbar.Visible = false;
        }

        /// <summary>
        /// Relies on InitControlProperties having already created ActivityExtender; otherwise
        /// setting ActivityTitleClientId would throw.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

            // The direct cast throws InvalidCastException if the master page is of another type;
            // the null check covers only a page with no master page.
            DefaultMasterPage masterPage = (DefaultMasterPage)this.Page.Master;
            if (masterPage != null)
            {
                masterPage.DefineCurrentDiscipline(this.RecoLanguageId);
            }
        }

        /// <summary>
        /// Handles the Click event of the tmmTranslation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void tmmTranslation_Click(object sender, EventArgs e)
        {
            try
            {
                var subActivityControl = SubActivityControls[0];
            }
            catch (PresentationException exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        }


        /// <summary>
        /// Rewrite for OnActivityDataLoaded
        /// </summary>
        /// <param name="activityControl"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityMediumWordAssociationWithReco> e)
        {
            // The base handler runs first; the instructions are then taken from the loaded
            // activity instance.
            base.OnActivityDataLoaded(activityControl, e);

            SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Controls and data are paired by position i, so SubActivityDataCollection must hold at
        /// least as many items as SubActivityControls. A control that is not a
        /// MediaWordAssociationWithRecoSubActivity is skipped, together with the data item at its
        /// position.
        /// </summary>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco.SubActivityMediumWordAssociationWithReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            for (int i = 0; i < e.SubActivityControls.Count; i++)
            {
                MediaWordAssociationWithRecoSubActivity mediaWordAssociationWithoutRecoSubActivity = e.SubActivityControls[i] as MediaWordAssociationWithRecoSubActivity;
                if (mediaWordAssociationWithoutRecoSubActivity != null)
                {
                    SubActivityMediumWordAssociationWithReco subActivityMediumWordAssociationWithoutReco = e.SubActivityDataCollection[i];
                    mediaWordAssociationWithoutRecoSubActivity.LoadData(subActivityMediumWordAssociationWithoutReco);
                }
            }
        }

        #endregion



    }
}
