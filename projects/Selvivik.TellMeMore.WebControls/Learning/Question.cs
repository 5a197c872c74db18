/*
 * Renders a fill-in-the-blank question and passes its data to a client component under the
 * ClientPropertyName names. That data is the text on each side of the blank, the expected answer
 * and an answer state. Setting State also recomputes the answer CSS class through
 * SetInternalProperities, and the constructor sets State to Initial so the class starts as the
 * normal one. The fixed CSS class names and the font width are exposed read-only, some to the
 * client and some only to the server-side template. OnPreRender registers the script descriptors.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Common;

using Selvivik.TellMeMore.BusinessData.Navigation;

using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.Question",
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.Script.Question.js"
    )]
    [HtmlTemplateResource(
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.Html.Question.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    [ToolboxData("<{0}:Question runat=server></{0}:Question>")]
    [DefaultProperty("Text")]
    public class Question : AjaxScriptControlBase
    {
        /// <summary>
        /// Class names handed to the client. SetInternalProperities picks among the normal, good
        /// and bad ones, while the solution class is only exposed through SolutionAnswerCss.
        /// </summary>
        private const string CSSCLASS_GOOD_ANSEWER = "blankGood";
        private const string CSSCLASS_BAD_ANSEWER = "blankBad";
        private const string CSSCLASS_NORMAL_ANSEWER = "blank";
        private const string CSSCLASS_SOLUTION_ANSEWER = "blankSolution";
        private const string CSSCLASS_QUESTION_LEFT = "questionLeft";
        private const string CSSCLASS_QUESTION_RIGHT = "questionRight";
        private const string CSSCLASS_ANSEWER_BORDER = "answerBorder";
        private const string CSSCLASS_CONTROL = "question";
        /// <summary>
        /// HoleWidth uses these two values: each unit passed in adds DefaultFontWidth, and
        /// PaddingWidth is added once.
        /// </summary>
        private const int DefaultFontWidth = 8;
        private const int PaddingWidth = 40;

        private enum QuestionFieldType
        {
            Control,
            Answer
        }

        private string _leftPart = String.Empty;
        private string _rightPart = String.Empty;
        private string _answer = String.Empty;
        private StateType _state;
        private string _answerCss = String.Empty; 
        private string _controlCss = CSSCLASS_CONTROL;
        /// <summary>
        /// Holds the already-converted width. Writing this field directly bypasses the HoleWidth
        /// conversion.
        /// </summary>
        public int _holeWidth;

        public Question()
        {
            // Goes through the State setter, so _answerCss becomes the normal class from the
            // start.
            State = StateType.Initial;
        }

        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }

        [ClientPropertyName(("leftPart"))]
        [ExtenderControlProperty]
        public string LeftPart
        {
            get { return _leftPart; }
            set { _leftPart = value; }
        }

        [ClientPropertyName(("rightPart"))]
        [ExtenderControlProperty]
        public string RightPart
        {
            get { return _rightPart; }
            set { _rightPart = value; }
        }

        [ClientPropertyName(("answer"))]
        [ExtenderControlProperty]
        public string Answer
        {
            get
            {
                return _answer;
            }
            set
            {
                _answer = value;
            }
        }

        /// <summary>
        /// Sent to the client under the name _state. The setter keeps AnswerCss in step, so assign
        /// State after any explicit AnswerCss if the state-based class should win.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName(("_state"))]
        public StateType State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;

                SetInternalProperities(_state);				
            }
        }

        /// <summary>
        /// Can be overwritten directly, but the next State assignment replaces it with the class
        /// for that state.
        /// </summary>
        [ClientPropertyName(("answerCss"))]
        [ExtenderControlProperty]
        public string AnswerCss
        {
            get
            {
                return _answerCss;
            }
            set
            {
                _answerCss = value;
            }

        }

        public string AnswerBorderCss
        {
            get
            {
                return CSSCLASS_ANSEWER_BORDER;
            }
        }

        public string ControlCss
        {
            get
            {
                return _controlCss;
            }
            set
            {
                _controlCss = value;
            }
        }

        public string QuestionLeftCss
        {
            get
            {
                return CSSCLASS_QUESTION_LEFT;
            }
        }

        public string QuestionRightCss
        {
            get
            {
                return CSSCLASS_QUESTION_RIGHT;
            }
        }

        [ClientPropertyName(("normalAnswerCss"))]
        [ExtenderControlProperty]
        public string NormalAnswerCss
        {
            get
            {
                return CSSCLASS_NORMAL_ANSEWER;
            }
        }

        [ClientPropertyName(("goodAnswerCss"))]
        [ExtenderControlProperty]
        public string GoodAnswerCss
        {
            get
            {
                return CSSCLASS_GOOD_ANSEWER;
            }
        }

        [ClientPropertyName(("badAnswerCss"))]
        [ExtenderControlProperty]
        public string BadAnswerCss
        {
            get
            {
                return CSSCLASS_BAD_ANSEWER;
            }
        }

        [ClientPropertyName(("solutionAnswerCss"))]
        [ExtenderControlProperty]
        public string SolutionAnswerCss
        {
            get
            {
                return CSSCLASS_SOLUTION_ANSEWER;
            }
        }

        /// <summary>
        /// The constant 8 is sent to the client, and the same value drives the HoleWidth
        /// conversion.
        /// </summary>
        [ClientPropertyName(("fontWidth"))]
        [ExtenderControlProperty]
        public int FontWidth
        {
            get
            {
                return DefaultFontWidth;
            }
        }

        /// <summary>
        /// Stores value times FontWidth plus PaddingWidth; for example, 10 gives 10 * 8 + 40 = 120.
        /// Reading returns the converted number, so reading the value and writing it back grows it
        /// (120 becomes 1000).
        /// </summary>
        public int HoleWidth
        {
            get
            {
                return _holeWidth;
            }
            set
            {
                _holeWidth = value * FontWidth + PaddingWidth;
            }
        }

        /// <summary>
        /// Maps a state to the answer class: Initial, Normal and Solution give blank, Good gives
        /// blankGood, Bad gives blankBad, and any other state leaves _answerCss unchanged. The
        /// comparison only avoids rewriting an identical value, so the result is the same as a
        /// plain assignment.
        /// </summary>
        private void SetInternalProperities(StateType state)
        {
            switch (state)
            {
                case StateType.Initial:
                case StateType.Normal:
                case StateType.Solution:
                    if (String.Compare(_answerCss, CSSCLASS_NORMAL_ANSEWER, StringComparison.CurrentCulture) != 0)
                    {
                        _answerCss = CSSCLASS_NORMAL_ANSEWER;
                    }

                    break;
                case StateType.Good:
                    if (String.Compare(_answerCss, CSSCLASS_GOOD_ANSEWER, StringComparison.CurrentCulture) != 0)
                    {
                        _answerCss = CSSCLASS_GOOD_ANSEWER;
                    }

                    break;
                case StateType.Bad:
                    if (String.Compare(_answerCss, CSSCLASS_BAD_ANSEWER, StringComparison.CurrentCulture) != 0)
                    {
                        _answerCss = CSSCLASS_BAD_ANSEWER;
                    }
                    
                    break;
            }
        }

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registers this control's client descriptors, so its marked properties, including the
            // current State and AnswerCss, reach the client script.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        #endregion
    }
}
