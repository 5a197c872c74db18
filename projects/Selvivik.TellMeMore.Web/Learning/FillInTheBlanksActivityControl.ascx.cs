using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;

using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;

using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Activities;

using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Collections.ObjectModel;
using System.Globalization;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Represents the activity control of fillInTheBlanks 
    /// </summary>
    public partial class FillInTheBlanksActivityControl
        : ActivityControl<BpFillInTheBlanks, ActivityFillInTheBlanks, SubActivityFillInTheBlanks>
    {
        /// <summary>
        /// Filled by BindPrimaryLinks with the title of the first main-level link; null or empty
        /// until then.
        /// </summary>
        private string PrimaryLinkTitle
        {
            get;
            set;
        }

        #region ObjectIdPrefix

        /// <summary>
        /// Id prefixes to be used to build the tab id.
        /// </summary>
        public struct ObjectIdPrefix
        {
            /// <summary>
            /// Prefix for the client id that carries the current subactivity index.
            /// </summary>
            public const string CurrentSubActivityIndex = "f";
        }

        #endregion

        #region Constant

        private const string CONTROL_VPATH_FILLINTHEBLANKS_SUBACTIVITY
            = "~/Objects/UserControls/Learning/Training/FillInTheBlanks/FillInTheBlanksSubActivityControl.ascx";

        private const string ScreenHelperClass = "screenHelper";

        private const string TooltipOnButtonClass = "tooltipOnButton";


        #endregion
        #region Initialize

        /// <summary>
        /// Initializes properties.
        /// </summary>
        protected override void InitControlProperties() 
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            // Sets the label text through the ActivityTitle override below.
            ActivityTitle = LocalizationUtility.GetResourceString("STR_FILL_IN_THE_BLANKS");

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Lets the toolbar position its mode element relative to the subactivity panel.
            tmmToolbar.ModeBottomElementId = pnlSubActivity.ClientID;

            SubActivityVirtualPath = CONTROL_VPATH_FILLINTHEBLANKS_SUBACTIVITY;
            // Every subactivity is shown on one page, so the first index is always 0.
            CurrentSubActivityIndex = 0;

            //ActivityExtender control needs this property to handle shortcuts correctly
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            // Data and control counts per page both equal the subactivity count, which keeps all
            // subactivities on a single page.
            MaxSubActivityControlNumberPerPage = SubActivityCount;

            SubActivityContainer = pnlSubActivity;

            // Must exist before the grammar links read ActivityExtender.BehaviorID below.
            ActivityExtender = new ActivityExtender();

            // Specify the main grammar  
            this.primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            this.primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;

            // Add Activity Information in bottom panel
            activityInformation.ActivityControl = this;

            //register play sound functionality
            RegistorSoundPlayer();

            //Set Activity Title
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

            //for display control's layout for subActivity
            // change the style of this control, in order don't let overflow-y scroll happen,
            // That was a bug of IE.
            this.pnlSubActivity.Attributes.CssStyle.Add(HtmlTextWriterStyle.Overflow, "hidden");
        }

        /// <summary>
        /// Sets the title property.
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

        #endregion Method

        #region ISoundProcessor

        /// <summary>
        /// Registor Sound Player 
        /// Registers the sound player script and inserts the sound player at startup.
        /// </summary>
        public void RegistorSoundPlayer()
        {
            // Registers the sound player scripts.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // The current UI culture only matters for formatting here; the path is inserted
            // between single quotes in the script.
            var startupScript = string.Format(CultureInfo.CurrentUICulture,
                                              "sp_insert('{0}');", ComponentFilePath.SoundPlayer);

            // A new GUID key each time means a repeated call registers the script again instead of
            // being ignored as a duplicate.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), startupScript, true);
        }
        #endregion

        #region Handle events
        /// <summary>
        /// Copies the activity's instruction texts into the instruction label and the screen helper
        /// tooltip.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityFillInTheBlanks activity)
        {
            Instruction instruction = activity.Instruction;
            //Layout information.
            this.lblInstructions.Text = instruction.SyntheticText;

            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> linkCollection = new Collection<Link>();

            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Main)
                {
                    linkCollection.Add(link);
                    // Only the first main link supplies the title; later main links are still
                    // added to the list.
                    if (PrimaryLinkTitle == string.Empty || PrimaryLinkTitle == null)
                    {
                        this.PrimaryLinkTitle = link.Title;
                    }
                }
            }

            // Non-main links are dropped; an empty collection is bound when no main link exists.
            this.primaryGrammarLinks.PrimaryLinkItems = linkCollection;
            this.primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        /// <summary>
        /// Called when the subactivity data have been loaded.
        /// </summary>
        /// <param name="sender">Sender control.</param>
        /// <param name="e">Event arguments.</param>
        public override void OnSubActivityDataLoaded(
            object sender, 
            SubActivityDataLoadedEventArgs<SubActivityFillInTheBlanks> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Controls and data are paired by index; a control that is not a
            // FillInTheBlanksSubActivityControl is skipped and its data left unused.
            for (int i = 0; i < e.SubActivityControls.Count; i++)
            {
                FillInTheBlanksSubActivityControl subActivityControl = e.SubActivityControls[i] as FillInTheBlanksSubActivityControl;
                if (subActivityControl != null)
                {
                    subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                    // its blanks and words are built from the data (its first LoadControls ran before them)
                    subActivityControl.LoadControls();
                }
            }
        }

        /// <summary>
        /// Handles the ActivityDataLoaded event.
        /// </summary>
        public override void OnActivityDataLoaded(
            object activityControl, 
            LoadActivityDataEventArgs<ActivityFillInTheBlanks> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            // Help text must be set before the links are bound.
            SetHelpInfoOnScreen(e.ActivityInstance);

            //for display info for blue button in PrimarylinkActivity property
            BindPrimaryLinks(e.ActivityInstance.Links);
        }

        #endregion
    }
}
