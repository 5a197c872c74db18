/*
 * Builds the sentence-practice activity page. It sets up the toolbar, title, sound player and
 * grammar-link extender. Once activity data arrives, it fills in the instructions, the sample and
 * the primary grammar links. It then gives each loaded subactivity its data, its position and the
 * keyboard characters. The methods depend on call order: InitControlProperties creates the
 * SentencePracticeActivityExtender that SetGrammarLinks and the subactivity controls later use,
 * and OnActivityDataLoaded stores the sample that LoadControls renders. OnSubActivityDataLoaded
 * pairs subactivity controls with data items by position, and every subactivity is set to fit on a
 * single page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using LearningUtility=Selvivik.TellMeMore.Web.Common.LearningUtility;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// SentencePractice Activity Control
    /// </summary>
    public class SentencePracticeActivityControl : ActivityControl<BpSentencePractice, ActivitySentencePractice, SubActivitySentencePractice>
    {
        #region Constants
        // Sound player setup script
        public const string SetupAudioPlayer = "sp_insert('{0}');";

        // Sub Activity VPATH

        const string CONTROL_VPATH_GRAMMAR_PRACTICE_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/SentencePractice/SentencePracticeSubActivity.ascx";		// Control protesi for sub activity

        // SubActivity Buttons CssClass
        const string CSSCLASS_FIRSTBUTTON_INACTIVE = "first";
        const string CSSCLASS_MIDDLEBUTTON_INACTIVE = "middle";
        const string CSSCLASS_LASTBUTTON_INACTIVE = "last";

        /// <summary>
        /// CSS class given to the instruction screen helper in SetHelpInfoOnScreen.
        /// </summary>
        const string ScreenHelperClass = "screenHelper";
        const string TooltipOnButtonClass = "tooltipOnButton";

        struct StateName
        {
            public const string KeyboardCharacters = "KeyboardCharacters";
            public const string SampleSolutionSentences = "SampleSolutionSentences";
            public const string SampleActivityId = "SampleActivityId";
            public const string SampleSourceSentence = "SampleSourceSentence";
        }

        struct ObjectIdPrefix
        {
            public const string SubActivityIndex = "sample";
        }

        #endregion

        #region Locals

        /// <summary>
        /// Sample exercise stored by OnActivityDataLoaded and rendered by LoadControls through
        /// SetSampleData; it stays null until activity data has loaded.
        /// </summary>
        SubActivityPractice sample;
        protected TooltipControl tooltipOnButton;
        protected Label lblTitle;
        protected Toolbar tmmToolbar;
        protected Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Label lblSampleQuestion;
        protected Label lblSampleSolution;
        protected PrimaryGrammarLinks primaryGrammarLinks;
        protected Panel pnlSubActivity;
        protected Panel pnlContent;
        protected SoundPlayerCtrl SoundPlayerCtrl1;
        protected PopupMenu secondaryGrammarLink;

        #endregion

        #region Properties

        /// <summary>
        /// Title shown with the primary grammar links; BindPrimaryLinks fills it only while it is
        /// null or empty, so once a non-empty title is set on this instance, later bindings keep
        /// it.
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        #endregion

        #region Activity Control members

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <returns></returns>
        public override string ActivityTitle
        {
            get { return this.lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets the toolbar.
        /// </summary>
        /// <returns></returns>
        public Toolbar Toolbar
        {
            get { return this.tmmToolbar; }
        }


        /// <summary>
        /// Renders the sample question and the first of its solution sentences as HTML in the
        /// translation language, so SolutionSentences must hold at least one sentence and any
        /// further ones are not shown. A null sample leaves both labels as they were.
        /// </summary>
        void SetSampleData(SubActivityPractice sample)
        {
            if (sample == null)
            {
                // No sample to fill
                return;
            }

            string trad = this.TranslationLanguage;
            // ActivityExtender must already be assigned, which InitControlProperties does, because
            // its SetLinks method is bound here to add word links to the generated HTML.
            SetLinksMethod hmet = ActivityExtender.SetLinks;

            this.lblSampleQuestion.Text = LearningUtility.GetSentenceHtml(sample.SourceSentence, trad, hmet);
            this.lblSampleSolution.Text = LearningUtility.GetSentenceHtml(sample.SolutionSentences[0], trad, hmet);

        }

        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity to load</param>
        void SetHelpInfoOnScreen(ActivitySentencePractice activity)
        {
            // The instruction label gets the synthetic text and the helper's own label is a fixed
            // localized string, while the tip title, tip text and detailed text all come from the
            // activity's instruction.
            Instruction instruction = activity.Instruction;
            this.lblInstructions.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Keeps only Primary-level links, in their original order, and binds them with a title.
        /// Example: links [Secondary "A", Primary with empty title, Primary "B"] bind the last two
        /// links with title "B", because an empty title does not end the search. With no primary
        /// links, an empty collection is bound and the title keeps its earlier value, which is null
        /// on a first call.
        /// </summary>
        private void BindPrimaryLinks(System.Collections.ObjectModel.Collection<Link> activityLinks)
        {
            System.Collections.ObjectModel.Collection<Link> primaryLinks = new Collection<Link>();
            foreach (Link link in activityLinks)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    primaryLinks.Add(link);
                    if (this.PrimaryLinkTitle == string.Empty || this.PrimaryLinkTitle == null)
                    {
                        this.PrimaryLinkTitle = link.Title;
                    }
                }
            }
            this.primaryGrammarLinks.PrimaryLinkItems = primaryLinks;
            this.primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        /// <summary>
        /// Registers the sound-player script resource, then a startup script that calls sp_insert
        /// with the player's component path. The key is a fresh GUID each time, so ScriptManager
        /// never treats two registrations as duplicates and every call emits the script again.
        /// </summary>
        public void RegistorSoundPlayer()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string s = string.Format(CultureInfo.CurrentUICulture, SetupAudioPlayer, ComponentFilePath.SoundPlayer);

            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), s, true);
        }

        /// <summary>
        /// Sets localized texts on the extender created in InitControlProperties; the as-cast
        /// yields null if ActivityExtender is not a SentencePracticeActivityExtender, so this must
        /// run after InitControlProperties.
        /// </summary>
        private void SetGrammarLinks()
        {
            SentencePracticeActivityExtender extender = this.ActivityExtender as SentencePracticeActivityExtender;
            extender.GrammarSheetItemText = LocalizationUtility.GetResourceString("STR_GRAMMAR_EXPLANATIONS_LINKED_TO_WORD");
            extender.GrammarLinkWindowTitle = LocalizationUtility.GetResourceString("STR_CLOSE");
        }


        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void InitControlProperties()
        {
            // Call Base Class Initiliaze Control
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            // Set activity title
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_EXO_TYPE12");

            // Initiliaze Toolbar
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            this.tmmToolbar.ModeBottomElementId = this.pnlContent.ClientID;

            // Gives the information panel a back reference to this control.
            this.activityInformation.ActivityControl = this;

            // Subractivities initialization
            this.SubActivityVirtualPath = CONTROL_VPATH_GRAMMAR_PRACTICE_SUBACTIVITY;
            this.CurrentSubActivityIndex = 0;
            // Data and control limits per page both equal SubActivityCount, so all subactivities
            // are loaded and shown on one page.
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
            this.MaxSubActivityControlNumberPerPage = this.SubActivityCount;
            this.SubActivityContainer = this.pnlSubActivity;

            // Activity extender
            this.ActivityExtender = new SentencePracticeActivityExtender();
            // Set right after the extender is created; primaryGrammarLinks is then given its
            // BehaviorID, and SetGrammarLinks, SetSampleData and each subactivity's LoadData later
            // use this same instance.
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;

            this.primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            this.primaryGrammarLinks.ActivityExtenderId = this.ActivityExtender.BehaviorID;
            // Runs on every initialization, and each run adds another startup script because of
            // the GUID key.
            RegistorSoundPlayer();
        }


        /// <summary>
        /// Initializes the controls.
        /// </summary>
        public override void LoadControls()
        {
            // Call Base Class Initiliaze Control
            base.LoadControls();
            // Renders the sample stored by OnActivityDataLoaded; if that has not run yet, the
            // sample is null and the sample labels are not filled.
            SetSampleData(sample);
            SetGrammarLinks();
        }

        /// <summary>
        /// Called When Activity Data is Loaded
        /// </summary>
        /// <param name="control">The sender.</param>
        /// <param name="e">The <see cref="Selvivik.TellMeMore.Web.Common.LoadActivityDataEventArgs&lt;Selvivik.TellMeMore.BusinessData.Content.SentencePractice.ActivitySentencePractice&gt;"/> instance containing the event data.</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivitySentencePractice> e)
        {
            // Call Base Class OndActivityDataLoaded
            base.OnActivityDataLoaded(control, e);

            //
            // Init params
            //
            try
            {
                // All three steps share one try block: a PresentationException from the help or
                // link step goes to ExceptionHandler and the remaining steps are skipped, while
                // the sample is already stored. Other exception types propagate.
                this.sample = e.ActivityInstance.Sample;
                this.SetHelpInfoOnScreen(e.ActivityInstance);
                this.BindPrimaryLinks(e.ActivityInstance.Links);
               }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Called When a Subactivity Data is Loaded
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Selvivik.TellMeMore.Web.Common.SubActivityDataLoadedEventArgs&lt;Selvivik.TellMeMore.BusinessData.Content.SentencePractice.SubActivitySentencePractice&gt;"/> instance containing the event data.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivitySentencePractice> e)
        {
            // Call Base Class OndActivityDataLoaded
            base.OnSubActivityDataLoaded(sender, e);

            //
            // Init each subactivity control
            //
            for (int i = 0; i < e.SubActivityControls.Count; i++)
            {
                // Controls and data are paired by position i, so SubActivityDataCollection needs
                // at least as many items as SubActivityControls; a control of another type is
                // skipped and its data item is not loaded.
                SentencePracticeSubActivity c = e.SubActivityControls[i] as SentencePracticeSubActivity;

                if (c != null)
                {
                    SubActivitySentencePractice d = e.SubActivityDataCollection[i];

                    c.LoadData(d);
                    // The position is exposed to the client script as subActivityDataIndex.
                    c.SubActivityDataIndex = i;
                    // KeyboardCharacters comes from the base ActivityControl; the subactivity's
                    // setter also passes the characters on to its soft keyboard.
                    c.KeyboardCharacters = this.KeyboardCharacters;
                }
            }

            // Set foucs on first subactivity
            (e.SubActivityControls[0] as SentencePracticeSubActivity).Focus = true;
        }


        #endregion
    }
}
