/*
 * Displays one dialogue sub-activity without recognition: a computer question, the list of
 * possible learner answers with the computer's reply to each, and an optional video, picture or
 * sound. LoadData wraps the sub-activity in DialogueSubActivityData_ and stores it, then BindData
 * sends the instruction to the parent activity control and fills the question labels and the
 * AnswerListBox. Whether text is shown comes from the parent's presentation behaviour unless
 * ShowAllText rebinds with everything visible. Hidden text is replaced by localized placeholders,
 * and the real HTML goes into "replacer" fields for the client script to swap in. At pre-render,
 * SetupVideo builds the player script into VpInsertAndSet, and the answer items are saved as
 * processor state for callbacks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning.Dialogue;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Control that displays a DialogueExpressionWithoutReco sub-activity
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueExpressionWithoutRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithoutRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class DialogueExpressionWithoutRecoSubActivityControl : DialogueSubActivityControlBase<SubActivityDialogueExpressionWithoutReco>
    {
        #region Constants

        /// <summary>
        /// Represents the value of the Medium Reference Attribute when a medium is not set for a given element
        /// </summary>
        private const string NullMediumReference = "0";

        #endregion // Constants

        #region Controls

        /// <summary>
        /// Child controls declared in the markup; the page framework fills these fields by matching
        /// control IDs, so renaming one means renaming the markup control too.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar tmmVideoPlayerControlBar;
        protected System.Web.UI.WebControls.Panel pnlQuestionArea;
        protected System.Web.UI.WebControls.HyperLink linkAudio;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestion;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestionTextReplacer;
        protected System.Web.UI.WebControls.Label lblQuestionTranslation;
        protected Selvivik.TellMeMore.WebControls.Learning.AnswerListBox tmmAnswerListBox;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected Selvivik.Web.WebControls.SelvivikButton tmmSolution;
        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmVideoPlayerExtender;
        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmAudioPlayerExtender;
        protected Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender tmmAnswerAnimationExtender;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;

        #endregion // Controls

        #region Private properties

        /// <summary>
        /// Gets or sets the DialogueExpressionWithoutRecoSubActivityData
        /// Also used for bind data
        /// </summary>
        private DialogueSubActivityData_ DialogueSubActivityData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show translation
        /// </summary>
        public bool ShowTranslationFlag { get { return tmmAnswerListBox.ShowTranslation; } set { tmmAnswerListBox.ShowTranslation = value; } }

        /// <summary>
        /// SubActivityDataIndex
        /// </summary>
        [ClientPropertyName("subActivityDataIndex")]
        [ExtenderControlProperty]
        public Int32 SubActivityDataIndex { get; set; }

        #endregion Private properties

        #region Client ScriptProperties

        /// <summary>
        /// Casts the base activity control, so an InvalidCastException is thrown if this
        /// sub-activity is hosted by any other activity control type; every client property below
        /// that reads ActivityControl depends on this cast.
        /// </summary>
        private DialogueExpressionWithoutRecoActivityControl ActivityControl { get { return (DialogueExpressionWithoutRecoActivityControl)(base.ActivityControl); } }
        /// <summary>
        /// Video Player Extender Id
        /// </summary>
        [ClientPropertyName("videoPlayerExtenderId")]
        [ExtenderControlProperty]
        public string VideoPlayerExtenderId { get { return tmmVideoPlayerExtender.BehaviorID; } }
        /// <summary>
        /// Audio Player Extender Id
        /// </summary>
        [ClientPropertyName("audioPlayerExtenderId")]
        [ExtenderControlProperty]
        public string AudioPlayerExtenderId { get { return tmmAudioPlayerExtender.BehaviorID; } }

        /// <summary>
        /// Answer List Box Id
        /// </summary>
        [ClientPropertyName("answerListBoxId")]
        [ExtenderControlProperty]
        public string AnswerListBoxId { get { return tmmAnswerListBox.ClientID; } }

        /// <summary>
        /// Answer Animation Extender Id
        /// </summary>
        [ClientPropertyName("animationExtenderId")]
        [ExtenderControlProperty]
        public string AnimationExtenderId { get { return tmmAnswerAnimationExtender.BehaviorID; } }

        /// <summary>
        /// Read from the parent activity's extender, so it is only valid once the parent activity
        /// control has been assigned.
        /// </summary>
        [ClientPropertyName("activityExtenderId")]
        [ExtenderControlProperty]
        public string ActivityExtenderIdOnlyForClient { get { return ActivityControl.ActivityExtender.BehaviorID; } }

        /// <summary>
        /// The client script gets the parent's message label ID so it can write messages there
        /// itself.
        /// </summary>
        [ClientPropertyName("messageLabelId")]
        [ExtenderControlProperty]
        public string MessageLabelId { get { return ActivityControl.MessageLabel.ClientID; } }

        /// <summary>
        /// Always sent to the client as an empty string.
        /// </summary>
        [ClientPropertyName("messageText")]
        [ExtenderControlProperty]
        public string MessageText { get { return string.Empty; } }

        /// <summary>
        /// Client ID of the parent's instruction label, used by the client script together with
        /// InstructionText.
        /// </summary>
        [ClientPropertyName("instructionLabelId")]
        [ExtenderControlProperty]
        public string InstructionLabelId { get { return ActivityControl.InstructionLabel.ClientID; } }

        /// <summary>
        /// Used to pass Instruction to Scenario Client script
        /// </summary>
        [ClientPropertyName("instructionText")]
        [ExtenderControlProperty]
        public string InstructionText { get; set; }

        /// <summary>
        /// Used to pass the video player insertion and setup script to the client script
        /// </summary>
        [ClientPropertyName("vpInsertAndSet")]
        [ExtenderControlProperty]
        public string VpInsertAndSet { get; set; }

        /// <summary>
        /// Used to pass QuestionTranslationFlagButtonID to Scenario Client script
        /// </summary>
        public string QuestionTranslationFlagButtonID { get { return lblQuestionTranslation.ClientID; } }

        /// <summary>
        /// Used to pass QuestionTextId to Scenario Client script
        /// </summary>
        public string QuestionTextId { get { return lblQuestion.ClientID; } }

        /// <summary>
        /// Client ID of the element that receives the real question HTML when the question text is
        /// hidden behind the placeholder.
        /// </summary>
        public string QuestionTextReplacerId { get { return lblQuestionTextReplacer.ClientID; } }

        /// <summary>
        /// Set by RegisterJavaScript and then copied to the video control bar in SetupVideo, so it
        /// is only meaningful after that call.
        /// </summary>
        public bool AutoStartVideo { get; set; }

        #endregion

        /// <summary>
        /// Id of ActivityInfo
        /// </summary>
        [ClientPropertyName("activityInfoId")]
        [ExtenderControlProperty]
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Binds data to the control
        /// </summary>
        /// <param name="subActivityData">data to bind</param>
        /// <param name="alwaysDisplayText">flag to show all text</param>
        private void BindData(DialogueSubActivityData_ subActivityData, bool alwaysDisplayText)
        {
            // Each flag is true when ShowAllText forces all text (alwaysDisplayText) or when the
            // parent activity's presentation behaviour turns that text on; otherwise placeholders
            // are shown.
            bool shouldDisplayAnswerText = alwaysDisplayText || ActivityControl.PresentationActivityBehaviour.DialogueDisplayLocutions;
            bool shouldDisplayQuestionAndComputerMessageText = alwaysDisplayText || ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage;
            // Kept false here, so DisplayQuestion and DisplayAnswers always take their
            // transcription branches and put translations in separate fields.
            bool shouldDisplayTranslation = false;

            string instructionResourceString;
            if (subActivityData.Answers.Count == 1)
            {
                instructionResourceString = subActivityData.Instruction.SyntheticText;
            }
            else
            {
                instructionResourceString = subActivityData.Instruction.SyntheticText;
            }
            // The instruction is not shown by this control but handed to the parent activity
            // control.
            DisplayInstruction(instructionResourceString);
            DisplayQuestion(subActivityData.ComputerQuestion, shouldDisplayTranslation, shouldDisplayQuestionAndComputerMessageText);
            DisplayAnswers(subActivityData.Answers, shouldDisplayAnswerText, shouldDisplayTranslation, shouldDisplayQuestionAndComputerMessageText);
            // The separator is also used by DisplayAnswers to prefix each locution translation, so
            // the list box can split those strings with the same value.
            tmmAnswerListBox.LocutionsSeparator = subActivityData.LocutionsSeparator;
            // Setting this also makes ShowTranslationFlag true, which Page_PreRender uses to show
            // lblQuestionTranslation.
            tmmAnswerListBox.ShowTranslation = true;
        }

        /// <summary>
        /// Displays the given instruction
        /// </summary>
        /// <param name="instruction">the string containing the instruction</param>
        private void DisplayInstruction(string instruction)
        {
            ActivityControl.Instruction = instruction;
        }

        /// <summary>
        /// Displays the question
        /// </summary>
        /// <param name="question">the DialogueQuestion containing the question data</param>
        /// <param name="shouldDisplayTranslation">the flag indicating if the translation should be displayed</param>
        private void DisplayQuestion(Sentence_ question, bool shouldDisplayTranslation, bool shouldDisplayQuestionAndComputerMessageText)
        {
            // Create Sentence object to display question
            string transcription = question.Transcriptions[TranscriptionType.Undefined];

            // Wraps the question ID and its Undefined transcription in a Sentence so the shared
            // HTML renderer can be used.
            Sentence sentence = CreateSentence(question.Id, transcription);

            // Renders the sentence as HTML for the parent's translation language, with links
            // enabled or not according to the activity extender's SetLinks setting.
            string text = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);

            if (shouldDisplayQuestionAndComputerMessageText)
            {
                if (shouldDisplayTranslation)
                {
                    // Translation mode: the label shows the translation in place of the sentence
                    // HTML.
                    lblQuestion.InnerHtml = question.Translation;
                }
                else
                {
                    // Text mode: the label shows the rendered sentence, and the translation
                    // travels in a "trans" attribute for the client to reveal on demand.
                    lblQuestion.InnerHtml = text;
                    lblQuestionTranslation.Attributes.Add("trans", question.Translation);
                }
            }
            else
            {
                // Hidden mode: the label shows the localized placeholder while the real HTML is
                // kept in the replacer element for the client to swap in later.
                string sText = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Question");
                lblQuestion.InnerHtml = sText;
                lblQuestionTextReplacer.InnerHtml = text;
            }

            // Create Medium object to display audio
            var audioMedium = new Medium();
            audioMedium.MediumType = MediumType.Audio;
            audioMedium.Reference = question.AudioReference;

            // Builds a javascript: URL that, once the page has loaded, finds the answer list box's
            // client component and calls playAudio with the question's audio URL; doubled braces
            // are literal braces escaped for String.Format.
            linkAudio.NavigateUrl = string.Format(CultureInfo.CurrentUICulture, "javascript:addPageLoadOnce(function(){{ $find('{1}').playAudio('{0}'); }} );", MediumUtility.GetMediumUrlAddress(audioMedium), tmmAnswerListBox.ClientID);
            // The audio link is shown only when the question text is hidden, so the learner can
            // still hear the question.
            linkAudio.Visible = !shouldDisplayQuestionAndComputerMessageText;
        }

        /// <summary>
        /// Displays the answers
        /// </summary>
        /// <param name="answers">the collection containing the answers of the subActivity</param>
        /// <param name="shouldDisplayAnswerText">a flag indicating whether the answer text should be displayed</param>
        /// <param name="shouldDisplayTranslation">the flag indicating if the translation should be displayed</param>
        private void DisplayAnswers(System.Collections.ObjectModel.Collection<DialogueAnswer_> answers, bool shouldDisplayAnswerText, bool shouldDisplayTranslation, bool shouldDisplayQuestionAndComputerMessageText)
        {
            string text;
            // Format string that receives the answer position as {0}, for example "0" for the
            // first answer.
            string userResponsePlaceholderString = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Answers");
            string computerAnswerString = LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Computer_Answer");

            AnswerListItem anwListItem;
            DialogueAnswer_ aswItem;
            // One Medium instance is reused for every answer and reply; each use overwrites both
            // its type and reference before building a URL.
            var audioMedium = new Medium();

            // Clearing first lets ShowAllText rebind without duplicating items.
            tmmAnswerListBox.ClearItems();

            for (int i = 0; i < answers.Count; i++)
            {
                aswItem = answers[i];
                // Fields start empty because the loop below builds Text, Translation and Audio by
                // appending.
                anwListItem = new AnswerListItem();
                anwListItem.Text = String.Empty;
                anwListItem.Translation = String.Empty;
                anwListItem.Value = String.Empty;
                anwListItem.Audio = String.Empty;
                // An answer with null Locutions adds no item at all, yet Value still uses the loop
                // index. For example, answers 0, 1 and 2 with answer 1 lacking locutions give
                // items valued "0" and "2", so values stay aligned with answer positions.
                if (aswItem.Locutions != null)
                {
                    foreach (Sentence_ sentenceItem in aswItem.Locutions)
                    {
                        if (shouldDisplayAnswerText)
                        {
                            if (shouldDisplayTranslation)
                            {
                                // Each locution is terminated by '^', which the client uses to
                                // split the locutions of one answer.
                                anwListItem.Text += sentenceItem.Translation + "^";
                            }
                            else
                            {
                                // A locution without an Undefined transcription adds no text and
                                // no translation, but its audio is still added below.
                                if (sentenceItem.Transcriptions.TryGetValue(TranscriptionType.Undefined, out text))
                                {
                                    Sentence sentence = CreateSentence(sentenceItem.Id, text);
                                    text = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
                                    // Text is '^'-terminated while Translation is
                                    // separator-prefixed. For example, locutions "A" and "B" with
                                    // separator "/" and translations "a" and "b" give Text "A^B^"
                                    // and Translation "/a/b". This uses the stored
                                    // DialogueSubActivityData, which LoadData sets before BindData
                                    // runs.
                                    anwListItem.Text += text + "^";
                                    anwListItem.Translation += DialogueSubActivityData.LocutionsSeparator + sentenceItem.Translation;
                                }
                            }
                        }

                        // Audio URLs are '*'-terminated, so two locutions with audio give
                        // "url1*url2*", and locutions with a null reference are skipped.
                        if (sentenceItem.AudioReference != null)
                        {
                            audioMedium.MediumType = MediumType.Audio;
                            audioMedium.Reference = sentenceItem.AudioReference;
                            anwListItem.Audio = anwListItem.Audio + MediumUtility.GetMediumUrlAddress(audioMedium) + "*";
                        }
                    }

                    // The value is the answer's position in the collection, formatted with the
                    // current UI culture.
                    anwListItem.Value = i.ToString(CultureInfo.CurrentUICulture);

                    // If the answer text is hidden, display the placeholder instead
                    if (!shouldDisplayAnswerText)
                    {
                        // The built text moves to TextReplacer for the client to reveal, and the
                        // visible text becomes the placeholder formatted with the answer position.
                        anwListItem.TextReplacer = anwListItem.Text;
                        anwListItem.Text = string.Format(CultureInfo.CurrentCulture, userResponsePlaceholderString, i);
                    }

                    
                    // The computer's reply to this answer is optional; without it the reply fields
                    // keep their defaults.
                    if (aswItem.ComputerAnswer != null)
                    {
                        string computerAnswer = string.Empty;
                        // If the Undefined transcription is missing, TryGetValue leaves
                        // computerAnswer null and the sentence is built with null text.
                        aswItem.ComputerAnswer.Transcriptions.TryGetValue(TranscriptionType.Undefined, out computerAnswer);
                        var temp = CreateSentence(aswItem.ComputerAnswer.Id, computerAnswer);
                        string htmlresult = LearningUtility.GetSentenceHtml(temp, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
                        if (shouldDisplayQuestionAndComputerMessageText)
                        {
                            if (shouldDisplayTranslation)
                            {
                                anwListItem.ComputerAnswerText = aswItem.ComputerAnswer.Translation;
                            }
                            else
                            {
                                // In text mode the reply is filled only when the Undefined
                                // transcription exists; otherwise the reply text stays unset.
                                if (aswItem.ComputerAnswer.Transcriptions.TryGetValue(TranscriptionType.Undefined, out text))
                                {
                                    anwListItem.ComputerAnswerText = htmlresult;

                                    anwListItem.ComputerAnswerTranslation = aswItem.ComputerAnswer.Translation;
                                }
                            }
                        }
                        else
                        {
                            // Hidden mode mirrors the question: the placeholder is shown and the
                            // reply HTML is kept in the replacer.
                            anwListItem.ComputerAnswerText = computerAnswerString;
                            anwListItem.ComputerAnswerTextReplacer = htmlresult;
                        }

                        audioMedium.MediumType = MediumType.Audio;
                        audioMedium.Reference = aswItem.ComputerAnswer.AudioReference;
                        // The reply audio is a single URL, '*'-terminated in the same format as
                        // the answer audio list.
                        anwListItem.ComputerAnswerAudio = MediumUtility.GetMediumUrlAddress(audioMedium) + "*";
                    }
                    // Passed through so the client knows which question the dialogue moves to
                    // after this answer.
                    anwListItem.NextQuestionIndex = aswItem.NextQuestionIndex;

                    anwListItem.AudioButtonToolTipClass = "tooltip";
                    tmmAnswerListBox.AddItem(anwListItem);
                }
            }
        }

        /// <summary>
        /// Function that builds the video player JavaScript of this control.
        /// </summary>
        private void RegisterJavaScript(DialogueSubActivityData_ subActivityData)
        {
            // With no data the method returns early, so VpInsertAndSet keeps its previous value.
            if (subActivityData == null)
            {
                return;
            }

            DialogueExpressionWithoutRecoActivityControl activityControl = ActivityControl;

            string sound_url = string.Empty;
            string medium_url;
            string video_js_command = string.Empty;
            string pptJsString = null;

            // AutoStartVideo is true only when there is a previous sub-activity and the request is
            // not fetching the script or translation; it is then turned into a JavaScript boolean
            // literal below.
            var hasNoPreviousSubActivity = !(activityControl.HasPreviousSubActivity());
            AutoStartVideo = !(hasNoPreviousSubActivity) && !IsToGetScriptOrTranslation;
            String isAllTextHidden;

            // Produces "true" or "false", which is inserted unquoted into the generated script.
            isAllTextHidden = AutoStartVideo.ToString(CultureInfo.CurrentUICulture).ToLower(CultureInfo.CurrentUICulture);

            // Set computer question sound
            var computerQuestionMedium = new Medium();

            // The question's sound URL is set only when a real audio reference exists; otherwise
            // sound_url stays empty and the sound-only branch below is skipped.
            if (subActivityData.ComputerQuestion.AudioReference != NullMediumReference)
            {
                computerQuestionMedium.MediumType = MediumType.Audio;
                computerQuestionMedium.Reference = subActivityData.ComputerQuestion.AudioReference;
                sound_url = MediumUtility.GetMediumUrlAddress(computerQuestionMedium);
            }

            // Media priority is video, then picture, then sound only; exactly one setup script is
            // built, or none when no medium exists.
            if (subActivityData.VideoReference != NullMediumReference)
            {
                // Set Video
                if (subActivityData.VideoReference != NullMediumReference)
                {
                    computerQuestionMedium.MediumType = MediumType.Video;
                    computerQuestionMedium.Reference = subActivityData.VideoReference;
                    medium_url = MediumUtility.GetMediumUrlAddress(computerQuestionMedium);
                    // Video case: vp_setData gets the video URL, 1 as its second argument and the
                    // question sound URL. After page load, the script finds the answer list box
                    // component and, when the isAllTextHidden flag holds, calls
                    // doWhileVideoIsPlaying and set_initFirstVideo. pptJsString is still null
                    // here, so {4} renders empty.
                    video_js_command = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", medium_url, 1, sound_url, isAllTextHidden, pptJsString, tmmAnswerListBox.ClientID);
                }
                else
                {
                    computerQuestionMedium.MediumType = MediumType.Video;
                    computerQuestionMedium.Reference = subActivityData.VideoReference;
                    medium_url = MediumUtility.GetMediumUrlAddress(computerQuestionMedium);
                    pptJsString = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", medium_url, 1, sound_url, isAllTextHidden, pptJsString, tmmAnswerListBox.ClientID);

                    computerQuestionMedium.MediumType = MediumType.Picture;
                    computerQuestionMedium.Reference = subActivityData.ImageReference;
                    medium_url = MediumUtility.GetMediumUrlAddress(computerQuestionMedium);
                    video_js_command = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", medium_url, 3, sound_url, isAllTextHidden, pptJsString, tmmAnswerListBox.ClientID);
                }
            }
            else if (subActivityData.ImageReference != NullMediumReference)
            {
                computerQuestionMedium.MediumType = MediumType.Picture;
                computerQuestionMedium.Reference = subActivityData.ImageReference;
                medium_url = MediumUtility.GetMediumUrlAddress(computerQuestionMedium);
                // Picture case: same script with the picture URL and 3 as the second argument.
                video_js_command = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", medium_url, 3, sound_url, isAllTextHidden, pptJsString, tmmAnswerListBox.ClientID);
            }
            else if (!string.IsNullOrEmpty(sound_url))
            {
                // Sound-only case: the null URL renders as an empty string between the quotes, and
                // 2 is passed as the second argument.
                video_js_command = string.Format(CultureInfo.CurrentUICulture, "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});", null, 2, sound_url, isAllTextHidden, pptJsString, tmmAnswerListBox.ClientID);
            }

            string command;

            // Insert the video player
            command = string.Format(CultureInfo.CurrentUICulture, "vp_insert('{0}','{1}', 354, 316);", ComponentFilePath.VideoPlayer, tmmVideoPlayerControlBar.ClientID);

            // The player insertion is always emitted, followed by the setup script when one was
            // built. For example, with no video, picture or sound, VpInsertAndSet holds only the
            // vp_insert call.
            VpInsertAndSet = String.Format(CultureInfo.CurrentUICulture, "{0}{1}", command, string.IsNullOrEmpty(video_js_command) ? string.Empty : video_js_command);
        }

        /// <summary>
        /// Assigns the CSS class names the answer list box uses for its parts, keyed by the numeric
        /// arguments AnswerListBox takes; called once from InitializeControlProperties.
        /// </summary>
        private void SetCssClass()
        {
            tmmAnswerListBox.SetCssClass(0, 0, 0, "answerArea");
            tmmAnswerListBox.SetCssClass(1, 0, 0, "userAnswerItemInitail");
            tmmAnswerListBox.SetCssClass(1, 0, 1, "correctAnswerItem");
            tmmAnswerListBox.SetCssClass(1, 0, 2, "userAnswerItemGood");
            tmmAnswerListBox.SetCssClass(1, 0, 3, "userAnswerItemBad");
            tmmAnswerListBox.SetCssClass(3, 0, 0, "userAnswerText");
            tmmAnswerListBox.SetCssClass(4, 0, 0, "userAnswerTextFocused");
            tmmAnswerListBox.SetCssClass(2, 0, 0, "userAnswerButton");
            tmmAnswerListBox.SetCssClass(9, 0, 0, "computerAnswerItemInitail");
            tmmAnswerListBox.SetCssClass(10, 0, 0, "computerAnswerText");
            tmmAnswerListBox.SetCssClass(5, 0, 0, "audioButton");
            tmmAnswerListBox.SetCssClass(6, 0, 0, "audioMenuButton");
            tmmAnswerListBox.SetCssClass(8, 0, 0, "audioMenu");
            tmmAnswerListBox.SetCssClass(8, 0, 0, "audioMenu");
            tmmAnswerListBox.SetCssClass(7, 0, 0, "flagButton");
        }

        /// <summary>
        /// Restore control states after a postback or a callback
        /// </summary>
        private void RestoreControlStates()
        {
            DialogueExpressionWithoutRecoActivityControl activityControl = ActivityControl;
            activityControl.HasPreviousSubActivity();
        }

        /// <summary>
        /// Setup video player control bar
        /// </summary>
        private void SetupVideo()
        {
            // Register javascript
            RegisterJavaScript(DialogueSubActivityData);

            // Setup control bar
            tmmAnswerListBox.VideoControlBarId = tmmVideoPlayerControlBar.ClientID;
            // Must follow RegisterJavaScript, which computes AutoStartVideo.
            tmmVideoPlayerControlBar.Auto = AutoStartVideo;
        }

        /// <summary>
        /// Setup AnswerListBox
        /// </summary>
        private void SetupAnswerListBox()
        {
            // Links the list box to this sub-activity's client ID and the parent's toolbar, and
            // puts it in dialogue mode with its wrapper and audio CSS classes.
            tmmAnswerListBox.SubActivityId = this.ClientID;
            tmmAnswerListBox.IsForDialogue = true;
            tmmAnswerListBox.ToolbarId = ActivityControl.ToolbarId;
            tmmAnswerListBox.AnswerItemItemCssClass = "answerWraperDisable";
            tmmAnswerListBox.AnswerItemAudioCssClass = "audioArea";
        }

        /// <summary>
        /// Method that creates a Sentence object.
        /// </summary>
        /// <param name="id">the ID of the sentence</param>
        /// <param name="text">the text of the sentence</param>
        /// <returns>a Sentence instance</returns>
        private Sentence CreateSentence(SelvivikId id, string text)
        {
            // The sentence carries only an ID and a single Undefined transcription, which is all
            // the callers in this control supply.
            Sentence sentence = new Sentence();
            Dictionary<TranscriptionType, string> transcriptions = new Dictionary<TranscriptionType, string>();
            transcriptions.Add(TranscriptionType.Undefined, text);

            sentence.Id = id;
            sentence.Transcriptions = transcriptions;

            return sentence;
        }

        /// <summary>
        /// Runs the base initialization first, then sets styles, the toolbar link and the sound and
        /// video player script resources.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            // Set css

            this.SetCssClass();

            // Set the toolbar id
            this.ToolBarControlId = ActivityControl.ToolbarId;

            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterVideoPlayerScriptResource(this);

            string jsCode = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // The key is a new Guid each time, so the sp_insert startup script is never
            // de-duplicated against an earlier registration.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), jsCode, true);
        }

        /// <summary>
        /// Loads the given SubActivity data in this control
        /// </summary>
        /// <param name="subActivity">the SubActivity to load</param>
        public void LoadData(SubActivity subActivity)
        {
            // The sub-activity is cast with 'as', so a sub-activity of another type reaches the
            // data constructor as null.
            DialogueSubActivityData_ subActivityData = new DialogueSubActivityData_(subActivity as SubActivityDialogueExpressionWithoutReco);
            this.DialogueSubActivityData = subActivityData;
            // The index is exposed to the client script as subActivityDataIndex.
            this.SubActivityDataIndex = subActivity.Index;

            // Bind the data to the UI
            BindData(subActivityData, false);
        }

        /// <summary>
        /// Displays all the texts of the loaded data
        /// </summary>
        public void ShowAllText()
        {
            // Requires an earlier LoadData call; otherwise DialogueSubActivityData is null and
            // BindData throws when it reads Answers.
            BindData(DialogueSubActivityData, true);
        }

        public override void LoadControls()
        {
            base.LoadControls();

            this.SetupAnswerListBox();
            // Copied from the parent so the client script receives it as activityInfoId.
            this.ActivityInfoId = this.ActivityControl.ActivityInfoId;
        }

        /// <summary>
        /// Handler for the Page Load event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">EventArguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only PresentationException is caught and passed to the shared handler; any other
                // exception propagates.
                RestoreControlStates();
            }
            catch (PresentationException loadException)
            {
                ExceptionHandler.HandleException(loadException);
            }
        }
        /// <summary>
        /// Handler for the Page PreRender event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">EventArguments</param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            try
            {
                lblQuestionTranslation.Visible = ShowTranslationFlag;
                // The current answer items are stored under "AnswerListState" so the callback
                // processor can read them on later requests.
                SetProcessorStateData("AnswerListState", this.tmmAnswerListBox.Items);


            }
            catch (PresentationException loadException)
            {
                ExceptionHandler.HandleException(loadException);
            }
        }
        /// <summary>
        /// Handler for the PreRender event.
        /// </summary>
        /// <param name="e">EventArguments</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs before base.OnPreRender, which raises the PreRender event, so VpInsertAndSet
            // and AutoStartVideo are set before Page_PreRender and the base pre-render work.
            this.SetupVideo();

            base.OnPreRender(e);
        }

    }
}
