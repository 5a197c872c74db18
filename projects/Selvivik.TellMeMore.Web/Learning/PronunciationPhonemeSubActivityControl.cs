/*
 * Builds the server side of a two-step phoneme pronunciation exercise and hands its settings to a
 * client script object. Each loaded sub-activity adds a highlighted phonetic word to one of two
 * listening lists, and appends an entry to a choose-box list held on the parent activity control.
 * The sub-activity with index 0 also becomes the word to record. It configures speech recognition
 * with its phonetic transcription, the history panel, and the sound curve graph with its model
 * curves. The extender properties pass client IDs, colours, localized texts and thresholds to the
 * client. InitializeControlProperties sets up buttons, step tabs and helpers, and OnPreRender
 * registers the player, IPA, recognition and curve scripts.
 */
using System;
using System.Globalization;
using System.Text;

using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;
using Selvivik.TellMeMore.Controls.WebComponents;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

using ScriptManager = System.Web.UI.ScriptManager;
using ScriptReference = System.Web.UI.ScriptReference;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The first attribute names the processor type and assembly that handle this control's
    /// callbacks. The second binds the client behaviour type to its embedded script. The
    /// ClientPropertyName values below are the names under which the extender properties reach that
    /// client object.
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.PronunciationPhonemeSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [AjaxControlToolkit.ClientScriptResource("Selvivik.Web.WebControls.PronunciationPhonemeSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.PronunciationPhoneme.PronunciationPhonemeSubActivity.js")]
    public class PronunciationPhonemeSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityPronunciationPhoneme>
    {
        /// <summary>
        /// History size limit, sent to the client as the string "9" through MaxHistoryCount. Being
        /// public, it can also be read outside this class.
        /// </summary>
        public const int MaxCountInHistory = 9;

        /// <summary>
        /// Filled with the sound player component path in RegisterComponentsScript to produce one
        /// sp_insert call per registration.
        /// </summary>
        private const string SetupAudioPlayer = "sp_insert('{0}');";
        private const string SplitDashChar = "-";

        private const string AudioButtonClass = "sound";

        private const string ScreenHelperClass = "screenHelper";

        // ReSharper disable InconsistentNaming
        private const string SELECTED_TAB_FOR_STEP_CSS_CLASS = "selectedTab";
        /// <summary>
        /// InitializeControlProperties gives step one the selected class as its active style and
        /// step two the unselected class as its inactive style.
        /// </summary>
        private const string UNSELECTED_TAB_FOR_STEP_CSS_CLASS = "unselectedTab";

        /// <summary>
        /// Takes the step number and the IPA component path. Step 1 yields a call to
        /// step1ipa_insert and step 2 a call to step2ipa_insert, so both steps get an insert call.
        /// </summary>
        private const string InsertIpaPlayerFormat = "step{0}ipa_insert('{1}');";

        private const string InsertVideoPlayerFormat = "vp_insert('{0}','{1}', 202, 328);";
        // ReSharper restore InconsistentNaming

        private const string HightLightPhonetic = "<span class=phoneticHighLight>{0}</span>";

        /// <summary>
        /// Colours are hex RGB without a leading '#'. Both graph curves start in NeutralCurveColor.
        /// CorrectCurveColor only reaches the client as goodCurveColor, so server code here never
        /// applies it to the graph.
        /// </summary>
        private const string CorrectCurveColor = "73D693";
        private const string NeutralCurveColor = "989898";
        private const string IPACharColor = "6699FF";

        // ReSharper disable InconsistentNaming
        private const string ContinueToStepTwoCssClass = "stepNextButton";
        /// <summary>
        /// The side parts of the step-two continue control each get their own inactive class, and
        /// all three parts start inactive.
        /// </summary>
        private const string ContinueToStepTwoLeftCssClass = "stepNextButtonLeft";
        private const string ContinueToStepTwoRightCssClass = "stepNextButtonRight";

        /// <summary>
        /// Applied to the items of all three answer list boxes in SetPhoneticWordCssClass.
        /// </summary>
        private const string AnswerListBoxItemCssClass = "answerItem";
        private const string AnswerListBoxItemAudioAresCssClass = "answerItemAudioArea";
        // ReSharper restore InconsistentNaming

        protected SelvivikButton tmmInstructionStepOne;
        protected SelvivikButton tmmInstructionStepTwo;
        protected System.Web.UI.WebControls.Label lblInstructions;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper1;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper2;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.PlaceHolder phStepOneContent;
        protected Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar VideoPlayerControlBar;
        protected System.Web.UI.WebControls.Label lblPhoneticExplanation;
        protected AnswerListBox tmmPhoneticWordListGroupOne;
        protected AnswerListBox tmmPhoneticWordListGroupTwo;
        protected SelvivikButton tmmContinueToStepTwoLeft;
        protected SelvivikButton tmmContinueToStepTwo;
        protected SelvivikButton tmmContinueToStepTwoRight;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tmmPhoneticWordChooseBox;
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition tmmRecognition;
        protected SoundCurvesGraph tmmSoundCurvesGraph;
        protected MediumPlayerExtender MediumPlayerExtender2;
        protected PronunciationHistoryPanel historyPanel;
        protected SoundPlayerCtrl tmmSoundPlayer;
        protected MediumPlayerExtender tmmAudioPlayerExtender;
        protected MediumPlayerExtender MediumPlayerExtender1;
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;

        /// <summary>
        /// Manifest resource name of the IPA script, paired with _ajaxNamespace in a
        /// ScriptReference in RegisterComponentsScript.
        /// </summary>
        private readonly string _ipaPath = "Selvivik.TellMeMore.Ajax.Tools.IPA.IpaCtrl.js";
        // The assembly that embeds the IPA script: the speech recognition's (built into Selvivik.TellMeMore.Web.Common).
        private readonly string _ajaxNamespace = typeof(Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition).Assembly.GetName().Name;

        private readonly AnswerRecoScore answerScore = new AnswerRecoScore();

        private readonly AnswerOralProduction answerOralProduction = new AnswerOralProduction();

        /// <summary>
        /// Created in code rather than declared as a markup field, so SetPhoneticWordCssClass must
        /// assign its ID and Page itself. It holds the single word to record and is hosted inside
        /// the sound curve graph through AddControl.
        /// </summary>
        private readonly AnswerListBox tmmPhoneticWordBox = new AnswerListBox();

        /// <summary>
        /// Default video player size sent to the client; the setters let the host override it.
        /// </summary>
        private int _videoControlWidth = 193;
        private int _videoControlHeight = 314;

        [ClientPropertyName("speechRecoMessageBoxId"), ExtenderControlProperty]
        public string SpeechRecoMessageBoxId
        {
            get
            {
                return tmmSpeechRecoMessageBox.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("tmmToolbarID")]
        public string ToolBarID
        {
            get
            {
                return ActivityControl.ToolBarID;
            }
        }

        [ClientPropertyName("tmmInstructionStepOneId"), ExtenderControlProperty]
        public string TmmInstructionStepOneId
        {
            get
            {
                return tmmInstructionStepOne.ClientID;
            }
        }

        [ClientPropertyName("tmmInstructionStepTwoId"), ExtenderControlProperty]
        public string TmmInstructionStepTwoId
        {
            get
            {
                return tmmInstructionStepTwo.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("tmmContinueToStepTwoId")]
        public string TmmContinueToStepTwoId
        {
            get
            {
                return tmmContinueToStepTwo.ClientID;
            }
        }

        [ClientPropertyName("tmmContinueToStepTwoleftId"), ExtenderControlProperty]
        public string TmmContinueToStepTwoLeftId
        {
            get
            {
                return tmmContinueToStepTwoLeft.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("tmmContinueToStepTworightId")]
        public string TmmContinueToStepTwoRightId
        {
            get
            {
                return tmmContinueToStepTwoRight.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("lblInstructionsId")]
        public string LblInstructionsId
        {
            get
            {
                return lblInstructions.ClientID;
            }
        }

        /// <summary>
        /// Same resource string as the initial lblInstructions text. Together with
        /// instructionStepTwoContent it gives the client both step texts.
        /// </summary>
        [ClientPropertyName("instructionStepOneContent"), ExtenderControlProperty]
        public string InstructionStepOneContent
        {
            get
            {
                return Localization.LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES_CATCHPHRASE_1");
            }
        }

        [ExtenderControlProperty, ClientPropertyName("instructionStepTwoContent")]
        public string InstructionStepTwoContent
        {
            get
            {
                return Localization.LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES_CATCHPHRASE_2");
            }
        }

        [ExtenderControlProperty, ClientPropertyName("recoId")]
        public string RecoId
        {
            get
            {
                return tmmRecognition.ClientID;
            }
        }

        [ClientPropertyName("videoControlBarId"), ExtenderControlProperty]
        public string VideoControlBarId
        {
            get
            {
                return VideoPlayerControlBar.ClientID;
            }
        }

        /// <summary>
        /// Unlike the other ID properties, this one exposes the graph's BehaviorID rather than its
        /// ClientID.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("soundCurveCtlId")]
        public string SoundCurveControlId
        {
            get
            {
                return tmmSoundCurvesGraph.BehaviorID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("naturalCurveColor")]
        public string NaturalColor
        {
            get
            {
                return NeutralCurveColor;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("goodCurveColor")]
        public string GoodColor
        {
            get
            {
                return CorrectCurveColor;
            }
        }
        /// <summary>
        /// The same RecoThreshold is also given to the recognizer, the history panel and the
        /// processor state, so all of them carry one value.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("targetScore")]
        public int TargetScore
        {
            get
            {
                return ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("recoChangedEventName")]
        public string RecoChangedEventName { get { return "RecoChangedEvent"; } }

        /// <summary>
        /// Produced by ToString on the constant, e.g. "9".
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("maxHistoryCount")]
        public string MaxHistoryCount { get { return MaxCountInHistory.ToString(); } }

        [ClientPropertyName("ipaChar"), ExtenderControlProperty]
        public string IpaChar
        {
            get
            {
                return ActivityControl.IPAChar;
            }
        }

        [ClientPropertyName("ipaCharColor"), ExtenderControlProperty]
        public string IpaCharColor
        {
            get
            {
                return IPACharColor;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("tmmPhoneticWordChooseBoxId")]
        public string TmmPhoneticWordChooseBoxId
        {
            get
            {
                return tmmPhoneticWordChooseBox.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("tmmPhoneticWordBoxId")]
        public string TmmPhoneticWordBoxId
        {
            get
            {
                return tmmPhoneticWordBox.ClientID;
            }
        }

        [ExtenderControlProperty, ClientPropertyName("phoneticWordChooseBoxChangeGetHistory")]
        public string PhoneticWordChooseBoxChangeGetHistory
        {
            get
            {
                return "PhoneticWordChooseBoxChangeGetHistory";
            }
        }

        /// <summary>
        /// Backed by the parent activity control, not this instance.
        /// SetTmmPhoneticWordChooseBoxListValue appends to it, so entries from earlier LoadData
        /// calls remain in the string.
        /// </summary>
        [ClientPropertyName("tmmPhoneticWordChooseBoxList"), ExtenderControlProperty]
        public string TmmPhoneticWordChooseBoxList
        {
            get { return ActivityControl.TmmPhoneticWordChooseBoxList; }
            set { ActivityControl.TmmPhoneticWordChooseBoxList = value; }
        }

        [ClientPropertyName("mediumReference"), ExtenderControlProperty]
        public string MediumReference
        {
            get { return ActivityControl.MediumReference; }
        }

        [ClientPropertyName("activityInformation"), ExtenderControlProperty]
        public string ActivityInformation
        {
            get { return activityInformation.ClientID; }
        }

        /// <summary>
        /// Narrows the base ActivityControl to the phoneme type. The cast throws
        /// InvalidCastException if the parent is any other activity control.
        /// </summary>
        private PronunciationPhonemeActivityControl ActivityControl
        {
            get { return (PronunciationPhonemeActivityControl)base.ActivityControl; }
        }
        
        [ExtenderControlProperty, ClientPropertyName("videoComponent")]
        public string VideoComponent
        {
            get { return ComponentFilePath.VideoPlayerPhoneme; }
        }

        /// <summary>
        /// This ClientID is also assigned as the recognizer's ActivityBehaviorId, so both refer to
        /// the same client object id.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return ClientID; }
        }

        [ClientPropertyName("videoControlWidth"), ExtenderControlProperty()]
        public int VideoControlWidth
        {
            get { return this._videoControlWidth; }
            set { this._videoControlWidth = value; }
        }
        [ClientPropertyName("videoControlHeight"), ExtenderControlProperty()]
        public int VideoControlHeight
        {
            get { return this._videoControlHeight; }
            set { this._videoControlHeight = value; }
        }

        /// <summary>
        /// Turns both curves on in the neutral colour and styles the graph. When a word item is
        /// already chosen, the box is cleared before the item is added, so calls from both
        /// InitializeControlProperties and the index-0 LoadData path leave one item in it. Without
        /// an item, only the styling is applied.
        /// </summary>
        private void SetSoundCurversGraph()
        {
            this.tmmSoundCurvesGraph.FlashComponentPath = Paths.FlashComponents(false);
            this.tmmSoundCurvesGraph.IsDrawModelSoundCurve = this.tmmSoundCurvesGraph.IsDrawUserSoundCurve = true;
            this.tmmSoundCurvesGraph.CssClass = "PhonemeSoundCurve";
            this.tmmSoundCurvesGraph.ModelCurveColor =
                this.tmmSoundCurvesGraph.UserCurveColor = NeutralCurveColor;
            this.tmmSoundCurvesGraph.TipOfUserModePlayButton = Localization.LocalizationUtility.GetResourceString("STR_HP_LISTEN_MY_PRONOUNCIATION");
            if (this.ActivityControl.PhoneticWordBoxItem != null)
            {
                this.tmmPhoneticWordBox.ClearItems();
                this.tmmPhoneticWordBox.AddItem(this.ActivityControl.PhoneticWordBoxItem);
                this.tmmSoundCurvesGraph.AddControl(this.tmmPhoneticWordBox);
            }
        }

        /// <summary>
        /// Does nothing until PhoneticWordBoxItem is set, which only the index-0 path in
        /// GeneratePhoneticWordChooseBox does. The vocabulary is that item's ComputerAnswerAudio,
        /// the phonetic transcription, and the threshold matches TargetScore.
        /// </summary>
        private void DefineSpeechRecognitionComponent()
        {
            var item = this.ActivityControl.PhoneticWordBoxItem;
            if (item != null)
            {
                this.tmmRecognition.PronunciationActivity = this.tmmRecognition.GenerateCurves = this.tmmRecognition.UseTranscriptions = this.tmmRecognition.EnableCallback = this.tmmRecognition.ManualMode = true;
                this.tmmRecognition.LanguageID = this.ActivityControl.RecoLanguageId;
                this.tmmRecognition.Vocabulary = item.ComputerAnswerAudio;
                this.tmmRecognition.RecoMode = this.SpeechRecognitionMode;
                this.tmmRecognition.VocabularyForSets = System.String.Empty;
                this.tmmRecognition.ActivityBehaviorId = this.ClientID;
                this.tmmRecognition.DisplayMessages = false;
                this.tmmRecognition.Threshold = this.ActivityControl.PresentationActivityBehaviour.RecoThreshold;
                // The client recognition behaviour is looked up by the fixed id
                // 'SpeechRecognitionBehavior1', and its vocabulary is overwritten at startup. The
                // vocabulary is escaped and then inserted inside double quotes.
                var scriptUpdateSpechRecoVocabulary = string.Format("speech = $find('SpeechRecognitionBehavior1'); if (speech != null) speech.set_Vocabulary(\"{0}\");",
                    System.Web.HttpUtility.JavaScriptStringEncode(this.tmmRecognition.Vocabulary));
                // ScriptManager ignores a later startup script with the same page type and key.
                // When this method runs twice, only the first vocabulary script is emitted.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "UpdateRecoVocabulary", scriptUpdateSpechRecoVocabulary, true);
            }
        }

        /// <summary>
        /// Expects three '|'-separated parts: "b|w|1200" gives basic "b", wave "w" and duration
        /// "1200". Any other count, including an empty string (which splits into one part), leaves
        /// the graph unchanged. A null curvesData throws on Split.
        /// </summary>
        private void GenerateSoundCurvers(string curvesData, bool isModel)
        {
            string[] curves = curvesData.Split('|');
            //curves[0] = basic,curves[1]=wave,curves[2]=DefileDuration
            if (curves.Length != 3)
            {
                return;
            }

            // For the model, the duration is tied to the reference audio: the word box gets a
            // client before-play handler, sc_defile, carrying the duration. For the user, the
            // duration is stored on the graph itself.
            if (isModel)
            {
                this.tmmSoundCurvesGraph.ModelParameterCurveBasic = curves[0];
                this.tmmSoundCurvesGraph.ModelParameterCurveWave = curves[1];
                this.tmmPhoneticWordBox.ClientBeforePlay = new ClientEventHandler("sc_defile", null, curves[2], true);
            }
            else
            {
                this.tmmSoundCurvesGraph.UserParameterCurveBasic = curves[0];
                this.tmmSoundCurvesGraph.UserParameterCurveWave = curves[1];
                this.tmmSoundCurvesGraph.DefileDuration = curves[2];
            }
        }

        private void SetIpaChar()
        {
            var ipaChar = this.ActivityControl.IPAChar;

            /*ipa1*/
            ScriptManager.RegisterStartupScript(Page, Page.GetType(),
                                                "SetIPA1",
                                                "ipa_setIpa('" + ipaChar + "','6699FF');", true);
            /*ipa2*/

            ScriptManager.RegisterStartupScript(Page, Page.GetType(),
                                                "SetIPA2",
                                                "ipa_setIpa2('" + ipaChar + "', '6699FF');", true);

        }

        private void SetPhoneticVideo()
        {
             
        }

        /// <summary>
        /// Uses only the first highlighting range, with EndIndex inclusive. Example: IPA "kæt" with
        /// BeginIndex 1 and EndIndex 1 gives ipaChar "æ" (length 1 - 1 + 1 = 1) and the word
        /// "k&lt;span class=phoneticHighLight&gt;æ&lt;/span&gt;t". A range outside the
        /// transcription makes Substring throw.
        /// </summary>
        private AnswerListItem GeneratePhoneticWordItem(SubActivityPronunciationPhoneme phonemeSubActivity, bool isNeedAudioGraph)
        {
            var startIndex = phonemeSubActivity.PhoneticWord.Highlighting[0].BeginIndex;
            var endIndex = phonemeSubActivity.PhoneticWord.Highlighting[0].EndIndex;
            var transcription = phonemeSubActivity.PhoneticWord.Transcriptions[TranscriptionType.IPA];
            var ipaChar = transcription.Substring(startIndex, endIndex - startIndex + 1);

            var phoneticWord = transcription.Remove(startIndex, endIndex - startIndex + 1);
            phoneticWord = phoneticWord.Insert(startIndex, string.Format(CultureInfo.CurrentUICulture, HightLightPhonetic, ipaChar));
            // Runs after the span is inserted. The span's class attribute is unquoted, so only
            // apostrophes from the transcription itself become &#39;.
            phoneticWord = phoneticWord.Replace("'", "&#39;");

            var wordItem = new AnswerListItem();
            wordItem.AudioButtonToolTip = Localization.LocalizationUtility.GetResourceString("STR_HP_LISTEN_REFERENCE_PRONOUNCIATION");
            wordItem.AudioButtonToolTipClass = "tooltipOnButton";
            var sentenceHtml = LearningUtility.GetSentenceHtml(phonemeSubActivity.PhoneticWord, this.ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
            // If the sentence HTML is exactly the transcription, the highlighted word replaces it
            // outright. Otherwise it replaces the raw transcription only where that is the whole
            // text between '>' and '<'. With no such spot, the unhighlighted HTML is kept.
            wordItem.Text = sentenceHtml == transcription ? phoneticWord : sentenceHtml.Replace(">" + transcription + "<", ">" + phoneticWord + "<");
            wordItem.Audio = MediumUtility.GetMediumUrlAddress(phonemeSubActivity.PhoneticWord.Audio);
            // Only choose-box items get graph data and the phonetic transcription. List items
            // built with false leave Value and ComputerAnswerAudio as a new AnswerListItem has
            // them.
            if (isNeedAudioGraph)
            {
                wordItem.Value = phonemeSubActivity.AudioGraph.GraphData; //for sound curve usage!

                var computerTranscription = string.Empty;
                // The string.Empty initializer never survives, because an out argument is always
                // assigned by the called method.
                phonemeSubActivity.PhoneticWord.Transcriptions.TryGetValue(TranscriptionType.Phonetic, out computerTranscription);
                wordItem.ComputerAnswerAudio = computerTranscription;
            }

            return wordItem;
        }

        /// <summary>
        /// Splits words between the two lists by parity: indexes 0, 2, 4 go to group one, and 1, 3,
        /// 5 go to group two.
        /// </summary>
        private void GeneratePhoneticWordList(SubActivityPronunciationPhoneme phonemeSubActivity)
        {
            AnswerListItem wordItem = GeneratePhoneticWordItem(phonemeSubActivity, false);
            if (phonemeSubActivity.Index % 2 == 0)
            {
                this.tmmPhoneticWordListGroupOne.AddItem(wordItem);
            }
            else
            {
                this.tmmPhoneticWordListGroupTwo.AddItem(wordItem);
            }
        }

        /// <summary>
        /// Every sub-activity adds an entry to the client choose-box list, but only Index 0 becomes
        /// the active word. That item drives the recognition, history panel and sound curve setup.
        /// If its GraphData does not have exactly three parts, the model curves stay unset.
        /// </summary>
        private void GeneratePhoneticWordChooseBox(SubActivityPronunciationPhoneme phonemeSubActivity)
        {
            AnswerListItem wordItem = GeneratePhoneticWordItem(phonemeSubActivity, true);
            this.SetTmmPhoneticWordChooseBoxListValue(wordItem, phonemeSubActivity.Index);
            if (phonemeSubActivity.Index == 0)
            {
                this.ActivityControl.PhoneticWordBoxItem = wordItem;
                SetProcessorStateData("StringScore", Localization.LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO"));
                SetProcessorStateData("TargetScore", this.ActivityControl.PresentationActivityBehaviour.RecoThreshold);
                // These calls must follow the assignment of PhoneticWordBoxItem.
                // DefineSpeechRecognitionComponent returns early while the item is null, and
                // SetSoundCurversGraph only adds the word box when it is set.
                this.DefineSpeechRecognitionComponent();
                this.SetHistoryPanel();
                this.SetSoundCurversGraph();
                this.GenerateSoundCurvers(wordItem.Value, true);
            }
        }

        /// <summary>
        /// Appends one object literal with single-quoted fields and a trailing comma, e.g. for
        /// index 0: {'Index':'0','Text':'…','ComputerAnswerAudio':'…','Value':'…','Audio':'…'},.
        /// Entries accumulate in call order, and every field, the index included, is sent as a
        /// string. Each value except the index passes through the processor's GetFormatString
        /// before quoting.
        /// </summary>
        private void SetTmmPhoneticWordChooseBoxListValue(AnswerListItem wordItem, int index)
        {
            var sb = new StringBuilder();

            sb.Append("{");
            sb.Append("'Index':");
            sb.Append("'" + index + "',");

            sb.Append("'Text':");
            sb.Append("'" + PronunciationPhonemeSubActivityProcessor.GetFormatString(wordItem.Text) + "',");

            sb.Append("'ComputerAnswerAudio':");
            sb.Append("'" + PronunciationPhonemeSubActivityProcessor.GetFormatString(wordItem.ComputerAnswerAudio) + "',");

            sb.Append("'Value':");
            sb.Append("'" + PronunciationPhonemeSubActivityProcessor.GetFormatString(wordItem.Value) + "',");

            sb.Append("'Audio':");
            sb.Append("'" + PronunciationPhonemeSubActivityProcessor.GetFormatString(wordItem.Audio) + "'");

            sb.Append("},");

            // The += goes through the property's getter and setter, so the new entry is added to
            // whatever the parent control already holds.
            this.TmmPhoneticWordChooseBoxList += sb.ToString();
        }

        /// <summary>
        /// Both word lists share the same area, item, audio-button and text classes and hide the
        /// audio menu icon. The single word box gets extra classes (focused text, word button,
        /// audio menu) and has item postback and focus-while-playing turned off.
        /// </summary>
        private void SetPhoneticWordCssClass()
        {
            this.tmmPhoneticWordListGroupOne.SetCssClass(AnswerListBox.AnswerAreaCssClass, "answerArea");
            this.tmmPhoneticWordListGroupOne.SetCssClass(AnswerListBox.WordItemCssClass, "userAnswerItemInitail");
            this.tmmPhoneticWordListGroupOne.SetCssClass(AnswerListBox.AudioButtonCssClass, "audioButton");
            this.tmmPhoneticWordListGroupOne.SetCssClass(AnswerListBox.WordTextCssClass, "userAnswerText");
            this.tmmPhoneticWordListGroupOne.ActivityExtenderId = this.ActivityExtenderId;
            this.tmmPhoneticWordListGroupOne.ShowAudioMenuIcon = false;

            this.tmmPhoneticWordListGroupTwo.SetCssClass(AnswerListBox.AnswerAreaCssClass, "answerArea");
            this.tmmPhoneticWordListGroupTwo.SetCssClass(AnswerListBox.WordItemCssClass, "userAnswerItemInitail");
            this.tmmPhoneticWordListGroupTwo.SetCssClass(AnswerListBox.AudioButtonCssClass, "audioButton");
            this.tmmPhoneticWordListGroupTwo.SetCssClass(AnswerListBox.WordTextCssClass, "userAnswerText");
            this.tmmPhoneticWordListGroupTwo.ActivityExtenderId = this.ActivityExtenderId;
            this.tmmPhoneticWordListGroupTwo.ShowAudioMenuIcon = false;

            this.tmmPhoneticWordBox.ID = "tmmPhoneticWordBox";
            this.tmmPhoneticWordBox.EnableItemPostBack = tmmPhoneticWordBox.ShowAudioMenuIcon = tmmPhoneticWordBox.IsAnswerFocusedWhenPlaying = false;
            // The word box refers to its audio player by the fixed behaviour id
            // behaviorAudioPlayer3 rather than by a control reference.
            this.tmmPhoneticWordBox.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer3";
            // Because the box is not part of the markup, its Page reference is assigned here by
            // hand.
            this.tmmPhoneticWordBox.Page = this.Page;
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.AnswerAreaCssClass, "answerArea");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.WordItemCssClass, "userAnswerItemInitail");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.WordTextCssClass, "userAnswerText");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.WordTextFocusedCssClass, "userAnswerTextFocused");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.WordButtonCssClass, "userAnswerButton");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.AudioButtonCssClass, AudioButtonClass);
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.AudioMenuButtonCssClass, "audioMenuButton");
            this.tmmPhoneticWordBox.SetCssClass(AnswerListBox.AudioMenuCssClass, "audioMenu");

            this.tmmPhoneticWordBox.ActivityExtenderId = this.ActivityExtenderId;

            this.tmmPhoneticWordListGroupOne.AnswerItemItemCssClass = AnswerListBoxItemCssClass;
            this.tmmPhoneticWordListGroupOne.AnswerItemAudioCssClass = AnswerListBoxItemAudioAresCssClass;

            this.tmmPhoneticWordListGroupTwo.AnswerItemItemCssClass = AnswerListBoxItemCssClass;
            this.tmmPhoneticWordListGroupTwo.AnswerItemAudioCssClass = AnswerListBoxItemAudioAresCssClass;

            this.tmmPhoneticWordBox.AnswerItemItemCssClass = AnswerListBoxItemCssClass;
            this.tmmPhoneticWordBox.AnswerItemAudioCssClass = AnswerListBoxItemAudioAresCssClass;
        }

        /// <summary>
        /// The panel's target equals RecoThreshold, the same as TargetScore. Its target pointer
        /// reuses the objective text that is also stored as the processor's StringScore.
        /// </summary>
        private void SetHistoryPanel()
        {
            this.historyPanel.CssClass = "pronunciationPanel";
            this.historyPanel.TargetScore = this.ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            this.historyPanel.HeaderColumn1Text = Localization.LocalizationUtility.GetResourceString("STR_HISTORY6");
            this.historyPanel.IsWeakPointTextVisible = false;
            this.historyPanel.TargetPointerText = Localization.LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO");
        }

        /// <summary>
        /// Each startup script uses a new Guid as its key, so none counts as a duplicate and every
        /// call adds them again. The IPA resources are registered before the two IPA insert calls,
        /// and the sound player resource before sp_insert.
        /// </summary>
        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterVideoPlayerScriptResource(this);

            ScriptUtility.RegisterIpaScriptResource(this);

            // Adds the IPA script from the assembly named in _ajaxNamespace. GetCurrent returns
            // null when the page has no ScriptManager, which would make this line throw.
            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this._ipaPath, this._ajaxNamespace));
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                                                Guid.NewGuid().ToString(),
                                                string.Format(CultureInfo.CurrentUICulture, InsertIpaPlayerFormat, 1, ComponentFilePath.IPA), true);

            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                                                Guid.NewGuid().ToString(),
                                                string.Format(CultureInfo.CurrentUICulture, InsertIpaPlayerFormat, 2, ComponentFilePath.IPA), true);

            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                                              Guid.NewGuid().ToString(),
                                              string.Format(CultureInfo.CurrentUICulture, SetupAudioPlayer, ComponentFilePath.SoundPlayer), true);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            ScriptUtility.RegisterSoundCurvesScriptResource(this);
        }

        /// <summary>
        /// Both step helpers share the same label text and CSS class. The tip title and text come
        /// from the parent's per-step instructions, and the detailed text from each step's own
        /// resource string.
        /// </summary>
        private void SetHelpInfoOnScreen()
        {
            PronunciationPhonemeActivityControl.StepInstruction step1Instruction = this.ActivityControl.InstructionStep1;
            this.screenHelper1.Text = Localization.LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper1.CssClass = ScreenHelperClass;
            this.screenHelper1.TipTitle = step1Instruction.TipTitle;
            this.screenHelper1.TipText = step1Instruction.TipText;
            this.screenHelper1.DetailedText = Localization.LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES_INSTRUCTION_STEP1");

            PronunciationPhonemeActivityControl.StepInstruction step2Instruction = this.ActivityControl.InstructionStep2;
            this.screenHelper2.Text = Localization.LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper2.CssClass = ScreenHelperClass;
            this.screenHelper2.TipTitle = step2Instruction.TipTitle;
            this.screenHelper2.TipText = step2Instruction.TipText;
            this.screenHelper2.DetailedText = Localization.LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES_INSTRUCTION_STEP2");
        }

        /// <summary>
        /// Handles one sub-activity per call, and the cast throws InvalidCastException for any
        /// other SubActivity type. The word goes into a listening list and into the choose box, and
        /// index 0 also sets up recording.
        /// </summary>
        public void LoadData(SubActivity subActivity) 
        {
            SubActivityPronunciationPhoneme phonemeSubActivity = (SubActivityPronunciationPhoneme) subActivity;

            GeneratePhoneticWordList(phonemeSubActivity);

            GeneratePhoneticWordChooseBox(phonemeSubActivity);
        }

        /// <summary>
        /// Starts on step one: its tab is active, the label shows the first catchphrase, and all
        /// three continue parts are inactive. The recognition and word-box setup here only happens
        /// if LoadData has already set PhoneticWordBoxItem for index 0.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            this.lblPhoneticExplanation.Text = this.ActivityControl.PhoneticExplanation;
            this.SetPhoneticWordCssClass();

            this.tmmContinueToStepTwo.SetText(Localization.LocalizationUtility.GetResourceString("STR_PRONOUNCIATION_PHONEME_BUTTON_TO_STEP2"));
            this.tmmContinueToStepTwo.SetInactiveCssClass(ContinueToStepTwoCssClass);
            this.tmmContinueToStepTwo.SetActive(false);

            this.tmmContinueToStepTwoLeft.SetInactiveCssClass(ContinueToStepTwoLeftCssClass);
            this.tmmContinueToStepTwoLeft.SetActive(false);

            this.tmmContinueToStepTwoRight.SetInactiveCssClass(ContinueToStepTwoRightCssClass);
            this.tmmContinueToStepTwoRight.SetActive(false);

            this.tmmInstructionStepOne.SetText(Localization.LocalizationUtility.GetResourceString("STR_STEP_ONE"));
            this.tmmInstructionStepTwo.SetText(Localization.LocalizationUtility.GetResourceString("STR_STEP_TWO"));

            this.tmmInstructionStepOne.SetActiveCssClass(SELECTED_TAB_FOR_STEP_CSS_CLASS);
            this.tmmInstructionStepOne.SetActive(true);
            this.lblInstructions.Text = Localization.LocalizationUtility.GetResourceString("STR_PRONONCIATION_PHONEMES_CATCHPHRASE_1");
            this.tmmInstructionStepTwo.SetInactiveCssClass(UNSELECTED_TAB_FOR_STEP_CSS_CLASS);
            this.tmmInstructionStepTwo.SetActive(false);

            SetPhoneticVideo();
            DefineSpeechRecognitionComponent();
            SetSoundCurversGraph();

            SetHelpInfoOnScreen();

            this.activityInformation.ActivityControl = ActivityControl;
        }

        /// <summary>
        /// The base pre-render runs first. After it, scripts are registered on every pre-render,
        /// each time with fresh Guid keys.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.RegisterComponentsScript();
        }
    }
}
