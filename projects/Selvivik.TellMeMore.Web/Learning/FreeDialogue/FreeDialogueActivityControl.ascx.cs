/*
 * Builds the free-dialogue (conversation) activity page around a single sub-activity control.
 * InitControlProperties sets the title, limits paging to one sub-activity item and control, names
 * the panel that hosts it, creates the ActivityExtender and registers the sound player startup
 * script. When activity data arrives, the data is kept in control state, the instruction and
 * help-on-screen texts are filled, and the chain-primary links go to the grammar links control.
 * When sub-activity data arrives, the first sub-activity control is loaded and given the client
 * IDs of this page's instruction, activity information and help extender, so its client script can
 * reach them.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;
using Selvivik.TellMeMore.Localization;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
    public class FreeDialogueActivityControl : ActivityControl<BpFreeDialogue, ActivityFreeDialogue, SubActivityFreeDialogue>
    {
        /// <summary>
        /// Virtual path of the user control loaded for each sub-activity, handed to the base class
        /// through SubActivityVirtualPath.
        /// </summary>
        private const string CONTROL_VPATH_FREEDIALOGUE_SUBACTIVITY = @"~/Objects/UserControls/Learning/Training/FreeDialogue/FreeDialogueSubActivityControl.ascx";

        /// <summary>
        /// Placeholder searched for in the instruction tip text; only when it is present is the tip
        /// text run through String.Format with a localized example string.
        /// </summary>
        private const string ParameterString = "{0}";

        protected TooltipControl tooltipOnButton;
        protected SelvivikLabel lblTitle;
        protected Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected PrimaryGrammarLinks primaryGrammarLinks;
        protected Panel pnlSubActivity;

        /// <summary>
        /// Gets or sets data of activity
        /// </summary>
        public ActivityFreeDialogue ActivityData
        {
            // Kept through the base state helpers under a fixed key, null when nothing was stored;
            // FreeDialogueSubActivityControl reads it and skips all setup when it is null.
            get { return GetStateValue<ActivityFreeDialogue>("ActivityFreeDialogueData", null); }
            set { SetStateValue("ActivityFreeDialogueData", value); }
        }

        /// <summary>
        /// Recorde the title of primary grammar link.
        /// </summary>
        private String PrimaryLinkTitle { get; set; }

        /// <summary>
        /// Keeps only ChainPrimary links, in their original order, and picks as title the first of
        /// their non-empty titles. Example: links [other "A", ChainPrimary "", ChainPrimary "B"]
        /// give a collection of two links and the title "B".
        /// </summary>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> collectionPrimaryGrammarLinks = new Collection<Link>();
            foreach (Link activityLink in activityLinks)
            {
                if (activityLink.LevelOfLink == Selvivik.TellMeMore.BusinessData.Content.Global.LinkLevel.ChainPrimary)
                {
                    collectionPrimaryGrammarLinks.Add(activityLink);
                    // Null and empty are both treated as unset, so a chain-primary link with an
                    // empty title does not stop a later link from supplying the title.
                    if (PrimaryLinkTitle == string.Empty || PrimaryLinkTitle == null)
                    { 
                        PrimaryLinkTitle = activityLink.Title;
                    }
                }
            }
            // Assigned even when no link matched, in which case the grammar links control receives
            // an empty collection and whatever title PrimaryLinkTitle still holds.
            primaryGrammarLinks.PrimaryLinkItems = collectionPrimaryGrammarLinks;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        private void InitControlPropertiesInternal()
        {
            //Configure Activity title
            string adTitle = LocalizationUtility.GetResourceString("STR_CONVERSATION");
            ActivityTitle = adTitle;
            lblTitle.Text = adTitle;

            // Configure sub-activities
            SubActivityVirtualPath = CONTROL_VPATH_FREEDIALOGUE_SUBACTIVITY;
            // One data item and one control per page, starting at the first;
            // OnSubActivityDataLoaded reads only SubActivityControls[0] and relies on this.
            CurrentSubActivityIndex = 0;
            MaxSubActivityDataNumberPerPage = 1;
            MaxSubActivityControlNumberPerPage = 1;
            SubActivityContainer = pnlSubActivity;

            // Configure ActivityExtender
            ActivityExtender = new ActivityExtender();
            // Passes the title label's client ID so the client-side behaviour can find the title
            // element.
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

            //Register sound player JS
            RegisterJS();

            //Init primary grammar links
            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            // Must follow the creation of ActivityExtender above, since its BehaviorID is what
            // links the grammar links control to the extender on the client.
            primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;

            // Back reference so the activity information control can reach this activity control.
            activityInformation.ActivityControl = this;
        }


        /// <summary>
        /// Does nothing for a null activity; otherwise Instruction and its TipText must be
        /// non-null, because TipText.Contains is called.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityFreeDialogue activity)
        {
            if (null != activity)
            {
                //Configure Instruction, ScreenHelper and Help on screen
                Instruction instruction = activity.Instruction;

                lblInstructions.Text = instruction.SyntheticText;
                screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
                screenHelper.CssClass = "screenHelper";

                screenHelper.TipTitle = instruction.TipTitle;
                screenHelper.TipText = instruction.TipText;
                // Example: a TipText of "Say {0}" is replaced by the same text with the localized
                // example inserted at the placeholder; tip text without the placeholder is kept as
                // set above.
                if (instruction.TipText.Contains(ParameterString))
                {
                    String Example = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_CONVERSATION_REPEAT_PLEASE_EXAMPLE");
                    screenHelper.TipText = String.Format(instruction.TipText, Example);    
                }
                screenHelper.DetailedText = instruction.DetailedText;
            }
        }

        /// <summary>
        /// Register Javascript and insert the free dialogue sound player
        /// </summary>
        private void RegisterJS()
        {
            // The sound player script resource is registered first, followed by the startup script
            // that calls sp_insert_free_dialog with the free-dialogue sound player path.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            //insert the free dialogue sound player
            string script = string.Format(CultureInfo.CurrentUICulture, "sp_insert_free_dialog('{0}');", ComponentFilePath.FreeDialogSoundPlayer);
            // A fresh GUID key on every call means ScriptManager never treats this registration as
            // a duplicate of an earlier one with the same type and key.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString("N"), script, true);

        }

        /// <summary>
        /// Load Activity description
        /// </summary>
        /// <param name="data"></param>
        private void InitControlAccordingActivityData(ActivityFreeDialogue data)
        {
            // Stored before the help and links are filled, so any later read of ActivityData,
            // including the sub-activity control's, sees the new data.
            ActivityData = data;

            SetHelpInfoOnScreen(data);

            // Requires data to be non-null: SetHelpInfoOnScreen tolerates null, but data.Links is
            // dereferenced here.
            BindPrimaryLinks(data.Links);
        }

        /// <summary>
        /// Init control properties
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Set after the base initialization and before the internal configuration, so
            // sub-activities are reloaded on every load of the page.
            this.LoadsSubActivitiesOnEachLoad = true;
            InitControlPropertiesInternal();
        }


        /// <summary>
        /// Fill data for activity control
        /// </summary>
        /// <param name="activityControl"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityFreeDialogue> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            InitControlAccordingActivityData(e.ActivityInstance);
        }

        /// <summary>
        /// Also update sub-activity control
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityFreeDialogue> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            int subActivityCtrlCount = e.SubActivityControls.Count;


            // Only the first control is used, matching the one-control-per-page setting; LoadData
            // fills it from this control's ActivityData.
            FreeDialogueSubActivityControl ctrl = e.SubActivityControls[0] as FreeDialogueSubActivityControl;
            ctrl.LoadData(null);
            // These three IDs become the activityInfoId, instructionId and helpOnScreenId extender
            // properties of the sub-activity control.
            ctrl.ActivityInfoId = activityInformation.ClientID;
            ctrl.InstructionId = lblInstructions.ClientID;
            ctrl.HelpOnScreenId = screenHelper.HelperExtenderId;
        }

        public override void LoadControls()
        {
            base.LoadControls();
            // Requires the page's master to be a DefaultMasterPage; the current discipline is set
            // from the speech recognition language.
            DefaultMasterPage defaultMaterPage = Page.Master as DefaultMasterPage;
            defaultMaterPage.DefineCurrentDiscipline(this.RecoLanguageId);
        }
    }
}
