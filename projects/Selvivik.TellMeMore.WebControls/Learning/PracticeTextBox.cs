/*
 * Implements a server-side practice text box for an AJAX page, with a check button, a solution
 * button and a client-side behavior script. On load it copies the learner's posted text and an
 * amending flag from the request, unless the box is already Correct or Finished. Clicks on the two
 * buttons, and key-press postbacks whose key is in the configured list, are passed on as the
 * control's own events. Text, state, correct answer and error position are kept through
 * GetStateValue/SetStateValue, and at render the properties marked ExtenderControlProperty are
 * sent to the client behavior.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Runtime.CompilerServices;
using System.Web;
using Selvivik.Web;
namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Represents a practice text box client control.
    /// </summary>
    [DefaultProperty("Text")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.PracticeTextBoxBehavior", "Selvivik.TellMeMore.WebControls.Learning.GrammarPractice.PracticeTextBox.Script.PracticeTextBoxBehavior.js")]
    [ToolboxData("<{0}:PracticeTextBox runat=server></{0}:PracticeTextBox>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GrammarPractice.PracticeTextBox.Html.PracticeTextBox.htm", "Selvivik.TellMeMore.WebControls")]
    public class PracticeTextBox : AjaxScriptControlBase
    {
        /// <summary>
        /// Marker value showing that a wrong answer is being amended; GetUserInput compares the
        /// hidden field with it, and StateString sends it to the client in place of the numeric
        /// state.
        /// </summary>
        private const string WrongAnswerIsBeenAmendingArugmentValue = "a";
        /// <summary>
        /// Name of the hidden field that carries the amending marker, built from ClientID; for a
        /// ClientID of "ctl00_box1" the field is "ctl00_box1_h".
        /// </summary>
        private const string StateHiddenFieldIdFormat = "{0}_h";

        /// <summary>
        /// Keys that may raise OnTextBoxKeyDown; set through SetConsoleKeys and scanned in
        /// RaisePostBackEvent.
        /// </summary>
        private ConsoleKey[] _consoleKeys;

        //是否是订正状态
        bool _isAmending;
        //Text Input控件是否需要焦点
        bool _focus;
        //校正按钮
        SelvivikButton _correctionButton;
        //解决方法按钮
        SelvivikButton _solutionButton;

        /// <summary>
        /// 点击校正按钮触发的事件
        /// </summary>
        public event EventHandler OnChecked;
        /// <summary>
        /// 获取解决方法触发的事件
        /// </summary>
        public event EventHandler OnGetSolution;
        /// <summary>
        /// Text Input得到按键回发时触发的事件
        /// </summary>
        public event EventHandler OnTextBoxKeyDown;

        /// <summary>
        /// State
        /// </summary>
        public PracticeTextBoxStateType State
        {
            get
            {
                // Returns Initial when nothing has been stored yet.
                return GetStateValue<PracticeTextBoxStateType>(StateName.State, PracticeTextBoxStateType.Initial);
            }
            set
            {
                // Any state other than Wrong resets ErrorCharIndex to -1, so stale error positions
                // are not sent to the client; setting Wrong leaves the current index in place.
                if (value != PracticeTextBoxStateType.Wrong)
                    ErrorCharIndex = -1;
                else if (value == PracticeTextBoxStateType.Correct)
                    ErrorCharIndex = -2;
                SetStateValue<PracticeTextBoxStateType>(StateName.State, value);
            }
        }

        /// <summary>
        /// PracticeTextBox 文本
        /// </summary>
        public string Text
        {
            get
            {
                return GetStateValue<string>(StateName.Text, string.Empty);
            }
            set
            {
                SetStateValue<string>(StateName.Text, value);
            }
        }

        /// <summary>
        /// 输入框所使用的CSS
        /// </summary>
        public string TextBoxCssClass
        {
            get
            {
                // The class comes from GetCssClass by index, and each CSS property uses its own
                // index.
                return GetCssClass(1);
            }
        }

        /// <summary>
        /// 正确输入所使用的CSS
        /// </summary>
        public string AnswerCssClass
        {
            get
            {
                return GetCssClass(6);
            }
        }

        /// <summary>
        /// 错误输入所使用的CSS
        /// </summary>
        public string MistakeCssClass
        {
            get
            {
                return GetCssClass(3);
            }
        }

        /// <summary>
        /// 校正按钮显示的文本
        /// </summary>
        public string CheckButtonText
        {
            get
            {
                // The button text lives on the child button itself, so this property has no state
                // of its own.
                return CorrectionButton.Text;
            }
            set
            {
                CorrectionButton.Text = value;
            }
        }

        /// <summary>
        /// 解决方法按显示的文本
        /// </summary>
        public string SolutionButtonText
        {
            get
            {
                return SolutionButton.Text;
            }
            set
            {
                SolutionButton.Text = value;

            }
        }

        #region AJAX客户端的相关属性定义
        /// <summary>
        /// 控件的UniqueId值
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("controlServerId")]
        public string ControlServerId
        {
            get
            {
                // UniqueID, not ClientID, is what ASP.NET uses to route a postback back to this
                // control.
                return UniqueID;
            }
        }

        /// <summary>
        /// 是否需要焦点
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("focus")]
        public bool Focus
        {
            get
            {
                // A plain field, so the value lasts only for the current request and must be set
                // again on each one before render.
                return _focus;
            }
            set
            {
                _focus = value;
            }
        }

        /// <summary>
        /// 正确答案
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("correctAnswer")]
        public string CorrectAnswer
        {
            get
            {
                return GetStateValue<string>(StateName.CorrectAnswer, string.Empty);
            }
            set
            {
                SetStateValue<string>(StateName.CorrectAnswer, value);
            }
        }

        /// <summary>
        /// 错误字符索引
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("errorIndex")]
        public int ErrorCharIndex
        {
            get
            {
                // -1 is returned when no error position has been stored; ErrorLength uses the same
                // default.
                return GetStateValue<int>("ErrorCharIndex", -1);
            }
            set
            {
                SetStateValue<int>("ErrorCharIndex", value);
            }
        }

        /// <summary>
        /// 错误字符长度
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("errorLength")]
        public int ErrorLength
        {
            get
            {
                return GetStateValue<int>("ErrorLength", -1);
            }
            set
            {
                SetStateValue<int>("ErrorLength", value);
            }
        }

        /// <summary>
        /// 获取控件State的字符串表示形式
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("state")]
        public string StateString
        {
            get
            {
                // Normally the numeric value of State, e.g. "2" for the enum member whose value is
                // 2.
                string result = ((int)State).ToString(CultureInfo.CurrentUICulture);
                if (_isAmending)
                {
                    // While amending, a Wrong or Initial state is sent as the marker "a" instead;
                    // other states are still sent as numbers even if _isAmending is set.
                    if (State == PracticeTextBoxStateType.Wrong || State == PracticeTextBoxStateType.Initial)
                    {
                        result = PracticeTextBox.WrongAnswerIsBeenAmendingArugmentValue;
                    }
                }
                return result;
            }

        }

        /// <summary>
        /// Exposes ClientID as the client object id; GetUserInput also reads the posted text under
        /// this same name.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }

        #endregion

        #region 控件其他公开属性

        /// <summary>
        /// 控件所使用的CSS
        /// </summary>
        public string ControlCssClass
        {
            get
            {
                return GetCssClass(0);
            }
        }

        /// <summary>
        /// 正确答案所使用的CSS
        /// </summary>
        public string CorrectAnswerCssClass
        {
            get
            {
                return GetCssClass(2);
            }
        }

        /// <summary>
        /// 文本校正用按钮
        /// </summary>
        public SelvivikButton CorrectionButton
        {
            get { return _correctionButton; }
        }

        /// <summary>
        /// 校正按钮的ClientID
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get
            {
                // Reads the child button's ClientID, which depends on the button's place in the
                // control tree under this control.
                return _correctionButton.ClientID;
            }
        }

        /// <summary>
        /// 解决文本用按钮
        /// </summary>
        public SelvivikButton SolutionButton
        {
            get { return _solutionButton; }
        }

        /// <summary>
        /// 解决文本按钮的Client ID
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return _solutionButton.ClientID;
            }
        }

        #endregion
        /// <summary>
        /// On Load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Runs after the base load so Text and _isAmending are already filled from the form
            // before the button click and postback handlers, which ASP.NET raises after Load.
            base.OnLoad(e);
            GetUserInput();

        }

        /// <summary>
        /// 直接获取浏览器传来的值
        /// </summary>
        protected void GetUserInput()
        {
            // Once the answer is Correct or Finished the posted value is ignored, and Text keeps
            // the value already held in state.
            if (State != PracticeTextBoxStateType.Correct && State != PracticeTextBoxStateType.Finished)
            {
                // The input is read straight from Request.Params by ClientID; a missing value
                // gives an empty string, so Text is never set to null here.
                string strCoping = HttpContext.Current.Request.Params[ClientID];
                if (strCoping == null)
                {
                    strCoping = string.Empty;
                }
                Text = strCoping;
                string wrongAnswerIsBeenAmending = HttpContext.Current.Request.Params[string.Format(CultureInfo.CurrentUICulture, PracticeTextBox.StateHiddenFieldIdFormat, ClientID)];
                // _isAmending is true only when the hidden field holds exactly "a"; a missing
                // field, an empty value or any other value clears it.
                if (!string.IsNullOrEmpty(wrongAnswerIsBeenAmending) && wrongAnswerIsBeenAmending == WrongAnswerIsBeenAmendingArugmentValue)
                {
                    _isAmending = true;
                }
                else
                {
                    _isAmending = false;
                }
            }
        }

        #region Overrides
        /// <summary>
        /// 用Ajax Framework渲染控件
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            //使用Ajax Framework输出控件
            ScriptManager.RegisterScriptDescriptors(this);

            // The script descriptors are registered first so that the client behavior is created
            // with the properties marked ExtenderControlProperty.
            base.Render(writer);
        }

        /// <summary>
        /// POST处理
        /// </summary>
        public override void RaisePostBackEvent(string eventArgument)
        {
            //处理Keypress
            foreach (ConsoleKey key in _consoleKeys)
            {
                // eventArgument is parsed as a ConsoleKey name once per configured key; Enum.Parse
                // throws for a name that is not a ConsoleKey member. A match clears the amending
                // flag and raises the event once for each time the key appears in the list.
                if (((ConsoleKey)Enum.Parse(key.GetType(), eventArgument)).Equals(key) && OnTextBoxKeyDown != null)
                {
                    _isAmending = false;
                    OnTextBoxKeyDown(this, null);
                }
            }

        }
        #endregion

        public void SetConsoleKeys(ConsoleKey[] consoleKeys)
        {
            // The array is stored as passed, not copied, and RaisePostBackEvent reads it on every
            // key-press postback.
            _consoleKeys = consoleKeys;
        }

        #region 按钮的事件
        /// <summary>
        /// 构造函数，在构造函数里建立公共按钮
        /// </summary>
        public PracticeTextBox()
        {
            // The buttons are made in the constructor and added to Controls at once, so they join
            // the page life cycle and can raise Click on postback.
            _correctionButton = new SelvivikButton();
            _solutionButton = new SelvivikButton();
            Controls.Add(_correctionButton);
            Controls.Add(_solutionButton);
            //在构造函数里注册事件处理方法
            _correctionButton.Click += new EventHandler(CheckAnswer);
            // Both handlers are attached once per instance, and each passes the click on as this
            // control's own event.
            _solutionButton.Click += new EventHandler(GetSolution);
        }

        /// <summary>
        /// 处理校正按钮的点击事件
        /// </summary>
        public void CheckAnswer(object sender, EventArgs e)
        {

            // The amending flag is cleared only when a handler is attached; with no handler
            // nothing changes.
            if (OnChecked != null)
            {
                _isAmending = false;
                OnChecked(this, e);
            }
        }

        /// <summary>
        /// 处理解决方法按钮的点击事件
        /// </summary>
        public void GetSolution(object sender, EventArgs e)
        {

            // Unlike CheckAnswer, this leaves _isAmending unchanged.
            if (OnGetSolution != null)
            {
                OnGetSolution(this, e);
            }
        }
        #endregion

        /// <summary>
        /// 属性名定义
        /// </summary>
        private struct StateName
        {
            /// <summary>
            /// Key for the text under GetStateValue/SetStateValue; ErrorCharIndex and ErrorLength
            /// use string literals for their keys instead.
            /// </summary>
            public const string Text = "Text";
            public const string State = "State";
            public const string CorrectAnswer = "CorrectAnswer";
        }
    }
}
