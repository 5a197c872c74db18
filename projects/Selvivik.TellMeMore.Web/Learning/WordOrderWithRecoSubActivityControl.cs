using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;

using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Control user pour la sous-activité d'ordonnancement de mots avec reconnaissance.
    /// </summary>
    [CallbackProcessorAttribute("Selvivik.TellMeMore.Web.Learning.WordOrderWithRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResourceAttribute("Selvivik.Web.WebControls.WordOrderWithRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordOrder.Script.WordOrderWithRecoSubActivity.js")]
    public class WordOrderWithRecoSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityWordOrderWithReco>
    {
        #region Constantes

        /// <summary>
        /// Préfixe des éléments de réponse de correction.
        /// </summary>
        private const string WORD_ORDER_QUESTION_ITEM_ID_PREFIX = "correctAnswerWordOrderItem";

        /// <summary>
        /// Préfixe des éléments de réponse solution.
        /// </summary>
        private const string WORD_ORDER_SOLUTION_ITEM_ID_PREFIX = "solutionWordOrderItem";

        /// <summary>
        /// Préfixe des éléments de la réponse de l'utilisateur.
        /// </summary>
        private const string WORD_ORDER_USERANSWER_ITEM_ID_PREFIX = "userAnswerWordOrderItem";

        #endregion

        #region Contrôles

        /// <summary>
        /// Composant de reconnaissance vocale.
        /// </summary>
        protected Ajax.SpeechRecognition.SpeechRecognition tmmRecognition;

        /// <summary>
        /// Panneau de la zone question.
        /// </summary>
        protected System.Web.UI.WebControls.Panel Panel1;

        /// <summary>
        /// Zone de la question.
        /// </summary>
        protected WordOrderPanel tmmQuestionZone;

        /// <summary>
        /// Panneau de la réponse utilisateur.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlUserAnswer;

        /// <summary>
        /// Zone de la réponse utilisateur.
        /// </summary>
        protected WordOrderPanel tmmUserAnswerZone;

        /// <summary>
        /// Panneau de la bonne réponse.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlCorrectAnswer;

        /// <summary>
        /// Zone de la bonne réponse.
        /// </summary>
        protected WordOrderPanel tmmCorrectAnswerZone;

        /// <summary>
        /// Panneau des boutons de correction.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlCorrectionButton;

        /// <summary>
        /// Bouton solution.
        /// </summary>
        protected SelvivikButton btnSolution;

        /// <summary>
        /// Bouton correction.
        /// </summary>
        protected SelvivikButton btnCorrection;

        /// <summary>
        /// Extender de drag and drop.
        /// </summary>
        protected DragAndDropExtender tmmDragAndDropExtender;

        #endregion

        #region Données sous-activité

        /// <summary>
        /// Ordonnancement de mots avec reconnaissance.
        /// </summary>
        private SubActivityWordOrderWithReco _subWordOrderWithReco;
        
        #endregion

        #region Traitement de correction

        /// <summary>
        /// Données de correction.
        /// </summary>
        private WordOrderCorrection _wordOrderCorrection = new WordOrderCorrection();

        /// <summary>
        /// Vocabulaire de la reco.
        /// </summary>
        public string Vocabulary { get; set; }

        #endregion

        #region Client properties

        /// <summary>
        /// Gets or sets the sub activity data index.
        /// </summary>
        /// <value>The sub activity data index.</value>
        [ExtenderControlProperty, ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        /// <summary>
        /// Gets the drag panel id.
        /// </summary>
        /// <value>The drag panel id.</value>
        [ClientPropertyName("dragPanelId"), ExtenderControlProperty]
        public string DragPanelId
        {
            // The client script receives this as dragPanelId; the question zone is the drag
            // source, so renaming the zone changes what the script binds to.
            get { return tmmQuestionZone.ClientID; }
        }

        /// <summary>
        /// Gets the drop panel id.
        /// </summary>
        /// <value>The drop panel id.</value>
        [ExtenderControlProperty,
        ClientPropertyName("dropPanelId")]
        public string DropPanelId
        {
            // The user answer zone is the drop target on the client side.
            get { return tmmUserAnswerZone.ClientID; }
        }

        /// <summary>
        /// Gets the correct answer panel id.
        /// </summary>
        /// <value>The correct answer panel id.</value>
        [ExtenderControlProperty,
        ClientPropertyName("correctAnswerPanelId")]
        public string CorrectAnswerPanelId
        {
            // The correct answer zone is also passed to the client; it neither accepts drags nor
            // drops (see InitializeControlProperties).
            get { return tmmCorrectAnswerZone.ClientID; }
        }

        /// <summary>
        /// Gets the solution button id.
        /// </summary>
        /// <value>The solution button id.</value>
        [ClientPropertyName("solutionButtonId"), ExtenderControlProperty]
        public string SolutionButtonId
        {
            // Exposed so the client script can find the solution button by its rendered id.
            get { return btnSolution.ClientID; }
        }

        /// <summary>
        /// Gets the drag and drop extender id.
        /// </summary>
        /// <value>The drag and drop extender id.</value>
        [ExtenderControlProperty,
        ClientPropertyName("dragAndDropExtenderId")]
        public string DragAndDropExtenderId
        {
            // The client script locates the drag-and-drop extender through this id.
            get { return tmmDragAndDropExtender.ClientID; }
        }


        #endregion

        #region Propriétés

        /// <summary>
        /// Ajuste le style des zones.
        /// </summary>
        private void SetCssClasses()
        {
            // The numeric arguments are passed through to WordOrderPanel unchanged; only the user
            // answer zone gets the "good" and "bad" classes, so it is the only zone that can show
            // correction states.
            tmmQuestionZone.SetCssClass(3, 0, 1, "normal");
            tmmUserAnswerZone.SetCssClass(3, 0, 1, "normal");
            tmmUserAnswerZone.SetCssClass(3, 0, 2, "good");
            tmmUserAnswerZone.SetCssClass(3, 0, 3, "bad");
            tmmCorrectAnswerZone.SetCssClass(3, 0, 0, "normal");
            // The question zone also gets a text wrapping class so long sentences do not overflow.
            tmmQuestionZone.SetCssClass(5, 0, 0, "textWrap");
        }

        /// <summary>
        /// Definit le composant de reconnaissance.
        /// </summary>
        /// <param name="generateCurves">Génération ou non de la courbe.</param>
        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            tmmRecognition.GenerateCurves = generateCurves;
            // The vocabulary is built from the sentence transcriptions, so the component must be
            // told to use transcriptions.
            tmmRecognition.UseTranscriptions = true;
            tmmRecognition.LanguageID = ActivityControl.RecoLanguageId;
            // GenerateVocabulary also stores the result in Vocabulary, which is the fallback on
            // later requests where no sub-activity data was loaded.
            tmmRecognition.Vocabulary = GenerateVocabulary();
            tmmRecognition.VocabularyForSets = string.Empty;
            tmmRecognition.RecoMode = SpeechRecognitionMode;
            tmmRecognition.EnableCallback = true;
            tmmRecognition.ActivityBehaviorId = ClientID;
            // Manual mode with callbacks enabled: recognition results go back to this activity
            // through its ClientID as behavior id.
            tmmRecognition.ManualMode = true;
            // The cast assumes the parent is a WordOrderWithRecoActivityControl; any other parent
            // type makes this a null dereference.
            tmmRecognition.DisplayMessages = (ActivityControl as WordOrderWithRecoActivityControl).DisplayRecoMessages;
            tmmRecognition.Threshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
        }

        /// <summary>
        /// Génére le vocabulaire de la grammaire.
        /// </summary>
        /// <returns>Le vocabulaire généré</returns>
        private string GenerateVocabulary()
        {
            // Each sentence's transcriptions are concatenated without a separator between them,
            // and VocabularySeparator is placed after each sentence.
            StringBuilder vocabulary = new StringBuilder();

            // With no loaded data the previously stored Vocabulary is returned as is, so a
            // postback without LoadData keeps the last grammar.
            if (_subWordOrderWithReco != null)
            {
                // On parcourt les transcriptions
                foreach (string[] transcriptionArray in _subWordOrderWithReco.Transcriptions)
                {
                    foreach (string transcription in transcriptionArray)
                    {
                        vocabulary.Append(transcription);
                    }
                    vocabulary.Append(VocabularySeparator);
                }

                // The trailing separator is removed so the vocabulary does not end with an empty
                // entry. The check runs on the trimmed text, but the removal counts from the
                // untrimmed end, so trailing whitespace after the separator would make it cut the
                // wrong characters.
                if (vocabulary.ToString().Trim().EndsWith(VocabularySeparator))
                {
                    int sepLength = VocabularySeparator.Length;
                    vocabulary.Remove(vocabulary.Length - sepLength, sepLength);
                }
                // Stored trimmed; the returned string is the untrimmed builder content.
                Vocabulary = vocabulary.ToString().Trim();
            }
            else
            {
                vocabulary.Append(Vocabulary);
            }

            return vocabulary.ToString();

        }

        /// <summary>
        /// Nettoyage des controls WordOrderWirhReco.
        /// </summary>
        public void ClearWordOrderWithRecoControls()
        {
            // Each zone is emptied so items from a previous sub-activity are not shown again.
            tmmQuestionZone.DragAndDropItems.Clear();
            tmmUserAnswerZone.DragAndDropItems.Clear();
            tmmCorrectAnswerZone.DragAndDropItems.Clear();

            // The user answer panel may have been hidden elsewhere; it is shown again for the next
            // sub-activity.
            pnlUserAnswer.Visible = true;
        }

        /// <summary>
        /// Initialise les propriétés du control.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Base initialization runs first so that ActivityControl and the base properties are
            // available below.
            base.InitializeControlProperties();

            // Ajuste le style des drop-panels
            SetCssClasses();

            // paramétrage des boutons
            btnSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            // The solution button starts inactive and is enabled later by the client script.
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            TooltipControl.SetTooltip(
                    btnSolution,
                    LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"),
                    LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE")
                    );

            // paramétrage des drop-panels
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmQuestionZone);
            // All three panels share the "source" group so that the extender treats them as one
            // drag-and-drop set.
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmUserAnswerZone);
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmCorrectAnswerZone);

            tmmQuestionZone.GroupName = "source";
            tmmUserAnswerZone.GroupName = "source";
            tmmCorrectAnswerZone.GroupName = "source";

            // The correct answer zone only displays the solution; the learner can neither drag
            // from it nor drop into it.
            tmmCorrectAnswerZone.AllowDrag = false;
            tmmCorrectAnswerZone.AllowDrop = false;

            // Same cast assumption as in DefineSpeechRecognitionComponent: the parent must be a
            // WordOrderWithRecoActivityControl.
            ToolBarControlId = (ActivityControl as WordOrderWithRecoActivityControl).Toolbar.ID;

            // Enregistrement des scripts
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            // The ActiveX recognizer, beep, sound and video scripts must be registered before
            // render so that the client behavior can use them.
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
        }

        /// <summary>
        /// Charge les données de la sous-activité.
        /// </summary>
        /// <param name="subActivity">Sous-activité d'ordonnancement de mots.</param>
        public void LoadData(SubActivity subActivity)
        {
            // A null sub-activity leaves the zones untouched. A non-null sub-activity of another
            // type makes the cast below null, and the loop then fails.
            if (subActivity == null)
                return;

            // Cleared before filling so that reloading does not duplicate items.
            tmmQuestionZone.DragAndDropItems.Clear();
            tmmUserAnswerZone.DragAndDropItems.Clear();
            tmmCorrectAnswerZone.DragAndDropItems.Clear();

            // Starts at -1 because it is incremented before use, so the first sentence gets index
            // 0.
            int itemIndex = -1;
            _subWordOrderWithReco = subActivity as SubActivityWordOrderWithReco;

            string itemValue;

            // Collecte les textes de la zone de la question, pour les remonter au pagedesigner
            List<string> texts = new List<string>();

            // On ajoute les items aux contrôles
            foreach (Sentence stc in _subWordOrderWithReco.Words)
            {
                itemIndex++;
                // The normal transcription is rendered as HTML; the same text is used both as the
                // display text and as the expected text of the question item.
                itemValue = LearningUtility.GetSentenceHtml(stc.Id, stc.Transcriptions[TranscriptionType.Normal], ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);

                texts.Add(itemValue);

                //DragAndDrop dans la zone question question
                WordOrderItem tmmQuestionZoneItem = new WordOrderItem();
                tmmQuestionZoneItem.AllowDrag = false;
                tmmQuestionZoneItem.Text = itemValue;
                tmmQuestionZoneItem.InitialIndex = itemIndex;
                tmmQuestionZoneItem.CorrectAnswerText = itemValue;
                // State values follow the SetCssClass mapping: 1 = "normal", 2 = "good", 3 =
                // "bad"; 0 here means an empty slot.
                tmmQuestionZoneItem.State = 1;
                tmmQuestionZoneItem.InitialContainerClientId = tmmQuestionZone.ClientID;
                tmmQuestionZoneItem.ExtenderId = tmmDragAndDropExtender.BehaviorID;
                tmmQuestionZoneItem.ID = itemIndex.ToString();
                tmmQuestionZone.DragAndDropItems.Add(tmmQuestionZoneItem);
                tmmQuestionZone.Controls.Add(tmmQuestionZoneItem);

                // DragAndDrop dans la zone user
                WordOrderItem tmmUserAnswerZoneItem = new WordOrderItem();
                tmmUserAnswerZoneItem.AllowDrag = false;
                tmmUserAnswerZoneItem.State = 0;
                // User answer slots are spaced by 100 (0, 100, 200, ...) and their IDs derive from
                // that value, which keeps them distinct from the question item IDs (0, 1, 2, ...).
                tmmUserAnswerZoneItem.InitialIndex = (itemIndex * 100); //Afin de pouvoir trier plus facilement les DragAndDropItem plus complexes.
                tmmUserAnswerZoneItem.InitialContainerClientId = tmmUserAnswerZone.ClientID;
                tmmUserAnswerZoneItem.ID = tmmUserAnswerZoneItem.InitialIndex.ToString();
                tmmUserAnswerZone.DragAndDropItems.Add(tmmUserAnswerZoneItem);
                tmmUserAnswerZone.Controls.Add(tmmUserAnswerZoneItem);

                // DragAndDrop dans la zone réponse
                WordOrderItem tmmCorrectAnswerZoneItem = new WordOrderItem();
                tmmCorrectAnswerZoneItem.AllowDrag = false;
                tmmCorrectAnswerZoneItem.State = 1;
                // Correct answer slots use a spacing of 1000 (0, 1000, 2000, ...) so their IDs do
                // not collide with the other zones; the ranges can overlap only from 10 sentences
                // up (for example 1000 versus 10×100).
                tmmCorrectAnswerZoneItem.InitialIndex = (itemIndex * 1000);
                tmmCorrectAnswerZoneItem.InitialContainerClientId = tmmCorrectAnswerZone.ClientID;
                tmmCorrectAnswerZoneItem.ID = tmmCorrectAnswerZoneItem.InitialIndex.ToString();
                tmmCorrectAnswerZone.DragAndDropItems.Add(tmmCorrectAnswerZoneItem);
                tmmCorrectAnswerZone.Controls.Add(tmmCorrectAnswerZoneItem);

            } // foreach

            // The question texts are handed to the callback processor state under "TextsList".
            SetProcessorStateData("TextsList", texts);
        }

        #endregion
        #region Events

        /// <summary>
        /// Evènement relatif au chargement de la page.
        /// </summary>
        /// <param name="sender">Objet générateur de l'envènement.</param>
        /// <param name="e">Arguments associés à à l'évènement.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            DefineSpeechRecognitionComponent(false);
        }

        /// <summary>
        /// Evènement relatif au avant l'affichage d'un élément de contrôle.
        /// </summary>
        /// <param name="e">Arguments associés à l'événement</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The vocabulary is pushed again at startup because the client behavior may hold one
            // from an earlier sub-activity. It is escaped and then put between double quotes in the
            // script.
            string script = "speech = $find('" + tmmRecognition.BehaviorID + "'); if (speech != null) speech.set_Vocabulary(\"" + System.Web.HttpUtility.JavaScriptStringEncode(GenerateVocabulary()) + "\");";
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "UpdateVoc", script, true);

            // The startup script is registered before base prerender so it goes out in the same
            // response.
            base.OnPreRender(e);
        }

        #endregion
    }
}
