/*
 * Builds one pronunciation-sentence exercise on the server: a sentence box with a reference-audio
 * button, a sound-curves graph that hosts that box, a history panel and a speech recognition
 * control. Their client IDs and settings are published as client properties for the JavaScript
 * behaviour. LoadData fills the sentence item and the model curve data from the sub-activity, and
 * stores the sentence text and word positions as processor state. InitializeControlProperties
 * stores the target score the same way, under key strings that the callback processor reads back.
 * OnPreRender then configures the recognition control from the vocabulary strings that only
 * LoadData sets, so LoadData has to run before pre-render.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using static Selvivik.TellMeMore.Paths;
using System.Web.UI;
using Selvivik.Types;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.PronunciationSentenceSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.PronunciationSentenceSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.PronunciationSentence.PronunciationSentenceSubActivity.js")]
    public class PronunciationSentenceSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityPronunciationSentence>
    {
        /// <summary>
        /// Shared limit: it becomes both the history panel's MaxItemCount and the client's
        /// maxHistoryCount, so the server and the client cap the history at the same size.
        /// </summary>
        private const int MaxHistoryItemCount = 9;
        /// <summary>
        /// A colour string with no leading '#'. It is applied to both the model curve and the user
        /// curve at setup, and is also sent to the client.
        /// </summary>
        private const string NaturalCurveColor = "989898";
        /// <summary>
        /// Never applied on the server; it reaches the client only through the goodCurveColor
        /// property.
        /// </summary>
        private const string GoodCurveColor = "73D693";
        /// <summary>
        /// Client function name that the sentence box calls before playing audio, with the third
        /// part of the graph data as its argument.
        /// </summary>
        private const string FuncionScDefile = "sc_defile";
        object RecoCtrlBehaviourId = "SpeechRecognitionBehavior1";
        const string FunctionRecordClick = "_recordClick";
        /// <summary>
        /// Startup script format whose {0} receives the sound player component path in
        /// InitializeControlProperties.
        /// </summary>
        private const string SetupAudioPlayer = "sp_insert('{0}');";

        #region protected members

        #region protected components

        protected System.Web.UI.UpdatePanel upReco;
        protected System.Web.UI.WebControls.Panel pnlRecoContainer;
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoCtrl;

        protected System.Web.UI.UpdatePanel upSoundCurve;
        protected System.Web.UI.WebControls.Panel pnlSoundCurvesArea;
        protected SoundCurvesGraph soundCurvesGraph;
        protected PronunciationHistoryPanel historyPanel;
        protected SoundPlayerCtrl tmmSoundPlayer;
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;

        #endregion
        #endregion

        #region Private members
        /// <summary>
        /// Created in code rather than declared in markup. SetSoundCurvesGraph adds it as a child
        /// of the curves graph.
        /// </summary>
        private AnswerListBox sentenceBox = new AnswerListBox();
        /// <summary>
        /// Linked to sentenceBox through the matching IDs set in SetSentenceBoxCssClass.
        /// </summary>
        MediumPlayerExtender audioPlayerExtender = new MediumPlayerExtender();

        /// <summary>
        /// One [BeginIndex, EndIndex] pair per contextual form, in the order GenerateSETSVocabulary
        /// receives them. The processor looks a pair up by the word index that comes back from the
        /// client.
        /// </summary>
        Collection<int[]> WordPositionInSentence = new Collection<int[]>();
        /// <summary>
        /// Set by SetActivityUIInfo from the sentence transcription and read in
        /// DefineSpeechRecognitionComponent. It stays null if LoadData was never called.
        /// </summary>
        private string TranscriptionsForVocabulary
        {
            get;
            set;
        }

        /// <summary>
        /// Transcriptions of the sentence's contextual forms, joined with VocabularySeparator and
        /// built by GenerateSETSVocabulary.
        /// </summary>
        private string TranscriptionsForSETSVocabulary
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Casts the base activity control. A parent of any other type throws InvalidCastException
        /// on the first access.
        /// </summary>
        private PronunciationSentenceActivityControl ActivityControl
        {
            get { return ((PronunciationSentenceActivityControl)base.ActivityControl); }
        }

        #region Client Properties
        
        /// <summary>
        /// Each client property is serialized to the client behaviour under its ClientPropertyName.
        /// </summary>
        [ClientPropertyName("activityInformationAreaId")]
        [ExtenderControlProperty]
        public string ActivityInformationAreaId 
        {
            get { return ActivityControl.ActivityInformationAreaId; }
        }

        [ClientPropertyName("recoId")]
        [ExtenderControlProperty]
        public string RecoId
        {
            get { return recoCtrl.ClientID; }
        }

        [ClientPropertyName("soundCurveCtlId")]
        [ExtenderControlProperty]
        public string SoundCurveControlId
        {
            // Sends the graph's BehaviorID rather than its ClientID, because the client reaches
            // the graph through its behaviour.
            get { return soundCurvesGraph.BehaviorID; }     
        }

        [ClientPropertyName("sentenceBoxCtlId")]
        [ExtenderControlProperty]
        public string SentenceBoxControlId
        {
            get { return sentenceBox.ClientID; }
        }

        [ClientPropertyName("naturalCurveColor")]
        [ExtenderControlProperty]
        public string NaturalColor
        {
            get { return NaturalCurveColor; }
        }

        [ClientPropertyName("goodCurveColor")]
        [ExtenderControlProperty]
        public string GoodColor
        {
            get { return GoodCurveColor; }
        }

        [ClientPropertyName("targetScore")]
        [ExtenderControlProperty]
        public string TargetScore
        {
            // The same threshold is stored as TargetScore processor state in
            // InitializeControlProperties.
            get { return ActivityControl.PresentationActivityBehaviour.RecoThreshold.ToString(); }
        }

        [ClientPropertyName("recoChangedEventName")]
        [ExtenderControlProperty]
        public string RecoChangedEventName
        {
            // The processor's OnProcessCallback compares against this exact string, so the two
            // must stay equal.
            get { return "RecoChangedEvent"; }
        }

        [ClientPropertyName("maxHistoryCount")]
        [ExtenderControlProperty]
        public string MaxHistoryCount
        {
            get { return MaxHistoryItemCount.ToString(); }
        }

        [ClientPropertyName("speechRecoMessageBoxId")]
        [ExtenderControlProperty]
        public string SpeechRecoMessageBoxId
        {
            get { return tmmSpeechRecoMessageBox.ClientID; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Besides the CSS classes, this fixes the IDs that tie the extender to the box.
        /// TargetControlID must equal sentenceBox.ID, and BehaviorID must equal
        /// AudioPlayerExtenderBehaviorId.
        /// </summary>
        void SetSentenceBoxCssClass()
        {
            audioPlayerExtender.ID = "audioPlayerExtender";
            audioPlayerExtender.BehaviorID = "behaviorAudioPlayer";
            audioPlayerExtender.TargetControlID = "sentenceBox";

            sentenceBox.ID = "sentenceBox";
            sentenceBox.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer"; 
            sentenceBox.EnableItemPostBack = false;
            // The box is not declared in markup, so its Page is assigned here by hand.
            sentenceBox.Page = this.Page;
            sentenceBox.ShowAudioMenuIcon = false;

            sentenceBox.SetCssClass(AnswerListBox.AnswerAreaCssClass, "sentenceBox");
            sentenceBox.SetCssClass(AnswerListBox.WordItemCssClass, "userAnswerItemInitail");
            sentenceBox.SetCssClass(AnswerListBox.WordTextCssClass, "userAnswerText");
            sentenceBox.SetCssClass(AnswerListBox.WordTextFocusedCssClass, "userAnswerTextFocused");
            sentenceBox.SetCssClass(AnswerListBox.WordButtonCssClass, "userAnswerButton");
            sentenceBox.SetCssClass(AnswerListBox.AudioButtonCssClass, "sound");
            sentenceBox.SetCssClass(AnswerListBox.AudioMenuButtonCssClass, "audioMenuButton");
            sentenceBox.SetCssClass(AnswerListBox.AudioMenuCssClass, "audioMenu");
        }

        /// <summary>
        /// Called from OnPreRender with generateCurves true. Every value comes either from the
        /// activity control or from the vocabularies stored by LoadData.
        /// </summary>
        void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            recoCtrl.LanguageID = ActivityControl.RecoLanguageId;
            recoCtrl.Vocabulary = TranscriptionsForVocabulary;
            recoCtrl.VocabularyForSets = TranscriptionsForSETSVocabulary;
            recoCtrl.RecoMode = SpeechRecognitionMode;
            recoCtrl.UseTranscriptions = true;
            recoCtrl.GenerateCurves = generateCurves;
            recoCtrl.EnableCallback = true;
            // Ties the recognition control's client callbacks to this control's client behaviour.
            recoCtrl.ActivityBehaviorId = this.ClientID; 
            recoCtrl.ManualMode = true;
            recoCtrl.PronunciationActivity = true;
            recoCtrl.DisplayMessages = ActivityControl.DisplayRecoMessages;
            recoCtrl.Threshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            
        }

        /// <summary>
        /// Example: GraphData "a|b|c" splits into three parts, giving basic curve "a", wave curve
        /// "b", and sc_defile with "c" before play. With four parts the curves are left unset but
        /// part three is still used. With two parts neither branch runs.
        /// </summary>
        void SetActivityUIInfo(SubActivityPronunciationSentence subActivity)
        {
            //Src suono
            string[] Graph = subActivity.AudioGraph.GraphData.Split('|');
            if (Graph.Length == 3)
            {
                soundCurvesGraph.ModelParameterCurveBasic = Graph[0];
                soundCurvesGraph.ModelParameterCurveWave = Graph[1];
            }
            // Graph[2] is read only when the split gave at least three parts.
            if (Graph.Length > 2)
            {
                sentenceBox.ClientBeforePlay = new ClientEventHandler(FuncionScDefile, null, Graph[2], true);
            }

            //frase
            sentenceBox.ClearItems();
            sentenceBox.AddItem(GenerateSentenceItem(subActivity.Sentence));

            // The processor reads this under KeySentenceText and cuts the weak word out of it by
            // character position.
            SetProcessorStateData("SentenceText", subActivity.Sentence.Transcriptions[TranscriptionType.Text]);

            TranscriptionsForVocabulary = subActivity.Sentence.Transcriptions[TranscriptionType.Transcription];
            // Besides returning the vocabulary, this also stores the word positions as processor
            // state.
            TranscriptionsForSETSVocabulary = GenerateSETSVocabulary(subActivity.Sentence.Id);
        }
        
        AnswerListItem GenerateSentenceItem(Sentence sentence)
        {
            AnswerListItem item = new AnswerListItem();

            // Link mode shows the plain text transcription. Every other mode builds HTML with the
            // translation language and the extender's SetLinks value.
            if (ActivityControl.StartActivityParameter.Mode == NavigationMode.Link)
            {
                item.Text = sentence.Transcriptions[TranscriptionType.Text];
            }
            else
            {
                item.Text =
                    LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage,
                                                ActivityControl.ActivityExtender.SetLinks);
            }
            item.Audio = GetAudioReference(sentence.Audio.Reference);
            item.Value = "1";
            item.AudioButtonToolTip = LocalizationUtility.GetResourceString("STR_HP_LISTEN_REFERENCE_PRONOUNCIATION");
            item.AudioButtonToolTipClass = "tooltip";

            return item;
        }

        /// <summary>
        /// Wraps the bare reference in an audio Medium so that MediumUtility can build its URL.
        /// </summary>
        string GetAudioReference(string mediumReference)
        {
            Medium medium = new Medium();
            medium.MediumType = MediumType.Audio;
            medium.Reference = mediumReference;
            return MediumUtility.GetMediumUrlAddress(medium);
        }

        void SetSoundCurvesGraph()
        {
            soundCurvesGraph.FlashComponentPath = Paths.FlashComponents(false);
            soundCurvesGraph.IsDrawModelSoundCurve = true;
            soundCurvesGraph.IsDrawUserSoundCurve = true;
            soundCurvesGraph.CssClass = "soundCurvesGraph";
            soundCurvesGraph.ModelCurveColor = NaturalCurveColor;
            // The user curve starts in the natural colour as well; any change to the good colour
            // is left to the client script.
            soundCurvesGraph.UserCurveColor = NaturalCurveColor;
            soundCurvesGraph.TipOfUserModePlayButton = LocalizationUtility.GetResourceString("STR_HP_LISTEN_MY_PRONOUNCIATION");

            // The sentence box and its audio extender are rendered inside the graph control, not
            // directly in this control.
            soundCurvesGraph.AddControl(this.sentenceBox);
            soundCurvesGraph.AddControl(this.audioPlayerExtender);
        }

        void SetHistoryPanel()
        {
            historyPanel.IsWeakPointTextVisible = true;
            historyPanel.MaxItemCount = MaxHistoryItemCount;
            historyPanel.CssClass = "pronunciationPanel";
            historyPanel.HeaderColumn1Text = LocalizationUtility.GetResourceString("STR_HISTORY6");
            historyPanel.TargetPointerText = LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO");
        }

        /// <summary>
        /// Example: two forms with transcriptions T1 and T2 at positions (0,3) and (5,9) give "T1"
        /// + separator + "T2" and the pair list [[0,3],[5,9]]. The final separator is removed after
        /// the loop. With no forms the vocabulary is empty and there is nothing to remove.
        /// </summary>
        string GenerateSETSVocabulary(SelvivikId sentenceId)
        {
            StringBuilder vocabulary = new StringBuilder();
            string translationLanguage = ActivityControl.TranslationLanguage;

            Collection<ContextualFormPosition> positionsOfContextualForms = null;
            positionsOfContextualForms = BpContextualForms.Instance.GetPositionsOfContextualForms(sentenceId, translationLanguage);

            GlossarizedContextualForm glossarizedContextualForm = null;
            int[] positionInSentence;
            foreach (ContextualFormPosition contextualFormPosition in positionsOfContextualForms)
            {
                glossarizedContextualForm = BpContextualForms.Instance.GetGlossarizedContextualForm(sentenceId, contextualFormPosition.FormId, translationLanguage);
                vocabulary.Append(glossarizedContextualForm.Transcriptions[TranscriptionType.Transcription]);
                vocabulary.Append(VocabularySeparator);

                positionInSentence = new int[] { contextualFormPosition.BeginIndex, contextualFormPosition.EndIndex };
                WordPositionInSentence.Add(positionInSentence);
            }
            // Stored once after the loop, so the indexes in the list follow the order of the
            // contextual forms.
            base.SetProcessorStateData("WordPositionInSentence", WordPositionInSentence);

            int extraLen = VocabularySeparator.Length;
            if (vocabulary.Length > extraLen)
            {
                vocabulary.Remove(vocabulary.Length - extraLen, extraLen);
            }

            return vocabulary.ToString();
        }
        #endregion


        /// <summary>
        /// Funzione pubblica per caricare i dati
        /// </summary>
        public void LoadData(SubActivity subActivity)
        {
            // Callers must pass a SubActivityPronunciationSentence; any other subtype makes the
            // cast throw.
            SetActivityUIInfo(((SubActivityPronunciationSentence) subActivity));
        }
        #region protected events
        /// <summary>
        /// The base setup runs first, then the graph, history panel and sentence box are
        /// configured, and the script resources are registered.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            SetSoundCurvesGraph();
            SetHistoryPanel();
            SetSentenceBoxCssClass();
            
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterSoundCurvesScriptResource(this);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            

            // A new Guid key means each call registers a separate startup script instead of being
            // skipped as a duplicate key.
            ScriptManager.RegisterStartupScript(this,
                                                GetType(),
                                                Guid.NewGuid().ToString(),
                                                string.Format(System.Globalization.CultureInfo.CurrentUICulture,
                                                              SetupAudioPlayer, Selvivik.TellMeMore.Web.Common.ComponentFilePath.SoundPlayer),
                                                true);
            // Stored as an int. The processor falls back to 1 if it finds no value.
            SetProcessorStateData("TargetScore", ActivityControl.PresentationActivityBehaviour.RecoThreshold);

        }

        /// <summary>
        /// Recognition is configured this late so that the vocabularies set by LoadData during the
        /// data-loading events are already present.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            DefineSpeechRecognitionComponent(true);
        }
        #endregion
    }
}
