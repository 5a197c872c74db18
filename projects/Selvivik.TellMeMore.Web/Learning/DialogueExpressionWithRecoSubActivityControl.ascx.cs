/*
 * Renders one sub-activity of a spoken dialogue exercise: a computer question, a list of proposed
 * answers built from locutions, optional audio, video or image media, and a speech recognition
 * component fed with the answers' vocabulary. LoadData takes a business sub-activity and wraps it
 * in a DialogueSubActivityData_. It then fills the question area and the answer list box, and
 * registers each locution's links with the parent activity's extender. During pre-render the
 * recognizer is configured, the list box items are stored as processor state and the media scripts
 * are combined into VpInsertAndSet. Several published properties read from the parent activity
 * control, so that control must be attached before they are used.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.Web;
using Selvivik.Web.WebControls;

using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Control user for the sub-activities of 'Expression orale avec reco'.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity",
                          "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueExpressionWithRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class DialogueExpressionWithRecoSubActivityControl : DialogueSpeechRecoSubActivityControlBase<Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco.SubActivityDialogueExpressionWithReco>
    {
        #region Constants

        /// <summary>
        /// Compared with the activity's RecoLanguageId in GenerateVocabulary; when they are equal,
        /// the vocabulary uses written transcriptions instead of pronunciations.
        /// </summary>
        private const int ARABIC_DISPLINEID = 13;

        #endregion

        #region Controls

        protected VideoPlayerControlBar tmmVideoPlayerControlBar;
        protected System.Web.UI.WebControls.Panel pnlQuestionArea;
        protected System.Web.UI.WebControls.HyperLink hlAudioLink;
        /// <summary>
        /// Holds either the question HTML or a localized placeholder; in the placeholder case the
        /// real text is moved to lblQuestionTextReplacer.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestionText;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestionTextReplacer;
        protected System.Web.UI.WebControls.Label lblQuestionTranslation;
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition tmmRecognition;
        protected Selvivik.TellMeMore.WebControls.Learning.AnswerListBox tmmAnswerListBox;     
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected SelvivikButton tmmSolution;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmVideoPlayerExtender;
        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmAudioPlayerExtender;
        protected Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender tmmAnswerAnimationExtender;        
        protected Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox tmmSpeechRecoMessageBox; 
        
        #endregion
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the Dialogue control.
        /// </summary>
        public DialogueExpressionWithRecoSubActivityControl()
        {
            // Starts with an empty data object so DialogueSubActivityData is not null before
            // LoadData replaces it.
            DialogueSubActivityData = new DialogueSubActivityData_();
            this.ComputerQuestionWithContext = string.Empty;
            // VideoDataScript and ImageDataScript start empty so RegisterMediumScript can
            // concatenate both when only one of them, or neither, is filled.
            this.VideoDataScript = string.Empty;
            this.ImageDataScript = string.Empty;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Get or set if the translations are displayed.
        /// </summary>
        public bool ShowTranslationFlag
        {
            get
            {
                // Passes straight through to the answer list box, so no value is kept on this
                // control itself.
                return tmmAnswerListBox.ShowTranslation;
            }

            set
            {
                tmmAnswerListBox.ShowTranslation = value;
            }
        }

        /// <summary>
        /// Gets the activity control.
        /// </summary>
        private DialogueExpressionWithRecoActivityControl ActivityControl
        {
            get
            {
                // Casts the base class's activity control, so a parent of any other type makes
                // this throw InvalidCastException; every member that reads ActivityControl depends
                // on this cast.
                return (DialogueExpressionWithRecoActivityControl)base.ActivityControl;
            }
        }

        /// <summary>
        /// Gets the data for the sub activity.
        /// </summary>
        private DialogueSubActivityData_ DialogueSubActivityData { get; set; }

        /// <summary>
        /// Gets the data for the sub Activity loaded.
        /// </summary>
        private Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco.SubActivityDialogueExpressionWithReco SubActivityData { get; set; }

        /// <summary>
        /// The computer question text with the context.
        /// </summary>
        private string ComputerQuestionWithContext { get; set; }

        /// <summary>
        /// When true, ListComputerQuestion and GenerateAnswerItem show the question, answers and
        /// computer replies directly, bypassing the on-demand placeholders chosen by the
        /// presentation behaviour; DisplayAllQuestionAndAnswers sets it.
        /// </summary>
        public bool IsForceDisplayQuestionAndAnswers { get; set; }

        /// <summary>
        /// Get or set the script to play the video at the end of the previous exercice.
        /// </summary> 
        private String VideoDataScript { get; set; }

        /// <summary>
        /// Get or set the script to display the image at the end of the previous exercice.
        /// </summary>
        private String ImageDataScript { get; set; }

        /// <summary>
        /// The index of the locution that is read.
        /// </summary>
        private int CurrentAnswerLocutionIndex { get; set; }

        /// <summary>
        /// Gets or sets the good answer index.
        /// </summary>
        /// <value>The index of the good answer.</value>
        private int GoodAnswerIndex { get; set; }

        /// <summary>
        /// Gets the data for the sub Activity loaded.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        /// <summary>
        /// Gets the ID of the solution button.
        /// </summary>
        /// <value>The ID of the solution button.</value>
        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            // The ExtenderControlProperty members are published to the client component under
            // their ClientPropertyName; most return client IDs or behaviour IDs of child controls.
            get { return tmmSolution.ClientID; }
        }

        /// <summary>
        /// Gets the ID of the video player extender.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("videoPlayerExtenderId")]
        public string VideoPlayerExtenderId
        {
            get { return tmmVideoPlayerExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets the ID of the audio player extender.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("audioPlayerExtenderId")]
        public string AudioPlayerExtenderId
        {
            get { return tmmAudioPlayerExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets the ID of the answer list box.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("answerListBoxId")]
        public string AnswerListBoxId
        {
            get { return tmmAnswerListBox.ClientID; }
        }

        /// <summary>
        /// Gets the ID of the answer animation extender.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("animationExtenderId")]
        public string AnimationExtenderId
        {
            get { return tmmAnswerAnimationExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets the ID of the control to use to communicate with the parent activity.
        /// </summary>
        /// <value>The ID of the control to use to communicate with the parent activity.</value>
        [ExtenderControlProperty, ClientPropertyName("activityExtenderId")]
        public string ActivityExtenderIdOnlyForClient
        {
            // Reads through ActivityControl, so it needs the parent activity control and its
            // extender to exist.
            get { return ActivityControl.ActivityExtender.BehaviorID; }
        }

        /// <summary>
        /// Gets message label id.
        /// </summary>
        /// <value>The message label id.</value>
        [ExtenderControlProperty, ClientPropertyName("messageLabelId")]
        public string MessageLabelId
        {
            get { return ActivityControl.MessageLabel.ClientID; }
        }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        /// <value>The message text.</value>
        [ExtenderControlProperty, ClientPropertyName("messageText")]
        public string MessageText
        {
            // Always sends an empty string to the client.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the reco threshold.
        /// </summary>
        /// <value>The reco threshold.</value>
        [ExtenderControlProperty, ClientPropertyName("recoThreshold")]
        public int RecoThreshold
        {
            // The value always comes from the parent's presentation behaviour; values assigned
            // through the setter have no effect.
            get { return ActivityControl.PresentationActivityBehaviour.RecoThreshold; }
            set { }
        }

        /// <summary>
        /// Gets the reco vocabulary.
        /// </summary>
        /// <value>The reco vocabulary.</value>
        [ExtenderControlProperty, ClientPropertyName("recoVocabulary")]
        public string RecoVocabulary
        {
            get
            {
                // The client receives every locution of every answer, while
                // DefineSpeechRecognitionComponent gives the recognizer only the first locution of
                // each answer; this is empty before LoadData because SubActivityData is still
                // null.
                return this.GenerateVocabulary(false);
            }
            set { }
        }

        /// <summary>
        /// Return the  label text translation of the question
        /// id
        /// </summary>
        public string QuestionTranslationFlagButtonID
        {
            get
            {
                return this.lblQuestionTranslation.ClientID;
            }
        }

        /// <summary>
        /// Gets the client id of the question text.
        /// </summary>
        public string QuestionTextId
        {
            get
            {
                return this.lblQuestionText.ClientID;
            }
        }

        /// <summary>
        /// Gets the client id of the hidden question text shown on demand.
        /// </summary>
        public string QuestionTextReplacerId
        {
            get
            {
                return this.lblQuestionTextReplacer.ClientID;
            }
        }

        /// <summary>
        /// Get or set if the page start with video.
        /// </summary>
        public bool AutoStartVideo { get; set; }
        /// <summary>
        /// Gets or sets the activity info ID.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Only used for client side, cannot be used client-side on base/parent class
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("speechRecoMessageBoxId")]
        public string SpeechRecoMessageBoxId
        {
            get { return this.tmmSpeechRecoMessageBox.ClientID; }
        }
       
        /// <summary>
        /// Get script to initiate video player or image.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("vpInsertAndSet")]
        public string VpInsertAndSet { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Generate the question with the context
        /// </summary>
        /// <returns>The question with the context</returns>
        private string GenerateQuestionWithContext()
        {
            // Works on the transcription of the computer question; a stack pairs each ']' with the
            // most recent unmatched '[', and both positions are collected.
            StringBuilder computerQuestionText = new StringBuilder(this.DialogueSubActivityData.ComputerQuestion.Transcriptions[TranscriptionType.Transcription]);
            Stack openingStack = new Stack();
            ArrayList indexArray = new ArrayList();

            //Find the positions of '[' and ']'
            for (int i = 0; i < computerQuestionText.Length; i++)
            {
                switch (computerQuestionText[i])
                {
                    case '[':
                        openingStack.Push(i);
                        break;

                    case ']':
                        // A ']' with no open '[' stays plain text, and a '[' that is never closed
                        // stays on the stack and is never replaced.
                        if (openingStack.Count != 0)
                        {
                            indexArray.Add(openingStack.Pop());
                            indexArray.Add(i);
                        }
                        break;
                }
            }
            // Sorting lets the replacement loop run from the end: replacing a character shifts
            // only what follows it, so positions still to be processed stay valid. Example:
            // "a[b]c" yields positions 1 and 3. Position 3 becomes "</span>", then position 1
            // becomes the opening span, giving "a<span class='questionContext'>b</span>c". Nested
            // "[a[b]]" yields pairs (2,4) and (0,5), sorted to 0,2,4,5.
            indexArray.Sort();

            //Replace the character '[' and ']' with '<span class="questionContext">' and '</span>'
            for (int i = indexArray.Count - 1; i >= 0; i--)
            {
                int index = (int)indexArray[i];
                // Each stored position still holds its bracket here, because only later positions
                // have been altered so far.
                switch (computerQuestionText[index])
                {
                    case '[':
                        computerQuestionText.Remove(index, 1);
                        computerQuestionText.Insert(index, "<span class='questionContext'>");
                        break;

                    case ']':
                        computerQuestionText.Remove(index, 1);
                        computerQuestionText.Insert(index, "</span>");
                        break;
                }
            }
            return computerQuestionText.ToString();
        }

        /// <summary>
        /// Display the question text and it's translation.
        /// </summary>
        private void ListComputerQuestion(bool shouldDisplayTranslation)
        {
            // With no transcription the whole question area is hidden, and nothing else, including
            // the translation attribute, is set.
            if (string.IsNullOrEmpty(this.DialogueSubActivityData.ComputerQuestion.Transcriptions[TranscriptionType.Transcription]))
            {
                pnlQuestionArea.Visible = false;
                return;
            }

            //Sets the question text and translation
            string questionText;

            // The translation path uses the plain translation. The other path builds a temporary
            // Sentence from the transcription and renders it to HTML through LearningUtility, with
            // the parent extender's SetLinks as the link callback.
            if (shouldDisplayTranslation)
            {
                questionText = this.DialogueSubActivityData.ComputerQuestion.Translation;
            }
            else
            {
                var sentence = this.CreateSentence(this.DialogueSubActivityData.ComputerQuestion.Id, this.DialogueSubActivityData.ComputerQuestion.Transcriptions[TranscriptionType.Transcription]);
                questionText = LearningUtility.GetSentenceHtml(sentence, this.ActivityControl.TranslationLanguage,
                                 new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
            }

            // If the presentation behaviour hides the question and display is not forced, a
            // localized placeholder is shown and the real HTML goes into the replacer element. The
            // audio link is then visible unless the audio reference is "0"; when the question is
            // displayed directly the link is hidden.
            if (!this.ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage && !this.IsForceDisplayQuestionAndAnswers)
            {
                this.lblQuestionText.InnerHtml = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Question");
                this.lblQuestionTextReplacer.InnerHtml = questionText;

                hlAudioLink.Visible = (DialogueSubActivityData.ComputerQuestion.AudioReference != "0");
            }
            else
            {
                this.lblQuestionText.InnerHtml = questionText;

                hlAudioLink.Visible = false;
            }

            // The translation is attached as a custom "trans" attribute on the translation label
            // in both display modes.
            lblQuestionTranslation.Attributes.Add("trans", DialogueSubActivityData.ComputerQuestion.Translation);
        }

        /// <summary>
        /// Adds dialogue answers informations to the answer list box
        /// </summary>
        private void ListProposedAnswers(bool shouldDisplayTranslation)
        {
            // Items are cleared first, so re-listing, as DisplayAllQuestionAndAnswers does,
            // replaces the items rather than appending; each answer becomes one item, in data
            // order.
            this.tmmAnswerListBox.ClearItems();

            foreach (DialogueAnswer_ answer in this.DialogueSubActivityData.Answers)
            {
                this.tmmAnswerListBox.AddItem(this.GenerateAnswerItem(answer, shouldDisplayTranslation));
            }
        }

        /// <summary>
        /// Generate a audio reference for a given sentence.
        /// </summary>
        private string GenerateAudioReference(Sentence_ sentence)
        {
            // Wraps the sentence's audio reference in an audio Medium and returns its URL from
            // MediumUtility.
            return MediumUtility.GetMediumUrlAddress(new Medium() { Reference = sentence.AudioReference, MediumType = MediumType.Audio });
        }

        /// <summary>
        /// Generate an item of the answer list box for a given dialogue answer.
        /// The answer text equals the concatenation of its locutions transcriptions separated by '^'.
        /// The audio references and locution ids are separated by '*'. The answer translation equals the concatenation of its locutions translations
        /// separated by the locutions separator.
        /// </summary>
        private AnswerListItem GenerateAnswerItem(DialogueAnswer_ dialogueAnswer, bool shouldDisplayTranslation)
        {
            AnswerListItem answerListItem = new Selvivik.TellMeMore.WebControls.Learning.AnswerListItem();

            StringBuilder answerAudio = new StringBuilder();
            StringBuilder answerText = new StringBuilder();
            StringBuilder answerTranslation = new StringBuilder();
            StringBuilder locutionId = new StringBuilder();

            // Both resource strings are placeholders for on-demand display; the answer placeholder
            // is later used as a format string with the answer index.
            string locutionTranslation = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Answers");
            string computerAnswer = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Computer_Answer");

            // Example with two locutions whose ids are 12 and 34: answerText becomes
            // "html1^html2^", locutionId "12*34*" and answerAudio "url1*url2*". answerTranslation
            // holds the two translations, each followed by LocutionsSeparator. Every one of these
            // strings keeps a trailing separator.
            foreach (Sentence_ sentence in dialogueAnswer.Locutions)
            {
                string sentenceTranslation;

                if (shouldDisplayTranslation)
                {
                    sentenceTranslation = sentence.Translation;
                }
                else
                {
                    // With translations off, each locution is rendered to linked HTML from a
                    // temporary Sentence that holds only its transcription.
                    var tmp = this.CreateSentence(sentence.Id, sentence.Transcriptions[TranscriptionType.Transcription]);
                    sentenceTranslation = LearningUtility.GetSentenceHtml(tmp, this.ActivityControl.TranslationLanguage,
                                            new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
                }

                answerText.Append(sentenceTranslation);
                answerText.Append("^");//transcription separator

                answerTranslation.Append(sentence.Translation);
                answerTranslation.Append(this.DialogueSubActivityData.LocutionsSeparator);

                locutionId.Append(sentence.Id.Value);
                locutionId.Append("*");

                answerAudio.Append(this.GenerateAudioReference(sentence) + "*");
            }

            //set answer text
            if (!this.ActivityControl.PresentationActivityBehaviour.DialogueDisplayLocutions && !this.IsForceDisplayQuestionAndAnswers) //displayed on demand
            {
                // In on-demand mode the visible text is the localized placeholder formatted with
                // AnswerIndex, and the real text goes to TextReplacer.
                answerListItem.Text = string.Format(CultureInfo.CurrentUICulture, locutionTranslation, dialogueAnswer.AnswerIndex);
                answerListItem.TextReplacer = answerText.ToString();
            }
            else
            {
                answerListItem.Text = answerText.ToString();
            }

            answerListItem.Translation = answerTranslation.ToString();
            answerListItem.Audio = answerAudio.ToString();
            // Value is the answer index as text, while LocutionId, Audio and Translation carry the
            // separator-joined lists built above.
            answerListItem.Value = dialogueAnswer.AnswerIndex.ToString();
            answerListItem.LocutionId = locutionId.ToString();

            //set computerAnswerTransition
            if (!this.ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage && !this.IsForceDisplayQuestionAndAnswers) //displayed on demand
            {
                // In on-demand mode the reply text is a localized placeholder when a computer
                // reply exists, otherwise empty. The rendered reply goes to
                // ComputerAnswerTextReplacer, and an empty transcription gives an empty replacer.
                answerListItem.ComputerAnswerText = dialogueAnswer.ComputerAnswer != null ? computerAnswer : string.Empty;

                if (dialogueAnswer.ComputerAnswer != null)
                {
                    var tmp = dialogueAnswer.ComputerAnswer.Transcriptions[TranscriptionType.Transcription];
                    Selvivik.TellMeMore.BusinessData.Content.Global.Sentence answerSentence = this.CreateSentence(dialogueAnswer.ComputerAnswer.Id, tmp);
                    answerListItem.ComputerAnswerTextReplacer = !string.IsNullOrEmpty(tmp)
                                    ? LearningUtility.GetSentenceHtml(answerSentence, this.ActivityControl.TranslationLanguage,
                                            new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks))
                                    : string.Empty;
                }
            }
            else
            {
                // In direct mode the reply shows either its translation or its rendered
                // transcription; with no computer reply and translations off, ComputerAnswerText
                // is not assigned.
                if (shouldDisplayTranslation)
                {
                    answerListItem.ComputerAnswerText = dialogueAnswer.ComputerAnswer != null ? dialogueAnswer.ComputerAnswer.Translation : string.Empty;
                }
                else
                {
                    if (dialogueAnswer.ComputerAnswer != null)
                    {
                        var tmp = dialogueAnswer.ComputerAnswer.Transcriptions[TranscriptionType.Transcription];
                        Selvivik.TellMeMore.BusinessData.Content.Global.Sentence answerSentence = this.CreateSentence(dialogueAnswer.ComputerAnswer.Id, tmp);
                        answerListItem.ComputerAnswerText = !string.IsNullOrEmpty(tmp)
                                        ? LearningUtility.GetSentenceHtml(answerSentence, this.ActivityControl.TranslationLanguage,
                                            new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks))
                                        : string.Empty;
                    }
                }
            }

            //set computerAnswerAudio
            answerListItem.ComputerAnswerAudio = dialogueAnswer.ComputerAnswer != null
                                       ? this.GenerateAudioReference(dialogueAnswer.ComputerAnswer) + "*"
                                       : string.Empty;

            //set next question reference
            answerListItem.NextQuestionIndex = dialogueAnswer.NextQuestionIndex;

            answerListItem.AudioButtonToolTipClass = "tooltip";//to disable algo of tooltip because we customized it
            return answerListItem;
        }

        /// <summary>
        /// Configure the CSS of the answer list box.
        /// </summary>
        private void SetAnswerListBoxCssClass()
        {
            // Assigns class names to list box parts through the codes SetCssClass takes; the four
            // calls whose first argument is 1 give one element four class names, selected by the
            // third argument.
            this.tmmAnswerListBox.SetCssClass(0, 0, 0, "answerArea");

            this.tmmAnswerListBox.SetCssClass(1, 0, 0, "userAnswerItemInitail");
            this.tmmAnswerListBox.SetCssClass(1, 0, 1, "correctAnswerItem");
            this.tmmAnswerListBox.SetCssClass(1, 0, 2, "userAnswerItemGood");
            this.tmmAnswerListBox.SetCssClass(1, 0, 3, "userAnswerItemBad");
            this.tmmAnswerListBox.SetCssClass(3, 0, 0, "userAnswerText");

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
        /// Generates the vocabulary.
        /// </summary>
        /// <param name="onlyFirstLocution">if set to <c>true</c> [only first locution].</param>
        private string GenerateVocabulary(bool onlyFirstLocution)
        {
            // SubActivityData is null until LoadData runs, so any vocabulary requested before then
            // is empty.
            if (this.SubActivityData == null)
            {
                return string.Empty;
            }

            StringBuilder vocabulary = new StringBuilder();

            foreach (DialogueAnswer answer in this.SubActivityData.Answers)
            {
                foreach (Selvivik.TellMeMore.BusinessData.Content.Global.Sentence locution in answer.Locutions)
                {
                    // RecoLanguageId is read for each locution but selects the same transcription
                    // type throughout the loop.
                    if (this.ActivityControl.RecoLanguageId == ARABIC_DISPLINEID)
                    {
                        vocabulary.Append(locution.Transcriptions[TranscriptionType.Transcription]);
                    }
                    else
                    {
                        vocabulary.Append(locution.Transcriptions[TranscriptionType.Pronunciation]);
                    }

                    vocabulary.Append(this.VocabularySeparator);

                    // With onlyFirstLocution the inner loop stops after the first locution, so
                    // each answer contributes exactly one entry.
                    if (onlyFirstLocution)
                    {
                        break;
                    }
                }
            }

            // Drops the trailing separator. Example with separator "|" and answers {x, y} and {z}:
            // the loop builds "x|y|z|", which is trimmed to "x|y|z"; with onlyFirstLocution the
            // result is "x|z". A builder no longer than one separator, as with no answers, is left
            // unchanged.
            int separatorlength = this.VocabularySeparator.Length;

            if (vocabulary.Length > separatorlength)
            {
                vocabulary.Remove(vocabulary.Length - separatorlength, separatorlength);
            }

            return vocabulary.ToString();
        }

        /// <summary>
        /// Defines the speech recognition component.
        /// </summary>
        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            // Only the first locution of each answer goes to the recognizer, whereas
            // RecoVocabulary exposes all of them.
            string recoVocabulary = this.GenerateVocabulary(true);

            this.tmmRecognition.LanguageID = this.ActivityControl.RecoLanguageId;
            this.tmmRecognition.Vocabulary = recoVocabulary;
            this.tmmRecognition.RecoMode = this.SpeechRecognitionMode;
            this.tmmRecognition.VocabularyForSets = string.Empty;
            this.tmmRecognition.GenerateCurves = generateCurves;
            this.tmmRecognition.UseTranscriptions = true;
            this.tmmRecognition.EnableCallback = true;
            // Binds recognition callbacks to this control's client ID; language, threshold and
            // message display come from the parent activity.
            this.tmmRecognition.ActivityBehaviorId = this.ClientID;
            this.tmmRecognition.ManualMode = false;
            this.tmmRecognition.DisplayMessages = this.ActivityControl.DisplayRecoMessages;
            this.tmmRecognition.Threshold = this.ActivityControl.PresentationActivityBehaviour.RecoThreshold;

            // The vocabulary is escaped and inserted into a double-quoted JavaScript string.
            // The fixed key "UpdateVoc" allows only one such script per page type.
            string script = "speech = $find('SpeechRecognitionBehavior1'); if (speech != null) speech.set_Vocabulary(\"" + HttpUtility.JavaScriptStringEncode(recoVocabulary) + "\");";
            // The script looks up the client behaviour with ID 'SpeechRecognitionBehavior1' and
            // updates its vocabulary only if that behaviour is found.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "UpdateVoc", script, true);
        }

        /// <summary>
        /// Create medium script.
        /// </summary>
        private void RegisterMediumScript()
        {
            string audioReference = string.Empty;
            string videoUrl = string.Empty;
            string imageReference = string.Empty;
            string videoScript = string.Empty;
            string imageScript = string.Empty;

            // Video starts automatically only when a previous sub-activity exists and
            // IsToGetScriptOrTranslation is false; the flag is lower-cased to "true" or "false" so
            // it can be inserted into the scripts as a JavaScript literal.
            AutoStartVideo = (this.ActivityControl.HasPreviousSubActivity() && !this.IsToGetScriptOrTranslation);
            string autoStartVideo = AutoStartVideo.ToString(CultureInfo.CurrentCulture).ToLowerInvariant();
            // One Medium object is reused, and each branch overwrites Reference and MediumType
            // before asking for a URL.
            Medium medium = new Medium();

            // A reference of "0" skips that medium. When audio exists, the link plays it through
            // sp_play in play-and-stop mode, and its URL is also passed into the video or image
            // data script.
            if (DialogueSubActivityData.ComputerQuestion.AudioReference != "0")
            {
                medium.Reference = DialogueSubActivityData.ComputerQuestion.AudioReference;
                medium.MediumType = MediumType.Audio;

                audioReference = MediumUtility.GetMediumUrlAddress(medium);
                hlAudioLink.Attributes.Add("onclick", string.Format(CultureInfo.CurrentCulture, "sp_play('{0}','{1}');return false;", audioReference, (int)SoundPlayerMode.SOUND_PLAYER_MODE_PLAY_AND_STOP));
            }

            // Video takes precedence: an image is used only when there is no video, so at most one
            // of the two data scripts is built per call.
            if (DialogueSubActivityData.VideoReference != "0")
            {
                medium.Reference = DialogueSubActivityData.VideoReference;
                medium.MediumType = MediumType.Video;

                videoUrl = MediumUtility.GetMediumUrlAddress(medium);

                var culture = CultureInfo.CurrentUICulture;
                const string tpl = "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});";
                // The {4} slot receives null here, which leaves the init callback body empty; {5}
                // is the answer list box client ID, looked up with $find on page load.
                videoScript = string.Format(culture, tpl, videoUrl, (int)MediumPlayerMode.MEDIUM_PLAYER_MODE_AUTOMATIC, audioReference, autoStartVideo, null, this.tmmAnswerListBox.ClientID);
                this.VideoDataScript = videoScript;

            }
            else if (DialogueSubActivityData.ImageReference != "0")
            {
                medium.Reference = DialogueSubActivityData.ImageReference;
                medium.MediumType = MediumType.Image;

                string imageUrl = MediumUtility.GetMediumUrlAddress(medium);
                // videoScript is still empty in this branch, so the image script's init callback
                // body is empty too; the image is passed with the image player mode.
                imageScript = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", imageUrl, (int)MediumPlayerMode.MEDIUM_PLAYER_MODE_IMAGE, audioReference, autoStartVideo, videoScript, this.tmmAnswerListBox.ClientID);
                ImageDataScript = imageScript;
            }
            //Initialise video mode
            string mediaPlayerScript = string.Format(CultureInfo.CurrentUICulture, "vp_insert('{0}','{1}', 354, 316);", ComponentFilePath.VideoPlayer, this.tmmVideoPlayerControlBar.ClientID);
            //Medium Player 
            string rollContents = string.Format(CultureInfo.CurrentUICulture, "{0}{1}{2}", mediaPlayerScript, ImageDataScript, VideoDataScript);

            // The combined script first inserts the player into the control bar, then appends the
            // stored image and video data scripts. Because those are instance properties, the
            // result also includes whatever they held from an earlier call on this instance.
            VpInsertAndSet = rollContents;
        } 

        /// <summary>
        /// Initializes the answer list box for a sub activity.
        /// </summary>
        private void SetAnswerListBox(DialogueSubActivityData_ subActivityData)
        {
            // Copies the separator that the data uses between locution translations, the same one
            // GenerateAnswerItem appends to answerTranslation.
            this.tmmAnswerListBox.LocutionsSeparator = subActivityData.LocutionsSeparator;
        }

        /// <summary>
        /// Sets the clientside answers listbox property for the display.
        /// </summary>
        private void SetAnswerListBox()
        {
            // Applies display settings that do not depend on the loaded data; LoadControls calls
            // this overload, while LoadData calls the one taking data.
            this.tmmAnswerListBox.GoodAnswerIndex = 1;
            this.tmmAnswerListBox.ShowTranslation = true;
            this.tmmAnswerListBox.IsForActivityWithReco = true;

            this.tmmAnswerListBox.ShowAudioMenuIcon = true;

            this.tmmAnswerListBox.HelpSentenceListen = LocalizationUtility.GetResourceString("STR_HELP_SENTENCE_LISTEN");
            this.tmmAnswerListBox.HelpSentencePronunciation = LocalizationUtility.GetResourceString("STR_HELP_SENTENCE_PRONONCIATION");

            this.tmmAnswerListBox.HelpCurrentLocutionListen = LocalizationUtility.GetResourceString("STR_HELP_CURRENT_LOCUTION_LISTEN");
            this.tmmAnswerListBox.HelpCurrentLocutionPronunciation = LocalizationUtility.GetResourceString("STR_HELP_CURRENT_LOCUTION_PRONUNCIATION");

            this.tmmAnswerListBox.HelpAllLocutionsListen = LocalizationUtility.GetResourceString("STR_HELP_ALL_LOCUTIONS_LISTEN");

            // Gives the list box the IDs of the activity extender, the parent control and the
            // toolbar.
            this.tmmAnswerListBox.ActivityExtenderId = this.ActivityExtenderId;
            this.tmmAnswerListBox.PronunciationAimControlId = this.ActivityControl.ClientID;

            this.tmmAnswerListBox.IsForDialogue = true;
            this.tmmAnswerListBox.ToolbarId = this.ActivityControl.ToolbarId;

            this.tmmAnswerListBox.AnswerItemItemCssClass = "answerWraperDisable";
            this.tmmAnswerListBox.AnswerItemAudioCssClass = "audioArea";
        }

        /// <summary>
        /// Set the video in the control.
        /// </summary>
        private void SetupVideo()
        {
            // Must run first: RegisterMediumScript computes AutoStartVideo, which is then copied
            // to the control bar.
            this.RegisterMediumScript();

            this.tmmAnswerListBox.VideoControlBarId = this.tmmVideoPlayerControlBar.ClientID;
            this.tmmVideoPlayerControlBar.Auto = AutoStartVideo;
        }

        /// <summary>
        /// Create and save the subActivity's links in the parent control.
        /// </summary>
        /// <param name="subActivityData">the subactivity containing the links</param>
        private void SaveLinks(Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco.SubActivityDialogueExpressionWithReco subActivityData)
        {
            foreach (Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer answer in subActivityData.Answers)
            {
                foreach (Selvivik.TellMeMore.BusinessData.Content.Global.Sentence sentence in answer.Locutions)
                {
                    // A list is created for every locution, so SetLinks is called even when no
                    // link qualifies, with an empty collection.
                    Collection<Selvivik.TellMeMore.BusinessData.Content.Global.Link> linkList = new Collection<Selvivik.TellMeMore.BusinessData.Content.Global.Link>();

                    foreach (Selvivik.TellMeMore.BusinessData.Content.Global.LinkPosition linkPos in sentence.Links)
                    {
                        // Only links to ExercisesSentenceCorrect activities are kept.
                        if (linkPos.Link.ActivityType == ActivityType.ExercisesSentenceCorrect)
                        {
                            linkList.Add(linkPos.Link);
                        }
                    }

                    this.ActivityControl.ActivityExtender.SetLinks(sentence.Id, linkList, new object());
                }
            }
        }

        /// <summary>
        /// Create a new sentence
        /// </summary>
        /// <param name="id">the id of the sentence</param>
        /// <param name="text">the transcription of the sentence</param>
        /// <returns>the new sentence</returns>
        private Selvivik.TellMeMore.BusinessData.Content.Global.Sentence CreateSentence(SelvivikId id, string text)
        {
            // Builds a sentence holding only an id and its Transcription entry, which is all the
            // GetSentenceHtml calls in this control receive.
            var sentence = new Selvivik.TellMeMore.BusinessData.Content.Global.Sentence();
            Dictionary<Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType, string> transcription = new Dictionary<Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType, string>();

            transcription.Add(Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType.Transcription, text);

            sentence.Id = id;
            sentence.Transcriptions = transcription;

            return sentence;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Perform all required actions to initialize controls for controls that need it.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Base initialisation runs first; then the solution button starts inactive, with its
            // text, class and tooltip set.
            base.InitializeControlProperties();

            this.ToolBarControlId = this.ActivityControl.ToolbarId;
            this.tmmSolution.SetText(LocalizationUtility.GetResourceString("STR_ONE_SOLUTION_ANSWER"));
            this.tmmSolution.SetInactiveCssClass("solution");
            this.tmmSolution.SetActive(false);
            TooltipControl.SetTooltip(this.tmmSolution, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            this.SetAnswerListBoxCssClass();

            // Registers the script resources for recognition, beep, sound player and video player
            // before the sound player insert script is added.
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterVideoPlayerScriptResource(this);

            string script = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // The random GUID key prevents ScriptManager from treating this as a duplicate
            // registration, so each call adds its own sp_insert.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// Loads the data of the sub activity into the controls.
        /// </summary>
        public void LoadData(Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity subActivity)
        {
            // The cast throws InvalidCastException for any other sub-activity type.
            var myData = (Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco.SubActivityDialogueExpressionWithReco)subActivity;
            SubActivityDataIndex = myData.Index;

            var buildDataObject = new DialogueSubActivityData_(myData);
            // Both forms of the data are stored before the listing methods run, because the
            // listing methods read DialogueSubActivityData and the vocabulary later reads
            // SubActivityData.
            this.DialogueSubActivityData = buildDataObject;
            this.SubActivityData = myData;

            this.ComputerQuestionWithContext = this.GenerateQuestionWithContext();

            bool shouldDisplayTranslation = false;

            // Translations are off at load, so the question and answers are rendered as linked
            // transcriptions.
            this.ListComputerQuestion(shouldDisplayTranslation);
            this.ListProposedAnswers(shouldDisplayTranslation);
            this.SetAnswerListBox(buildDataObject);

            // Registers the filtered links of every answer locution with the parent extender.
            this.SaveLinks(myData);
        }

        public void DisplayAllQuestionAndAnswers()
        {
            // The flag stays set for any later listing on this instance, so the question and
            // answers keep being shown directly.
            IsForceDisplayQuestionAndAnswers = true;

            bool shouldDisplayTranslation = false;
            this.ListComputerQuestion(shouldDisplayTranslation);
            this.ListProposedAnswers(shouldDisplayTranslation);
        }

        /// <summary>
        /// Loads the controls and sets up the answer list box.
        /// </summary>
        public override void LoadControls()
        {
            // Base loading runs first; then ActivityInfoId is copied from the parent and the
            // display settings are applied.
            base.LoadControls();
            ActivityInfoId = ActivityControl.ActivityInfoId;
            this.SetAnswerListBox();
        }

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Configures the recognizer without curves on every pre-render, using the vocabulary
            // of the loaded data.
            this.DefineSpeechRecognitionComponent(false);

            // A sub-activity with exactly one answer makes the parent show its special
            // instruction.
            if (this.DialogueSubActivityData.Answers.Count == 1)
            {
                ActivityControl.SetSpecialInstruction();
            }

            // Stores the current list box items as processor state under the key
            // "AnswerListState".
            this.SetProcessorStateData("AnswerListState", this.tmmAnswerListBox.Items);
            this.SetupVideo();
            // Base pre-render runs only after the recognizer, the processor state and
            // VpInsertAndSet have all been set.
            base.OnPreRender(e);
        }

        #endregion
    }
}
