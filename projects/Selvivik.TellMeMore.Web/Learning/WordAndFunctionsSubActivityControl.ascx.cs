/*
 * Builds the server-rendered page of one word-and-functions sub-activity, in which categorised
 * words hidden in a text are dragged into titled category boxes. It also passes element ids and
 * counts to the client script through the extender properties. LoadData is the entry point for
 * content: it stores the count of items to place, renders the reading text, hides the arrow area
 * and lays the boxes out in two columns. The ids it emits, "content-<id>" for word blocks and
 * "categoryBox<id>" for boxes, are the tokens the callback processor strips when it parses an
 * answer.
 */
#region Imports

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// WordAndFunctions SubActivity Control Part
    /// WordAndFunctions子活动控件部分
    /// </summary>
    [CallbackProcessor(
        "Selvivik.TellMeMore.Web.Learning.WordAndFunctionsSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication"
        )]
    [ClientScriptResource(
        "Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAndFunctions.WordAndFunctionsSubActivity.js"
        )]
    [RequiredScript(typeof(DragAndDropExtender))]
    public class WordAndFunctionsSubActivityControl : SubActivityControlBase<SubActivityWordAndFunctions>
    {
        /// <summary>
        /// class of tooltip on buttons
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CLASS = "tooltipOnButton";

        /// <summary>
        /// total number of words and function sentences
        /// </summary>
        private int _totalWordAmount;

        /// <summary>
        /// one or more category box ids seperated by ','
        /// </summary>
        private string _categoryBoxIds;

        #region Designer Controls

        /// <summary>
        /// Definition
        /// </summary>
        protected Label definitionLabel;

        /// <summary>
        /// Reading area
        /// </summary>
        protected HtmlGenericControl readArea;

        /// <summary>
        /// Status area
        /// </summary>
        protected HtmlGenericControl statisticBar;

        /// <summary>
        /// Left category area
        /// </summary>
        protected HtmlGenericControl categoryAreaLeft;

        /// <summary>
        /// Right category area
        /// </summary>
        protected HtmlGenericControl categoryAreaRight;

        /// <summary>
        /// Arrow area
        /// </summary>
        protected HtmlGenericControl arrowArea;

        /// <summary>
        /// Solution button
        /// </summary>
        protected SelvivikButton solutionButton;

        /// <summary>
        /// Confirm button
        /// </summary>
        protected SelvivikButton confirmButton;

        /// <summary>
        /// Sound player
        /// </summary>
        protected SoundPlayerCtrl tmmSoundPlayer;

        #endregion

        #region Control Extender Properties

        /// <summary>
        /// HTML context of remain number area
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("remainNumberContent")]
        public string RemainNumberContent
        {
            // The resource text is a format template: InitializeReadArea fills its {0} placeholder
            // with the item count, so a count of 6 renders the template with 6 in place of {0}.
            get
            {
                return LocalizationUtility.GetResourceString("STR_WORD_TO_DROP_remaining_number");
            }
        }

        /// <summary>
        /// current body html id
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("bodyId")]
        public string BodyId
        {
            get
            {
                return ClientID;
            }
        }

        /// <summary>
        /// id of Arrow Area
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("arrowAreaID")]
        public string ArrowAreaId
        {
            get
            {
                return arrowArea.ClientID;
            }
        }

        /// <summary>
        /// id of solution button.<br />
        /// 解决按钮id。
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return solutionButton.ClientID;
            }
        }

        /// <summary>
        /// id of confirm button.<br />
        /// 提交按钮id。
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("confirmButtonId")]
        public string ConfirmButtonId
        {
            get
            {
                return confirmButton.ClientID;
            }
        }

        /// <summary>
        /// ID of toolbar
        /// 工具栏的ID
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("toolbarID")]
        public string ToolbarID
        {
            // Casts the owning activity control directly, so this getter throws
            // InvalidCastException when the sub-activity sits under any other activity control
            // type.
            get
            {
                return ((WordAndFunctionsActivityControl)ActivityControl).Toolbar.ClientID;
            }
        }

        /// <summary>
        /// id of reading area
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("readAreaId")]
        public string ReadAreaId
        {
            get
            {
                return readArea.ClientID;
            }
        }

        /// <summary>
        /// HTML context of status area
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("statisticBarId")]
        public string StatisticBarId
        {
            get
            {
                return statisticBar.ClientID;
            }
        }

        /// <summary>
        /// Prefix of id in word block
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("wordBlockIdPrefix")]
        public string WordBlockIdPrefix
        {
            // GenerateWordBlock renders word spans with ids of the form "content-<sentence id>",
            // and the processor removes the same "content-" text when it reads the answer back.
            get
            {
                return "content";
            }
        }

        /// <summary>
        /// Total amount of sentences
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("totalWordAmount")]
        public int TotalWordAmount
        {
            get
            {
                // Zero until LoadData runs with a SubActivityWordAndFunctions; it holds the number
                // of items to place, not the number of sentences in the text.
                return this._totalWordAmount;
            }
        }

        /// <summary>
        /// Ids of category boxes mix
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("categoryBoxIds")]
        public string CategoryBoxIds
        {
            get
            {
                // A comma-separated list such as "categoryBox7,categoryBox8", in sorted display
                // order; it stays null until category boxes have been laid out.
                return this._categoryBoxIds;
            }
        }
        
        #endregion

        #region Control Methods

        /// <summary>
        /// Load data for subactivity
        /// </summary>
        /// <param name="subActivity">Subactivity</param>
        public void LoadData(SubActivity subActivity)
        {
            // Null or any other sub-activity type makes the call a no-op, so earlier rendered HTML
            // and counts stay in place.
            SubActivityWordAndFunctions subActivityWordAndFunctions = subActivity as SubActivityWordAndFunctions;
            if (subActivityWordAndFunctions == null)
            {
                return;
            }

            // Stored before the read area is built because the status bar text is formatted from
            // this count.
            this._totalWordAmount = subActivityWordAndFunctions.ItemsToPlaceCount;

            InitializeReadArea(subActivityWordAndFunctions.SourceSentences, this._totalWordAmount);
            InitializeArrow();
            InitializeCategoryArea(subActivityWordAndFunctions.CategoryBoxes);
        }

        /// <summary>
        /// load controls data 
        /// </summary>
        public override void LoadControls()
        {
            try
            {
                base.LoadControls();
                WordAndFunctionsActivityControl activityControl = ActivityControl as WordAndFunctionsActivityControl;
                // Data for the first sub-activity (index 0) is requested only when the activity
                // control is not on its first load; any other control type skips this. Only
                // PresentationException is handled here; other exceptions propagate.
                if (activityControl != null && !activityControl.IsFirstTimeLoaded)
                {
                    activityControl.GetSubActivityData(0);
                }
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Initialize control properties of SubActivity Control
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            // fill confirm button with content 
            this.confirmButton.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            // Both buttons start inactive with their inactive CSS class; the tooltip title, text
            // and class are stored as plain attributes on the rendered buttons.
            this.confirmButton.SetInactiveCssClass("confirm");
            this.confirmButton.SetActive(false);

            this.confirmButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.confirmButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
            this.confirmButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            // fill solution button with content 
            this.solutionButton.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            this.solutionButton.SetInactiveCssClass("solution");
            this.solutionButton.SetActive(false);

            this.solutionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.solutionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
            this.solutionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            // The sound player script resource is registered before the startup script that calls
            // sp_insert with the player's component path.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // A new Guid as the script key never matches an earlier registration, so the sp_insert
            // call is registered again on every call of this method.
            ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        Guid.NewGuid().ToString(),
                        String.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer),
                        true
                       );

            // Stores the toolbar's server ID, not its ClientID. The as-cast yields null for
            // another activity control type, and this line then throws NullReferenceException.
            this.ToolBarControlId = ((ActivityControl as WordAndFunctionsActivityControl).Toolbar).ID;
        }

        #region Private Methods

        /// <summary>
        /// Initialize Read Area And Status Area
        /// </summary>
        /// <param name="sentences">Sentences list</param>
        /// <param name="wordAmount">word amount</param>
        private void InitializeReadArea(Collection<WordFunctionSentence> sentences, int wordAmount)
        {
            // The status bar starts from the same count the client receives as totalWordAmount, so
            // both begin in agreement.
            this.statisticBar.InnerHtml = string.Format(this.RemainNumberContent, wordAmount);
            this.readArea.InnerHtml = GenerateReadingContent(sentences);
        }

        /// <summary>
        /// Initialize category information and generate category area html context.
        /// </summary>
        /// <param name="categoryBoxes">Collection of category boxes</param>
        private void InitializeCategoryArea(Collection<CategoryBox> categoryBoxes)
        {
            // Null or empty input returns before anything is cleared, so the columns and
            // CategoryBoxIds keep what a previous load produced (null on first load).
            if (categoryBoxes == null || categoryBoxes.Count == 0)
            {
                return;
            }

            // Both columns and the box ids are cleared so the += below never appends to what an
            // earlier load left.
            this.categoryAreaLeft.InnerHtml = this.categoryAreaRight.InnerHtml = string.Empty;
            this._categoryBoxIds = string.Empty;

            // proper height value, according to the remainder
            const int MinHeight = 100;
            const int MaxHeight = 400;
            const int categoryUpAndDownFrameLength = 18;

            SelvivikId categoryId = SelvivikId.Empty;
            string categoryTitle = string.Empty;
            categoryBoxes = SortCategoryBox(categoryBoxes);

            // MinHeight is only a starting value; both branches below overwrite it.
            int height = MinHeight;
            if (categoryBoxes.Count <= 2)
            {
                height = MaxHeight;
            }
            else
            {
                // Box height shrinks with the number of two-column rows, where rows = Count/2 +
                // Count%2. Example: 5 boxes give 2 + 1 = 3 rows, 400 / 3 = 133 by integer
                // division, plus 18 for the frame, so 151px; 3 boxes give 2 rows and 218px.
                height = MaxHeight / ((categoryBoxes.Count / 2) + (categoryBoxes.Count % 2)) + categoryUpAndDownFrameLength;
            }

            // add to category area
            CategoryBox rowData = null;
            for (int i = 0; i < categoryBoxes.Count; i++)
            {
                rowData = categoryBoxes[i];
                categoryId = rowData.Id;
                // The synthetic transcription is the title shown in the h1, and it is inserted
                // into the markup as it stands.
                categoryTitle = rowData.Title.Transcriptions[TranscriptionType.Synthetic];

                // After sorting, even indexes go to the left column and odd ones to the right, so
                // boxes alternate and the left column takes the extra box when the count is odd.
                if ((i % 2) == 0)
                {
                    this.categoryAreaLeft.InnerHtml += string.Format(
                        "<div class=\"categoryBoxContrainer\" style=\"min-height:" +
                        height +
                        "px\"><h1 class=\"answerTitle\">{0}</h1><div id=\"categoryBox"
                        + categoryId + "\" class=\"categoryBox\"></div></div>", categoryTitle);
                }
                else
                {
                    this.categoryAreaRight.InnerHtml += string.Format(
                        "<div class=\"categoryBoxContrainer\" style=\"min-height:" +
                        height +
                        "px\"><h1 class=\"answerTitle\">{0}</h1><div id=\"categoryBox"
                        + categoryId + "\" class=\"categoryBox\"></div></div>", categoryTitle);
                }
                // Each id is appended with a trailing comma that is trimmed after the loop.
                this._categoryBoxIds += "categoryBox" + categoryId + ",";
            }

            this._categoryBoxIds = this._categoryBoxIds.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Sort categoryBoxes
        /// </summary>
        /// <param name="categoryBoxes"></param>
        /// <returns></returns>
        private Collection<CategoryBox> SortCategoryBox(Collection<CategoryBox> categoryBoxes)
        {
            if (categoryBoxes == null || categoryBoxes.Count == 0)
            {
                return categoryBoxes;
            }

            bool isInsert = false;
            CategoryBox tempBox = null;
            Collection<CategoryBox> tempContanier = new Collection<CategoryBox>();

            //利用插入法对CategoryBoxes 排序
            tempContanier.Add(categoryBoxes[0]);
            // Insertion sort by title length, shortest first: each box goes before the first
            // placed box whose synthetic title is at least as long. Equal lengths put the later
            // box first; e.g. lengths 5a, 3, 5b end as 3, 5b, 5a.
            for (int i = 1; i < categoryBoxes.Count; i++)
            {
                isInsert = false;

                tempBox = categoryBoxes[i];
                for (int j = 0; j < tempContanier.Count; j++)
                {
                    // A box whose title has null or empty transcriptions never matches, so it is
                    // appended after the boxes placed so far.
                    if (tempBox.Title.Transcriptions != null &&
                        tempBox.Title.Transcriptions.Count != 0 &&
                        tempBox.Title.Transcriptions[TranscriptionType.Synthetic].Length <=
                        tempContanier[j].Title.Transcriptions[TranscriptionType.Synthetic].Length
                        )
                    {
                        tempContanier.Insert(j, tempBox);
                        isInsert = true;
                        break;
                    }
                }

                if (!isInsert)
                {
                    tempContanier.Add(tempBox);
                }
            }

            // A new collection is returned; the caller's collection keeps its order.
            return tempContanier;
        }

        /// <summary>
        /// Generate content of reading area
        /// </summary>
        /// <param name="sentences">list of sentences</param>
        /// <returns>content of reading area</returns>
        private string GenerateReadingContent(Collection<WordFunctionSentence> sentences)
        {
            if (sentences == null || sentences.Count == 0)
            {
                return string.Empty;
            }

            string result = string.Empty;
            string helpWordHtml = string.Empty;
            // Sentences are joined with no separator, so any spacing must come from the
            // transcriptions themselves.
            foreach (WordFunctionSentence sentence in sentences)
            {
                // A sentence with no CategoryId is fixed text shown as is; one with a CategoryId
                // is an item to place and becomes a hidden word block.
                if (sentence.CategoryId == null)
                {
                    helpWordHtml = this.GetHelpOnWordHtml(sentence);
                    // Help-on-word HTML is preferred; an empty result falls back to the raw
                    // synthetic transcription.
                    result += string.IsNullOrEmpty(helpWordHtml) ? sentence.Transcriptions[TranscriptionType.Synthetic] : helpWordHtml;
                }
                else
                {
                    result += GenerateWordBlock(sentence);
                }
            }

            return result;
        }

        /// <summary>
        /// Generate a word which could drag to read area
        /// </summary>
        /// <param name="sentence">sentence</param>
        /// <returns>word</returns>
        private string GenerateWordBlock(WordFunctionSentence sentence)
        {
            string helpWordHtml = this.GetHelpOnWordHtml(sentence);

            // Example: sentence id 12 renders as a span with id "content-12" and class hiddenWord,
            // holding the help HTML or the synthetic transcription.
            return "<span id=\"" + this.WordBlockIdPrefix + "-" + sentence.Id.Value + "\" class=\"hiddenWord\">" + (string.IsNullOrEmpty(helpWordHtml) ? sentence.Transcriptions[TranscriptionType.Synthetic] : helpWordHtml) + "</span>";
        }

        /// <summary>
        /// Initialize pull down arrow area.
        /// </summary>
        private void InitializeArrow()
        {
            // The inline visibility style hides the arrow area while keeping its layout space,
            // unlike display:none.
            this.arrowArea.Style.Add("visibility", "hidden");
        }

        /// <summary>
        /// Get Help on word Html
        /// </summary>
        /// <param name="sentence">sentence data</param>
        /// <returns>Html content</returns>
        private string GetHelpOnWordHtml(WordFunctionSentence sentence)
        {
            string transcriptiony = string.Empty, htmlString = string.Empty;
            if (sentence == null)
            {
                return string.Empty;
            }

            // An empty string is returned when there is no synthetic transcription or when
            // GetSentenceHtml throws any exception.
            if (sentence.Transcriptions.TryGetValue(TranscriptionType.Synthetic, out transcriptiony))
            {
                try
                {
                    // Links in the generated HTML are set through the activity extender that the
                    // activity control shares, in its translation language.
                    return LearningUtility.GetSentenceHtml(sentence, this.ActivityControl.TranslationLanguage, new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
                }
                catch { }
            }

            return string.Empty;
        }

        #endregion

        #endregion
    }
}
