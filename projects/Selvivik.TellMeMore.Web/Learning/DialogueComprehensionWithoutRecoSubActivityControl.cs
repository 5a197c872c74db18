/*
 * Builds the server-rendered view of one dialogue comprehension sub-activity. LoadData wraps the
 * sub-activity in DialogueSubActivityData, then ListComputerQuestion and ListProposedAnswers turn
 * its question and answers into sentence HTML, translations and audio URLs for the answer list
 * box. At pre-render, SetupVideo calls RegisterMediumScript, which builds the vp_insert and
 * vp_setData script for the video or picture and stores it in VpInsertAndSet and in
 * VideoDataScript or ImageDataScript. The extender properties hand client IDs and behavior IDs of
 * child controls and of the parent activity to the client script named in the class attribute.
 * Presentation flags on the parent activity decide whether the question, answers and computer
 * replies are shown directly or behind localized placeholders.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.Learning.Dialogue;


    /// <summary>
    /// Subactivity Dialogue Comprehension Without Reco Control.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueComprehensionWithoutRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithoutRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public partial class DialogueComprehensionWithoutRecoSubActivityControl : DialogueSubActivityControlBase<SubActivityDialogueComprehensionWithoutReco>
    {
        /// <summary>
        /// Custom answer type
        /// </summary>
        public enum CustomAnswerType
        {
            /// <summary>
            /// The user gave a good answer
            /// </summary>
            UserGoodAnswer = 0,

            /// <summary>
            /// The user clicked the solution button
            /// </summary>
            SolutionAnswer = 1,

            /// <summary>
            /// The user gave a bad answer
            /// </summary>
            UserBadAnswer = 2,

            /// <summary>
            /// The computer gives the answer
            /// </summary>
            ComputerAnswer = 3
        }

        #region Properties

        /// <summary>
        /// Gets the activity control.
        /// </summary>
        private new DialogueComprehensionWithoutRecoActivityControl ActivityControl
        {
            // The cast throws InvalidCastException if the hosting activity is of another type.
            // Every ActivityControl use below relies on this parent for its toolbar, labels,
            // extender, translation language and presentation flags.
            get { return (DialogueComprehensionWithoutRecoActivityControl)base.ActivityControl; }
        }

        /// <summary>
        /// Gets or sets ShowTranslation
        /// </summary>
        public bool ShowTranslationFlag
        {
            // There is no backing field: the value lives on the answer list box, which
            // InitializeControlProperties sets to true.
            get { return this.tmmAnswerListBox.ShowTranslation; }
            set { this.tmmAnswerListBox.ShowTranslation = value; }
        }

        /// <summary>
        /// Gets or sets DialogueSubActivityData
        /// </summary>
        private DialogueSubActivityData_ DialogueSubActivityData { get; set; }

        /// <summary>
        /// Gets or sets Flag to force the re-display of all questioans and answers
        /// </summary>
        public bool IsForceDisplayQuestionAndAnswers { get; set; }

        /// <summary>
        /// Gets or sets VideoDataScript
        /// </summary>
        private string VideoDataScript { get; set; }

        /// <summary>
        /// Gets or sets ImageDataScript
        /// </summary>
        private string ImageDataScript { get; set; }

        #endregion

        #region Extender Properties

        /// <summary>
        /// Gets or sets sub activity data index
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        /// <summary>
        /// Gets video player id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("videoPlayerExtenderId")]
        public string VideoPlayerExtenderId
        {
            // This is a behavior ID, not a client ID, so the client script can look the component
            // up with $find.
            get { return this.tmmVideoPlayerExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets audio player id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("audioPlayerExtenderId")]
        public string AudioPlayerExtenderId
        {
            get { return this.tmmAudioPlayerExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets answer list box id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("answerListBoxId")]
        public string AnswerListBoxId
        {
            // Unlike the two player extenders, the list box and the animation extender are sent by
            // ClientID.
            get { return tmmAnswerListBox.ClientID; }
        }

        /// <summary>
        /// Gets animation extender id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("animationExtenderId")]
        public string AnimationExtenderId
        {
            get { return tmmAnswerAnimationExtender.ClientID; }
        }

        /// <summary>
        /// Gets activity extender id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("activityExtenderId")]
        public string ActivityExtenderIdOnlyForClient
        {
            // Read through the parent activity's extender, so that extender must exist when the
            // extender properties are serialized.
            get { return this.ActivityControl.ActivityExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets message label id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("messageLabelId")]
        public string MessageLabelId
        {
            get { return ActivityControl.MessageLabel.ClientID; }
        }

        /// <summary>
        /// Gets message text
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("messageText")]
        public string MessageText
        {
            // The client always receives an empty string here. The label it refers to belongs to
            // the parent and is identified by MessageLabelId.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets instruction label id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("instructionLabelId")]
        public string InstructionLabelId
        {
            get { return ActivityControl.InstructionLabel.ClientID; }
        }

        /// <summary>
        /// Gets or sets instructionText
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("instructionText")]
        public string InstructionText { get; set; }

        /// <summary>
        /// Gets correction button id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            // tmmCorrect is the validate button and tmmDiscard is the solution button, as
            // InitializeControlProperties labels them.
            get { return tmmCorrect.ClientID; }
        }

        /// <summary>
        /// Gets solution button id
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get { return tmmDiscard.ClientID; }
        }

        /// <summary>
        /// Gets translation id
        /// </summary>
        public string QuestionTranslationFlagButtonID
        {
            // This is not an extender property, so the translation label's ID is not sent with the
            // others.
            get { return lblQuestionTranslation.ClientID; }
        }
        /// <summary>
        /// Gets QuestionText id
        /// </summary>
        public string QuestionTextId
        {
            get { return lblQuestionText.ClientID; }
        }

        /// <summary>
        /// Gets QuestionTextReplacer id
        /// </summary>
        public string QuestionTextReplacerId
        {
            get { return lblQuestionTextReplacer.ClientID; }
        }

        /// <summary>
        /// Gets or sets AutoStartVideo
        /// </summary>
        public bool AutoStartVideo { get; set; }

        /// <summary>
        /// Gets or sets ActivityInfoId
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Set vp_insert and vp_setData JS code
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("vpInsertAndSet")]
        public string VpInsertAndSet { get; set; }

        #endregion Extender Properties

        #region Instance Methods

        /// <summary>
        /// List the computer's question.
        /// </summary>
        private void ListComputerQuestion()
        {
            // A question with no default transcription is treated as no question: the whole
            // question area is hidden and the method returns, so no translation attribute is added
            // either.
            if (string.IsNullOrEmpty(DialogueSubActivityData.ComputerQuestion.Transcriptions[TranscriptionType.Default]))
            {
                pnlQuestionArea.Visible = false;
                return;
            }
          

            // Localized placeholder that stands in for the question when the presentation flag
            // hides it.
            string question = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Question");
            string questionReplacer = string.Empty; 
            string questionText = DialogueSubActivityData.ComputerQuestion.Transcriptions[TranscriptionType.Default];
            if (!string.IsNullOrEmpty(questionText))
            {
                // The text is wrapped in a one-transcription Sentence so GetSentenceHtml can
                // render it with the parent's translation language and the extender's link
                // setting.
                Sentence sentence = CreateSentence(DialogueSubActivityData.ComputerQuestion.Id, questionText);
                questionReplacer = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
            }
                       
            // In hidden mode, lblQuestionText gets the placeholder and lblQuestionTextReplacer
            // gets the real HTML. In direct mode, the HTML goes straight into lblQuestionText and
            // the replacer is not touched.
            if (!ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage)
            {               
                lblQuestionText.InnerHtml = question;
                // The link is shown only when AudioReference is not "0", which is the same test
                // RegisterMediumScript uses before attaching the link's onclick.
                hlAudioLink.Visible = DialogueSubActivityData.ComputerQuestion.AudioReference != "0";               
                lblQuestionTextReplacer.InnerHtml = questionReplacer;               
            }
            else
            {      
                lblQuestionText.InnerHtml = questionReplacer;
                // In direct mode the audio link is hidden even when the question has audio.
                hlAudioLink.Visible = false;   
            }
            // The translation is carried in a custom trans attribute of the label, not in its
            // text.
            lblQuestionTranslation.Attributes.Add("trans", DialogueSubActivityData.ComputerQuestion.Translation);
        }

        /// <summary>
        /// List the proposed answers.
        /// </summary>
        private void ListProposedAnswers() 
        {
            // The box is cleared first because DisplayAllQuestionAndAnswers calls this again after
            // LoadData. Without the clear, every answer would be listed twice.
            tmmAnswerListBox.ClearItems();

            foreach (DialogueAnswer_ answer in DialogueSubActivityData.Answers)
            {
                tmmAnswerListBox.AddItem(GenerateAnswerItem(answer));
            }

            // With exactly one proposed answer, the parent activity switches to its special
            // instruction.
            if (DialogueSubActivityData.Answers.Count == 1)
            {
                ActivityControl.SetSpecialInstruction();
            }
        }

        /// <summary>
        /// Generate the audio url address
        /// </summary>
        /// <param name="sentence">Sentence_</param>
        /// <returns>Audio url address</returns>
        private string GenerateAudioReference(Sentence_ sentence)
        {
            Medium mediumAudio = new Medium
                                     {
                                         Reference = sentence.AudioReference,
                                         MediumType = MediumType.Audio
                                     };
            return MediumUtility.GetMediumUrlAddress(mediumAudio);
        }

        /// <summary>
        /// Generate answer item
        /// </summary>
        /// <param name="dialogueAnswer">DialogueAnswer_</param>
        /// <returns>AnswerListItem</returns>
        private AnswerListItem GenerateAnswerItem(DialogueAnswer_ dialogueAnswer)
        {
            // Each locution of the answer adds one segment to three parallel strings: sentence
            // HTML ending in ^, the translation ending in the sub-activity's LocutionsSeparator,
            // and the audio URL ending in *. For two locutions A and B, the text becomes
            // htmlA^htmlB^ and the audio becomes urlA*urlB*, each keeping its trailing delimiter.
            AnswerListItem answerItem = new AnswerListItem();
            StringBuilder audioButtonString = new StringBuilder();
            StringBuilder itemTextString = new StringBuilder();
            StringBuilder translationValue = new StringBuilder();
            // This format string is filled below with the answer index as its only argument.
            string answerTextReplacer = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Answers");
            // Generic label shown in place of the computer's reply when replies are not displayed
            // directly.
            string computerAnswerText = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Computer_Answer");


            foreach (Sentence_ sentence in dialogueAnswer.Locutions)
            {
                // Only the default transcription of each locution is rendered, and the translation
                // comes from the locution itself.
                Sentence tmmSentence = this.CreateSentence(sentence.Id, sentence.Transcriptions[TranscriptionType.Default]);

                itemTextString.Append(LearningUtility.GetSentenceHtml(tmmSentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks));
                itemTextString.Append("^");
                translationValue.Append(sentence.Translation);
                translationValue.Append(DialogueSubActivityData.LocutionsSeparator);              
                audioButtonString.Append(GenerateAudioReference(sentence) + "*");

            }

            // When locutions are hidden, Text holds the numbered placeholder and TextReplacer
            // holds the joined HTML. For answer index 2, the placeholder is formatted with 2.
            // Otherwise the HTML becomes Text and TextReplacer stays unset.
            if (!ActivityControl.PresentationActivityBehaviour.DialogueDisplayLocutions)
            {
                answerItem.Text = string.Format(CultureInfo.CurrentUICulture, answerTextReplacer, dialogueAnswer.AnswerIndex);
                answerItem.TextReplacer = itemTextString.ToString();
            }
            else
            {
                answerItem.Text = itemTextString.ToString();               
            }

            answerItem.Translation = translationValue.ToString();
            answerItem.Audio = audioButtonString.ToString();
            // The item is identified by the answer's own index, not by its position in the list.
            answerItem.Value = dialogueAnswer.AnswerIndex.ToString();
            {
                string computerAnswer = string.Empty;                
                {
                    // A null ComputerAnswer leaves computerAnswer empty, so the text, replacer and
                    // audio set below all fall back to empty strings.
                    if (dialogueAnswer.ComputerAnswer != null)
                    {
                        computerAnswer = dialogueAnswer.ComputerAnswer.Transcriptions[TranscriptionType.Default];
                        Sentence sentence = this.CreateSentence(dialogueAnswer.ComputerAnswer.Id, computerAnswer);

                        // An empty transcription gives an empty string instead of sentence HTML.
                        computerAnswer = !string.IsNullOrEmpty(computerAnswer) ? LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks) : String.Empty;
                    }
                    // This uses the same split as the question: hidden mode puts the generic label
                    // in ComputerAnswerText and the HTML in ComputerAnswerTextReplacer. The label
                    // is set whenever a ComputerAnswer exists, even if its transcription is empty.
                    if (!ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage)
                    {
                        answerItem.ComputerAnswerText = dialogueAnswer.ComputerAnswer != null ? computerAnswerText : String.Empty;
                        answerItem.ComputerAnswerTextReplacer = computerAnswer;
                    }
                    else
                    {
                        answerItem.ComputerAnswerText = computerAnswer;
                    }
                  
                 
                // The trailing * follows the same one-URL-per-entry format as the locution audio.
                answerItem.ComputerAnswerAudio = dialogueAnswer.ComputerAnswer != null ? this.GenerateAudioReference(dialogueAnswer.ComputerAnswer) + "*" : String.Empty;
                answerItem.NextQuestionIndex = dialogueAnswer.NextQuestionIndex;
                answerItem.AudioButtonToolTipClass = "tooltip";

                return answerItem;
                }
            }
        }

        /// <summary>
        /// Sets answer list box css class.
        /// </summary>
        private void SetAnswerListBoxCssClass()
        {
            // Assigns CSS classes to the list box's numbered parts, with the meaning of the three
            // numbers set by AnswerListBox.SetCssClass. Part 1 gets four variants through its
            // third argument, 0 to 3: initial, correct, good and bad.
            this.tmmAnswerListBox.SetCssClass(0, 0, 0, "answerArea");
            this.tmmAnswerListBox.SetCssClass(1, 0, 0, "userAnswerItemInitail");
            this.tmmAnswerListBox.SetCssClass(1, 0, 1, "correctAnswerItem");
            this.tmmAnswerListBox.SetCssClass(1, 0, 2, "userAnswerItemGood");
            this.tmmAnswerListBox.SetCssClass(1, 0, 3, "userAnswerItemBad");
            this.tmmAnswerListBox.SetCssClass(3, 0, 0, "userAnswerItemInitail");
            this.tmmAnswerListBox.SetCssClass(4, 0, 0, "userAnswerTextFocused");
            this.tmmAnswerListBox.SetCssClass(2, 0, 0, "userAnswerButton");
            this.tmmAnswerListBox.SetCssClass(9, 0, 0, "computerAnswerItemInitail");
            this.tmmAnswerListBox.SetCssClass(10, 0, 0, "computerAnswerText");
            this.tmmAnswerListBox.SetCssClass(5, 0, 0, "audioButton");
            this.tmmAnswerListBox.SetCssClass(6, 0, 0, "audioMenuButton");
            this.tmmAnswerListBox.SetCssClass(8, 0, 0, "audioMenu");
            this.tmmAnswerListBox.SetCssClass(7, 0, 0, "flagButton");
        }

        /// <summary>
        /// Register the medium script.
        /// </summary>
        private void RegisterMediumScript()
        {
            // Before LoadData has set the data there is nothing to build, and VpInsertAndSet keeps
            // whatever it already held.
            if (DialogueSubActivityData == null)
            {
                return;
            }

            string questionAudio = string.Empty;
            string videoAddress = string.Empty;
            string imageAddress = string.Empty;
            string script = string.Empty;
            string startSetData = string.Empty;
            // Autoplay happens only when the activity has a previous sub-activity and
            // IsToGetScriptOrTranslation is false. SetupVideo passes this value to the control
            // bar.
            AutoStartVideo = ActivityControl.HasPreviousSubActivity() && !IsToGetScriptOrTranslation;
            // The same condition is lowercased so it becomes a JavaScript literal: True becomes
            // true.
            string isPlayVideoFlag = (ActivityControl.HasPreviousSubActivity() && !IsToGetScriptOrTranslation).ToString(CultureInfo.CurrentUICulture).ToLower(CultureInfo.CurrentUICulture);

            // A single Medium is reused, with its Reference and MediumType overwritten before each
            // URL lookup: first for the question audio, then for the video or picture.
            Medium medium = new Medium();

            if (DialogueSubActivityData.ComputerQuestion.AudioReference != "0")
            {
                medium.Reference = DialogueSubActivityData.ComputerQuestion.AudioReference;
                medium.MediumType = MediumType.Audio;
                questionAudio = MediumUtility.GetMediumUrlAddress(medium);
                // Plays the question through sp_play in play-and-stop mode. Returning false stops
                // the link from navigating.
                hlAudioLink.Attributes.Add("onclick", string.Format(CultureInfo.CurrentCulture, "sp_play('{0}','{1}');return false;", questionAudio, (int)SoundPlayerMode.SOUND_PLAYER_MODE_PLAY_AND_STOP));
            }

            // Video takes priority: a picture is used only when VideoReference is "0".
            if (DialogueSubActivityData.VideoReference != "0")
            {
                medium.Reference = DialogueSubActivityData.VideoReference;
                medium.MediumType = MediumType.Movie;
                videoAddress = MediumUtility.GetMediumUrlAddress(medium);

                // Builds vp_setData with the video URL, 1 as the second argument and the question
                // audio, plus a one-time page-load hook. The hook finds the answer list box's
                // client component, calls doWhileVideoIsPlaying, and sets an initFirstVideo
                // callback. The test !!(flag&&literal) is true only when flag is true, because the
                // literal is non-empty. Doubled braces are escaped braces, and the null passed as
                // {6} is formatted as empty, so the callback body is empty.
                startSetData = string.Format(CultureInfo.CurrentUICulture, 
                                              "vp_setData('{0}',{1},'{2}',!!({3}{4})); " + 
                                              "addPageLoadOnce(function(){{" + 
                                                  "var e=$find('{5}'); " +
                                                  "if(e && (!!({3}{4}))){{" +
                                                      "e.doWhileVideoIsPlaying(); " +
                                                      "e.set_initFirstVideo(function(){{ {6} }});  " +
                                                   "}}   }});",
                                              videoAddress, 1, questionAudio, isPlayVideoFlag, "&&'*#_|0'", tmmAnswerListBox.ClientID, null);
                // Kept so RestoreVideoAndImage can register it again as a startup script.
                VideoDataScript = startSetData;
            }
            else if(DialogueSubActivityData.ImageReference != "0")
            {
                medium.Reference = DialogueSubActivityData.ImageReference;
                medium.MediumType = MediumType.Picture;
                imageAddress = MediumUtility.GetMediumUrlAddress(medium);

                // Same script shape as the video case, but with the picture URL and 3 as the
                // second argument. {6} receives startSetData, which is still empty here because it
                // is set only in the video branch, so this callback body is empty too.
                script = string.Format(CultureInfo.CurrentUICulture, 
                                                "vp_setData('{0}',{1},'{2}',!!({3}{4})); " + 
                                                "addPageLoadOnce(function(){{" +
                                                    "var e=$find('{5}'); "+
                                                    "if(e && (!!({3}{4}))){{"+
                                                        "e.doWhileVideoIsPlaying(); " +
                                                        "e.set_initFirstVideo(function(){{ {6} }});  "+
                                                     "}}   }});",
                                              imageAddress, 3, questionAudio, isPlayVideoFlag, "&&'*#_|0'", tmmAnswerListBox.ClientID, startSetData);

                ImageDataScript = script;
            }

            string vpInsertAndSet = string.Empty;
            // Passes vp_insert the video player component path, the control bar's client ID, and
            // the fixed numbers 354 and 316.
            string vpInsert = string.Format(CultureInfo.CurrentUICulture, "vp_insert('{0}','{1}', 354, 316);", ComponentFilePath.VideoPlayer, tmmVideoPlayerControlBar.ClientID);
            // The insert is emitted only together with a video or picture script. With neither,
            // VpInsertAndSet is empty and the client gets no vp_insert call.
            if (DialogueSubActivityData.VideoReference != "0")
            {
                vpInsertAndSet = string.Format(CultureInfo.CurrentUICulture, "{0}{1}", vpInsert, VideoDataScript);
            }
            else if(DialogueSubActivityData.ImageReference != "0")
            {
                vpInsertAndSet = string.Format(CultureInfo.CurrentUICulture, "{0}{1}", vpInsert, ImageDataScript);
            }

            // Reaches the client only as the vpInsertAndSet extender property, because nothing
            // here registers it as a startup script.
            VpInsertAndSet = vpInsertAndSet;
        }

        /// <summary>
        /// Restore the video and image.
        /// </summary>
        private void RestoreVideoAndImage()
        {
            // Needs DialogueSubActivityData to be set and RegisterMediumScript to have filled the
            // script properties first. A fresh GUID key means ScriptManager never treats the
            // registration as a repeat of an earlier one.
            if (DialogueSubActivityData.VideoReference != "0")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), VideoDataScript, true);
            }
            else if (DialogueSubActivityData.ImageReference != "0")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), ImageDataScript, true);
            }
        }

        /// <summary>
        /// Setup the video.
        /// </summary>
        private void SetupVideo()
        {
            // This must run first, because it sets the AutoStartVideo value that the control bar's
            // Auto flag reads below.
            RegisterMediumScript();

            // Initialize the video player control bar.
            tmmAnswerListBox.VideoControlBarId = this.tmmVideoPlayerControlBar.ClientID;
            tmmVideoPlayerControlBar.Auto = AutoStartVideo;
        }

        /// <summary>
        /// Sets the speech reco message box.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="dialogueClientId">The dialogue client id.</param>
        private void SetSpeechRecoMessageBox(Control control, out string dialogueClientId)
        {
            // Adds an information window with the unidentified-recognition message and an OK
            // button to the given container, and returns its ClientID through the out parameter.
            // ClientID is read after the Add so it reflects the container's naming.
            var message = new DialogueWindowInformationControl();
            message.ID = "tmmSpeechRecoMessageBox";
            message.CssClass = "windowValidation";
            message.Text = LocalizationUtility.GetResourceString("STR_RECO_UNINDENTIFIED_ERROR_Text");
            message.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            control.Controls.Add(message);
            dialogueClientId = message.ClientID;
        }

        /// <summary>
        /// Sets the micro error message box.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="dialogueClientId">The dialogue client id.</param>
        private void SetMicroErrorMessageBox(Control control, out string dialogueClientId)
        {
            // Same window as SetSpeechRecoMessageBox with the same message text but a different
            // ID, which avoids a duplicate-ID clash if both windows go into one container.
            var message = new DialogueWindowInformationControl();
            message.ID = "tmmMicroErrorMessageBox";
            message.CssClass = "windowValidation";
            message.Text = LocalizationUtility.GetResourceString("STR_RECO_UNINDENTIFIED_ERROR_Text");
            message.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            control.Controls.Add(message);
            dialogueClientId = message.ClientID;
        }

        /// <summary>
        /// Creates the sentence.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="text">The text.</param>
        /// <returns>Sentence begin set</returns>
        private Sentence CreateSentence(SelvivikId id, string text)
        {
            // Wraps raw text in a Sentence whose only transcription is Default, so it can go
            // through LearningUtility.GetSentenceHtml. A null text is stored as it is.
            var sentence = new Sentence();
            Dictionary<TranscriptionType, string> transcriptions = new Dictionary<TranscriptionType, string>();
            transcriptions.Add(TranscriptionType.Default, text);
            sentence.Id = id;
            sentence.Transcriptions = transcriptions;
            return sentence;
        }

        #endregion Instance Methods
    }
}
