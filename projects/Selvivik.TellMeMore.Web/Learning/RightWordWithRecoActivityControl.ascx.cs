/*
 * Sets up the page-level control for the right-word activity with recognition: it fixes the title,
 * the sound-player script, the toolbar tools and the grammar links, and hands each sub-activity
 * its data. The base class drives the order of these steps. InitControlProperties runs first and
 * sets paging so that every sub-activity sits on one page. OnActivityDataLoaded then fills the
 * instructions, help tips and primary links from the activity, and OnSubActivityDataLoaded feeds
 * each child control its matching data item. PrimaryLinkTitle is the only state kept between
 * steps, and LoadControls finally passes the recognition language to the master page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RightWord;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The generic arguments bind the base activity plumbing to the recognition variant's business
    /// process, activity and sub-activity types.
    /// </summary>
    public class RightWordWithRecoActivityControl : ActivityControl<BpRightWordWithReco, ActivityRightWordWithReco, SubActivityRightWordWithReco>
    {
        #region [ Constantes ]

        #region [ control Virtual Path ]

        /// <summary>
        /// The base class loads this user control for each sub-activity; the path is assigned to
        /// SubActivityVirtualPath during initialization.
        /// </summary>
        private const string CONTROL_VPATH_RIGHTWORD_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/RightWord/RightWordWithRecoSubActivityControl.ascx";
        #endregion [ control Virtual Path ]

        #endregion [ Constantes ]

        #region [ Controls ]

        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
        protected Selvivik.Web.WebControls.SelvivikLabel lblTitle;
        protected Toolbar tmmHeaderToolBar;
        protected Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected PrimaryGrammarLinks primaryGrammarLinks;
        protected Panel pnlSubActivity;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
        #endregion [ Control ]

        #region [ properties ]

        /// <summary>
        /// Toolbar.
        /// </summary>
        public Toolbar Toolbar
        {
            get { return this.tmmHeaderToolBar; }
        }

        /// <summary>
        /// clientId of the link
        /// </summary>
        public string PrimaryLinksClientId
        {
            // Exposes the client ID of the extender inside primaryGrammarLinks, so callers can
            // reach the link panel from client script.
            get { return this.primaryGrammarLinks.PrimaryLinkExtender.ClientID; }
        }

        /// <summary>
        /// Title of the primary link
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        #endregion
        #region [ Fonctionnal methods ]

        /// <summary>
        /// Binds the primary typed links to the control.
        /// </summary>
        /// <param name="activityLinks"></param>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            // Only links at LinkLevel.PrimaryLevel are kept, in their original order; for example,
            // links A (primary, titled Tenses), B (another level) and C (primary, titled Modals)
            // yield [A, C] and the title Tenses.
            var primaryLinkCollection = new Collection<Link>();
            foreach (var link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.PrimaryLevel)
                {
                    primaryLinkCollection.Add(link);
                    // The title is taken from the first primary link only while none is set yet,
                    // so a title already stored on this instance is kept; with no primary link at
                    // all the title stays as it was, possibly null.
                    if (this.PrimaryLinkTitle == string.Empty || this.PrimaryLinkTitle == null)
                    {
                        this.PrimaryLinkTitle = link.Title;
                    }

                }
            }

            // The collection is assigned even when it is empty, so the link panel always receives
            // a list.
            this.primaryGrammarLinks.PrimaryLinkItems = primaryLinkCollection;
            this.primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        #endregion [ fonctionnal methods ]

        #region [ Controls initialization ]

        /// <summary>
        /// Init controls properties.
        /// </summary>
        private void InitControlPropertiesInternal()
        {
            // The same localized string serves as both the activity title kept by the base class
            // and the visible label text.
            var title = LocalizationUtility.GetResourceString("STR_RIGHT_WORD_AUDIO");

            this.ActivityTitle = title;
            this.lblTitle.Text = title;

            // These values put every sub-activity on one page: both per-page limits equal
            // SubActivityCount and display starts at index 0, so with 5 sub-activities all 5 data
            // items and all 5 controls go into pnlSubActivity.
            this.SubActivityVirtualPath = CONTROL_VPATH_RIGHTWORD_SUBACTIVITY;
            this.CurrentSubActivityIndex = 0;
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
            this.MaxSubActivityControlNumberPerPage = this.SubActivityCount;
            this.SubActivityContainer = this.pnlSubActivity;
            //Sound用のJsの登録
            this.RegisterSoundJS();

            // The extender is created before its BehaviorID is handed to primaryGrammarLinks
            // below; the links control needs that ID to find the extender.
            this.ActivityExtender = new ActivityExtender();
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
            this.primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            this.primaryGrammarLinks.ActivityExtenderId = this.ActivityExtender.BehaviorID;


            // Off/On d’affichage des différents pédagogic tools
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Gives the information panel a reference back to this control; SetHelpInfoOnScreen
            // assigns it again after the activity data has arrived.
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Fills the instruction label and the screen helper from the activity's Instruction, so
        /// the activity must carry an Instruction; it then sets the same toolbar visibility and
        /// back-reference as initialization does.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityRightWordWithReco activity)
        {
            Instruction instruction = activity.Instruction;
            this.lblInstructions.Text = instruction.SyntheticText;

            // The helper's visible text is a fixed localized string; only the tip title, the tip
            // text and the detailed text vary with the activity.
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = "screenHelper";
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;

            //Toolbarに表示されているツールの表示・非表示を設定する
            // Off/On d’affichage des différents pédagogic tools
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            this.activityInformation.ActivityControl = this;
        }
        /// <summary>
        /// Sound用のファイルを登録する
        /// </summary>
        private void RegisterSoundJS()
        {
            // The sound player script resource is registered before the startup script that calls
            // sp_insert with the player's file path.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            var js = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // A new GUID key on each call means ScriptManager never treats this script as a
            // duplicate, so every call adds one more sp_insert startup script.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString("N"), js, true);
        }

        /// <summary>
        /// Init control account activity data.
        /// </summary>
        /// <param name="data"></param>
        private void InitControlAccordingActivityData(ActivityRightWordWithReco data)
        {
            // Help informatition
            this.SetHelpInfoOnScreen(data);

            // Primary links come from the activity's own Links collection and are bound after the
            // help text is set.
            this.BindPrimaryLinks(data.Links);
        }

        #endregion [ Controls initialization ]

        #region [ Override methods ]

        /// <summary>
        /// Init control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            // Base initialization runs first, so the settings below replace whatever it sets,
            // including LoadsSubActivitiesOnEachLoad.
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            this.InitControlPropertiesInternal();
        }

        /// <summary>
        /// Override event handler of OnActivityDataLoaded.
        /// </summary>
        /// <param name="activityControl"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityRightWordWithReco> e)
        {
            // The base handler runs before the activity-specific setup, which reads the loaded
            // ActivityInstance.
            base.OnActivityDataLoaded(activityControl, e);

            // init child control according to activity data defined object.
            this.InitControlAccordingActivityData(e.ActivityInstance);
        }

        /// <summary>
        /// Override event handler of OnSubActivityDataLoaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityRightWordWithReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Controls and data items are paired by position, so control i receives data item i.
            // The data collection therefore needs at least as many entries as there are controls,
            // and every control must be a RightWordWithRecoSubActivityControl.
            int nbSubActivityControl = e.SubActivityControls.Count;
            for(int i = 0; i < nbSubActivityControl; i++)
            {
                var subActivityControl = e.SubActivityControls[i] as RightWordWithRecoSubActivityControl;
                subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                // Each child receives the header toolbar's client-side ID rather than its server
                // ID.
                subActivityControl.ToolBarControlId = this.tmmHeaderToolBar.ClientID;
            }
        }

        /// <summary>
        /// サブアクチビティーに対して背景色を説明するメソッド
        /// </summary>
        public override void LoadControls()
        {
            // The base control loading runs before the master page is updated.
            base.LoadControls();

            //AJAXエラーが発生した時にデフォルトの背景色に戻すために
            //   ユーザー設定の背景色に戻す
            DefaultMasterPage master = this.Page.Master as DefaultMasterPage;
            // The page's master must be a DefaultMasterPage; the discipline passed to it is the
            // recognition language id taken from the base class.
            master.DefineCurrentDiscipline(this.RecoLanguageId);

        }

        #endregion [ Override methods ]
    }
}
