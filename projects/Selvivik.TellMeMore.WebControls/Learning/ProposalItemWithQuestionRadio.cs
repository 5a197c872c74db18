/*
 * Server control for one answer choice shown with a radio button, whose CSS follows the inherited
 * State and IsSelected values. The constructor attaches Proposal_PropertyChanged to
 * PropertyChanged. A State change goes through SetInternalProperities to one Set...Css method,
 * which sets Enabled, RadioCss and RadioValueCss. An IsSelected change goes through SetSelectCss,
 * which writes RadioValueCss as well, so the two paths share that field. Properties marked
 * ExtenderControlProperty are passed to the client script under their ClientPropertyName,
 * including the radio and text IDs that RadioId and RadioTextId build from ClientID and Index.
 */
using System;
using Selvivik.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

using AjaxControlToolkit;
namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The HTML template and client script are embedded resources named by these strings, so the
    /// names must match the resource paths in the assembly or the resources won't be found.
    /// </summary>
    [HtmlTemplateResourceAttribute(@"Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithQuestionRadio.Html.ProposalItemWithQuestionRadio.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithQuestionRadio", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithQuestionRadio.Script.ProposalItemWithQuestionRadio.js")]
    [System.Web.UI.ToolboxData("<{0}:ProposalItemWithQuestionRadio runat=server></{0}:ProposalItemWithQuestionRadio>")]
    public class ProposalItemWithQuestionRadio : Proposal
    {
        #region Init CSSClass const

        /// <summary>
        /// Fixed class names: the enable and disable pairs are returned unchanged by the read-only
        /// client properties below, and the state methods copy them into RadioCss and
        /// RadioValueCss.
        /// </summary>
        private const string CSSCLASS_DISABLE_RADIO = "disableRadio";
        private const string CSSCLASS_ENABLE_RADIO = "enableRadio";

        private const string CSSCLASS_DISABLE_RADIOTEXT = "disableRadioText";
        private const string CSSCLASS_ENABLE_RADIOTEXT = "enableRadioText";

        /// <summary>
        /// The unselected default is the same string as the enabled radio text class, so an
        /// unselected item gets the same class as any enabled one unless UnselectRadioTextCss is
        /// changed.
        /// </summary>
        private const string CSSCLASS_SELECT_RADIOTEXT = "current";
        private const string CSSCLASS_UNSELECT_RADIOTEXT = "enableRadioText";

        private const string CSSCLASS_INITIALITEM = "initialItem";
        private const string CSSCLASS_BADITEM = "badItem";
        private const string CSSCLASS_GOODITEM = "goodItem";
        private const string CSSCLASS_NORMALITEM = "normalItem";
        private const string CSSCLASS_SOLUTIONITEM = "solutionItem";
        private const string CSSCLASS_FINISHEDITEM = "finishedItem";
        private const string CSSCLASS_RIGHTITEM = "rightAnser";

        private const string CSSCLASS_CONTROL = "question";

        /// <summary>
        /// Placed between ClientID and Index when building RadioId and RadioTextId, so the radio
        /// and its text get different IDs for the same item.
        /// </summary>
        private const string RadioIDSeparator = "_r_";
        private const string RadioTextIDSeparator = "_t_";

        #endregion

        #region Init CSSClass attribute

        //整個Control的CSSClass, //由使用者設定
        private string _controlCss = CSSCLASS_CONTROL;


        //Radio的CSSClass
        //由內部設定
        private string _radioCss = string.Empty;
        /// <summary>
        /// Written by both the state methods and SetSelectCss, so whichever of them ran last
        /// decides its value.
        /// </summary>
        private string _radioValueCss = string.Empty;

        //標題Radio的CSSClass
        private string _selectRadioTextCss = CSSCLASS_SELECT_RADIOTEXT;
        private string _unselectRadioTextCss = CSSCLASS_UNSELECT_RADIOTEXT;

        //標題Item的CSSClass
        private string _initialCss = CSSCLASS_INITIALITEM;
        /// <summary>
        /// These values only reach the client script: SetBadCss and the other state methods assign
        /// the constants, so changing these properties doesn't change RadioValueCss on the server.
        /// </summary>
        private string _badCss = CSSCLASS_BADITEM;
        private string _goodCss = CSSCLASS_GOODITEM;
        private string _normalCss = CSSCLASS_NORMALITEM;
        private string _solutionCss = CSSCLASS_SOLUTIONITEM;
        private string _finishedCss = CSSCLASS_FINISHEDITEM;
        private string _rightCss = CSSCLASS_RIGHTITEM;

        //由內部設定radio的ID
        private string _radioId = string.Empty;
        /// <summary>
        /// Empty until first read; the RadioId and RadioTextId getters fill them in and keep the
        /// result.
        /// </summary>
        private string _radioTextId = string.Empty;
        /// <summary>
        /// Default shared by every instance unless RadioName is set.
        /// </summary>
        private string _radioName = "RadioGroup";

        #endregion

        #region	Constructors

        public ProposalItemWithQuestionRadio()
        {
            // Attached before State and IsSelected are assigned, so if those setters raise
            // PropertyChanged the handler already applies the initial CSS; moving this below them
            // would skip that.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Proposal_PropertyChanged);
            State = StateType.Initial;
            // Runs after the State assignment, so if both raise PropertyChanged, SetSelectCss runs
            // last and RadioValueCss ends as UnselectRadioTextCss ("enableRadioText" by default)
            // instead of "initialItem".
            IsSelected = false;
        }
        #endregion


        # region Public Properties

        /// <summary>
        /// 設定ItemLi的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("itemLiCss")]
        public string ItemLICss { get; set; }

        /// <summary>
        /// 設定整個Control的Css,不可設定為css id
        /// </summary>
        public string ControlCss
        {
            // Defaults to "question"; it carries no extender attribute, so it isn't passed to the
            // client script.
            get { return _controlCss; }
            set { _controlCss = value; }
        }

        /// <summary>
        /// 設定Radio的css環境
        /// </summary>
        public string RadioCss
        {
            // Set to enableRadio or disableRadio by the state methods, so a value assigned here
            // lasts only until the next State change.
            get { return _radioCss; }
            set { _radioCss = value; }
        }

        /// <summary>
        /// 設定預
        /// </summary>
        public string RadioValueCss
        {
            get { return _radioValueCss; }
            set { _radioValueCss = value; }
        }

        #region	EnableRadioCss

        /// <summary>
        ///	當state為initial, bad, normal時,用來改變為enable的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("enableRadioCss")]
        public string EnableRadioCss
        {
            // Read-only and constant: the client always receives "enableRadio" whatever RadioCss
            // holds. The three fixed properties below work the same way.
            get { return CSSCLASS_ENABLE_RADIO; }
        }
    
        #endregion
        
        #region	DisableRadioCss

        /// <summary>
        ///	當state為Good, Finished, Solution時,用來改變為Disable的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("disableRadioCss")]
        public string DisableRadioCss 
        {
            get { return CSSCLASS_DISABLE_RADIO; }
        }
        #endregion

        #region	EnableRadioTextCss

        /// <summary>
        ///	Radio Text Enable Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("enableRadioTextCss")]
        public string EnableRadioTextCss
        {
            get { return CSSCLASS_ENABLE_RADIOTEXT; }
        }

        #endregion

        #region	DisableRadioTextCss

        /// <summary>
        ///	Radio Text Disable Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("disableRadioTextCss")]
        public string DisableRadioTextCss
        {
            get { return CSSCLASS_DISABLE_RADIOTEXT; }
        }

        #endregion

        #region	Select Css

        /// <summary>
        ///	當此Radio Item被選擇時，動態CSS，
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectRadioTextCss")]
        public string SelectRadioTextCss
        {
            // Read by SetSelectCss when IsSelected becomes true, so a new value only affects later
            // selection changes, not the current RadioValueCss.
            get { return _selectRadioTextCss; }
            set { _selectRadioTextCss = value; }
        }

        #endregion

        #region	Unselect Css

        /// <summary>
        ///	當此Radio Item沒有被選擇時，動態CSS，
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("unselectRadioTextCss")]
        public string UnselectRadioTextCss
        {
            // Read by SetSelectCss when IsSelected becomes false; the default equals the enabled
            // radio text class.
            get { return _unselectRadioTextCss; }
            set { _unselectRadioTextCss = value; }
        }
        #endregion

        #region	Initial Css

        /// <summary>
        ///	Init Item Css,當state為Initial時，設定ItemLi的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("initialCss")]
        public string InitialItemCss
        {
            get {return _initialCss;}
            set {_initialCss = value;}
        }
       
        #endregion

        #region	Bad Css
            
        /// <summary>
        ///	Answer is Bad時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("badCss")]
        public string BadCss
        {
            get { return _badCss; }
            set { _badCss = value; }
        }

        #endregion

        #region	Good Css
        
        /// <summary>
        ///	Good Answer時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("goodCss")]
        public string GoodCss
        {
            get { return _goodCss; }
            set { _goodCss = value; }
        }

        #endregion

        #region	NormalCss
        
        /// <summary>
        ///	Normal Answer時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("normalCss")]
        public string NormalCss
        {
            get { return _normalCss; }
            set { _normalCss = value; }
        }

     

        #endregion

        #region	Solution Css

        /// <summary>
        ///	Solution Answer時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionCss")]
        public string SolutionCss
        {
            get { return _solutionCss; }
            set { _solutionCss = value; }
        }

        #endregion

        #region	Finished Css

        /// <summary>
        ///	Finished Answer時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("finishedCss")]
        public string FinishedCss
        {
            get { return _finishedCss; }
            set { _finishedCss = value; }
        }

        #endregion

        #region	Right Css

        /// <summary>
        ///	Right Answer時，改變item的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("rightCss")]
        public string RightCss
        {
            // No state maps to this value and nothing in this class puts it into RadioValueCss, so
            // it only reaches the client script.
            get { return _rightCss; }
            set { _rightCss = value; }
        }

        #endregion

        /// <summary>
        ///設定Radio的ID,以Control的ID＋Index 當ID
        /// Javascript會去找這個ID,並改變Disable或Enable
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("_radioId")]
        public string RadioId
        {
            get
            {
                // Built on first read and then cached: ClientID "list_p" and Index 2 give
                // "list_p_r_2". Later changes to ClientID or Index don't alter it; assigning null
                // or empty makes the next read rebuild it. The client sees it under the name
                // "_radioId".
                if (string.IsNullOrEmpty(_radioId))
                {
                    _radioId = ClientID + RadioIDSeparator + Index.ToString(CultureInfo.CurrentCulture);
                }
                return _radioId;
            }
            set { _radioId = value; }
        }

        /// <summary>
        /// 設定Radio的ID,以Control的ID＋Index 當ID
        /// Javascript會去找這個ID,並改變CssClass
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("radioTextId")]
        public string RadioTextId
        {
            get
            {
                if (string.IsNullOrEmpty(_radioTextId))
                {
                    // Same scheme with "_t_": ClientID "list_p" and Index 2 give "list_p_t_2", so
                    // the text element's ID differs from the radio's only by the separator.
                    _radioTextId = ClientID + RadioTextIDSeparator + Index.ToString(CultureInfo.CurrentCulture);
                }
                return _radioTextId;
            }
            set { _radioTextId = value; }
        }

        /// <summary>
        /// 設定此Radio的name
        /// </summary>
        public string RadioName
        {
            get { return _radioName; }
            set { _radioName = value; }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// 當value改變時，會執行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Proposal_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only State and IsSelected are acted on; any other property name is ignored.
            switch (args.PropertyName)
            {
                // Passes the control's current State rather than anything from the event
                // arguments.
                case "State": SetInternalProperities(State); break; //改變State
                case "IsSelected": SetSelectCss(IsSelected); break;//改變IsSelected
            }
        }

        #endregion
              
        #region Private Methods
        /// <summary>
        /// 依STATE設定CSS
        /// </summary>
        /// <param name="state"></param>
        private void SetInternalProperities(StateType state)
        {
            // One branch per handled state; a state outside these six leaves Enabled and both CSS
            // fields as they were.
            switch (state)
            {
                case StateType.Initial:
                    SetInitialCss();
                    break;
                //Bad Css
                case StateType.Bad:
                    SetBadCss();
                    break;
                //Good Css
                case StateType.Good:
                    SetGoodCss();
                    break;
                //Normal Css
                case StateType.Normal:
                    SetNormalCss();
                    break;
                //Solution Css
                case StateType.Solution:
                    SetSolutionCss();
                    break;
                //Finished Css
                case StateType.Finished:
                    SetFinishedCss();
                    break;
            }

        }

        /// <summary>
        /// Initial Css
        /// </summary>
        private void SetInitialCss()
        {
           // Initial, Bad and Normal keep the control enabled with the enabled radio class; Good,
           // Solution and Finished disable it and use the disabled class.
           Enabled = true;
            _radioCss = CSSCLASS_ENABLE_RADIO;
            _radioValueCss = CSSCLASS_INITIALITEM;
        }
        /// <summary>
        /// Bad Css
        /// </summary>
        private void SetBadCss()
        {
            Enabled = true;
            _radioCss = CSSCLASS_ENABLE_RADIO;
            _radioValueCss = CSSCLASS_BADITEM;
        }
        /// <summary>
        /// Good Css
        /// </summary>
        private void SetGoodCss()
        {
            Enabled = false;
            _radioCss = CSSCLASS_DISABLE_RADIO;
            _radioValueCss = CSSCLASS_GOODITEM;
        }
        /// <summary>
        /// Normal Css
        /// </summary>
        private void SetNormalCss()
        {
            Enabled = true;
            _radioCss = CSSCLASS_ENABLE_RADIO;
            _radioValueCss = CSSCLASS_NORMALITEM;
        }
        /// <summary>
        /// Solution Css
        /// </summary>
        private void SetSolutionCss()
        {
            Enabled = false;
            _radioCss = CSSCLASS_DISABLE_RADIO;
            _radioValueCss = CSSCLASS_SOLUTIONITEM;
        }
        /// <summary>
        /// Finished Css
        /// </summary>
        private void SetFinishedCss()
        {
            Enabled = false;
            _radioCss = CSSCLASS_DISABLE_RADIO;
            _radioValueCss = CSSCLASS_FINISHEDITEM;
        }
       
        /// <summary>
        /// Select Css,當value為selected或unselected,會設定被選擇的Item的CssClass
        /// </summary>
        /// <param name="isSelect">若為true,表示被選到的item,若為false表示沒被選到的Item</param>
        private void SetSelectCss(bool isSelect)
        {
            // Overwrites the state class in RadioValueCss, so after a selection change the item
            // class from SetInternalProperities is lost until State changes again.
            if (isSelect)
            {
                _radioValueCss = SelectRadioTextCss;
            }
            else
            {
                _radioValueCss = UnselectRadioTextCss;
            }
        }

        #endregion

    }
}
