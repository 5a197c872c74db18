/*
 * Drives the text mixed-words activity page. At initialization it sets the localized title, the
 * toolbar tools, the sound player startup script and a single sub-activity slot. When activity
 * data arrives it shows the instruction. When sub-activity data arrives it turns the first
 * sub-activity's words into two parallel collections and stores them in ObjectState with the grid
 * letters and title. Sub-activity controls read those values back through the public properties
 * when they bind. Words holds positioned words carrying their normal transcription; WordsList
 * holds the same positions carrying a sentence and a localized placeholder text.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;

    using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
    using Selvivik.TellMeMore.BusinessData.Content.MixedWords;
    using Selvivik.TellMeMore.BusinessData.Content.MixedWordsText;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.WebControls.Learning.Common;
    using Selvivik.Web.WebControls;
    
    /// <summary>
    /// MixedWordsTextActivityControl
    /// </summary>
    public partial class MixedWordsTextActivityControl : ActivityControl<BpMixedWordsText, ActivityMixedWordsText, SubActivityMixedWordsText>
    {
        /// <summary>
        /// Const Cotrol Vitual Path
        /// </summary>
        private const string CONTROL_VPATH_MIXEDWORDS_TRANSLATION = "~/Objects/UserControls/Learning/Training/MixedWords/MixedWordsTextSubActivityControl.ascx";
        
        /// <summary>
        /// ScreenHelperClass.
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";

        /// <summary>
        /// TooltipOnButtonClass.
        /// </summary>
        private const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// Const string ACTIVITY_GRIDLETTERS_KEY.
        /// </summary>
        private const string ACTIVITY_GRIDLETTERS_KEY = "ActivityGridLetterskey";

        /// <summary>
        /// Const string ACTIVITY_WORDS_KEY.
        /// </summary>
        private const string ACTIVITY_WORDS_KEY = "ActivityWordskey";

        /// <summary>
        /// Const string ACTIVITY_WORDSLIST_KEY.
        /// </summary>
        private const string ACTIVITY_WORDSLIST_KEY = "ActivityWordsListkey";

        /// <summary>
        /// Const string ACTIVITY_TITLE_KEY.
        /// </summary>
        private const string ACTIVITY_TITLE_KEY = "ActivityTitlekey";

        /// <summary>
        /// Gets or sets GridLetters.
        /// </summary>
        public Collection<string> GridLetters
        {
            get
            {
                // A missing key means OnSubActivityDataLoaded has not stored the grid yet, so
                // readers get null rather than an empty collection.
                if (!this.ObjectState.ContainsKey(ACTIVITY_GRIDLETTERS_KEY))
                {
                    return null;
                }

                return (Collection<string>)this.ObjectState[ACTIVITY_GRIDLETTERS_KEY];
            }

            set
            {
                this.ObjectState[ACTIVITY_GRIDLETTERS_KEY] = value;
            }
        }

        /// <summary>
        /// Gets or sets Words.
        /// </summary>
        public Collection<Selvivik.TellMeMore.WebControls.Learning.Word> Words
        {
            get
            {
                // Same pattern as GridLetters: this is null until sub-activity data has been
                // loaded.
                if (!this.ObjectState.ContainsKey(ACTIVITY_WORDS_KEY))
                {
                    return null;
                }

                return (Collection<Selvivik.TellMeMore.WebControls.Learning.Word>)this.ObjectState[ACTIVITY_WORDS_KEY];
            }

            set
            {
                this.ObjectState[ACTIVITY_WORDS_KEY] = value;
            }
        }

        /// <summary>
        /// Gets or sets WordsList.
        /// </summary>
        public Collection<Selvivik.TellMeMore.WebControls.Learning.Word> WordsList
        {
            get
            {
                // Null until sub-activity data has been loaded, like Words.
                if (!this.ObjectState.ContainsKey(ACTIVITY_WORDSLIST_KEY))
                {
                    return null;
                }

                return (Collection<Selvivik.TellMeMore.WebControls.Learning.Word>)this.ObjectState[ACTIVITY_WORDSLIST_KEY];
            }

            set
            {
                this.ObjectState[ACTIVITY_WORDSLIST_KEY] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Title of result.
        /// </summary>
        public string SubTitle
        {
            get
            {
                // Unlike the collection properties, the title falls back to an empty string, so a
                // label bound before data loads shows nothing instead of receiving null.
                if (!this.ObjectState.ContainsKey(ACTIVITY_TITLE_KEY))
                {
                    return string.Empty;
                }

                return (string)this.ObjectState[ACTIVITY_TITLE_KEY];
            }
            
            set
            {
                this.ObjectState[ACTIVITY_TITLE_KEY] = value;
            }
        }

        /// <summary>
        /// Set the help(instruction on activity.) information
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityMixedWordsText activity)
        {
            Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;
            // A null Instruction would throw NullReferenceException on the line above. The
            // synthetic text goes to the label, while the tip title, tip text and detailed text go
            // to the screen helper, whose own caption is a localized resource.
            this.lblInstruction.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;

            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }
        
        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            // Base initialization runs first. The localized title is then also copied into
            // ActivityTitle, so both hold the same string.
            base.InitControlProperties();
            this.lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_MIXED_WORDS");
            this.ActivityTitle = this.lblActivityTitle.Text;
            
            // Initialize Toolbar.
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            // Conjugation, grammar, pronunciation and play-sound tools are all made visible on the
            // toolbar.
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Sub-activity controls are loaded from this virtual path into pnlSubActivity, and at
            // most one is shown per page.
            this.SubActivityVirtualPath = CONTROL_VPATH_MIXEDWORDS_TRANSLATION;
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = this.pnlSubActivity;

            // Register the Sound Player Ressources.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // Setting the SoundPlayer path attribute.
            string script = string.Format(
                CultureInfo.CurrentUICulture,
                "sp_insert('{0}');",
                ComponentFilePath.SoundPlayer);

            // Register the call to the script in the WebControl.
            System.Web.UI.ScriptManager.RegisterStartupScript(
                this,
                this.GetType(),
                Guid.NewGuid().ToString(),
                script,
                true);
            // The startup script above is registered under a fresh GUID key, so ScriptManager
            // never deduplicates it across registrations. A new extender is created here;
            // LoadControls fills in its title client ID, and sub-activity controls pass its
            // SetLinks to their word lists, so it has to exist before they bind.
            this.ActivityExtender = new ActivityExtender();
            // activityInformation is given a back-reference to this control.
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Load the extender information.
        /// </summary>
        public override void LoadControls()
        {
            // This hands the title label's client ID to the extender that InitControlProperties
            // created.
            this.ActivityExtender.ActivityTitleClientId = this.lblActivityTitle.ClientID;
        }

        /// <summary>
        /// Gets the activity data loaded.
        /// </summary>
        /// <param name="activityControl">Activity conrol.</param>
        /// <param name="e">Load ActivityData event.</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityMixedWordsText> e)
        {
            // The base handler runs before the instruction is pushed to the screen.
            base.OnActivityDataLoaded(activityControl, e);
            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Gets the Sub activity data loaded.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">event sub activity data load.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMixedWordsText> e)
        {            
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first sub-activity entry is used, which fits the limit of one sub-activity
            // per page. An empty collection throws when it is indexed.
            this.GridLetters = e.SubActivityDataCollection[0].GridLetters;
            int wordNumber = e.SubActivityDataCollection[0].Words.Count;
            
            this.SubTitle = e.SubActivityDataCollection[0].Title;

            // Both collections are replaced rather than appended to, so reloading data never
            // accumulates words from an earlier load.
            this.Words = new Collection<Selvivik.TellMeMore.WebControls.Learning.Word>();
            this.WordsList = new Collection<Selvivik.TellMeMore.WebControls.Learning.Word>();

            // Each source word yields two web words that share column, length, line, orientation
            // and index i, so they can be matched position by position. For three source words,
            // Words and WordsList each end up with indexes 0, 1 and 2.
            for (int i = 0; i < wordNumber; i++)
            {
                Selvivik.TellMeMore.BusinessData.Content.Crosswords.Word word = e.SubActivityDataCollection[0].Words[i];
                // The grid-side word is built with a null sentence.
                Selvivik.TellMeMore.WebControls.Learning.Word crosswordWord = new Selvivik.TellMeMore.WebControls.Learning.Word(word.Column, word.Length, word.Line, i, word.OrientationOfText, null);
                // The word's own text, as the reader writes it (Readable) and the audio twin reads it.
                crosswordWord.AudioDiffusionWord = word.WordInformation.Transcriptions[Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType.Normal];
                this.Words.Add(crosswordWord);

                // The list-side word gets a Sentence built from the word information: a new Medium
                // with the same audio type and reference, plus the id, transcriptions and
                // translation.
                Sentence sentence = new Sentence();
                sentence.Audio = new Medium(word.WordInformation.Audio.MediumType, word.WordInformation.Audio.Reference);                
                sentence.Id = word.WordInformation.Id;
                sentence.Transcriptions = word.WordInformation.Transcriptions;
                sentence.Translation = word.WordInformation.Translation;

                Selvivik.TellMeMore.WebControls.Learning.Word crosswordWord2 = 
                    new Selvivik.TellMeMore.WebControls.Learning.Word(
                    word.Column,
                    word.Length,
                    word.Line,
                    i,
                    word.OrientationOfText,
                    sentence);

                // The list entry shows a localized placeholder instead of the word itself, while
                // the grid-side word holds the normal transcription.
                crosswordWord2.AudioDiffusionWord = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_CROSSWORD_word");
                this.WordsList.Add(crosswordWord2);
            }
        }
    }
}
