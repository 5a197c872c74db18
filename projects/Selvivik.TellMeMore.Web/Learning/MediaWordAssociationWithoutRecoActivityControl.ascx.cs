/*
 * Runs the media-word-association activity without recognition. All its sub-activities appear on
 * one page, and each data item is handed to its own sub-activity control. ActivityTitle and
 * ActivityDescription read and write the title and instruction labels. Initialisation sets those
 * texts, shows four pedagogical toolbar tools, registers the sound player script and a startup
 * script that inserts the player, and creates an ActivityExtender. When activity data loads, the
 * instruction label is overwritten with the instruction's synthetic text. Link mode hides the
 * title, instructions and toolbar.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class MediaWordAssociationWithoutRecoActivityControl : ActivityControl<BpMediumWordAssociationWithoutReco,
        ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>
    {
        private const string CONTROL_VPATH_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO =
            "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationWithoutRecoSubActivity.ascx";

        private const string ScreenHelperClass = "screenHelper";

        protected TooltipControl tootipOnButton;
        protected Label lblTitle;
        protected Toolbar tmmToolbar;
        protected Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;
        protected SoundPlayerCtrl tmmSoundPlayer;

        /// <summary>
        /// The label is the only storage for the title, so setting ActivityTitle changes the
        /// displayed text directly.
        /// </summary>
        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Backed by lblInstructions, so SetHelpInfoOnScreen later replaces the catchphrase set
        /// during initialisation.
        /// </summary>
        public override string ActivityDescription
        {
            get { return lblInstructions.Text; }
            set { lblInstructions.Text = value; }
        }

        public Toolbar Toolbar
        {
            get { return tmmToolbar; }
        }

        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // This line and the next write the same label, because ActivityTitle's setter targets
            // lblTitle.
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION");
            ActivityTitle = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION");

            ActivityDescription = LocalizationUtility.GetResourceString("STR_MEDIA_WORD_ASSOCIATION_CATCHPHRASE");

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            SubActivityVirtualPath = CONTROL_VPATH_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO;

            // The page starts at the first sub-activity. Controls and data per page both equal
            // SubActivityCount, so every sub-activity gets a control and OnSubActivityDataLoaded
            // can pair them by index.
            CurrentSubActivityIndex = 0;
            MaxSubActivityControlNumberPerPage = SubActivityCount;
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            LoadsSubActivitiesOnEachLoad = true;
            SubActivityContainer = pnlSubActivity;

            // The sound player script resource is registered before the startup script that calls
            // sp_insert with the player's component path.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string jsEx = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');",
                ComponentFilePath.SoundPlayer);
            // A fresh Guid as the key makes each call register a new startup script; passing true
            // makes ScriptManager add the script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), jsEx, true);

            ActivityExtender = new ActivityExtender();
            ActivityExtender.ID = UniqueID;

            activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Link mode hides the title, instructions and toolbar, and turns off contextual help on
        /// words.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            lblTitle.Visible = false;
            lblInstructions.Visible = false;
            tmmToolbar.DisableContextualHelpOnWord = true;
            tmmToolbar.Visible = false;
        }

        public override void LoadControls()
        {
            base.LoadControls();

            // Runs after base.LoadControls so that lblTitle's ClientID is passed to the extender.
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
        }

        protected void tmmTranslation_Click(object sender, EventArgs e)
        {
            // Only a PresentationException is caught and passed to ExceptionHandler. Any other
            // exception raised while indexing SubActivityControls, such as one from an empty
            // collection, propagates.
            try
            {
                var sac = SubActivityControls[0];
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        public override void OnActivityDataLoaded(object activityControl,
                 LoadActivityDataEventArgs<ActivityMediumWordAssociationWithoutReco> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            SetHelpInfoOnScreen(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(object sender,
            SubActivityDataLoadedEventArgs<SubActivityMediumWordAssociationWithoutReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Control i receives data item i. Controls of another type are skipped, and the data
            // collection must have at least as many items as there are controls.
            for (var i = 0; i < e.SubActivityControls.Count; i++)
            {
                var thisCtrl = e.SubActivityControls[i] as MediaWordAssociationWithoutRecoSubActivity;

                if (thisCtrl != null)
                {
                    SubActivityMediumWordAssociationWithoutReco subActivityData = e.SubActivityDataCollection[i];
                    thisCtrl.LoadData(subActivityData);
                }
            }
        }

        /// <summary>
        /// Uses the ScreenHelperClass constant for the helper's CSS class. Writing lblInstructions
        /// here replaces the ActivityDescription value set in InitControlProperties.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityMediumWordAssociationWithoutReco activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;
            screenHelper.Text =
                LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
    }
}
