/*
 * Pairs a sub-activity user control with a callback processor for the media-word association
 * without recognition. The control receives its data through LoadData, which builds sentence
 * objects, HTML titles and an image reference, and then calls LoadControls to push these into the
 * word list. Through its ClientPropertyName properties, the control exposes its button and list
 * client IDs and four CSS class names to its client script. The processor, named in the
 * CallbackProcessor attribute, serves client callbacks. It parses the first event argument as an
 * answer index, asks the base class for the mistake or the solution of sub-activity data index 0,
 * and returns the result as an "index" JSON property.
 */
using System;
using System.Collections.ObjectModel;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;
using System.Web.UI;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class for the control displaying the media associations
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation.MediaWordAssociationWithoutRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MediaWordAssociationWithoutRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class MediaWordAssociationWithoutRecoSubActivity : SubActivityControlBase<SubActivityMediumWordAssociationWithoutReco>
    {
        #region Controls
        protected Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordlist MediaWordAssociationWordList;
        protected Selvivik.Web.WebControls.SelvivikButton btnConfirm;
        protected Selvivik.Web.WebControls.SelvivikButton mbtnSolution;
        protected System.Web.UI.WebControls.Label Label1;
        #endregion

        #region Local Properties
        /// <summary>
        /// One Sentence per source sentence, carrying only its transcriptions; positions match
        /// those in _titleArray.
        /// </summary>
        private Collection<Selvivik.TellMeMore.WebControls.Learning.Common.Sentence> _words;
        /// <summary>
        /// HTML title for each sentence, in the same order as _words. It is created up front so
        /// that LoadData can append to it before anything has been set.
        /// </summary>
        private Collection<string> _titleArray = new Collection<string>();
        /// <summary>
        /// Medium reference that GetImageReference turns into the picture URL for the word list.
        /// </summary>
        private string _reference;
        /// <summary>
        /// These four classes reach the client through the ErrorTextCss, TextDisableCss,
        /// CorrectAnswerCss and InitialTextCss properties below.
        /// </summary>
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_ERROR = "userAnswerItemBad";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_FINISHED = "userAnswerItemNeutral";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_GOOD = "userAnswerItemGood";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_INITIAL = "userAnswerItemInitial";

        public Collection<Selvivik.TellMeMore.WebControls.Learning.Common.Sentence> Words
        {
            get
            {
                return _words;
            }
            set { _words = value; }
        }
        public Collection<string> TitleArray
        {
            get
            {
                return _titleArray;
            }

        }
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        #endregion

        /// <summary>
        /// Gets the ClientID of the Confirm button. 
        /// </summary>
        /// <value>The control ID.</value>
        [ClientPropertyName("correctionButtonId")]
        [ExtenderControlProperty()]
        public string CorrectionButtonId
        {
            // Returns the button's rendered ClientID, so the client script can find the element
            // after ASP.NET naming has been applied.
            get { return btnConfirm.ClientID; }
        }

        /// <summary>
        /// Gets the ClientID of the Solution button. 
        /// </summary>
        /// <value>The control ID.</value>
        [ClientPropertyName("solutionButtonId")]
        [ExtenderControlProperty()]
        public string SolutionButtonId
        {
            get { return mbtnSolution.ClientID; }
        }

        [ClientPropertyName("mediaWordAssociationWordListId")]
        [ExtenderControlProperty]
        public string MediaWordAssociationWordListId
        {
            get
            {
                // Client ID of the word list, passed to the script so it can reach the list's
                // markup.
                return MediaWordAssociationWordList.ClientID;
            }
        }

        [ClientPropertyName("errorTextCss")]
        [ExtenderControlProperty]
        public string ErrorTextCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_ERROR; }
        }

        [ClientPropertyName("initialTextCss")]
        [ExtenderControlProperty]
        public string InitialTextCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_INITIAL; }
        }

        [ClientPropertyName("textDisableCss")]
        [ExtenderControlProperty]
        public string TextDisableCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_FINISHED; }
        }

        [ClientPropertyName("correctAnswerCss")]
        [ExtenderControlProperty]
        public string CorrectAnswerCss
        {
            get { return CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_GOOD; }
        }

        #region Private methods
        /// <summary>
        /// Builds a throwaway Picture medium with only its Reference set, then lets MediumUtility
        /// resolve it into a URL.
        /// </summary>
        private string GetImageReference(string mediumReference)
        {
            Medium medium = new Medium();
            medium.MediumType = MediumType.Picture;
            medium.Reference = mediumReference;
            return MediumUtility.GetMediumUrlAddress(medium);
        }
        #endregion

        #region Utilities Methods
        /// <summary>
        /// For each source sentence, one HTML title is appended to TitleArray and one Sentence
        /// holding its transcriptions is added to a new collection. For example, 3 source sentences
        /// yield 3 titles and 3 Sentence items at matching positions. Words is replaced, while
        /// TitleArray is appended to.
        /// </summary>
        public void LoadData(SubActivityMediumWordAssociationWithoutReco subActivityData)
        {
            Collection<Selvivik.TellMeMore.WebControls.Learning.Common.Sentence> sentences = new Collection<Selvivik.TellMeMore.WebControls.Learning.Common.Sentence>();
            foreach (Selvivik.TellMeMore.BusinessData.Content.Global.Sentence words in subActivityData.Words)
            {
                // The HTML is rendered in the activity control's translation language, with links
                // set according to the activity extender's SetLinks.
                TitleArray.Add(LearningUtility.GetSentenceHtml(words, base.ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks));
                Selvivik.TellMeMore.WebControls.Learning.Common.Sentence sentence = new Selvivik.TellMeMore.WebControls.Learning.Common.Sentence();
                sentence.Transcriptions = words.Transcriptions;
                sentences.Add(sentence);

            }
            Words = sentences;
            // The medium's reference is kept for LoadControls, which turns it into the image
            // address.
            Reference = subActivityData.Medium.Reference;
            // On the first load LoadControls ran before the data was there: the word list is set now.
            LoadControls();
        }
        #endregion

        #region SubactivityControlBase Overide methods
        /// <summary>
        /// Both buttons start inactive, each with its inactive CSS class and localized text. Their
        /// tooltip class, title and text are added as HTML attributes.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            MediaWordAssociationWordList.ActivityMode = Selvivik.TellMeMore.WebControls.Learning.DisplayMode.MediaWordAssociationWithoutReco;

            btnConfirm.SetText(Localization.LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnConfirm.SetInactiveCssClass("confirm");
            btnConfirm.SetActive(false);
            btnConfirm.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnConfirm.Attributes.Add("tooltiptitle", Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnConfirm.Attributes.Add("tooltiptext", Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
            mbtnSolution.Text = Localization.LocalizationUtility.GetResourceString("STR_SOLUTION");
            mbtnSolution.SetInactiveCssClass("solution");
            mbtnSolution.SetActive(false);
            mbtnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            mbtnSolution.Attributes.Add("tooltiptitle", Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            mbtnSolution.Attributes.Add("tooltiptext", Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
        }

        /// <summary>
        /// Words and titles are copied only when Words is set, so a call before LoadData gives the
        /// list just the sub-activity ID and the image address. Items are added to the list's
        /// existing collections rather than replacing them.
        /// </summary>
        public override void LoadControls()
        {
            if (Words != null)
            {
                foreach (var words in Words)
                {
                    MediaWordAssociationWordList.Words.Add(words);
                }
                foreach (var titleArray in TitleArray)
                {
                    MediaWordAssociationWordList.TitleArray.Add(titleArray);
                }
            }
            // Ties the list to this control's client ID; the image URL is recomputed from
            // Reference on each call.
            MediaWordAssociationWordList.SubActivityId = this.ClientID;
            MediaWordAssociationWordList.ImageAddress = GetImageReference(Reference);

        }
        #endregion
    }

    /// <summary>
    /// A class used to encapsulate the processing that is performed on callback request for media word association
    /// </summary>
    [Serializable()]
    public class MediaWordAssociationWithoutRecoSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// JSON property name shared by the correction and solution responses.
        /// </summary>
        private const string JsonMistackIndexPropertyName = "index";

        /// <summary>
        /// Int32.Parse throws FormatException for non-numeric input and OverflowException for
        /// values outside the Int32 range. Input "2" yields one AnswerIndex of type Index with
        /// Index 2, dated with the local time.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
        {
            Int32 index = Int32.Parse(userInput);

            var answerIndex = new AnswerIndex();
            answerIndex.TypeOfAnswer = AnswerType.Index;
            answerIndex.Index = index;

            var userAnswer = new UserAnswer();
            userAnswer.Date = DateTime.Now;
            userAnswer.Answers.Add(answerIndex);

            return userAnswer;
        }

        /// <summary>
        /// Builds the user answer, then has the base class correct it against the data of the given
        /// sub-activity index.
        /// </summary>
        private Mistake GetMistake(string userInput, Int32 subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(userInput);
            return CorrectAnswer<BpMediumWordAssociationWithoutReco, ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Has the base class return the solution for the given sub-activity index, using the same
        /// kind of user answer.
        /// </summary>
        private CorrectAnswer GetAnswer(string userInput, Int32 subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(userInput);
            return GetSolution<BpMediumWordAssociationWithoutReco, ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Only the first event argument is read, and it is always checked against sub-activity
        /// data index 0. An Index mistake returns its WrongIndex, for example a MistakeChoice with
        /// WrongIndex 2 sends index 2; any other mistake type sends -1.
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, String[] eventArguments)
        {
            var mistake = GetMistake(eventArguments[0], 0);
            var jsonInstanceDictionary = new JsonInstanceDictionary();

            if (mistake.TypeOfMistake == MistakeType.Index)
            {
                var mistakeChoice = (MistakeChoice)mistake;
                jsonInstanceDictionary.AddProperty(JsonMistackIndexPropertyName, mistakeChoice.WrongIndex);
            }
            else
            {
                jsonInstanceDictionary.AddProperty(JsonMistackIndexPropertyName, -1);
            }

            Response.Result = jsonInstanceDictionary;
        }

        /// <summary>
        /// Only the first answer of the solution is considered. When it is not an Index answer,
        /// Response.Result is left unset.
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            string userInput = eventArguments[0];

            var solution = GetAnswer(userInput, 0);
            var answer = solution.Answers[0];

            if (answer.TypeOfAnswer == AnswerType.Index)
            {
                var jsonInstanceDictionary = new JsonInstanceDictionary();
                jsonInstanceDictionary.AddProperty(JsonMistackIndexPropertyName, ((AnswerIndex)answer).Index);
                Response.Result = jsonInstanceDictionary;
            }
        }

        /// <summary>
        /// Forwards to the base heartbeat, using the same business process, activity and
        /// sub-activity types as the correction calls.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpMediumWordAssociationWithoutReco, ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>();
        }
    }
}
