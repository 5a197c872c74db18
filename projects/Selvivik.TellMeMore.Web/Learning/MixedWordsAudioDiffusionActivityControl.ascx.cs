/*
 * Activity control that hosts one mixed-words audio-diffusion sub-activity per page.
 * InitControlProperties sets the title, toolbar tools, sub-activity control path and container,
 * and registers the sound player with a startup script. OnActivityDataLoaded fills the instruction
 * and help text. OnSubActivityDataLoaded saves the grid letters, the title and two parallel word
 * collections in ObjectState. In Words each entry holds the word's Normal transcription; in
 * WordsList each entry carries the full sentence data but shows a localized resource string in
 * place of the word.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class MixedWordsAudioDiffusionActivityControl : ActivityControl<BpMixedWordsAudioDiffusion, ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>
    {
        #region Constants

        /// <summary>
        /// Virtual path assigned to SubActivityVirtualPath, which loads the sub-activity user
        /// control.
        /// </summary>
        private const string CONTROL_VPATH_MIXEDWORDS_TRANSLATION = "~/Objects/UserControls/Learning/Training/MixedWords/MixedWordsAudioDiffusionSubActivityControl.ascx";
        private const string ScreenHelperClass = "screenHelper";
        private const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// ObjectState keys; each property below returns null when its key is missing, except
        /// SubTitle, which returns an empty string.
        /// </summary>
        private const string ACTIVITY_GRIDLETTERS_KEY = "ActivityGridLetterskey";

        private const string ACTIVITY_WORDS_KEY = "ActivityWordskey";
        private const string ACTIVITY_WORDSLIST_KEY = "ActivityWordsListkey";

        private const string ACTIVITY_TITLE_KEY = "ActivityTitlekey";
        

        #endregion Constants

        #region Declarations

        protected TooltipControl tooltipOnButton;
        protected SelvivikLabel lblActivityTitle;
        protected Toolbar tmmToolbar;
        protected SelvivikLabel lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        #endregion Declarations

        public Collection<string> GridLetters 
        { 
            get
            {
                if (!ObjectState.ContainsKey(ACTIVITY_GRIDLETTERS_KEY))
                {
                    return null;
                }

                return (Collection<string>)ObjectState[ACTIVITY_GRIDLETTERS_KEY];   
            }
            set
            {
                ObjectState[ACTIVITY_GRIDLETTERS_KEY] = value;
            }
        }

        public Collection<Word> Words
        {
            get
            {
                if (!ObjectState.ContainsKey(ACTIVITY_WORDS_KEY))
                {
                    return null;
                }

                return (Collection<Word>)ObjectState[ACTIVITY_WORDS_KEY];   
            }
            set
            {
                ObjectState[ACTIVITY_WORDS_KEY] = value;
            }
        }

        public Collection<Word> WordsList
        {
            get
            {
                if (!ObjectState.ContainsKey(ACTIVITY_WORDSLIST_KEY))
                {
                    return null;
                }

                return (Collection<Word>)ObjectState[ACTIVITY_WORDSLIST_KEY];   
            }
            set
            {
                ObjectState[ACTIVITY_WORDSLIST_KEY] = value;
            }
        }

        public string SubTitle
        {
            get
            {
                if (!ObjectState.ContainsKey(ACTIVITY_TITLE_KEY))
                {
                    return string.Empty;
                }

                return (string)ObjectState[ACTIVITY_TITLE_KEY];   
            }
            set
            {
                ObjectState[ACTIVITY_TITLE_KEY] = value;
            }
        }

        #region Private Methods

        /// <summary>
        /// Puts the instruction's synthetic text in the label and its tip title, tip text and
        /// detailed text on the screen helper.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityMixedWordsAudioDiffusion activity)
        {
            Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;

            lblInstruction.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        #endregion Private Methods

        #region Cascading Inherited Methods

        /// <summary>
        /// Used to initialize the activity's control properties
        /// </summary>
        protected override void InitControlProperties()
        {
            // Base initialisation runs first; the assignments below then set this activity's
            // specifics.
            base.InitControlProperties();

            // Define the activity's title
            lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_MIXED_WORDS");
            // ActivityTitle mirrors the localized label text.
            ActivityTitle = lblActivityTitle.Text;

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible=true;

            SubActivityVirtualPath = CONTROL_VPATH_MIXEDWORDS_TRANSLATION;

            // Only one sub-activity control per page, which matches OnSubActivityDataLoaded
            // reading only item 0.
            MaxSubActivityControlNumberPerPage = 1;

            // Assign the SubActivityContainer
            SubActivityContainer = pnlSubActivity;

            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // Builds a call such as sp_insert('<sound player path>'). The new Guid key makes every
            // registration distinct, so a repeated call is not merged with an earlier one.
            string callbackCode = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), callbackCode, true);
            // LoadControls writes to ActivityExtender, so it relies on this assignment having run
            // first.
            ActivityExtender = new ActivityExtender();
            activityInformation.ActivityControl = this;
        }

        #endregion Cascading Inherited Methods

        public override void LoadControls()
        {
           
            // Hands the title label's client ID to the extender for client-side use.
            ActivityExtender.ActivityTitleClientId = lblActivityTitle.ClientID;
       }
        #region Events

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityMixedWordsAudioDiffusion> e)
        {
            // Base handling runs first, then the screen help is filled from the loaded activity.
            base.OnActivityDataLoaded(activityControl, e);

            SetHelpInfoOnScreen(e.ActivityInstance);
        }


        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMixedWordsAudioDiffusion> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first sub-activity data item is read.
            GridLetters = e.SubActivityDataCollection[0].GridLetters;
            int nbrWords = e.SubActivityDataCollection[0].Words.Count;
            SubTitle = e.SubActivityDataCollection[0].Title;

            // Both collections are rebuilt on every load, and the loop index i ties Words[i] to
            // WordsList[i].
            Words = new Collection<Word>();
            WordsList = new Collection<Word>();
            for (int i = 0; i < nbrWords; i++)
            {
                BusinessData.Content.Crosswords.Word word = e.SubActivityDataCollection[0].Words[i];

                // Grid position and orientation come from the data; no sentence is attached here,
                // and only the Normal transcription is kept.
                Word w = new Word(word.Column, word.Length, word.Line, i, word.OrientationOfText, null);
                w.AudioDiffusionWord = word.WordInformation.Transcriptions[Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType.Normal];
                Words.Add(w);

                Sentence s = new Sentence();
                // A new Medium is built from the audio's type and reference rather than reusing
                // the data object.
                s.Audio = new Medium(word.WordInformation.Audio.MediumType, word.WordInformation.Audio.Reference);
                s.Id = word.WordInformation.Id;
                s.Transcriptions = word.WordInformation.Transcriptions;
                s.Translation = word.WordInformation.Translation;

                Word w1 = new Word(word.Column, word.Length, word.Line, i, word.OrientationOfText, s);
                // Takes a localized resource string instead of the word's transcription, while the
                // attached sentence still carries the audio, ID, transcriptions and translation.
                w1.AudioDiffusionWord = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_CROSSWORD_word");
                WordsList.Add(w1);
            }
        }


        #endregion Events
    }
}
