/*
 * Fill-in-the-blanks item built on DragAndDropItem. Its position, length and sub-activity id are
 * sent to the client behavior under the names given in the ClientPropertyName attributes. On every
 * pre-render, HandleState reads the inherited State and sets two CSS classes: CssClass for the
 * answer area and TextCssClass for the text. Both are set before base.OnPreRender runs.
 * DefaultWidth derives an inline width from Length.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.Utility;
using System.Globalization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior", "Selvivik.TellMeMore.WebControls." +
        "Learning.FillInTheBlanks.FillInTheBlanksItem.Script.FillInTheBlanksItemBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksItem.Html.FillInTheBlanksItem.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:FillInTheBlanksItem runat=server></{0}:FillInTheBlanksItem>")]
    [PartialSerializable("Selvivik.TellMeMore.WebControls")]
    public class FillInTheBlanksItem : DragAndDropItem
    {
        ///<summary>
        /// index of the element in the FillInTheBlanksPanel object
        ///</summary>
        private int _destinationIndex = -1;

        ///<summary>
        /// CSS class of the text
        ///</summary>
        private string _textCssClass = CSSCLASS_USER_ANSWER_ITEM_INITIAL;

        /// <summary>
        /// These three values go to CssClass, the outer answer area; correct and exit share
        /// "buttonDisable".
        /// </summary>
        private const string CSSCLASS_COMPUTER_USER_ANSWER_AREA = "buttonNormal";
        private const string CSSCLASS_CORRECT_USER_ANSWER = "buttonDisable";
        private const string CSSCLASS_USER_ANSWER = "userAnswerArea";

        /// <summary>
        /// These four values go to TextCssClass, the text inside the item.
        /// </summary>
        private const string CSSCLASS_USER_ANSWER_ITEM_INITIAL = "initial";
        private const string CSSCLASS_USER_ANSWER_ITEM_BAD = "bad";
        private const string CSSCLASS_USER_ANSWER_ITEM_GOOD = "good";
        private const string CSSCLASS_USER_ANSWER_ITEM_FINISHED = "finished";

        /// <summary>
        /// Starts as an empty string, not null, so the client always receives a string.
        /// </summary>
        private string _subActivityClientId = string.Empty;

        [PartialSerializable]
        [ExtenderControlProperty]
        [ClientPropertyName("destinationIndex")]
        public int DestinationIndex
        {
            get { return _destinationIndex; }
            set { _destinationIndex = value; }
        }

        /// <summary>
        /// length in chars of the element
        /// </summary>  
        [ExtenderControlProperty]
        [ClientPropertyName("length")]
        [PartialSerializable]
        public int Length { get; set; }

        /// <summary>
        /// Starts as "initial". HandleState overwrites it on every pre-render, so a value set
        /// earlier in the page cycle does not reach the output.
        /// </summary>
        public string TextCssClass
        {
            get { return _textCssClass; }
            set { _textCssClass = value; }
        }


        /// <summary>
        /// Gets the width style of this FillInTheBlanksItem
        /// </summary>
        public string DefaultWidth
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                // Allows 13 pixels per character. For example, Length 5 gives "width:65px;", and
                // Length 0 gives "width:0px;".
                return string.Format(culture, "width:{0}px;", Length * 13);
            }
            
        }

        [ExtenderControlProperty]
        [PartialSerializable]
        [ClientPropertyName("subActivityClientId")]        
        public string SubActivityClientId
        {
            get { return _subActivityClientId; }
            set { _subActivityClientId = value; }
        }
        /// <summary>
        /// Sets CssClass to "userAnswerArea" first, so any state not listed keeps that class and
        /// falls to the default case with text class "initial". State is compared as an int against
        /// the States values.
        /// </summary>
        private void HandleState()
        {
            this.CssClass = CSSCLASS_USER_ANSWER;
            switch (State)
            {
                default:
                    TextCssClass = CSSCLASS_USER_ANSWER_ITEM_INITIAL;
                    break;

                case (int)States.State_AUC_USERINSERTING_ANSWERSET:

                    // While the user is entering answers, the area uses "buttonNormal" and the
                    // text stays "initial".
                    this.CssClass = CSSCLASS_COMPUTER_USER_ANSWER_AREA;

                    TextCssClass = CSSCLASS_USER_ANSWER_ITEM_INITIAL;
                    break;

                case (int)States.State_AUC_CHECK_WRONG:

                    this.CssClass = CSSCLASS_USER_ANSWER;
                    TextCssClass = CSSCLASS_USER_ANSWER_ITEM_BAD;
                    break;

                case (int)States.State_AUC_CHECK_CORRECT:

                    // Correct and exit share "buttonDisable" for the area and differ only in the
                    // text class, "good" versus "finished".
                    this.CssClass = CSSCLASS_CORRECT_USER_ANSWER;
                    TextCssClass = CSSCLASS_USER_ANSWER_ITEM_GOOD;
                    break;

                case (int)States.State_AUC_EXIT:

                    this.CssClass = CSSCLASS_CORRECT_USER_ANSWER;
                    TextCssClass = CSSCLASS_USER_ANSWER_ITEM_FINISHED;
                    break;

            }
        }

        protected override void OnPreRender(EventArgs e)
        {

            // Runs before base.OnPreRender so both CSS classes are already set when the base
            // pre-render step runs.
            HandleState();

            base.OnPreRender(e);
        }
        
    }
}
