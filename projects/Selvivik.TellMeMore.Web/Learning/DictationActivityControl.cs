/*
 * Web control for a dictation activity, built on the generic ActivityControl base.
 * InitControlProperties runs the base setup, asks for sub-activities to be reloaded on each load,
 * then sets the title, sub-activity user-control path, page sizes, container panel, sound player
 * script, client extender and toolbar tools. When activity data arrives, the instruction label,
 * help tip and primary grammar links are filled. When sub-activity data arrives, each item goes to
 * the DictationSubActivityControl at the same position.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;

using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;

using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;

using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;

using Selvivik.TellMeMore.Web.Common;

using Selvivik.Web.WebControls;

using AjaxControlToolkit;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class DictationActivityControl :
        ActivityControl<BpDictation, ActivityDictation, SubActivityDictation>
    {
        /// <summary>
        /// Virtual path of the user control created for each sub-activity; it is assigned to
        /// SubActivityVirtualPath during setup.
        /// </summary>
        private const string CONTROL_VPATH_DICTATION_SUBACTIVITY =
           "~/Objects/UserControls/Learning/Training/Dictation/DictationSubActivityControl.ascx";

        protected TooltipControl tooltipOnButton;
        protected SelvivikLabel lblTitle;
        protected Toolbar tmmHeaderToolBar;
        protected System.Web.UI.WebControls.Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected PrimaryGrammarLinks primaryGrammarLinks;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected SoundPlayerCtrl tmmSoundPlayer;

        public string PrimaryLinksClientId
        {
            get
            {
                // Exposes the client id of the extender inside primaryGrammarLinks so script
                // outside this control can locate it.
                return primaryGrammarLinks.PrimaryLinkExtender.ClientID;
            }
        }

        public Toolbar Toolbar
        {
            get
            {
                return tmmHeaderToolBar;
            }
        }

        private string PrimaryLinkTitle { get; set; }

        /// <summary>
        /// Keeps only primary-level links, in their original order, and binds them together with a
        /// title. For links [secondary "A", primary "B", primary "C"] and no earlier title, the
        /// items are [B, C] and the title is "B". PrimaryLinkTitle persists on the instance, so a
        /// title already set is not replaced. With no primary links, an empty collection is bound
        /// and the title stays as it was, possibly null.
        /// </summary>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            Collection<Link> primaryLinks = new Collection<Link>();
            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(link);
                    /// found the first primary link title then use it
                    if (PrimaryLinkTitle == string.Empty
                        || PrimaryLinkTitle == null)
                    {
                        PrimaryLinkTitle = link.Title;
                    }
                }
            }
            primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        private void InitControlPropertiesInternal()
        {
            string title = LocalizationUtility.GetResourceString("STR_DICTATION");
            ActivityTitle = title;
            lblTitle.Text = title;

            SubActivityVirtualPath = CONTROL_VPATH_DICTATION_SUBACTIVITY;
            CurrentSubActivityIndex = 0;
            // Both per-page limits equal the total count, so all sub-activities fit on one page:
            // with 5 sub-activities, both limits become 5.
            MaxSubActivityDataNumberPerPage =
            MaxSubActivityControlNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;
            RegisterSoundJS();
            /// prepare the dicationary activity control properties
            ActivityExtender = new ActivityExtender();
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
            primaryGrammarLinks.SetInstruction(
                LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;
            // Turns on the conjugation, grammar, pronunciation and play-sound tools in the header
            // toolbar menu.
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            // Gives the information panel a reference back to this control.
            activityInformation.ActivityControl = this;

        }

        private void SetHelpInfoOnScreen(ActivityDictation activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Registers the sound player script resource, then a startup script that calls sp_insert
        /// with the player's file path. Each call uses a new GUID as the ScriptManager key, so
        /// repeated calls each add a script instead of being merged by key.
        /// </summary>
        private void RegisterSoundJS()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            string script = string.Format(
                CultureInfo.CurrentUICulture,
                "sp_insert('{0}');",
                ComponentFilePath.SoundPlayer);
            ScriptManager.RegisterStartupScript(
                this,
                GetType(),
                Guid.NewGuid().ToString("N"),
                script, true);
        }

        private void InitControlAccordingActivityData(
            ActivityDictation data)
        {
            SetHelpInfoOnScreen(data);
            BindPrimaryLinks(data.Links);
        }

        #region Overrids
        /// <summary>
        /// The base setup runs first, then LoadsSubActivitiesOnEachLoad is set, then the
        /// dictation-specific properties are applied on top.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
            InitControlPropertiesInternal();
        }

        public override void LoadControls()
        {
            base.LoadControls();
        }

        public override void OnActivityDataLoaded(
            object activityControl,
            LoadActivityDataEventArgs<ActivityDictation> e)
        {
            // The base handler runs before the instruction text and links are filled from
            // e.ActivityInstance.
            base.OnActivityDataLoaded(activityControl, e);
            InitControlAccordingActivityData(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(
            object sender,
            SubActivityDataLoadedEventArgs<SubActivityDictation> e)
        {
            base.OnSubActivityDataLoaded
                (sender, e);
            // The loop is bounded by the data count and indexes SubActivityControls at the same
            // positions, so there must be at least that many controls. Controls that are not
            // DictationSubActivityControl are skipped without receiving data.
            Int32 subActivityCount = e.SubActivityDataCollection.Count;
            for (Int32 index = 0; index < subActivityCount; index++)
            {
                DictationSubActivityControl subActivityControl =
                    e.SubActivityControls[index] as DictationSubActivityControl;
                if (subActivityControl != null)
                {
                    subActivityControl.LoadData(e.SubActivityDataCollection[index]);
                }
            }
        }
        #endregion
    }
}
