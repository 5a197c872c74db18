/*
 * Code-behind for a sub-activity in which the learner matches an image to spoken words by speech
 * recognition. LoadData copies the sub-activity's words into local Sentence objects and HTML
 * titles, joins the article forms into Articles with "~", keeps the medium reference, then calls
 * LoadControls. LoadControls passes the image URL, threshold, words and titles to the word-list
 * control, and sets up recognition only once Words is set, because the vocabulary is built from
 * it. The ExtenderControlProperty members hand client IDs, CSS class names and data to the script
 * named in ClientScriptResource. Callbacks are routed to the processor type named in
 * CallbackProcessor.
 */
using System.Collections.ObjectModel;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls.Learning.Common;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Pairs the client behaviour name with the embedded script resource that receives the
    /// ExtenderControlProperty values below.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation.MediaWordAssociationWithRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MediaWordAssociationWithRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class
        MediaWordAssociationWithRecoSubActivity : SpeechRecoSubActivityControlBase
            <SubActivityMediumWordAssociationWithReco>
    {
        #region Declarations

        /// <summary>
        /// Answer-state CSS class names; none is used on the server, and each reaches the client
        /// only through ErrorTextCss, TextDisableCss, CorrectAnswerCss and InitialTextCss.
        /// </summary>
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_ERROR = "userAnswerItemBad";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_FINISHED = "userAnswerItemNeutral";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_GOOD = "userAnswerItemGood";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_INITIAL = "userAnswerItemInitial";
        private const string CSSCLASS_CORRECTION_BUTTON = "confirm";
        /// <summary>
        /// Inactive CSS class given to the solution button in InitializeControlProperties.
        /// </summary>
        private const string CSSCLASS_SOLUTION_BUTTON = "solution";

        /// <summary>
        /// Passed to the word list as RecoActive; nothing in this class changes it, so recognition
        /// is always configured as active.
        /// </summary>
        private bool tmmRecognitionActiveState = true;
        /// <summary>
        /// Null until LoadData assigns it; LoadControls uses that null to skip filling the word
        /// list and recognition.
        /// </summary>
        private Collection<Sentence> _words;
        /// <summary>
        /// One HTML title per word, appended by LoadData in the same order as the words, so
        /// position i of both collections describes the same word.
        /// </summary>
        private readonly Collection<string> _titleArray = new Collection<string>();
        private string _reference;
        /// <summary>
        /// String form of the activity's threshold, set in LoadControls for the client script.
        /// </summary>
        private string _recoThreshold;
        /// <summary>
        /// HTML of every word-with-article, joined by "~" with no trailing separator.
        /// </summary>
        private string _articles;

        protected System.Web.UI.UpdatePanel upReco;
        protected MediaWordAssociationWordlist MediaWordAssociationWordList;
        protected SelvivikButton mbtnSolution;

        #endregion Declarations
    
        /// <summary>
        /// Sound words
        /// </summary>
        public Collection<Sentence> Words
        {
            get { return _words; }
            set { _words = value; }
        }

        public Collection<string> TitleArray
        {
            get { return _titleArray; }
        }

        /// <summary>
        /// Reference of image
        /// </summary>
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        /// <summary>
        /// The id of the SpeechReco component inside the MediaWordAssociationWordList control
        /// </summary>
        [ExtenderControlProperty(), ClientPropertyName("recoId")]
        public string RecoId
        {
            // Read through the word list, so it is only valid once that child control exists.
            get { return MediaWordAssociationWordList.SpeechRecoId; }
        }

        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get { return mbtnSolution.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("mediaWordAssociationWordListId")]
        public string MediaWordAssociationWordListId
        {
            get { return MediaWordAssociationWordList.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("recoThreshold")]
        public string RecoThreshold
        {
            get { return _recoThreshold; }
            set { this._recoThreshold = value; }
        }

        [ExtenderControlProperty, ClientPropertyName("articles")]
        public string Articles
        {
            get { return _articles; }
            set { _articles = value; }
        }

        /// <summary>
        /// Id for activity
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("activityId")]
        public string CurrentActivityId { get; set; }


        [ExtenderControlProperty, ClientPropertyName("errorTextCss")]
        public string ErrorTextCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_ERROR; }
        }

        [ExtenderControlProperty, ClientPropertyName("initialTextCss")]
        public string InitialTextCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_INITIAL; }
        }


        [ExtenderControlProperty, ClientPropertyName("textDisableCss")]
        public string TextDisableCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_FINISHED; }
        }

        [ExtenderControlProperty, ClientPropertyName("correctAnswerCss")]
        public string CorrectAnswerCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_GOOD; }
        }

        /// <summary>
        /// Narrows the base ActivityControl with a cast; a parent of any other type makes every
        /// member that uses it throw InvalidCastException.
        /// </summary>
        private MediaWordAssociationWithRecoActivityControl ActivityControl
        {
            get
            {
                return ((MediaWordAssociationWithRecoActivityControl) base.ActivityControl);
            }
        }


        [ExtenderControlProperty, ClientPropertyName("toolbarId")]
        public string ToolbarId
        {
            get { return ActivityControl.Toolbar.ClientID; }
        }

        #region Private Methods

        /// <summary>
        /// Get medium reference for image
        /// </summary>
        /// <param name="mediumReference">reference of medium</param>
        /// <returns>return medium reference</returns>
        private string GetImageReference(string mediumReference)
        {
            // Wraps the reference in an Image medium so MediumUtility can turn it into a URL.
            string imageUrl = MediumUtility.GetMediumUrlAddress(new Types.Medium
            {
                MediumType = MediumType.Image,
                Reference = mediumReference
            });
            return imageUrl;
        }

        /// <summary>
        /// Generates a vocabulary list of words used for speech recognition
        /// </summary>
        /// <returns>sentence that list all words</returns>
        private string GenerateVocabulary()
        {
            // Joins the Reco transcription of each word with VocabularySeparator. For words A and
            // B the builder holds "A" sep "B" sep, and the trailing separator is then cut off.
            // This requires at least one word: with none the start index is negative and Remove
            // throws ArgumentOutOfRangeException.
            System.Text.StringBuilder vocabulary = new System.Text.StringBuilder();

            foreach (Sentence sentence in this.Words)
            {
                vocabulary.Append(sentence.Transcriptions[Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType.Reco]);
                vocabulary.Append(VocabularySeparator);
            }

            // Remove the latest added separator so we don't have a extra one at the end
            int separatorLength = VocabularySeparator.Length;
            vocabulary.Remove(vocabulary.Length - separatorLength, separatorLength);

            return vocabulary.ToString();
        }

        /// <summary>
        /// Defines the SpeechRecognition component
        /// </summary>
        private void DefineSpeechRecognitionComponent()
        {
            // Copies the language, vocabulary, mode and threshold to the word list's recognition
            // component, in manual mode with callbacks enabled. RecoActivityBehaviorId ties the
            // component to this control's client behaviour.
            MediaWordAssociationWordList.RecoLanguageId = ActivityControl.RecoLanguageId;
            MediaWordAssociationWordList.RecoVocabulary = GenerateVocabulary();
            MediaWordAssociationWordList.RecoMode = SpeechRecognitionMode;
            MediaWordAssociationWordList.RecoActive = tmmRecognitionActiveState;
            MediaWordAssociationWordList.RecoVocabularyForSets = string.Empty;
            MediaWordAssociationWordList.RecoGenerateCurves = false;
            MediaWordAssociationWordList.RecoUseTranscriptions = true;
            MediaWordAssociationWordList.RecoEnableCallback = true;
            MediaWordAssociationWordList.RecoActivityBehaviorId = this.ClientID;
            MediaWordAssociationWordList.RecoManualMode = true;
            MediaWordAssociationWordList.RecoDisplayMessages = ActivityControl.DisplayRecoMessages;
            MediaWordAssociationWordList.RecoThreshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
        }

        #endregion

        /// <summary>
        /// Initialize the subactivity data
        /// </summary>
        /// <param name="subActivityData">SubActivityData</param>
        public void LoadData(SubActivityMediumWordAssociationWithReco subActivityData)
        {
            // Each new Sentence keeps only the transcriptions, which are all the recognition
            // vocabulary needs; the displayable HTML goes to _titleArray instead.
            Collection<Sentence> words = new Collection<Sentence>();
            foreach (Selvivik.TellMeMore.BusinessData.Content.Global.Sentence dataWord in subActivityData.Words)
            {
                _titleArray.Add(LearningUtility.GetSentenceHtml(dataWord, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks));
                Sentence sentence = new Sentence();
                sentence.Transcriptions = dataWord.Transcriptions;
                words.Add(sentence);
            }

            foreach (Selvivik.TellMeMore.BusinessData.Content.Global.Sentence dataWord in subActivityData.WordsWithArticle)
            {
                // Articles starts as null, and string concatenation treats that as empty. For
                // article words A and B this builds "A~B~", which the trim below reduces to "A~B".
                Articles += LearningUtility.GetSentenceHtml(dataWord, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks) + "~";
            }

            // When there are no article words Articles stays null, so the trim is skipped rather
            // than taking a substring of length -1.
            if (!string.IsNullOrEmpty(Articles)) {
                Articles = Articles.Substring(0, Articles.Length - 1);
            }

            // Words is assigned only after the titles are built, so LoadControls sees both
            // collections filled.
            Words = words;
            Reference = subActivityData.Medium.Reference;
            // On the first load LoadControls ran before the data was there: the word list and recognition are set now.
            LoadControls();
        }

        /// <summary>
        /// Initialize the subActivity control
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Switches the shared word-list control to its media-word-association-with-recognition
            // display.
            this.MediaWordAssociationWordList.ActivityMode=Selvivik.TellMeMore.WebControls.Learning.DisplayMode.MediaWordAssociationWithReco;
            mbtnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            mbtnSolution.SetInactiveCssClass(CSSCLASS_SOLUTION_BUTTON);
            // The solution button starts inactive; the client script finds it through
            // SolutionButtonId.
            mbtnSolution.SetActive(false);

            mbtnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            mbtnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            mbtnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
            
            // Registers the recognition ActiveX and beep scripts that the client recognition
            // relies on.
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
        }

#region ISubActivityControl Members

/// <summary>
        /// Initialize the subActivity control
        /// </summary>
        public override void LoadControls()
        {
            // Runs on every call, so the activity ID, image address and threshold are refreshed
            // even before any words exist.
            CurrentActivityId = ActivityControl.ActivityId.ToString();
            MediaWordAssociationWordList.ImageAddress = GetImageReference(Reference);
            RecoThreshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold.ToString();
            
            // Words is null until LoadData runs, so on the first pass only the image and IDs are
            // set.
            if (Words != null)
            {
                foreach (Sentence word in Words)
                {
                    MediaWordAssociationWordList.Words.Add(word);
                }

                foreach (string title in TitleArray)
                {
                    MediaWordAssociationWordList.TitleArray.Add(title);
                }


                // Called only inside this branch because GenerateVocabulary enumerates Words.
                DefineSpeechRecognitionComponent();
            }
        }

#endregion
    }
}
