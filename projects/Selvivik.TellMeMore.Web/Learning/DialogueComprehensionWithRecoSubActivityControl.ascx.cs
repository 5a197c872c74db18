/*
 * Server-side user control for a dialogue comprehension sub-activity with speech recognition. It
 * turns a SubActivityDialogueComprehensionWithReco into a computer question, a list of learner
 * answers made of one or more locutions, and optional computer replies, and renders them into an
 * AnswerListBox. LoadData first copies the business data into private serializable models
 * (SubActivity, ComputerQuestion, ActivityAnswers). SetDialogueInfo then renders the question and
 * answer text, hiding it behind localized placeholders unless the presentation behaviour or
 * IsForceToDisplayText allows it. Most values are read through the hosting
 * DialogueComprehensionWithRecoActivityControl. At pre-render it configures the speech recognition
 * control with a vocabulary built from the locutions, stores the list items as processor state,
 * and builds the video or image player script exposed to the client through the
 * ExtenderControlProperty members.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Control for the Dialogue comprehension type of sub activity.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueComprehensionWithRecoSubActivity.js")]
    [CallbackProcessorAttribute("Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class DialogueComprehensionWithRecoSubActivityControl : DialogueSpeechRecoSubActivityControlBase<SubActivityDialogueComprehensionWithReco>
    {
        #region Enums

        /// <summary>
        /// Model of the dialogue's media references and separators, filled from the business data
        /// in SetDialogueInfo(subActivity) and read through the SubActivity property; marked
        /// serializable like the other nested models.
        /// </summary>
        [Serializable]
        private class DialogueActivity
        {
            #region Attributes

            /// <summary>
            /// Path for the dialogue video.
            /// </summary>
            public string DialogueVideoReference
            {
                get;
                set;
            }

            /// <summary>
            /// Path for the dialogue image.
            /// </summary>
            public string DialogueImageReference
            {
                get;
                set;
            }


            /// <summary>
            /// Localized locutions separator.
            /// </summary>
            public string LocalizedLocutionsSeparator
            {
                get;
                set;
            }


            /// <summary>
            /// Locutions separator.
            /// </summary>
            public string LocutionsSeparator
            {
                // Used in GetAnswerText as the delimiter written after every locution translation.
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// Model of one learner answer: the locutions the learner can say, the computer's reply,
        /// and the index of the question that follows.
        /// </summary>
        [Serializable]
        private class DialogueComprehensionAnswer
        {
            #region Attributes

            /// <summary>
            /// Both members start non-null and have no setters, so every answer always owns a
            /// ComputerAnswer object; when the source answer has no computer answer, its Id and
            /// Text stay null and GetComputerAnswerText then yields empty text.
            /// </summary>
            private Collection<DialogueComprehensionSentence> _locutions = new Collection<DialogueComprehensionSentence>();
            private DialogueComprehensionSentence _computerAnswer = new DialogueComprehensionSentence();

            /// <summary>
            /// Locutions collection.
            /// </summary>
            public Collection<DialogueComprehensionSentence> Locutions
            {
                get
                {
                    return _locutions;
                }
            }

            /// <summary>
            /// Computer answer.
            /// </summary>
            public DialogueComprehensionSentence ComputerAnswer
            {
                get
                {
                    return _computerAnswer;
                }
            }

            /// <summary>
            /// Next Index for question.
            /// </summary>
            public int NextQuestionIndex
            {
                // Copied unchanged from DialogueAnswer.NextQuestionIndex and passed on to the list
                // item in GenerateAnswerItem.
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// Flattened copy of a business Sentence holding only the default text, recognition
        /// transcription, translation and audio reference that this control reads.
        /// </summary>
        [Serializable]
        private class DialogueComprehensionSentence
        {
            #region Attributes

            /// <summary>
            /// Identifiant of sentence.
            /// </summary>
            public SelvivikId Id
            {
                get;
                set;
            }

            /// <summary>
            /// Text of sentence.
            /// </summary>
            public string Text
            {
                get;
                set;
            }


            /// <summary>
            /// Speech reco transcription.
            /// </summary>
            public string RecoTranscription
            {
                // Taken from the Reco transcription; GenerateVocabulary uses it in place of Text
                // unless the recognition language equals ARABIC_DISPLINEID.
                get;
                set;
            }

            /// <summary>
            /// Traduction of sentence.
            /// </summary>
            public string Translation
            {
                get;
                set;
            }

            /// <summary>
            /// Audio path source of sentence.
            /// </summary>
            public string AudioReference
            {
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// Represents Dialogue states.
        /// </summary>
        public enum SubActivityState
        {
            /// <summary>
            /// Correct.
            /// </summary>
            Correct = 0,

            /// <summary>
            /// Wrong.
            /// </summary>
            Wrong = 1,

            /// <summary>
            /// Solution.
            /// </summary>
            Solution = 2
        }
        #endregion 

        #region Constants

        /// <summary>
        /// Arabic display line id.
        /// </summary>
        private const int ARABIC_DISPLINEID = 13;

        #endregion

        #region Fields

        /// <summary>
        /// Set by InitOptionValue and read while rendering; when false, GetAnswerText returns a
        /// localized placeholder and moves the real HTML into the item's TextReplacer.
        /// </summary>
        private bool isDisplayAnswerText;

        /// <summary>
        /// Also set by InitOptionValue; it governs both the computer question and every computer
        /// answer text, not only the question.
        /// </summary>
        private bool isDisplayQuestionText;

        /// <summary>
        /// The current answer index during rendering.
        /// </summary>
        private int currentRenderAnswerIndex;

        /// <summary>
        /// Tell if need force to display the Text.
        /// </summary>
        private bool _isForceToDisplayText;

        /// <summary>
        /// Protected fields for the server controls declared in the matching .ascx markup, which
        /// ASP.NET binds by ID when the control tree is built.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar tmmVideoPlayerControlBar;

        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;

        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestion;

        protected System.Web.UI.HtmlControls.HtmlGenericControl lblQuestionTextReplacer;

        protected System.Web.UI.WebControls.Label lblQuestionTranslation;

        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoCtrl;

        protected Selvivik.TellMeMore.WebControls.Learning.AnswerListBox tmmAnswerListBox;

        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

        protected Selvivik.Web.WebControls.SelvivikButton tmmSolution;

        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmVideoPlayerExtender;

        protected Selvivik.Web.WebControls.MediumPlayerExtender tmmAudioPlayerExtender;

        protected Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender tmmAnswerAnimationExtender;

        protected Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox tmmSpeechRecoMessageBox;

        /// <summary>
        /// True when we must autostart the video
        /// </summary>
        private bool autoPlay = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogueComprehensionWithRecoSubActivityControl"/> class.
        /// </summary>
        public DialogueComprehensionWithRecoSubActivityControl()
        {
            // GoodAnswerIndex starts at -1, and the question and answer collection are created
            // here so that GenerateVocabulary and the rendering methods see empty data rather than
            // null before LoadData runs.
            GoodAnswerIndex = -1;
            ComputerQuestion = new DialogueComprehensionSentence();
            ActivityAnswers = new Collection<DialogueComprehensionAnswer>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the DialogueComprehensionActivityControl.
        /// </summary>
        private new DialogueComprehensionWithRecoActivityControl ActivityControl
        {
            get
            {
                // Casts the base host to the dialogue host type; every TrackingId, language,
                // behaviour and extender lookup in this class goes through it, so a host of any
                // other type throws an InvalidCastException on first access.
                return (DialogueComprehensionWithRecoActivityControl)base.ActivityControl;
            }
        }

        /// <summary>
        /// Gets or set show translation flag.
        /// </summary>
        public bool ShowTranslationFlag
        {
            get
            {
                // No own field: the flag lives on tmmAnswerListBox, and SetAnswerListBox() sets it
                // to true during LoadControls.
                return tmmAnswerListBox.ShowTranslation;
            }

            set
            {
                tmmAnswerListBox.ShowTranslation = value;
            }
        }

        /// <summary>
        /// Gets or sets if need to force to display text.
        /// </summary>
        /// <value>
        /// Tell if force to display text.
        /// </value>
        public bool IsForceToDisplayText
        {
            get
            {
                return _isForceToDisplayText;
            }

            set
            {
                // The field is stored before SetDialogueInfo runs because InitOptionValue reads
                // IsForceToDisplayText; the setter re-renders question and answers at once, so the
                // data from LoadData should already be in place.
                _isForceToDisplayText = value;
                SetDialogueInfo();
            }
        }

        /// <summary>
        /// Gets or sets GoodAnswerIndex.
        /// </summary>
        private int GoodAnswerIndex
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets TrackingId.
        /// </summary>
        private SelvivikId TrackingId
        {
            get
            {
                return ActivityControl.TrackingId;
            }
        }

        /// <summary>
        /// Gets CurrentSubActivityIndex.
        /// </summary>
        private int CurrentSubActivityIndex
        {
            get
            {
                return ActivityControl.CurrentSubActivityIndex;
            }
        }

        /// <summary>
        /// Gets or sets GoodAnswerLocutionIndex.
        /// </summary>
        private int GoodAnswerLocutionIndex
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets SubActivity.
        /// </summary>
        private DialogueActivity SubActivity
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets TranslationLanguage.
        /// </summary>
        private string TranslationLanguage
        {
            get
            {
                return ActivityControl.TranslationLanguage;
            }
        }

        /// <summary>
        /// Gets or sets ComputerQuestion.
        /// </summary>
        private DialogueComprehensionSentence ComputerQuestion
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets ActivityAnswers.
        /// </summary>
        private Collection<DialogueComprehensionAnswer> ActivityAnswers
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets SubActivityDataIndex.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex
        {
            // Sent to the client behaviour as subActivityDataIndex; LoadData copies it from the
            // business sub-activity's Index.
            get;
            set;
        }

        /// <summary>
        /// Gets VideoPlayerExtenderId.
        /// </summary>
        [ClientPropertyName("videoPlayerExtenderId"), ExtenderControlProperty]
        public string VideoPlayerExtenderId
        {
          get
          {
            // ExtenderControlProperty members are serialized to the client behaviour under their
            // ClientPropertyName; the id properties here give it the behaviour ids or client ids
            // of child and host controls so the script can locate them.
            return tmmVideoPlayerExtender.BehaviorID;
          }
        }

        /// <summary>
        /// Gets AudioPlayerExtenderId.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("audioPlayerExtenderId")]
        public string AudioPlayerExtenderId
        {
          get
          {
            return tmmAudioPlayerExtender.BehaviorID;
          }
        }

        /// <summary>
        /// Gets AnswerListBoxId.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("answerListBoxId")]
        public string AnswerListBoxId
        {
          get
          {
            return tmmAnswerListBox.ClientID;
          }
        }

        /// <summary>
        /// Gets AnimationExtenderId.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("animationExtenderId")]
        public string AnimationExtenderId
        {
          get
          {
            return tmmAnswerAnimationExtender.BehaviorID;
          }
        }

        /// <summary>
        /// Gets ActivityExtenderIdOnlyForClient.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("activityExtenderId")]
        public string ActivityExtenderIdOnlyForClient
        {
          get
          {
            // Resolved through the host on each read, like the message and instruction label ids
            // below.
            return ActivityControl.ActivityExtender.BehaviorID;
          }
        }

        /// <summary>
        /// Gets MessageLabelId.
        /// </summary>
        [ClientPropertyName("messageLabelId"), ExtenderControlProperty]
        public string MessageLabelId
        {
          get
          {
            return ActivityControl.MessageLabel.ClientID;
          }
        }

        /// <summary>
        /// Gets MessageText.
        /// </summary>
        [ClientPropertyName("messageText"), ExtenderControlProperty]
        public string MessageText
        {
          get
          {
            // The client always receives an empty message text.
            return string.Empty;
          }
        }

        /// <summary>
        /// Gets InstructionLabelId.
        /// </summary>
        [ClientPropertyName("instructionLabelId"), ExtenderControlProperty]
        public string InstructionLabelId
        {
          get
          {
            return ActivityControl.InstructionLabel.ClientID;
          }
        }

        /// <summary>
        /// Gets or sets InstructionText.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("instructionText")]
        public string InstructionText
        {
          get;
          set;
        }

        /// <summary>
        /// Gets SolutionButtonId.
        /// </summary>
        [ClientPropertyName("solutionButtonId"), ExtenderControlProperty]
        public string SolutionButtonId
        {
          get
          {
            return tmmSolution.ClientID;
          }
        }

        /// <summary>
        /// Gets or sets RecoThreshold.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("recoThreshold")]
        public int RecoThreshold
        {
          get 
          {
            // Read from the host's presentation behaviour, the same threshold
            // DefineSpeechRecognitionComponent gives recoCtrl.
            return ActivityControl.PresentationActivityBehaviour.RecoThreshold;
          }
          set 
          { 
            /*Unused*/ 
          }
        }

        /// <summary>
        /// Gets RecoVocabulary.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("recoVocabulary")]
        public string RecoVocabulary
        {
          get 
          { 
            // Passes false, so the client gets every locution of every answer, while
            // recoCtrl.Vocabulary built in DefineSpeechRecognitionComponent holds only the first
            // locution of each answer.
            return GenerateVocabulary(false);
          }
          set 
          { 
            /*Unused*/ 
          }
        }

        /// <summary>
        /// Gets QuestionTranslationFlagButtonID.
        /// </summary>
        public string QuestionTranslationFlagButtonID
        {
            get
            {
                // Client id of the question translation flag label, whose trans attribute
                // SetQuestionText fills.
                return lblQuestionTranslation.ClientID;
            }
        }

        /// <summary>
        /// Gets QuestionTextId.
        /// </summary>
        public string QuestionTextId
        {
            get
            {
                return lblQuestion.ClientID;
            }
        }

        /// <summary>
        /// Gets QuestionTextReplacerId.
        /// </summary>
        public string QuestionTextReplacerId
        {
            get
            {
                // Client id of the element that GetComputerQuestionText fills with the real
                // question HTML when question text is hidden.
                return lblQuestionTextReplacer.ClientID;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether AutoStartVideo.
        /// </summary>
        public bool AutoStartVideo
        {
            // Set by RegisterVideoMediumScript and copied to the control bar's Auto flag in
            // SetupVideo.
            get;
            set;
        }

        /// <summary>
        /// Gets ActivityInfoId.
        /// </summary>
        [ClientPropertyName("activityInfoId"), ExtenderControlProperty]
        public string ActivityInfoId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets SpeechRecoMessageBoxId.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("speechRecoMessageBoxId")]
        public string SpeechRecoMessageBoxId
        {
          get
          {
            return tmmSpeechRecoMessageBox.ClientID;
          }
        }

        /// <summary>
        /// Gets or sets VpInsertAndSet.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("vpInsertAndSet")]
        public string VpInsertAndSet
        {
          // Holds the combined vp_insert and vp_setData script built by RegisterVideoMediumScript
          // at pre-render, passed to the client as vpInsertAndSet.
          get; 
          set; 
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the data from the sub-activity
        /// </summary>
        public void LoadData(BusinessData.Content.Global.SubActivity subActivity)
        {
            // The as-cast yields null for any other sub-activity type, and
            // SetDialogueInfo(dialogue) then throws on its first member access, so callers must
            // pass this exact type.
            var dialogue = subActivity as SubActivityDialogueComprehensionWithReco;
            
            // Order matters: the overload with data fills SubActivity, ComputerQuestion and
            // ActivityAnswers, and only then can the parameterless SetDialogueInfo render them.
            // ActivityAnswers is appended to, not cleared, so each call adds answers.
            SetDialogueInfo(dialogue);
            SetDialogueInfo();
            SetAnswerListBox(dialogue);

            SubActivityDataIndex = subActivity.Index;
        }

        /// <summary>
        /// Manages the reset of the behavior.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            ActivityInfoId = ActivityControl.ActivityInfoId;

            SetAnswerListBox();
        }

        /// <summary>
        /// Init Dialogue comp with reco specific informations.
        /// </summary>
        private void SetDialogueInfo()
        {
            // The flags are refreshed first because SetQuestionText and SetAnswersText both read
            // them.
            InitOptionValue();

            SetQuestionText();

            SetAnswersText();
        }

        /// <summary>
        /// Initializes displaying options.
        /// </summary>
        private void InitOptionValue()
        {

            // Either flag is true when IsForceToDisplayText is set, whatever the presentation
            // behaviour says.
            isDisplayQuestionText = IsForceToDisplayText || ActivityControl.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage;
            
            isDisplayAnswerText = IsForceToDisplayText || ActivityControl.PresentationActivityBehaviour.DialogueDisplayLocutions;
        }

        /// <summary>
        /// Sets text to display after sub activity initialisation.
        /// Generate Computer Answer Item.
        /// </summary>
        private void SetAnswersText()
        {
            // Clearing first keeps repeated calls, for example through the IsForceToDisplayText
            // setter, from duplicating the items.
            tmmAnswerListBox.ClearItems();
            foreach (DialogueComprehensionAnswer answer in ActivityAnswers)
            {
                // currentRenderAnswerIndex is shared state read by GenerateAnswerItem and
                // GetAnswerText for the item Value and the placeholder number, so it must be set
                // before AddItem. IndexOf uses default equality and the nested answer type has no
                // Equals override, so it returns the zero-based position of this distinct
                // instance.
                currentRenderAnswerIndex = ActivityAnswers.IndexOf(answer);
                tmmAnswerListBox.AddItem(GenerateAnswerItem(answer));
            }
        }

        /// <summary>
        /// Sets the question.
        /// </summary>
        private void SetQuestionText()
        {
            // GetComputerQuestionText may also fill lblQuestionTextReplacer as a side effect.
            lblQuestion.InnerHtml = GetComputerQuestionText();
            // The translation reaches the client as a trans attribute rather than as rendered
            // text.
            lblQuestionTranslation.Attributes.Add("trans", ComputerQuestion.Translation);

        }

        /// <summary>
        /// Generates an Answer item.
        /// </summary>
        /// <param name="answer">Model answer that's need to be generate as item.</param>
        /// <returns>
        /// The item.
        /// </returns>
        private AnswerListItem GenerateAnswerItem(DialogueComprehensionAnswer answer)
        {
            string translation;
            var audioReference = string.Empty;
            var locutionId = string.Empty;
            var textReplacer = string.Empty;

            // Object initializers assign in order, so Text runs GetAnswerText first and fills the
            // out variables that Translation, Audio, LocutionId and TextReplacer read next; Text
            // has to stay first.
            var item = new AnswerListItem
            {
                Text = GetAnswerText(answer, out audioReference, out translation, out locutionId, out textReplacer),
                Translation = translation,
                Audio = audioReference,
                Value = currentRenderAnswerIndex.ToString(),
                LocutionId = locutionId,
                TextReplacer = textReplacer
            };

            // ComputerAnswer is created by the field initializer and never replaced, so this
            // branch always runs; textReplacer is reused here only after the initializer has
            // already copied the locution replacer.
            if (answer.ComputerAnswer != null)
            {
                item.ComputerAnswerText = GetComputerAnswerText(answer, out textReplacer);
                item.ComputerAnswerTextReplacer = textReplacer;
                item.ComputerAnswerAudio = GetAudioReference(answer.ComputerAnswer.AudioReference);
            }

            item.NextQuestionIndex = answer.NextQuestionIndex;
            item.AudioButtonToolTipClass = "tooltip";

            return item;
        }

        /// <summary>
        /// Generate vocabulary from sub-activity data.
        /// </summary>
        /// <param name="onlyFirstLocution">Tells if the vocabulary has to be generated for the first locution answer only.</param>
        /// <returns>The vocabulary.</returns>
        private string GenerateVocabulary(bool onlyFirstLocution)
        {
          // Returns empty when ActivityAnswers is null.
          if (ActivityAnswers == null)
          {
            return string.Empty;
          }

          var vocabulary = new StringBuilder();

          foreach (var answer in ActivityAnswers)
          {
            foreach (var locution in answer.Locutions)
            {
                // When the recognition language equals ARABIC_DISPLINEID the display text goes
                // into the vocabulary; for every other language the Reco transcription does.
                if (ActivityControl.RecoLanguageId == ARABIC_DISPLINEID)
                {
                    vocabulary.Append(locution.Text);
                }
                else
                {
                    vocabulary.Append(locution.RecoTranscription);
                }

                vocabulary.Append(VocabularySeparator);

              // The break leaves only the inner loop, so onlyFirstLocution keeps the first
              // locution of every answer, not only of the first answer. With answers [A1, A2] and
              // [B1], true gives A1 and B1, while false gives A1, A2 and B1.
              if (onlyFirstLocution)
              {
                break;
              }
            }
          }

          int voacabularySeparatorLength = VocabularySeparator.Length;

          // Each entry is followed by VocabularySeparator, so the last one is cut off: entries X
          // and Y give X, separator, Y. The cut happens only when the builder is longer than one
          // separator, so an empty result stays empty.
          if (vocabulary.Length > voacabularySeparatorLength)
          {
            vocabulary.Remove(vocabulary.Length - voacabularySeparatorLength, voacabularySeparatorLength);
          }

          return vocabulary.ToString();
        }

        /// <summary>
        /// Sets AnswerListBox Css class.
        /// </summary>
        private void SetAnswerListBoxCssClass()
        {
            // Maps numbered slots of the list box to stylesheet class names; the meaning of each
            // number is defined by AnswerListBox.SetCssClass.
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

            tmmAnswerListBox.SetCssClass(7, 0, 0, "flagButton");
        }

        /// <summary>
        /// Gets the computer question.
        /// </summary>
        /// <returns>The question.</returns>
        private string GetComputerQuestionText()
        {
            // CreateSentence wraps the text in a Sentence with only a default transcription, which
            // GetSentenceHtml turns into HTML together with the translation language and the
            // extender's SetLinks.
            var sentence = CreateSentence(ComputerQuestion.Id, ComputerQuestion.Text);
            string textHtml = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
            
            if (!isDisplayQuestionText)
            {
                // When the question is hidden, the real HTML goes to the replacer element and the
                // label shows a localized placeholder instead.
                lblQuestionTextReplacer.InnerHtml = textHtml;
                return LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Question");
            }
            
            return textHtml;
        }

        /// <summary>
        /// Sets the audio reference.
        /// </summary>
        /// <param name="mediumReference">The medium reference.</param>
        /// <returns>Url of audio reference</returns>
        private string GetAudioReference(string mediumReference)
        {
            // Every reference passed here is treated as a sound medium before its URL is resolved.
            var medium = new Medium
            {
                MediumType = MediumType.Sound,
                Reference = mediumReference,
            };

            return MediumUtility.GetMediumUrlAddress(medium);
        }

        /// <summary>
        /// Registers the video medium script.
        /// </summary>
        /// <param name="questionSoundRef">The question sound reference.</param>
        private void RegisterVideoMediumScript(string questionSoundRef)
        {
            // Without dialogue data nothing is built, and VpInsertAndSet and AutoStartVideo keep
            // their previous values.
            if (SubActivity == null)
            {
                return;
            }

            // Auto-start needs a current sub-activity index other than 0, autoPlay, and
            // IsToGetScriptOrTranslation false, so the first sub-activity never auto-starts. The
            // lower-cased bool is inserted into the script as a JavaScript literal.
            var startVideo = !ActivityControl.CurrentSubActivityIndex.Equals(0) && autoPlay && !IsToGetScriptOrTranslation;
            AutoStartVideo = startVideo;
            string autoStartStr = startVideo.ToString().ToLower();

            var endVideoScript = new StringBuilder();
            
            var medium = new Medium();

            // Video wins over image: the image is used only when the video reference is null,
            // empty or the string 0, which both branches treat as absent. With neither,
            // endVideoScript stays empty and only vp_insert is emitted.
            if (!string.IsNullOrEmpty(SubActivity.DialogueVideoReference) && !SubActivity.DialogueVideoReference.Equals("0"))
            {
                string mediaReference = string.Empty;
                medium.Reference = SubActivity.DialogueVideoReference;
                medium.MediumType = MediumType.Video;

                mediaReference = MediumUtility.GetMediumUrlAddress(medium);

                // Doubled braces are literal braces in string.Format; argument {4} is null, which
                // string.Format renders as empty, so the set_initFirstVideo callback body is
                // empty. {5} is the list box client id looked up with $find, and 1 here versus 3
                // in the image branch is the second vp_setData argument.
                endVideoScript.Append(string.Format(
                    ApplicationCulture.CurrentCulture,
                    "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});",
                    mediaReference,
                    1,
                    questionSoundRef,
                    autoStartStr,
                    null,
                    tmmAnswerListBox.ClientID));
            }
            else if (!string.IsNullOrEmpty(SubActivity.DialogueImageReference) && !SubActivity.DialogueImageReference.Equals("0"))
            {
                string mediaReference = string.Empty;
                medium.Reference = SubActivity.DialogueImageReference;
                medium.MediumType = MediumType.Image;

                mediaReference = MediumUtility.GetMediumUrlAddress(medium);

                endVideoScript.Append(string.Format(
                    ApplicationCulture.CurrentCulture,
                    "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});",
                    mediaReference,
                    3,
                    questionSoundRef,
                    autoStartStr,
                    null,
                    tmmAnswerListBox.ClientID));
              
            }
            
            // vp_insert is placed before the vp_setData script, with the video player component
            // path, the control bar client id and the fixed sizes 354 and 316.
            string tail = string.Format(CultureInfo.CurrentUICulture, "vp_insert('{0}','{1}', 354, 316);", ComponentFilePath.VideoPlayer, this.tmmVideoPlayerControlBar.ClientID);
            string final = string.Format(CultureInfo.CurrentUICulture, "{0}{1}", tail, endVideoScript.ToString());
            
            this.VpInsertAndSet = final;
            
        }

        /// <summary>
        /// Converts the answer to html.
        /// </summary>
        /// <param name="answer">The given answer to convert.</param>
        /// <param name="translation">The translation</param>
        /// <param name="audioReference">The audio of answer</param>
        /// <param name="locutionId">The locution id.</param>
        /// <param name="textReplacer">The text replacer if text is not displayed.</param>
        /// <returns>The answer converted in html.</returns>
        private string GetAnswerText(DialogueComprehensionAnswer answer, out string audioReference, out string translation, out string locutionId, out string textReplacer)
        {
            var text = new StringBuilder();
            var bufferTranslation = new StringBuilder();
            var bufferAudioReference = new StringBuilder();
            var locutionsId = new StringBuilder();

            // Each locution adds one entry to four parallel strings, each entry followed by its
            // delimiter: HTML with ^, translation with SubActivity.LocutionsSeparator, audio URL
            // with *, id with *. Locutions with ids a and b give a locutionId of a*b*, trailing
            // delimiter included.
            foreach (var locution in answer.Locutions)
            {
                var sentence = CreateSentence(locution.Id, locution.Text);

                text.Append(LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks));
                text.Append("^");

                bufferTranslation.Append(locution.Translation);
                // SubActivity must already be set by SetDialogueInfo(subActivity), or this line
                // throws when the answer has locutions.
                bufferTranslation.Append(SubActivity.LocutionsSeparator);

                bufferAudioReference.Append(GetAudioReference(locution.AudioReference));
                bufferAudioReference.Append("*");

                locutionsId.Append(locution.Id.Value);
                locutionsId.Append("*");
            }

            audioReference = bufferAudioReference.ToString();

            translation = bufferTranslation.ToString();

            locutionId = locutionsId.ToString();
            
            // When answer text is hidden, the joined HTML moves to textReplacer and the shown text
            // is a localized format filled with the zero-based currentRenderAnswerIndex, so the
            // first answer gets 0.
            if (!isDisplayAnswerText)
            {
                textReplacer = text.ToString();
                return string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Answers"), currentRenderAnswerIndex.ToString());
            }

            textReplacer = string.Empty;
            return text.ToString();
            
        }

        /// <summary>
        /// Defines the speech recognition component.
        /// </summary>
        /// <param name="generateCurves">if set to <c>true</c> [generate curves].</param>
        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            // Only the first locution of each answer goes to the recognizer here, while
            // RecoVocabulary sends all locutions to the client.
            string vocabulary = GenerateVocabulary(true);

            this.recoCtrl.LanguageID = this.ActivityControl.RecoLanguageId;
            this.recoCtrl.Vocabulary = vocabulary;
            this.recoCtrl.RecoMode = SpeechRecognitionMode;
            this.recoCtrl.VocabularyForSets = string.Empty;
            this.recoCtrl.GenerateCurves = generateCurves;
            this.recoCtrl.UseTranscriptions = true;
            this.recoCtrl.EnableCallback = true;
            this.recoCtrl.ActivityBehaviorId = ClientID;
            this.recoCtrl.ManualMode = false;
            this.recoCtrl.DisplayMessages = ActivityControl.DisplayRecoMessages;
            this.recoCtrl.Threshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;

            // The vocabulary is escaped and put inside a double-quoted script string. This
            // lets a new vocabulary reach a reco behaviour that is already on the page.
            var script = "speech = $find('SpeechRecognitionBehavior1'); if (speech != null) speech.set_Vocabulary(\"" + System.Web.HttpUtility.JavaScriptStringEncode(vocabulary) + "\");";

            // RegisterStartupScript keeps one script per type and key, so the UpdateVoc script is
            // emitted once per request even if this method runs again.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "UpdateVoc", script, true);
        }

        /// <summary>
        /// Gets the computer answer text.
        /// </summary>
        /// <param name="answer">The answer.</param>
        /// <returns>The computer answer text.</returns>
        private string GetComputerAnswerText(DialogueComprehensionAnswer answer, out string textReplacer)
        {
            var computerAnswerText = string.Empty;

            // The HTML is built only when the computer answer has both an id and a text.
            if (answer.ComputerAnswer != null && answer.ComputerAnswer.Id != null && answer.ComputerAnswer.Text != null)
            {
                var sentence = CreateSentence(answer.ComputerAnswer.Id, answer.ComputerAnswer.Text);
                computerAnswerText = LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
            }
            
            // Computer answers follow the question display flag: when hidden, the placeholder is
            // returned even if there is no computer answer, and the replacer holds the HTML or an
            // empty string.
            if (!isDisplayQuestionText)
            {
                textReplacer = computerAnswerText;
                return LocalizationUtility.GetResourceString("STR_TEXT_NOT_DISPLAY_DIALOG_Computer_Answer");
            }
            
            if (answer.ComputerAnswer != null && answer.ComputerAnswer.Id != null && answer.ComputerAnswer.Text != null)
            {
                textReplacer = string.Empty;
                return computerAnswerText;
            }
            
            textReplacer = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Sets dialogue specific informations.
        /// </summary>
        /// <param name="subActivity">Specific data.</param>
        private void SetDialogueInfo(SubActivityDialogueComprehensionWithReco subActivity)
        {
            // Image and video are optional and stay null when absent, which
            // RegisterVideoMediumScript treats as no medium.
            DialogueActivity activity = new DialogueActivity();

            if (subActivity.Image != null)
            {
              activity.DialogueImageReference = subActivity.Image.Reference;
            }

            if (subActivity.Video != null)
            {
              activity.DialogueVideoReference = subActivity.Video.Reference;
            }

            activity.LocutionsSeparator = subActivity.LocutionsSeparator;
            activity.LocalizedLocutionsSeparator = subActivity.LocalizedLocutionsSeparator;

            SubActivity = activity;
            
            DialogueComprehensionSentence question = new DialogueComprehensionSentence();
          
            // The computer question is required: its Audio and its default transcription are read
            // without null checks.
            question.Id = subActivity.ComputerQuestion.Id;
            question.AudioReference = subActivity.ComputerQuestion.Audio.Reference;
            question.Text = subActivity.ComputerQuestion.Transcriptions[TranscriptionType.Default];
            question.Translation = subActivity.ComputerQuestion.Translation;

            ComputerQuestion = question;

            // Answers are appended in source order, which fixes each answer's index used as item
            // Value and placeholder number.
            foreach (DialogueAnswer answer in subActivity.Answers)
            {
                DialogueComprehensionAnswer item = new DialogueComprehensionAnswer();

                // Without a source computer answer the item keeps its empty ComputerAnswer with
                // null Id and Text.
                if (answer.ComputerAnswer != null)
                {                    
                    item.ComputerAnswer.Id = answer.ComputerAnswer.Id;
                    item.ComputerAnswer.Text = answer.ComputerAnswer.Transcriptions[TranscriptionType.Default];
                    item.ComputerAnswer.AudioReference = answer.ComputerAnswer.Audio.Reference;
                }

                // Each locution needs Audio plus both Default and Reco transcriptions; its links
                // are registered through SaveLinks as it is copied.
                foreach (Sentence locution in answer.Locutions)
                {
                    DialogueComprehensionSentence sentence = new DialogueComprehensionSentence();

                    sentence.Id = locution.Id;
                    sentence.Text = locution.Transcriptions[TranscriptionType.Default];
                    sentence.RecoTranscription = locution.Transcriptions[TranscriptionType.Reco];
                    sentence.Translation = locution.Translation;
                    sentence.AudioReference = locution.Audio.Reference;

                    item.Locutions.Add(sentence);
                    SaveLinks(locution);
                }

                item.NextQuestionIndex = answer.NextQuestionIndex;

                ActivityAnswers.Add(item);
            }
        }

        /// <summary>
        /// Saves links to url.
        /// </summary>
        /// <param name="s">The sentence.</param>
        private void SaveLinks(Sentence s)
        {
            var links = new Collection<Link>();
            // Only links to DialogueComprehension activities are kept; SetLinks is called under
            // the sentence id even when none match, with an empty collection.
            foreach (LinkPosition linkPosition in s.Links)
            {
                if (linkPosition.Link.ActivityType == ActivityType.DialogueComprehension)
                {
                    links.Add(linkPosition.Link);
                }
            }

            ActivityControl.ActivityExtender.SetLinks(s.Id, links, new object());
        }

        /// <summary>
        /// Sets answer list box.
        /// </summary>
        private void SetAnswerListBox(SubActivityDialogueComprehensionWithReco subActivityDialogueComprehensionWithReco)
        {
          // Gives the list box the locution separator, not the localized one; GetAnswerText places
          // the same value between translations.
          tmmAnswerListBox.LocutionsSeparator = subActivityDialogueComprehensionWithReco.LocutionsSeparator;
        }

        /// <summary>
        /// Sets answer list box.
        /// </summary>
        private void SetAnswerListBox()
        {
            // Fixed settings for a reco dialogue list box, applied on every LoadControls call; the
            // ShowTranslation value set here is what ShowTranslationFlag reads and can later
            // override.
            tmmAnswerListBox.ShowTranslation = true;
            tmmAnswerListBox.IsForActivityWithReco = true;
            tmmAnswerListBox.ShowAudioMenuIcon = true;

            tmmAnswerListBox.HelpSentenceListen = LocalizationUtility.GetResourceString("STR_HELP_SENTENCE_LISTEN");
            tmmAnswerListBox.HelpSentencePronunciation = LocalizationUtility.GetResourceString("STR_HELP_SENTENCE_PRONONCIATION");
            tmmAnswerListBox.HelpCurrentLocutionListen = LocalizationUtility.GetResourceString("STR_HELP_CURRENT_LOCUTION_LISTEN");
            tmmAnswerListBox.HelpCurrentLocutionPronunciation = LocalizationUtility.GetResourceString("STR_HELP_CURRENT_LOCUTION_PRONUNCIATION");
            tmmAnswerListBox.HelpAllLocutionsListen = LocalizationUtility.GetResourceString("STR_HELP_ALL_LOCUTIONS_LISTEN");
            
            // ActivityExtenderId comes from the base class, while the pronunciation target and
            // toolbar come from the host.
            tmmAnswerListBox.ActivityExtenderId = ActivityExtenderId;
            tmmAnswerListBox.PronunciationAimControlId = ActivityControl.ClientID;
            tmmAnswerListBox.IsForDialogue = true;
            tmmAnswerListBox.ToolbarId = ActivityControl.ToolbarId;

            tmmAnswerListBox.AnswerItemItemCssClass = "answerWraperDisable";
            tmmAnswerListBox.AnswerItemAudioCssClass = "audioArea";
        }

        /// <summary>
        /// Sets up video.
        /// </summary>
        private void SetupVideo()
        {
            // The question audio URL becomes the sound passed to vp_setData, so this must run
            // after LoadData has filled ComputerQuestion.
            RegisterVideoMediumScript(GetAudioReference(ComputerQuestion.AudioReference));

            tmmAnswerListBox.VideoControlBarId = tmmVideoPlayerControlBar.ClientID;
            // AutoStartVideo is current only after RegisterVideoMediumScript, so it is read after
            // that call.
            tmmVideoPlayerControlBar.Auto = AutoStartVideo;
        }

        /// <summary>
        /// Sets SpeechRecoMessageBox.
        /// </summary>
        /// <param name="control">The control to add dialogue to.</param>
        /// <param name="dialogueClientId">ClientID of the dialogue</param>
        private void SetSpeechRecoMessageBox(Control control, out string dialogueClientId)
        {
          // Builds a dialogue window with a fixed ID and adds it to the given control; the
          // ClientID is read after the Add so it reflects the control's naming container.
          var information = new DialogueWindowInformationControl
          {
            ID = "tmmSpeechRecoMessageBox",
            CssClass = "windowValidation",
            Text = LocalizationUtility.GetResourceString("STR_RECO_UNINDENTIFIED_ERROR_Text"),
            OkButtonText = LocalizationUtility.GetResourceString("STR_OK")
          };

          control.Controls.Add(information);

          dialogueClientId = information.ClientID;
        }

        /// <summary>
        /// Sets MicroError MessageBox.
        /// </summary>
        /// <param name="control">The control to add dialogue to.</param>
        /// <param name="dialogueClientId">ClientID of the dialogue</param>
        private void SetMicroErrorMessageBox(Control control, out string dialogueClientId)
        {
          // Same shape as SetSpeechRecoMessageBox but with its own ID; it shows the same
          // unidentified-error text resource.
          var information = new DialogueWindowInformationControl
          {
            ID = "tmmMicroErrorMessageBox",
            CssClass = "windowValidation",
            Text = LocalizationUtility.GetResourceString("STR_RECO_UNINDENTIFIED_ERROR_Text"),
            OkButtonText = LocalizationUtility.GetResourceString("STR_OK")
          };

          control.Controls.Add(information);

          dialogueClientId = information.ClientID;
        }

        /// <summary>
        /// Create new sentence.
        /// </summary>
        /// <param name="sentenceId">Identifiant of sentence.</param>
        /// <param name="text">Text content.</param>
        /// <returns>Sentence object created.</returns>
        private Sentence CreateSentence(SelvivikId sentenceId, string text)
        {
            var sentence = new Sentence();
            // Only the default transcription is set, so readers of this Sentence see no Reco
            // transcription, translation or audio.
            var transcription = new System.Collections.Generic.Dictionary<TranscriptionType, string> { { TranscriptionType.Default, text } };
            sentence.Id = sentenceId;
            sentence.Transcriptions = transcription;

            return sentence;
        }
        #endregion

        #region Events

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            ToolBarControlId = ActivityControl.ToolbarId;

            tmmSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            tmmSolution.SetInactiveCssClass("solution");
            // The solution button starts inactive, carrying the solution CSS class and a localized
            // tooltip.
            tmmSolution.SetActive(false);
            TooltipControl.SetTooltip(tmmSolution, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            SetAnswerListBoxCssClass();

            // Register the resource files.
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);


            // The sound player insertion is registered once under the InsertAudioFlash key.
            string script = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            ScriptManager.RegisterStartupScript(this, GetType(), "InsertAudioFlash", script, true);
        }

        /// <summary>
        /// Adds script literal before the html code is produced.
        /// </summary>
        /// <param name="e">Events parameters.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs at pre-render so the reco control receives the vocabulary from fully loaded
            // answers; true asks it to generate curves.
            DefineSpeechRecognitionComponent(true);
            
            // The list box items are saved as processor state under AnswerListState, after
            // rendering has filled them.
            SetProcessorStateData("AnswerListState", this.tmmAnswerListBox.Items);

            // Setup the video.
            SetupVideo();
            // Everything above finishes before the base pre-render, so VpInsertAndSet,
            // AutoStartVideo and the reco settings are set by then.
            base.OnPreRender(e);
        }

        #endregion
    }
}
