/*
 * Renders one right-word-with-recognition exercise: a sentence with a hole between a left and a
 * right part, a set of word proposals, a solution button and a speech recognition control whose
 * vocabulary is built from the sub-activity's transcriptions. LoadData copies the words, both
 * sentence parts and a joined vocabulary string into private state, then builds the question and
 * the proposals from them. LoadControls rebuilds them from the same state. OnPreRender later sets
 * up the recognition control from the stored vocabulary and the activity's language, mode and
 * threshold, so LoadData must run earlier in the request for the engine to get a vocabulary. The
 * public ClientID-based properties go to the client script object, and its recognition event name
 * is the one the callback processor listens for.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Web;
    using Selvivik.TellMeMore.Ajax.SpeechRecognition;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using AjaxControlToolkit;

    /// <summary>
    /// User control for RightWordWithReco (Right word with recongition) subactivity
    /// </summary>
    [ClientScriptResource(
        "Selvivik.Web.WebControls.RightWordWithRecoSubActivity", 
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RightWord.RightWordWithRecoSubActivity.js")]
    [CallbackProcessor(
        "Selvivik.TellMeMore.Web.Learning.RightWordWithRecoSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    public class RightWordWithRecoSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityRightWordWithReco>
    {
        /// <summary>
        /// Const.
        /// </summary>
        private const string NORECOGNIZED = "Nothing was recognized";

        /// <summary>
        /// _words.
        /// </summary>
        private Collection<Sentence> _words;

        /// <summary>
        /// _leftPart.
        /// </summary>
        private Sentence _leftPart;

        /// <summary>
        /// _rightPart.
        /// </summary>
        private Sentence _rightPart;

        /// <summary>
        /// Ajax control for speech recognition.
        /// </summary>
        protected SpeechRecognition recoCtrl;

        /// <summary>
        /// Label for question. 
        /// </summary>
        protected System.Web.UI.WebControls.Label lblQuestionExplain;

        /// <summary>
        /// Question. 
        /// </summary>
        protected Question tmmQuestion;

        /// <summary>
        /// Label for Choice. 
        /// </summary>
        protected System.Web.UI.WebControls.Label lblChoices;

        /// <summary>
        /// proposal radio group. 
        /// </summary>
        protected ProposalRadioGroup pnlProposal;

        /// <summary>
        /// Solution Button.
        /// </summary>
        protected SelvivikButton btnSolution;

        /// <summary>
        /// Correction Button.
        /// </summary>
        protected SelvivikButton btnCorrection;

        /// <summary>
        /// Message box for speech reco error messages.
        /// </summary>
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;


        /// <summary>
        /// getter: RightWordWithRecoActivityControl.
        /// </summary>
        private RightWordWithRecoActivityControl RightWordActivityControl
        {
            get
            {
                // Hard cast: the owning activity control must be a
                // RightWordWithRecoActivityControl, otherwise an InvalidCastException is thrown.
                return (RightWordWithRecoActivityControl)base.ActivityControl;
            }
        }

        /// <summary>
        /// getter/setter: TranscriptionsForVocabulary.
        /// </summary>
        private string TranscriptionsForVocabulary
        {
            // Holds the separator-joined transcription list built in LoadData and read in
            // DefineSpeechRecognitionComponent; it stays null until LoadData runs.
            get;
            set;
        }

        /// <summary>
        /// getter/setter: Words.
        /// </summary>
        private Collection<Sentence> Words
        {
            get
            {
                return this._words;
            }
            set
            {
                this._words = value;
            }
        }

        /// <summary>
        /// getter/setter: LeftPart.
        /// </summary>
        private Sentence LeftPart
        {
            get
            {
                return this._leftPart;
            }
            set
            {
                this._leftPart = value;
            }
        }

        /// <summary>
        /// getter/setter: RightPart .
        /// </summary>
        private Sentence RightPart
        {
            get
            {
                return this._rightPart;
            }
            set
            {
                this._rightPart = value;
            }
        }

        /// <summary>
        /// Gets Java script object ID.
        /// </summary>
        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                // The same ClientID is given to the recognition control as its ActivityBehaviorId,
                // which ties the two client objects together.
                return this.ClientID;
            }
        }

        /// <summary>
        /// Gets Solution button ID.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return this.btnSolution.ClientID;
            }
        }

        /// <summary>
        /// Gets/Sets Question ID
        /// </summary>
        [ClientPropertyName("questionId")]
        [ExtenderControlProperty]
        public string QuestionId
        {
            get
            {
                return this.tmmQuestion.ClientID;
            }
        }

        /// <summary>
        /// Gets Proposal Group Id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("proposalGroupId")]
        public string ProposalGroupId
        {
            get
            {
                return this.pnlProposal.ClientID;
            }
        }

        /// <summary>
        /// getter: RecoChangedEventName.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("recoChangedEventName")]
        public string RecoChangedEventName
        {
            get
            {
                // Must match the event name that
                // RightWordWithRecoSubActivityProcessor.OnProcessCallback tests for, or
                // recognition results never reach correction.
                return "RecoChangedEvent";
            }
        }

        /// <summary>
        /// getter: RecoThreshold.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("recoThreshold")]
        public int RecoThreshold
        {
            get
            {
                // Comes from the same source as recoCtrl.Threshold in
                // DefineSpeechRecognitionComponent, so the client script and the engine share one
                // value.
                return base.ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            }
        }

        /// <summary>
        /// Gets SpeakYourMindMessageBoxId.
        /// </summary>
        [ClientPropertyName("speechRecoMessageBoxId")]
        [ExtenderControlProperty]
        public string SpeechRecoMessageBoxId
        {
            get
            {
                return this.tmmSpeechRecoMessageBox.ClientID;
            }
        }

        /// <summary>
        /// Gets/Sets primary links client ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("primaryLinksClientId")]
        public string PrimaryLinksClientId
        {
            get
            {
                return (base.ActivityControl as RightWordWithRecoActivityControl).PrimaryLinksClientId;
            }
        }

        #region "Private Methods"

        /// <summary>
        /// Initializes the control's properties.
        /// </summary>
        private void InitControlPropertiesInternal()
        {
            this.lblQuestionExplain.Text = LocalizationUtility.GetResourceString("STR_SENTENCE_TO_PRONOUNCE");
            this.lblChoices.Text = LocalizationUtility.GetResourceString("STR_CHOICES");

            this.btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            // The solution button starts inactive and is shown with the "solution" inactive CSS
            // class.
            this.btnSolution.SetInactiveCssClass("solution");
            this.btnSolution.SetActive(false);          
            // These three custom attributes carry the class, title and text for a titled tooltip
            // on the client.
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");

            this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));                        

            // Adds the beep and ActiveX recognition script resources to the page on every
            // initialization.
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);

            // Stores the toolbar's server ID, not its ClientID, for the base class.
            base.ToolBarControlId = (base.ActivityControl as RightWordWithRecoActivityControl).Toolbar.ID;
        }

        /// <summary>
        /// Loads controls.
        /// </summary>
        private void LoadControlInternal()
        {
            // Nothing is built until LoadData has set at least one of the three; before data
            // arrives all three are null and the method returns.
            if (this.LeftPart == null && this.RightPart == null && this.Words == null)
            {
                return;
            }

            // Both halves of the sentence go through the same help-on-word HTML as the proposals,
            // and the hole sits between them.
            this.tmmQuestion.LeftPart = this.GetHelpOnWordHtml(this.LeftPart);
            this.tmmQuestion.RightPart = this.GetHelpOnWordHtml(this.RightPart);

            int maxItemLen = 0;
            int radioValue = 0;

            ProposalItemWithoutRadio item;
            // Each proposal's RadioValue is the word's transcription of type None, and its Index
            // is the word's zero-based position in Words.
            foreach (var word in this.Words)
            {
                item = new ProposalItemWithoutRadio();
                item.HelpWord = this.GetHelpOnWordHtml(word);
                item.RadioValue = word.Transcriptions[TranscriptionType.None];
                item.Index = radioValue;
                this.pnlProposal.Add(item);
                radioValue++;

                // Tracks the longest None transcription in characters: transcriptions "cat",
                // "house" and "a" have lengths 3, 5 and 1, which gives a hole width of 5.
                maxItemLen = this.GetMaxItemLen(item.RadioValue.Length, maxItemLen);
            }

            this.tmmQuestion.HoleWidth = maxItemLen;
        }

        /// <summary>
        /// Gets text convert into the audio text.
        /// </summary>
        /// <param name="sentence">Sentence</param>
        /// <returns>String</returns>
        private string GetHelpOnWordHtml(Sentence sentence)
        {
            string texts = string.Empty;
            // Delegates to LearningUtility with the activity's translation language and the
            // extender's SetLinks setting; the empty initial value is always overwritten.
            texts = LearningUtility.GetSentenceHtml(sentence, base.ActivityControl.TranslationLanguage, base.ActivityControl.ActivityExtender.SetLinks);

            return texts;
        }

        /// <summary>
        /// Gets value that larger between itemLen and maxItemLen
        /// </summary>
        /// <param name="itemLen">Length of item</param>
        /// <param name="maxItemLen">Maxi length of the items</param>
        /// <returns>Int length</returns>
        private int GetMaxItemLen(int itemLen, int maxItemLen)
        {
            // Returns the greater of the two; when the lengths are equal the running maximum is
            // kept.
            if (itemLen > maxItemLen)
            {
                maxItemLen = itemLen;
            }

            return maxItemLen;
        }

        /// <summary>
        /// Defines speech recognition component.
        /// </summary>
        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            // Vocabulary comes from TranscriptionsForVocabulary. The vocabulary for sets is always
            // emptied, so only the single word list reaches the engine.
            this.recoCtrl.LanguageID = base.ActivityControl.RecoLanguageId;
            this.recoCtrl.Vocabulary = this.TranscriptionsForVocabulary;
            this.recoCtrl.VocabularyForSets = string.Empty;
            this.recoCtrl.RecoMode = this.SpeechRecognitionMode;
            this.recoCtrl.UseTranscriptions = true;
            this.recoCtrl.GenerateCurves = generateCurves;
            // Callbacks are enabled and ManualMode is always on; whether messages are displayed is
            // taken from the activity control.
            this.recoCtrl.EnableCallback = true;
            this.recoCtrl.ActivityBehaviorId = this.ClientID;
            this.recoCtrl.ManualMode = true;
            this.recoCtrl.DisplayMessages = this.RightWordActivityControl.DisplayRecoMessages;
            this.recoCtrl.Threshold = base.ActivityControl.PresentationActivityBehaviour.RecoThreshold;
        }

        /// <summary>
        /// Generates a vacabulaty (directory) for sr engine.
        /// </summary>
        /// <param name="words">words.</param>
        /// <returns>Vocabulary.</returns>
        private string GenerateVocabulary(Collection<string> words)
        {
            // Appends every word followed by the separator, then removes the single trailing
            // separator: with a separator of "|", the words "a" and "b" give "a|b|" and then
            // "a|b".
            StringBuilder sb = new StringBuilder();
            foreach (var item in words)
            {
                sb.Append(item);
                sb.Append(this.VocabularySeparator);
            }

            int len = this.VocabularySeparator.Length;
            // Expects at least one word. With an empty collection and a non-empty separator, the
            // start passed to Remove is negative and StringBuilder throws
            // ArgumentOutOfRangeException.
            sb.Remove(sb.Length - len, len);
            return sb.ToString();
        }

        /// <summary>
        /// Displays the specified error message.
        /// </summary>
        /// <param name="msg">The error message.</param>
        private void DisplayErrorForReco(string msg)
        {
            // Clears the answer shown in the question hole before the message appears on the
            // recognition component.
            this.tmmQuestion.Answer = string.Empty;
            this.DisplayMessageOnRecoComponent(msg);
        }
        #endregion

        /// <summary>
        /// Initializes the control's properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Base properties are initialized before the labels, buttons and script registrations
            // set here.
            base.InitializeControlProperties();
            this.InitControlPropertiesInternal();
        }

        /// <summary>
        /// Called just before the page is rendered.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Passes false, so no curves are generated. It runs at pre-render, so it sees the
            // vocabulary stored by LoadData during the same request.
            this.DefineSpeechRecognitionComponent(false);
        }

        /// <summary>
        /// Loads the sub activity.
        /// </summary>
        /// <param name="subActivity">Sub activity.</param>
        public void LoadData(SubActivity subActivity)
        {
            // Expects a SubActivityRightWordWithReco; its words, both sentence parts and its
            // transcription list are copied into this control's state.
            SubActivityRightWordWithReco rightWordWithReco = subActivity as SubActivityRightWordWithReco;

            this.Words = rightWordWithReco.Words;
            this.LeftPart = rightWordWithReco.LeftPart;
            this.RightPart = rightWordWithReco.RightPart;
            // The transcriptions are joined once here, so the recognition vocabulary follows the
            // sub-activity that was loaded last.
            this.TranscriptionsForVocabulary = this.GenerateVocabulary(rightWordWithReco.Transcriptions);
            // On the first load LoadControls ran before the data was there: the question and proposals are built now.
            this.LoadControlInternal();
        }

        /// <summary>
        /// Loads controls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // Rebuilds the question and proposals from whatever LoadData last stored, and does
            // nothing while no data has been loaded.
            this.LoadControlInternal();
        }
    }
}
