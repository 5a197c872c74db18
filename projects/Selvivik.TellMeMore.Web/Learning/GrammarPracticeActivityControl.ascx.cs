/*
 * Runs a grammar practice activity screen on top of the generic ActivityControl, which drives the
 * lifecycle and calls the overrides here. InitControlProperties sets up the title, the toolbar
 * tools and the sub-activity layout, creates a GrammarPracticeActivityExtender and registers the
 * sound player script. OnActivityDataLoaded keeps the activity's sample in a field, fills the
 * instruction and help labels and binds the primary grammar links. LoadControls gives the extender
 * its localized texts and renders whatever sample is stored at that moment.
 * OnSubActivityDataLoaded hands each data item to the sub-activity control at the same position.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarPractice;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class <see cref="GrammarPracticeActivityControl"/>
    /// </summary>
    public partial class GrammarPracticeActivityControl : ActivityControl<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>
    {
        #region Const string

        /// <summary>
        /// Defines the set up audio player
        /// </summary>
        public const string SetupAudioPlayer =
              "sp_insert('{0}');";

        /// <summary>
        /// Defines the CONTROL_VPATH_GRAMMAR_PRACTICE_SUBACTIVITY
        /// </summary>
        private const string CONTROL_VPATH_GRAMMAR_PRACTICE_SUBACTIVITY = "~/Objects/UserControls/Learning/Training/GrammarPractice/GrammarPracticeSubActivity.ascx";

        /// <summary>
        /// Defines the CSSCLASS_FIRSTBUTTON_INACTIVE
        /// </summary>
        private const string CSSCLASS_FIRSTBUTTON_INACTIVE = "first";

        /// <summary>
        /// Defines the CSSCLASS_MIDDLEBUTTON_INACTIVE
        /// </summary>
        private const string CSSCLASS_MIDDLEBUTTON_INACTIVE = "middle";

        /// <summary>
        /// Defines the CSSCLASS_LASTBUTTON_INACTIVE
        /// </summary>
        private const string CSSCLASS_LASTBUTTON_INACTIVE = "last";

        /// <summary>
        /// class name of the helpInformation control.
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";

        /// <summary>
        /// Button CSS define
        /// </summary>
        private const string TooltipOnButtonClass = "tooltipOnButton";

        #endregion

        #region Variables
        
        /// <summary>
        /// Nested struct used only to group a const name, read as ObjectIdPrefix.SubActivityIndex;
        /// no instance is needed.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string SubActivityIndex = "sample";
        }
        /// <summary>
        /// Groups const key names under StateName so they read as StateName.X.
        /// </summary>
        private struct StateName
        {
            public const string KeyboardCharacters = "KeyboardCharacters";
            public const string SampleSolutionSentences = "SampleSolutionSentences";
            public const string SampleActivityId = "SampleActivityId";
            public const string SampleSourceSentence = "SampleSourceSentence";
        }
        /// <summary>
        /// Written in OnActivityDataLoaded and read in LoadControls, so it carries the sample
        /// between those two callbacks; while it is still null, SetSampleData shows nothing.
        /// </summary>
        private SubActivityPractice sample;

        #endregion

        #region Private properties

        /// <summary>
        /// Gets or sets the primary link title.
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        #endregion

        #region Override properties

        /// <summary>
        /// Gets or sets the Activity title.
        /// </summary>
        public override string ActivityTitle 
        {
            // The title has no backing field of its own; it lives in lblTitle, so it reads and
            // writes the label directly.
            get
            {
                return lblTitle.Text;
            }

            set
            {
                lblTitle.Text = value;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets toolbar
        /// </summary>
        public Toolbar Toolbar
        {
            // Exposes the designer-declared toolbar so other code can reach its buttons and menus.
            get
            {
                return tmmToolbar;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// display the sample.
        /// </summary>
        /// <param name="sample">the sample data.</param>
        private void SetSampleData(SubActivityPractice sample)
        {
            if (sample == null)
            {
                return;
            }

            // The delegate is bound to the current ActivityExtender, so InitControlProperties must
            // already have created the extender before this runs.
            SetLinksMethod setLinksMethod = new SetLinksMethod(ActivityExtender.SetLinks);
            // Read once so the question and the solution are rendered with the same language.
            string language = TranslationLanguage;
            lblSampleQuestion.Text = LearningUtility.GetSentenceHtml(sample.SourceSentence,
                                                                     language, setLinksMethod);

            // Only the first solution sentence is shown, so SolutionSentences must hold at least
            // one item or this indexing throws.
            lblSampleSolution.Text = LearningUtility.GetSentenceHtml(sample.SolutionSentences[0],
                                                                     language, setLinksMethod);
        }

        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(ActivityGrammarPractice activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Binds the primary grammar links.
        /// </summary>
        /// <param name="activityLinks">The links.</param>
        private void BindPrimaryLinks(Collection<Link> activityLinks)
        {
            // The local has the same name as the designer field, which is why the field is reached
            // as this.primaryGrammarLinks below.
            Collection<Link> primaryGrammarLinks = new Collection<Link>();
            foreach (Link currentLink in activityLinks)
            {
                if (currentLink.LevelOfLink == LinkLevel.Primary)
                {
                    primaryGrammarLinks.Add(currentLink);
                    // The title is taken from the first primary link whose title is non-empty and
                    // is not overwritten later. For links [Secondary "A", Primary "", Primary
                    // "B"], the empty title fails the check, so "B" becomes the title.
                    if (PrimaryLinkTitle == string.Empty || PrimaryLinkTitle == null)
                    {
                        PrimaryLinkTitle = currentLink.Title;
                    }
                }
            }
            this.primaryGrammarLinks.PrimaryLinkItems = primaryGrammarLinks;
            this.primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }

        /// <summary>
        /// Registors the sound player.
        /// </summary>
        public void RegistorSoundPlayer()
        {
            // The script resource is registered before the startup script that calls sp_insert.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            const string script = SetupAudioPlayer;
            // Fills the {0} in SetupAudioPlayer with the sound player component path, giving
            // sp_insert('<path>');.
            String setupAudioPlayer = string.Format(CultureInfo.CurrentUICulture, script, ComponentFilePath.SoundPlayer);
            // A fresh Guid key keeps ScriptManager from merging registrations, so every call emits
            // its own script, wrapped in script tags because the last argument is true.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(),
                                                setupAudioPlayer, true);
        }

        /// <summary>
        /// Sets the grammar links.
        /// </summary>
        private void SetGrammarLinks()
        {
            // The 'as' cast yields null unless InitControlProperties assigned a
            // GrammarPracticeActivityExtender, and the next line depends on it.
            GrammarPracticeActivityExtender extender = ActivityExtender as GrammarPracticeActivityExtender;
            extender.GrammarSheetItemText = LocalizationUtility.GetResourceString("STR_GRAMMAR_EXPLANATIONS_LINKED_TO_WORD");
            extender.GrammarLinkWindowTitle = LocalizationUtility.GetResourceString("STR_CLOSE");
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// init a control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Flag read by the base class that governs when sub-activities are loaded.
            this.LoadsSubActivitiesOnEachLoad = true;

            // init default properties.
            ActivityTitle = LocalizationUtility.GetResourceString("STR_GRAMMAR_PRACTICE");
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            tmmToolbar.ModeBottomElementId = pnlContent.ClientID;

            // bind the data. 
            activityInformation.ActivityControl = this;

            // init the sub activity properties.
            SubActivityVirtualPath = CONTROL_VPATH_GRAMMAR_PRACTICE_SUBACTIVITY;
            CurrentSubActivityIndex = 0;
            // Data and control counts per page both equal SubActivityCount, so all sub-activities
            // fit on one page, starting from index 0.
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            MaxSubActivityControlNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;

            // The extender must exist before its ClientID and BehaviorID are read in the following
            // lines.
            ActivityExtender = new GrammarPracticeActivityExtender();
            ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;

            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            // The links control gets the extender's BehaviorID so that the two can be joined on
            // the client.
            primaryGrammarLinks.ActivityExtenderId = ActivityExtender.BehaviorID;

            // The sound player script is registered once per initialization of the control.
            RegistorSoundPlayer();
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            // The base loads the controls first; the extender texts and the sample are applied
            // afterwards.
            base.LoadControls();
            
            //set the grammar links
            SetGrammarLinks();

            //Set the sample data.
            SetSampleData(sample);
        }

        /// <summary>
        /// Called when activity data loaded.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="e">Arguments.</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityGrammarPractice> e)
        {
            // The base handles the data first; the handlers below only add the grammar-specific
            // parts.
            base.OnActivityDataLoaded(control, e);

            try
            {
                // The sample is stored before the helpers run, so it is kept even if a later step
                // throws.
                sample = e.ActivityInstance.Sample;
                SetHelpInfoOnScreen(e.ActivityInstance);
                BindPrimaryLinks(e.ActivityInstance.Links);
            }
            catch (Selvivik.Web.PresentationException ex)
			{
                // Only PresentationException is handed to the handler here; any other exception
                // propagates to the caller.
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Called when subactivity data loaded.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the data.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGrammarPractice> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Load all subactivity data.
            for (int i = 0; i < e.SubActivityControls.Count; i++)
            {
                // Controls and data are paired by index i, so the data collection must hold at
                // least as many items as there are controls.
                GrammarPracticeSubActivity gpControl = e.SubActivityControls[i] as GrammarPracticeSubActivity;

                // Controls of any other type are skipped, and their data items are left unused.
                if (gpControl != null)
                {
                    SubActivityGrammarPractice sagp = e.SubActivityDataCollection[i];

                    // The data is loaded first, then the control gets its index and the shared
                    // keyboard characters.
                    gpControl.LoadData(sagp);

                    // set the sub activity data index.
                    gpControl.SubActivityDataIndex = i;

                    // set the keyboardCharacters
                    gpControl.KeyboardCharacters = KeyboardCharacters;
                }
            }

            (e.SubActivityControls[0] as GrammarPracticeSubActivity).Focus = true;
        }

        #endregion
    }
}
