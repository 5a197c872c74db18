/*
 * Drives the audio crossword activity page: it sets up the page and a single sub-activity control,
 * then turns the loaded sub-activity data into crossword words for that control.
 * InitControlProperties sets the titles, the toolbar tools, the sub-activity path and paging, and
 * registers the sound player script. When activity data arrives, OnActivityDataLoaded fills the
 * instructions area and stores the grid dimension in control state. When sub-activity data
 * arrives, OnSubActivityDataLoaded converts every item through LoadData into a Word and hands the
 * whole list to the first sub-activity control before asking it to build itself.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls.Learning.Common;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The generic arguments bind this control to the audio crossword business process, activity
    /// and sub-activity data types that the base class loads.
    /// </summary>
    public class CrosswordsAudioDiffusionActivityControl : ActivityControl<BpCrosswordsAudioDiffusion, ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>
    {
        #region Constants

        /// <summary>
        /// Id prefix of dynamically rendered objects
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const String SubActivityPrefix = "s";
            public const String GridPrefix = "g";
            public const String HorizontalListPrefix = "h";
            public const String VerticalListPrefix = "v";
            public const String WordItemPrefix = "i";

        }

        /// <summary>
        /// Holds the state names of control
        /// </summary>
        private struct StateName
        {
            public const String CrosswordsGridDimension = "CrosswordsGridDimension";
            public const String ShowSolution = "ShowSolution";
        }

        /// <summary>
        /// Virtual path of the sub-activity control
        /// </summary>
        private const String CONTROL_VPATH_CROSSWORDS_TRANSLATION = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsAudioDiffusionSubActivityControl.ascx";

        /// <summary>
        /// cssclass for correction button
        /// </summary>
        private const String CSSCLASS_CORRECTION_BUTTON = "crosswordsCorrectionButton";

        /// <summary>
        /// cssclass for solution button
        /// </summary>
        private const String CSSCLASS_SOLUTION_BUTTON = "crosswordsSolutionButton";

        /// <summary>
        /// cssclass for correction disable button
        /// </summary>
        private const String CSSCLASS_CORRECTION_DISABLE_BUTTON = "crosswordsCorrectionDisableButton";

        /// <summary>
        /// Outputs requested screen help text.
        /// </summary>
        private const String ScreenHelperClass = "screenHelper";

        /// <summary>
        /// tooltip on the button
        /// </summary>
        private const String TooltipOnButtonClass = "tooltipOnButton";
        #endregion


        #region Variables
        #endregion


        #region Controls

        protected TooltipControl tootipOnButton;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected Toolbar tmmToolbar;
        protected System.Web.UI.WebControls.Label lblInstructions;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected SoundPlayerCtrl tmmSoundPlayer;

        #endregion


        #region Properties


        /// <summary>
        /// Gets or sets the crosswords grid dimension.
        /// </summary>
        /// <value>The crosswords grid dimension.</value>
        public int CrosswordsGridDimension
        {
            // Read from control state with 0 as the fallback, so the dimension stays 0 until
            // OnActivityDataLoaded has stored the activity's value.
            get { return GetStateValue<int>("CrosswordsGridDimension", 0); }
            set { SetStateValue("CrosswordsGridDimension", value); }
        }

        /// <summary>
        /// Gets the activity title.
        /// </summary>
        public override String ActivityTitle
        {
            // Title and description are backed directly by the labels, so setting ActivityTitle or
            // ActivityDescription overwrites lblTitle or lblInstructions.
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }


        /// <summary>
        /// Gets the activity description.
        /// </summary>
        public override String ActivityDescription
        {
            get { return lblInstructions.Text; }
            set { lblInstructions.Text = value; }
        }


        /// <summary>
        /// Gets the toolbar.
        /// </summary>
        /// <value>The toolbar.</value>
        public Toolbar Toolbar
        {
            get { return tmmToolbar; }
        }

        #endregion

        /// <summary>
        ///Set Activity Instruction and so on on page in GUI.
        /// </summary>
        /// <param name="activity"></param>
        private void SetHelpInfoOnScreen(ActivityCrosswordsAudioDiffusion activity)
        {
            // The synthetic text goes to the page label, while the tip title, tip text and
            // detailed text go to the screen helper; a null Instruction would throw here.
            Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;
            lblInstructions.Text = instruction.SyntheticText;

            // The helper's visible caption is a fixed resource string, not text from the
            // instruction.
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        #region Overridden Methods

        protected override void InitControlProperties()
        {
            // The base setup runs first, and the assignments below are applied after it.
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            lblTitle.Text = LocalizationUtility.GetResourceString("STR_CROSSWORD_AUDIO");
            ActivityTitle = LocalizationUtility.GetResourceString("STR_CROSSWORD_AUDIO");
            ActivityDescription = LocalizationUtility.GetResourceString("STR_CROSSWORD_AUDIO_CATCHPHRASE");

            // Shows the conjugation, grammar, pronunciation and play-sound tools in the toolbar's
            // pedagogical menu.
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            this.SubActivityVirtualPath = CONTROL_VPATH_CROSSWORDS_TRANSLATION;
            // One sub-activity control per page receives all of the sub-activity data at once,
            // because the data limit equals SubActivityCount; with 8 words, for example, the
            // single grid control gets all 8 items together.
            this.MaxSubActivityControlNumberPerPage = 1;
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount; 
                   
            // Sub-activity controls are placed inside pnlSubActivity.
            this.SubActivityContainer = pnlSubActivity;

            // The player script resource is registered first, then a startup script calls
            // sp_insert with the player component path; the fresh GUID key keeps ScriptManager
            // from treating it as a duplicate of an earlier registration.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            String soundPlayerLoadScript = String.Format(CultureInfo.CurrentUICulture,
            "sp_insert('{0}');", ComponentFilePath.SoundPlayer);

            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), soundPlayerLoadScript, true);

            // The extender takes this control's UniqueID as its ID; LoadControls later gives it
            // the title label's client id.
            this.ActivityExtender = new ActivityExtender();
            this.ActivityExtender.ID = this.UniqueID;

            // Lets the activity information control refer back to this activity control.
            this.activityInformation.ActivityControl = this;        
        }
        #endregion

        protected void tmmScript_Click(object sender, EventArgs e)
        {
          
        }

        protected void tmmTranslation_Click(object sender, EventArgs e)
        {
            // Only reads the first sub-activity control; a PresentationException raised there goes
            // to the shared handler instead of propagating.
            try
            {
                Object subActivityControl = this.SubActivityControls[0];
            }
            catch (Selvivik.Web.PresentationException exception)
            {
                Selvivik.Web.ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Called when [activity data loaded].
        /// </summary>
        /// <param name="activityControl">The ActivityControl.</param>
        /// <param name="e">The <see cref="Selvivik.TellMeMore.Web.Common.LoadActivityDataEventArgs{ActivityCrosswordsAudioDiffusion}"/> instance containing the event data.</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityCrosswordsAudioDiffusion> e)
        {

            // Base handling runs first; then the instructions are shown and the activity's
            // Dimension is converted to int and kept in control state.
            base.OnActivityDataLoaded(activityControl, e);

            SetHelpInfoOnScreen(e.ActivityInstance);

            this.CrosswordsGridDimension = Convert.ToInt32(e.ActivityInstance.Dimension);     
        }

        /// <summary>
        /// Called when [sub activity data loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Selvivik.TellMeMore.Web.Common.SubActivityDataLoadedEventArgs{SubActivityCrosswordsAudioDiffusion}"/> instance containing the event data.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityCrosswordsAudioDiffusion> e)
        {
            base.OnSubActivityDataLoaded(sender, e);          
            // Only the first control is used, matching MaxSubActivityControlNumberPerPage = 1; the
            // as cast yields null for any other control type, and the Words assignment below would
            // then throw.
            CrosswordsAudioDiffusionSubActivityControl activityControl = e.SubActivityControls[0] as CrosswordsAudioDiffusionSubActivityControl;

            Collection<Word> words = new Collection<Word>();
            // Each data item becomes one Word in the same order, so word i comes from item i of
            // the data collection.
            for (int i = 0; i < e.SubActivityDataCollection.Count; i++)
            {
                SubActivityCrosswordsAudioDiffusion subActivityData = e.SubActivityDataCollection[i];
            
                words.Add(this.LoadData(subActivityData, activityControl));      
            }
            
            activityControl.Words = words;
            // The sub-activity controls were loaded before their data: the grid takes its words now.
            activityControl.LoadControls();
        }


        /// <summary>
        /// Builds the crossword word from the sub-activity data.
        /// </summary>
        /// <param name="subActivityData"></param>

        public Word LoadData(SubActivityCrosswordsAudioDiffusion subActivityData, CrosswordsAudioDiffusionSubActivityControl subActivityControl)
        {

            // The crossword word supplies its grid position, length and orientation, and its
            // WordInformation supplies the sentence with translation, transcriptions, id and
            // audio.
            Selvivik.TellMeMore.BusinessData.Content.Crosswords.Word subWord = subActivityData.Word;
            Sentence sentence = new Sentence();

            // A new Medium is built from the audio's type and reference; a word without Audio
            // would throw here.
            Medium audio = new Medium(subWord.WordInformation.Audio.MediumType, subWord.WordInformation.Audio.Reference);

            sentence.Translation = subWord.WordInformation.Translation;
            sentence.Transcriptions = subWord.WordInformation.Transcriptions;
            sentence.Id = subWord.WordInformation.Id;
            sentence.Audio = audio;

          
            // Column, length, line, the sub-activity Index and the orientation are passed in that
            // order, together with the sentence built above.
            var word = new Word(subWord.Column,
                             subWord.Length,
                             subWord.Line,
                             subActivityData.Index, subWord.OrientationOfText, sentence);
            
            // Every word gets the same localized resource text as its AudioDiffusionWord, whatever
            // its content.
            word.AudioDiffusionWord = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_CROSSWORD_word");

            
            return word;
        }

        /// <summary>
        /// Sets the "link mode" presentation.
        /// </summary>
        /// <remarks>
        /// This method must not override any state.
        /// </remarks>
        public override void SetLinkModePresentation()
        {
            // Only visibility and the contextual-help flag change here, so no stored state is
            // touched.
            lblTitle.Visible = false;
            lblInstructions.Visible = false;
            tmmToolbar.DisableContextualHelpOnWord = true;
            tmmToolbar.Visible = false;
        }

        public override void LoadControls()
        {
            // Base loading runs first; then the extender gets the title label's client id so
            // client script can locate the title.
            base.LoadControls();

            this.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
        }
    }
}
