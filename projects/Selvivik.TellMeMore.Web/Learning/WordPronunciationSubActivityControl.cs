using System;
using System.Globalization;
using System.Web;
using System.Web.Script.Serialization;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Pronunciation;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using Selvivik.TellMeMore.Entry;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Types;
using AjaxControlToolkit;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// WordPronunciation SubActivityControl
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.WordPronunciationSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.WordPronunciationSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordPronunciation.WordPronunciationSubActivity.js")]
    public class WordPronunciationSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityPronunciationWord>
    {
        #region Private Field
        /// <summary>
        /// Must hold the same text as the processor's _targetScoreName. GenerateHistoryItem reads
        /// the threshold stored under this key as its default target score.
        /// </summary>
        private string _targetScoreName = "TargetScore";

        /// <summary>
        /// Empty until LoadData runs. Both fields are then sent to the client through the GraphData
        /// and Audio properties.
        /// </summary>
        private string _graphData = string.Empty;
        private string _audio = string.Empty;
        private const string SplitChar = "/";
        private AnswerListBox sentenceBox;

        /// <summary>
        /// Shared by the history panel's MaxItemCount and the maxHistoryCount value sent to the
        /// client, so both sides use the same limit.
        /// </summary>
        private const int MaxHistoryItemCount = 9;
        /// <summary>
        /// Hex color strings with no leading '#'. The natural color is used for both the model and
        /// the user curve on the server. The good color is only passed to the client through
        /// GoodColor.
        /// </summary>
        private const string NaturalCurveColor = "989898";
        private const string GoodCurveColor = "73D693";

        protected Label instructionLabel;
        protected UpdatePanel upReco;
        protected Panel recoArea;
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoControl;
        protected UpdatePanel upSoundCurve;
        protected Panel soundCurveArea;
        protected SoundCurvesGraph soundCurvesGraph;
        protected PronunciationHistoryPanel historyPanel;
        protected MediumPlayerExtender audioPlayerExtender;

        /// <summary>
        /// const string for FlashBox
        /// </summary>
        private const string FuncionScDefile = "sc_defile";

        /// <summary>
        /// Separator for the audio graph data. SetActivityUIInfo expects three fields: basic curve,
        /// wave curve, and the before-play argument.
        /// </summary>
        private const char GraphDataSpliter = '|';

        /// <summary>
        /// The SetupAudioPlayer function script.
        /// </summary>
        private const string SetupAudioPlayer = "sp_insert('{0}');";

        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;
        private const string SentenceBoxCssName = "";

        #endregion

        #region Private properties

        /// <summary>
        /// transcript string for vocabulary, input to reco engine
        /// </summary>
        private string TranscriptionsForVocabulary
        {
            // Set in SetActivityUIInfo and read in DefineSpeechRecognitionComponent at PreRender.
            // It is the transcription string given to the recognition engine as vocabulary.
            get;
            set;
        }
        #endregion

        #region Protected properties

        public WordPronunciationActivityControl ActivityControl
        {
            // Casts the base parent. Many properties below dereference it without a check, so the
            // host must be a WordPronunciationActivityControl.
            get { return base.ActivityControl as WordPronunciationActivityControl; }
        }
        #endregion

        #region Public Properties

        #region Extender Client Property

        /// <summary>
        /// Gets the sound player insert script.
        /// </summary>
        /// <value>The sound player insert script.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("soundPlayerInsertScript")]
        public string soundPlayerInsertScript
        {
            get { return ComponentFilePath.SoundPlayer; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("instructionLabelId")]
        public string InstructionLabelId
        {
            get { return instructionLabel.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("sentenceBoxID")]
        public string SentenceBoxID
        {
            // sentenceBox is created in InitializeSoundCurvesGraph, so this is only usable after
            // InitializeControlProperties has run.
            get { return sentenceBox.ClientID; }
        }



        [ExtenderControlProperty]
        [ClientPropertyName("headerToolbarID")]
        public string HeaderToolbarID
        {
            // Rendered client ID of the parent activity's header toolbar.
            get { return ActivityControl.Toolbar.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("speechRecoMessageBoxId")]
        public string SpeechRecoMessageBoxId
        {
            get { return this.tmmSpeechRecoMessageBox.ClientID; }
        }

        /// <summary>
        /// Gets or sets the graph data.
        /// </summary>
        /// <value>The graph data.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("graphData")]
        public string GraphData
        {
            get { return _graphData; }
            set { _graphData = value; }
        }

        /// <summary>
        /// Gets or sets the audio.
        /// </summary>
        /// <value>The audio.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("audio")]
        public string Audio
        {
            get { return _audio; }
            set { _audio = value; }
        }

        /// <summary>
        /// Gets the instruction constant content.
        /// </summary>
        /// <value>The instruction constant content.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("instructionConstantContent")]
        public string InstructionConstantContent
        {
            get
            {
                return " time(s) reach the target score!";
            }
        }

        /// <summary>
        /// Gets the reco id.
        /// </summary>
        /// <value>The reco id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("recoId")]
        public string RecoId
        {
            get { return recoControl.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("soundCurveCtlId")]
        public string SoundCurveControlId
        {
            get
            {
                // Returns the graph's BehaviorID rather than its ClientID, so client script looks
                // up the graph's behavior object.
                return soundCurvesGraph.BehaviorID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("activityInformationAreaId")]
        public string ActivityInformationAreaId
        {
            get
            {
                return ActivityControl.ActivityInformationAreaId;
            }
        }
        /// <summary>
        /// Gets the naturalColor.
        /// </summary>
        /// <value>The naturalColor.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("naturalCurveColor")]
        public string NaturalColor
        {
            get
            {
                return NaturalCurveColor;
            }
        }

        /// <summary>
        /// Gets the goodColor.
        /// </summary>
        /// <value>The goodColor.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("goodCurveColor")]
        public string GoodColor
        {
            get
            {
                return GoodCurveColor;
            }
        }

        /// <summary>
        /// Gets the reco target score.
        /// </summary>
        /// <value>The reco target score.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("targetScore")]
        public string TargetScore
        {
            get
            {
                // The same threshold as RecoThreshold, formatted as a string in the current
                // culture.
                return ActivityControl.PresentationActivityBehaviour.RecoThreshold.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the reco threshold.
        /// </summary>
        /// <value>The reco threshold.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("recoThreshold")]
        public int RecoThreshold
        {
            get
            {
                return ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            }
        }

        /// <summary>
        /// Gets the name of the reco changed event.
        /// </summary>
        /// <value>The name of the reco changed event.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("recoChangedEventName")]
        public string RecoChangedEventName
        {
            get
            {
                // OnProcessCallback in the processor only produces output for exactly this event
                // name.
                return "RecoChangedEvent";
            }
        }

        /// <summary>
        /// Gets the max history count.
        /// </summary>
        /// <value>The max history count.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("maxHistoryCount")]
        public string MaxHistoryCount
        {
            get { return MaxHistoryItemCount.ToString(CultureInfo.CurrentCulture); }
        }
        #endregion

        #endregion

        #region Loaded Data Methods

        /// <summary>
        /// Loads the data from sub -activity data.
        /// </summary>
        /// <param name="subActivity">The sub activity.</param>
        public void LoadData(Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity subActivity)
        {
            SubActivityPronunciationWord wordPronunciation = subActivity as SubActivityPronunciationWord;
            SetActivityUIInfo(wordPronunciation);

            // The whole unsplit graph string, with all pipe-separated fields, goes to the client.
            // SetActivityUIInfo has already split the same string for the server-side controls.
            _graphData = wordPronunciation.AudioGraph.GraphData;
            // The sentence audio reference is resolved to a URL, the same way GenerateSentenceItem
            // does it for the sentence box item.
            _audio = GetAudioReference(wordPronunciation.Sentence.Audio.Reference);
        }


        #endregion

        #region Event Handler

        /// <summary>
        /// Load MasterPage's discipline before <see cref="Control.OnLoad"></see>.
        /// </summary>
        /// <remarks>
        /// If set discipline during Page_Load of the content page, 
        /// it will load discipline may not be current context.
        /// </remarks>
        public override void LoadControls()
        {
            base.LoadControls();

            WordPronunciationActivityControl activityControl = this.ActivityControl;

            DefaultMasterPage page = Page.Master as DefaultMasterPage;
            if (page != null)
            {
                // Sets the master page discipline from the parent activity's recognition language,
                // as the parent's own LoadControls does.
                page.DefineCurrentDiscipline(activityControl.RecoLanguageId);
            }
        }

        #endregion

        #region Base Class Method implemented

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            // Order matters here. InitializeSoundCurvesGraph creates sentenceBox and first points
            // audioPlayerExtender at sentenceBox.ClientID. SetSentenceBoxCssClass runs afterwards
            // and overwrites TargetControlID with the literal "sentenceBox", so the later value
            // wins.
            InitializeSoundCurvesGraph();

            InitializeHistoryPanel();

            SetSentenceBoxCssClass();

            ScriptRegister();

            // Stores the threshold in processor state so the callback processor can read it on
            // later callbacks.
            this.SetProcessorStateData(_targetScoreName, ActivityControl.PresentationActivityBehaviour.RecoThreshold);

            // Uses the toolbar's server ID, whereas HeaderToolbarID sends its ClientID to the
            // client.
            this.ToolBarControlId = this.ActivityControl.Toolbar.ID;
        }

        #endregion

        #region Protected Event

        /// <summary>
        /// The PreRender event handler.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Runs at PreRender, after the page's load stage, so the recognition control reads
            // whatever vocabulary SetActivityUIInfo stored. Curve generation is always turned on
            // from here.
            DefineSpeechRecognitionComponent(true);
        }
        #endregion



        #region Private methods
        private void ScriptRegister()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterSoundCurvesScriptResource(this);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
        }

        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            recoControl.LanguageID = ActivityControl.RecoLanguageId;
            recoControl.Vocabulary = TranscriptionsForVocabulary;
            recoControl.RecoMode = this.SpeechRecognitionMode;

            // The vocabulary is a transcription string (the Transcription entry or IPA), not plain
            // sentence text, so the control is told to use transcriptions.
            recoControl.UseTranscriptions = true;
            recoControl.GenerateCurves = generateCurves;
            recoControl.EnableCallback = true;
            // Links the recognition control to this sub-activity's client behavior through its
            // ClientID.
            recoControl.ActivityBehaviorId = this.ClientID;
            recoControl.ManualMode = true;
            recoControl.DisplayMessages = ActivityControl.DisplayRecoMessages;
            // The same threshold is used for the recognition control, the history panel, the
            // client targetScore value and the processor state.
            recoControl.Threshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            recoControl.PronunciationActivity = true;
        }

        /// <summary>
        /// Generates the sentence item.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <returns></returns>
        private AnswerListItem GenerateSentenceItem(Sentence sentence)
        {
            // Builds the only item in the sentence box. Its fixed Value "1" is never compared in
            // this control. The HTML text comes from LearningUtility, using the parent's
            // translation language and the extender's SetLinks method as the link callback.
            return new AnswerListItem()
            {
                Text = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage,
                new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks)),
                Audio = GetAudioReference(sentence.Audio.Reference),
                Value = "1"
            };
        }

        /// <summary>
        /// Gets the audio reference.
        /// </summary>
        /// <param name="mediumReference">The medium reference.</param>
        /// <returns></returns>
        private string GetAudioReference(string mediumReference)
        {
            // Wraps the bare reference in a Sound Medium so that MediumUtility can resolve it to a
            // URL.
            Selvivik.TellMeMore.Types.Medium medium = new Selvivik.TellMeMore.Types.Medium();
            medium.MediumType = Selvivik.TellMeMore.Types.MediumType.Sound;
            medium.Reference = mediumReference;

            return MediumUtility.GetMediumUrlAddress(medium);
        }

        /// <summary>Initializes the sound curves graph.
        /// </summary>
        private void InitializeSoundCurvesGraph()
        {
            //SoundCurve
            soundCurvesGraph.FlashComponentPath = Paths.FlashComponents(false);
            // Both the model curve and the user curve are drawn, and both start in the natural
            // color.
            soundCurvesGraph.IsDrawModelSoundCurve = true;
            soundCurvesGraph.TipOfUserModePlayButton = LocalizationUtility.GetResourceString("STR_HELP_LISTEN");
            soundCurvesGraph.IsDrawUserSoundCurve = true;
            soundCurvesGraph.CssClass = "soundCurvesGraph";
            soundCurvesGraph.ModelCurveColor = NaturalCurveColor;
            soundCurvesGraph.UserCurveColor = NaturalCurveColor;

            // The sentence box is created in code rather than in markup. It is attached to the
            // graph later by AddControl in SetActivityUIInfo.
            sentenceBox = new AnswerListBox();
            sentenceBox.ID = "sentenceBox";

            // Must match the BehaviorID given to audioPlayerExtender in SetSentenceBoxCssClass, so
            // the box finds its audio player.
            sentenceBox.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer";
            sentenceBox.EnableItemPostBack = false;
            // The Page is assigned by hand because the box is not yet in the control tree at this
            // point.
            sentenceBox.Page = this.Page;

            sentenceBox.SetCssClass(AnswerListBox.AnswerAreaCssClass, "sentenceBox");
            sentenceBox.SetCssClass(AnswerListBox.WordItemCssClass, "userAnswerItemInitail");
            sentenceBox.SetCssClass(AnswerListBox.WordTextCssClass, "userAnswerText");
            sentenceBox.SetCssClass(AnswerListBox.WordTextFocusedCssClass, "userAnswerTextFocused");
            sentenceBox.SetCssClass(AnswerListBox.WordButtonCssClass, "userAnswerButton");
            sentenceBox.SetCssClass(AnswerListBox.AudioButtonCssClass, "sound");
            sentenceBox.SetCssClass(AnswerListBox.AudioMenuButtonCssClass, "audioMenuButton");

            sentenceBox.ShowAudioMenuIcon = false;

            // This value is temporary; SetSentenceBoxCssClass replaces it with "sentenceBox", the
            // box's ID.
            audioPlayerExtender.TargetControlID = sentenceBox.ClientID;
        }      
        /// <summary>Initializes the history panel.
        /// </summary>
        private void InitializeHistoryPanel()
        {
            historyPanel.IsWeakPointTextVisible = false;
            // The target line in the history panel uses the activity's recognition threshold.
            historyPanel.TargetScore = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            historyPanel.MaxItemCount = MaxHistoryItemCount;

            historyPanel.CssClass = "pronunciationPanel";
            historyPanel.HeaderColumn1Text = LocalizationUtility.GetResourceString("STR_HISTORY6");
            historyPanel.TargetPointerText = LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO");
        }

        /// <summary>
        /// Sets the activity UI info.
        /// </summary>
        /// <param name="subActivity">The sub activity.</param>
        private void SetActivityUIInfo(SubActivityPronunciationWord subActivity)
        {
            // With a null sub-activity, nothing in the UI is changed.
            if (subActivity == null)
            {
                return;
            }

            //sound curve
            string[] graphDatas = subActivity.AudioGraph.GraphData.Split(GraphDataSpliter);
            if (graphDatas.Length == 3)
            {
                soundCurvesGraph.ModelParameterCurveBasic = graphDatas[0];
                soundCurvesGraph.ModelParameterCurveWave = graphDatas[1];
            }

            //sentence box
            if (graphDatas.Length > 2)
            {
                sentenceBox.ClientBeforePlay = new ClientEventHandler(FuncionScDefile, null, graphDatas[2], true);
            }

            //current sentence
            sentenceBox.ClearItems();
            sentenceBox.AddItem(GenerateSentenceItem(subActivity.Sentence));
            soundCurvesGraph.AddControl(sentenceBox);
            soundCurvesGraph.AddControl(audioPlayerExtender);

            //information of sentence transcriptions
            SetProcessorStateData("SentenceText", subActivity.Sentence.Transcriptions[TranscriptionType.IPA]);

            string transcription = string.Empty;
            // Prefers the Transcription entry for the reco vocabulary and falls back to IPA when it
            // is absent.
            if (!subActivity.Sentence.Transcriptions.TryGetValue(TranscriptionType.Transcription, out transcription))
            {
                // Example: if Transcriptions has no Transcription entry, the IPA text becomes the
                // vocabulary.
                transcription = subActivity.Sentence.Transcriptions[TranscriptionType.IPA];
            }
            TranscriptionsForVocabulary = transcription;
        }



        /// <summary>
        /// Sets the sentence box CSS class.
        /// </summary>
        private void SetSentenceBoxCssClass()
        {
            // Fixed IDs. BehaviorID matches sentenceBox.AudioPlayerExtenderBehaviorId, and
            // TargetControlID matches sentenceBox.ID.
            audioPlayerExtender.ID = "audioPlayerExtender";
            audioPlayerExtender.BehaviorID = "behaviorAudioPlayer";
            audioPlayerExtender.TargetControlID = "sentenceBox";
        }
        #endregion
    }

    /// <summary>
    /// WordPronunciation SubActivity callback processor
    /// </summary>
    [Serializable]
    public class WordPronunciationSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Private fields
        /// <summary>
        /// The same key the control writes with SetProcessorStateData during initialisation.
        /// </summary>
        private string _targetScoreName = "TargetScore";
        #endregion

        #region Public methods

        #region implement the abstract method of base class

        /// <summary>
        /// change page heartbeat
        /// </summary>
        public override void Heartbeat()
        {
            // Passes the word pronunciation business, activity and sub-activity types to the
            // generic heartbeat.
            base.Heartbeat<BpPronunciationWord, ActivityPronunciationWord, SubActivityPronunciationWord>();
        }

        //implemented but not used

        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }
        #endregion

        /// <summary>
        /// process response when callback event if activated
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventName"></param>
        /// <param name="eventArguments"></param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // Any event name other than "RecoChangedEvent" gets an empty result.
            Response.Result = (eventName.Equals("RecoChangedEvent") ? this.GenerateHistoryItem(environment, eventArguments) : string.Empty);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Generates the history item.
        /// </summary>
        /// <param name="environment">Environment</param>
        /// <param name="eventArguments">event arguments be transferred</param>
        /// <returns>the generated dynamic control</returns>
        private string GenerateHistoryItem(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Expected arguments: [0] the score, [2] the history index, [3] the sub-activity data
            // index, and optionally [4] a target score. Index [1] is not read here.
            PronunciationHistoryItemControl item = new PronunciationHistoryItemControl();

            item.Score = Int32.Parse(eventArguments[0], CultureInfo.CurrentCulture);
            item.HistoryIndex = Int32.Parse(eventArguments[2], CultureInfo.CurrentCulture);

            // Falls back to 1 when no threshold was stored in state.
            int targetScore = GetStateData<int>(_targetScoreName, 1);
            if (eventArguments.Length >= 5)
            {
                //process format error
                try
                {
                    // Example: the stored target is 70 and [4] is "85". If 85 lies between
                    // MinScore and MaxScore, it becomes the target. If [4] is "abc", the
                    // FormatException is swallowed and 70 stays. A value out of range is ignored
                    // in the same way.
                    int value = Int32.Parse(eventArguments[4]);
                    if (value >= PronunciationHistoryItemControl.MinScore && value <= PronunciationHistoryItemControl.MaxScore)
                    {
                        targetScore = value;
                    }
                }
                catch (FormatException) { }
            }
            item.TargetScore = targetScore;

            //set other properties
            item.TargetPointerText = LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO");
            item.IsWeakPointTextVisible = true;
            item.CssClass = "pronunciationPanel";

            item.IsTargetPointerVisible = true;
            item.InitCssClass();

            //start to check Mistake
            this.GetTheMistake(int.Parse(eventArguments[3]), item.Score, item.TargetScore, environment.ActivityId);

            //use the html template method generate the result
            return HtmlTemplateUtility.Render(item);
        }

        /// <summary>
        /// generate useranswer and put in the BpActivityPronunciationWord, get the mistake
        /// </summary>
        /// <param name="subActivityDataIndex"></param>
        /// <param name="targetScore"></param>
        /// <param name="score"></param>
        /// <param name="activityId"></param>
        private void GetTheMistake(int subActivityDataIndex, int score, int targetScore, string activityId)
        {
            UserAnswer userAnswer = GetUserAnswer(score, targetScore, activityId);
            // Hands the answer and the sub-activity data index to the base CorrectAnswer, using
            // the word pronunciation types.
            CorrectAnswer<BpPronunciationWord, ActivityPronunciationWord, SubActivityPronunciationWord>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// generate userAnswer
        /// </summary>
        /// <param name="targetScore"></param>
        /// <param name="score"></param>
        /// <param name="activityId"></param>
        /// <returns></returns>
        private static UserAnswer GetUserAnswer(int score, int targetScore, string activityId)
        {
            AnswerRecoScore answerRecoScore = new AnswerRecoScore();
            AnswerOralProduction answerSound = new AnswerOralProduction();

            // The integer target is cast straight to the RecoThreshold enum.
            answerRecoScore.Threshold = (RecoThreshold)targetScore;
            answerRecoScore.Score = score;
            answerRecoScore.TypeOfAnswer = AnswerType.RecoScore;

            // Both answers go into one UserAnswer. The oral production entry's sound data ID is
            // built from the activity ID.
            answerSound.SoundDataId = new SelvivikId(activityId);
            answerSound.TypeOfAnswer = AnswerType.OralProduction;

            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            userAnswer.Answers.Add(answerRecoScore);
            userAnswer.Answers.Add(answerSound);
            // Stamped with local server time.
            userAnswer.Date = DateTime.Now;
            return userAnswer;
        }
        #endregion
    }
}
