/*
 * Renders one question of a question activity as a user control and answers that question's client
 * callbacks. LoadData reads a SubActivityQuestion: it keeps the answer sentences, records
 * "Multiple" or "Single" from EnableMultipleAnswers, and registers any reference video link with
 * the activity extender. LoadControls must run after LoadData, because it reads that stored mode
 * and answer list to fill either the checkbox group or the radio group. The client IDs and mode
 * are exposed as extender properties for the client script. QuestionsSubActivityProcessor handles
 * the correct and solution callbacks by parsing the submitted answer indexes, asking the question
 * business process for a verdict, and returning a JSON dictionary.
 */
using System;
using System.Web;
using System.Web.UI;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Web.Common;
using System.Globalization;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// web control base
    /// </summary>
    [Selvivik.Web.CallbackProcessor("Selvivik.TellMeMore.Web.Learning.QuestionsSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.QuestionsSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.Questions.QuestionsSubActivity.js")]
    public class QuestionsSubActivity :
        SubActivityControlBase<SubActivityQuestion>
    {
        protected System.Web.UI.WebControls.Label lblQuestion;
        protected ProposalQuestionRadioGroup pnlProposalQuestionRadio;
        protected ProposalCheckGroup pnlProposalCheck;
        protected SelvivikButton btnCorrection;
        protected SelvivikButton btnSolution;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        /// <summary>
        /// Holds "Multiple", "Single" or null. It stays null until LoadData runs, and in that state
        /// LoadControls builds no list. GroupType sends the same string to the client.
        /// </summary>
        private string _Multiple;
        private string Multiple
        {
            get { return _Multiple; }
            set { _Multiple = value; }
        }

        /// <summary>
        /// Answer sentences from LoadData; each entry becomes one list item whose Index is its
        /// position in this collection.
        /// </summary>
        private Collection<Sentence> _words;
        private Collection<Sentence> Words
        {
            get { return _words; }
            set { _words = value; }
        }

        private Sentence _leftPart;
        private Sentence LeftPart
        {
            get { return _leftPart; }
            set { _leftPart = value; }
        }

        private Sentence _rightPart;
        private Sentence RightPart
        {
            get { return _rightPart; }
            set { _rightPart = value; }
        }

        /// <summary>
        /// Activity id of the reference video; it is only assigned when the question has a
        /// reference video link.
        /// </summary>
        private SelvivikId _linkidData;
        private SelvivikId LinkidData
        {
            get { return _linkidData; }
            set { _linkidData = value; }
        }
        /// <summary>
        /// JS object ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            // The client object is identified by this control's ClientID, the same id under which
            // LoadData registers the reference video link.
            get { return ClientID; }
        }

        /// <summary>
        /// correction button ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            // The client script receives the rendered ids of both buttons, so it can find them
            // without knowing the naming container.
            get { return btnCorrection.ClientID; }
        }

        /// <summary>
        /// solution button ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get { return btnSolution.ClientID; }
        }

        /// <summary>
        /// ProposalChechBoxGroupId
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("proposalCheckGroupId")]
        public string ProposalChechBoxGroupId
        {
            get
            {
               return this.pnlProposalCheck.ClientID;
            }
        }

        /// <summary>
        /// proposal  radio ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("proposalRadioGroupId")]
        public string ProposalRadioGroupId
        {
            get
            {
                return this.pnlProposalQuestionRadio.ClientID;
            }
           
        }

        /// <summary>
        /// group type
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("groupType")]
        public string GroupType
        {
            // Reports the mode chosen in LoadData, so the client knows whether the checkbox group
            // or the radio group is in use.
            get { return Multiple; }
        }

        /// <summary>
        /// refrence video
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("linkid")]
        public Selvivik.Types.SelvivikId Linkid
        {
            // Passes the reference video's activity id to the client as "linkid".
            get { return LinkidData; }
        }

        /// <summary>
        /// init classe attribute
        /// </summary>
        private void InitOnwerProperties()
        {
            //init btn correction
            this.btnCorrection.Text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_VALIDER");
            // The validate button starts inactive with the "confirm" inactive class. Its tooltip
            // is carried as custom attributes whose title and text come from localized resources.
            this.btnCorrection.SetInactiveCssClass("confirm");
            this.btnCorrection.SetActive(false);
            this.btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnCorrection.Attributes.Add("tooltiptitle", Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.btnCorrection.Attributes.Add("tooltiptext", Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            // init btn solution
            btnSolution.Text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_SOLUTION");
            // The solution button follows the same pattern as the validate button: inactive at
            // first, styled "solution", with localized tooltip attributes.
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnSolution.Attributes.Add("tooltiptitle", Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
        }
     
        /// <summary>
        /// load custom control
        /// </summary>
        private void LoadCustomControl()
        {
            // Both groups lose their ContainerId first, so only the group that is filled below
            // gets this control's ClientID.
            pnlProposalCheck.ContainerId = null;
            pnlProposalQuestionRadio.ContainerId = null;

            // A null mode means LoadData has not set it, so neither group is built or shown.
            if (Multiple != null)
            {
                // check to know  if answer are multiple type true
                if (Multiple=="Multiple")
                {
                    //choose type answer
                    Multiple = "Multiple";
                    pnlProposalCheck.Visible = true;
                    pnlProposalQuestionRadio.Visible = false;

                    int index = 0;

                    // The item's position in Words becomes its Index, starting at 0.
                    foreach (Sentence word in Words)
                    {
                        ProposalItemWithCheck item = new ProposalItemWithCheck();

                        // the first transcription will be picked up in order to have the expected display
                        item.HelpWord = this.GetHelpOnWordHtml(word);
                        item.RadioValue = word.Transcriptions[TranscriptionType.GlobalText];
                        item.Index = index;
                        // Checkbox items are told both their group's ClientID and this control's
                        // ClientID.
                        item.FatherControlID = this.pnlProposalCheck.ClientID;
                        item.FatherActivityID = this.ClientID;
                        
                        pnlProposalCheck.Add(item);

                        index++;
                    }
                    pnlProposalCheck.ContainerId = this.ClientID;
                }
                else
                {
                    // This branch uses ProposalItemWithRadio and sets no parent ids, whereas
                    // loadSingleList uses ProposalItemWithQuestionRadio.
                    if (Multiple == "Single")
                    {
                        pnlProposalCheck.Visible = false;
                        pnlProposalQuestionRadio.Visible = true;
                        // init variable
                        int counter = 0;

                        foreach (Sentence word in Words)
                        {
                            ProposalItemWithRadio item = new ProposalItemWithRadio();
                            // the first transcription will be picked up in order to have the expected display
                            item.HelpWord = this.GetHelpOnWordHtml(word);
                            item.RadioValue = word.Transcriptions[TranscriptionType.GlobalText];
                            item.Index = counter;

                            pnlProposalQuestionRadio.Add(item);

                            counter++;
                        }
                        pnlProposalQuestionRadio.ContainerId = this.ClientID;
                    } 

                }
            }
        }

       /// <summary>
       /// load  multiple list
       /// </summary>
        private void loadMultipleList()
        {
           
                // choose type answer
                pnlProposalCheck.ContainerId = null;
                // Both ContainerIds are cleared, then visibility is switched so that only the
                // checkbox group renders.
                pnlProposalQuestionRadio.ContainerId = null;
                pnlProposalCheck.Visible = true;
                pnlProposalQuestionRadio.Visible = false;

                  // init 
                  int index = 0;
                 // flagcss always equals index, so it stripes items by position. Positions 0, 2
                 // and 4 have flagcss % 2 == 0, Convert.ToBoolean(0) is false, and those items get
                 // "oddItem". With three answers, items 0 and 2 are striped and item 1 keeps its
                 // default class.
                 int flagcss=0;
                foreach (Sentence word in Words)
                {
                    ProposalItemWithCheck item = new ProposalItemWithCheck();

                    item.HelpWord = this.GetHelpOnWordHtml(word);
                    item.RadioValue = word.Transcriptions[TranscriptionType.GlobalText];
                    item.Index = index;
                    // Each checkbox item carries its group's ClientID and this control's ClientID.
                    item.FatherControlID = this.pnlProposalCheck.ClientID;
                    item.FatherActivityID = this.ClientID;
                    if (Convert.ToBoolean(flagcss % 2) == false)
                    {
                        item.ItemLICss = "oddItem";
                    }
                    pnlProposalCheck.Add(item);
                    flagcss++;
                    index++;
                }
                // The group's ContainerId is set only after every item has been added.
                pnlProposalCheck.ContainerId = this.ClientID;
            
        }

        /// <summary>
        /// load single list
        /// </summary>
        private void loadSingleList()
        {
            
                // choose type answer
                pnlProposalCheck.ContainerId = null;
                pnlProposalQuestionRadio.ContainerId = null;
                // This mirrors loadMultipleList but shows the radio group and hides the checkbox
                // group.
                pnlProposalCheck.Visible = false;
                pnlProposalQuestionRadio.Visible = true;

                 // init
                int index = 0;
                int flagcss = 0;
                foreach (Sentence word in Words)
                {
                    // Radio items get the same index and striping as checkbox items, but no parent
                    // control ids are set on them.
                    ProposalItemWithQuestionRadio item = new ProposalItemWithQuestionRadio();
                    item.HelpWord = this.GetHelpOnWordHtml(word);
                    item.RadioValue = word.Transcriptions[TranscriptionType.GlobalText];
                    item.Index = index;
                    if (Convert.ToBoolean(flagcss % 2) == false)
                    {
                        item.ItemLICss = "oddItem";
                    }
                    pnlProposalQuestionRadio.Add(item);
                    flagcss++;
                    index++;
                }
                // The radio group is tied to this control's ClientID only once it is fully
                // populated.
                pnlProposalQuestionRadio.ContainerId = this.ClientID;
             
        }

        /// <summary>
        /// get html contain sentence with link to define each word
        /// </summary>
        private string GetHelpOnWordHtml(Sentence sentence)
        {
            // Returns an empty string when the sentence has no GlobalText transcription. Otherwise
            // it builds the sentence HTML in the activity's translation language and passes the
            // extender's SetLinks as the delegate for attaching word links. It therefore needs
            // ActivityControl and its ActivityExtender to be set.
            string htmlText = string.Empty;
            string firstTranscription = string.Empty;

            if (sentence.Transcriptions.TryGetValue(TranscriptionType.GlobalText, out firstTranscription))
            {
                htmlText = LearningUtility.GetSentenceHtml(sentence, this.ActivityControl.TranslationLanguage, new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
            }

            return htmlText;
        }

        #region  override methods
        /// <summary>
        /// Initializes web control properties
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Base initialization runs first, then the sound player script resource is registered
            // before the startup script that calls sp_insert with the sound player path.
            base.InitializeControlProperties();
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // The key is a fresh Guid, so ScriptManager never treats two registrations as
            // duplicates, and each call adds another sp_insert startup script.
            ScriptManager.RegisterStartupScript(
                this.Page,
                this.Page.GetType(),
                Guid.NewGuid().ToString(),
                string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer),
                true);
            
            // The buttons are configured last, after the scripts are registered.
            InitOnwerProperties();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Must run before LoadControls, because it sets Words and Multiple, which LoadControls
        /// depends on.
        /// </summary>
        public void LoadData(SubActivityQuestion subActivityData)
        {
            // load referance video
            if (subActivityData.LinkToReferenceVideo != null)
            {
                // The reference video's activity id is kept so the Linkid property can send it to
                // the client.
                LinkidData = subActivityData.LinkToReferenceVideo.ActivityId;
             
                // The single link is wrapped in a one-element collection and registered with the
                // extender under this control's ClientID.
                Collection<Link> linkList = new Collection<Link>();
                linkList.Add(subActivityData.LinkToReferenceVideo);
                SelvivikId id = new SelvivikId(ClientID);
                ActivityControl.ActivityExtender.SetLinks(id, linkList, null);
                
                // for local test
                SelvivikId aid = new SelvivikId("123");
                ActivityControl.ActivityExtender.SetLinks(aid, linkList, null);
              
                
            }

            // The question label gets HTML text, which is empty when the question has no
            // GlobalText transcription.
            lblQuestion.Text = GetHelpOnWordHtml(subActivityData.Question);
            // loadData question and answers
            Words = subActivityData.Answers;

            // check for multiple story
            if (subActivityData.EnableMultipleAnswers == true)
            {
                // Only an EnableMultipleAnswers value equal to true selects checkboxes; any other
                // value falls through to "Single".
                Multiple = "Multiple";
            }
            else
            {
                Multiple = "Single";
            }

        }

        /// <summary>
        /// Load from data
        /// </summary>
        public override void LoadControls()
        {
            // Base controls load first. After that, only the exact strings "Multiple" and "Single"
            // build a list, and any other value leaves both groups empty.
            base.LoadControls();

            if (Multiple == "Multiple")
            {
                loadMultipleList();
            }
            else
            {
                if (Multiple == "Single")
                {
                    loadSingleList();
                }
            }
        }


        #endregion
    }

    /// <summary>
    /// questions sub activity callback processor
    /// </summary>
    [Serializable]
    public class QuestionsSubActivityProcessor:SubActivityCallbackProcessor
    {
        /// <summary>
        /// Command codes written to the "cmd" key, so the client can tell a correction reply from a
        /// solution reply.
        /// </summary>
        private struct CMDTYPE
        {
            public const string CORRECT = "c";
            public const string SOLUTION = "s";
        }

        /// <summary>
        /// These names match the literal JSON keys written in CorrectUserAnswer and GetSolution, so
        /// renaming a key means changing both places.
        /// </summary>
        private const string Index = "index";
        private const string IsGood = "good";
        private const string Not = "not";
        private const string Good = "yes";
        private const string CMD = "cmd";
        /// <summary>
        /// Stands in for empty entries in the submitted list and is always sent as "index" in
        /// correction replies.
        /// </summary>
        private const int DefaultIndex = -1;
        private const string Result = "result";
    
        /// <summary>
        /// get answer list
        /// </summary>
        private Collection<int> GetAnswerList(string[] eventArguments)
        {
            // The first argument is URL-decoded and split on commas, and each empty entry becomes
            // -1. For example, "2%2C%2C0" decodes to "2,,0" and yields [2, -1, 0]. An empty
            // argument yields [-1], and a non-numeric entry makes Convert.ToInt32 throw.
            string[] staticValues = HttpUtility.UrlDecode(eventArguments[0]).Split(',');
            Collection<int> answerList = new Collection<int>();

            for (int i = 0; i < staticValues.Length; i++)
            {
                if (string.IsNullOrEmpty(staticValues[i]) == true)
                {
                    answerList.Add(DefaultIndex);
                }
                else
                {
                    answerList.Add(Convert.ToInt32(staticValues[i], CultureInfo.CurrentUICulture));
                }
            }
            return answerList;
        }

        /// <summary>
        /// answer
        /// </summary>
        private Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.UserAnswer GetUserAnswer(Collection<int> answerList)
        {
            // Wraps the indexes into a UserAnswer with exactly one AnswerIndexes entry of type
            // Indexes, stamped with the server's local time.
            Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.UserAnswer userAnswer = new Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.UserAnswer();
            userAnswer.Answers = new Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerCollection();
            Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndexes answerIndexes = new Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndexes();
            answerIndexes.TypeOfAnswer = Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Indexes;
            answerIndexes.Indexes = answerList;
            userAnswer.Answers.Add(answerIndexes);
            userAnswer.Date = System.DateTime.Now;
            return userAnswer;
        }

        /// <summary>
        /// get correct result
        /// </summary>
        private Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake GetCorrectResult(Collection<int> answerList, int subActivityIndex)
        {
            // Delegates to the base CorrectAnswer, typed for the question business process, the
            // question activity and the question sub-activity.
            return this.CorrectAnswer<Selvivik.TellMeMore.BusinessProcesses.Activities.BpQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.ActivityQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.SubActivityQuestion>(GetUserAnswer(answerList), subActivityIndex);
        }

        /// <summary>
        /// get solution result
        /// </summary>
        private string GetSolutionResult(Collection<int> answerList, int subActivityIndex)
        {
            // Reads the first answer of the solution as AnswerIndexes and appends each index
            // followed by "|". For example, indexes [1, 3] give "1|3|", and an empty list gives an
            // empty string. The cast throws if that first answer is of a different type.
            Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution.CorrectAnswer solution = this.GetSolution<Selvivik.TellMeMore.BusinessProcesses.Activities.BpQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.ActivityQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.SubActivityQuestion>(GetUserAnswer(answerList), subActivityIndex);
            string solutionResult = string.Empty;

            for (int i = 0; i < ((Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndexes)solution.Answers[0]).Indexes.Count; i++)
            {
                solutionResult = solutionResult + ((Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndexes)solution.Answers[0]).Indexes[i].ToString() + "|";
            }

            return solutionResult;
        }


        /// <summary>
        /// Forwards the heartbeat to the base with the same three question types used for
        /// correction and solution.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<Selvivik.TellMeMore.BusinessProcesses.Activities.BpQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.ActivityQuestion, Selvivik.TellMeMore.BusinessData.Content.Question.SubActivityQuestion>();
        }


        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //Get answer
            Collection<int> answerList = GetAnswerList(eventArguments);
            // The second callback argument is the sub-activity index, parsed with the current UI
            // culture.
            int subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);

            // Get correct answer
            Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake correctResult = GetCorrectResult(answerList, subActivityIndex);

            // Added to match JavaScript written with Json protocol
            Selvivik.Web.WebControls.JsonInstanceDictionary jsonResult = new Selvivik.Web.WebControls.JsonInstanceDictionary();
            jsonResult.AddProperty("cmd", CMDTYPE.CORRECT);

            // A TotalSolution verdict echoes the submitted indexes back as "yes". Any other
            // verdict is cast to MistakeChoices, which throws if the mistake is of a different
            // type.
            if (correctResult.TypeOfMistake == Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeType.TotalSolution)
            {
                jsonResult.AddProperty("good", true);
                jsonResult.AddProperty("yes", answerList);
            }
            else
            {
                Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeChoices mistakeChoices = (Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeChoices)correctResult;
                jsonResult.AddProperty("good", false);
                jsonResult.AddProperty("yes", mistakeChoices.GoodIndexes);
                jsonResult.AddProperty("not", mistakeChoices.WrongIndexes);
            }

            // Correction replies always send -1 as "index"; only solution replies put data in that
            // key.
            jsonResult.AddProperty("index", DefaultIndex);
            // The reply goes back through the processor's Response rather than as a return value.
            this.Response.Result = jsonResult;
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // get anwser
            Collection<int> answerList = GetAnswerList(eventArguments);
            // GetSolution parses the same two arguments as CorrectUserAnswer.
            int subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);

            // get solution indexes
            string solutionIndexes = GetSolutionResult(answerList, subActivityIndex);

            // Added to match JavaScript written with Json protocol
            Selvivik.Web.WebControls.JsonInstanceDictionary jsonResult = new Selvivik.Web.WebControls.JsonInstanceDictionary();
            jsonResult.AddProperty("cmd", CMDTYPE.SOLUTION);
            // "good" is always true here, and "index" carries the pipe-separated solution string
            // rather than a number.
            jsonResult.AddProperty("good", true);
            jsonResult.AddProperty("index", solutionIndexes);
            this.Response.Result = jsonResult;
        }
    }
}
