/*
 * Server control for one answer choice shown with a radio button, restyled when the inherited
 * State changes. The constructor attaches Proposal_PropertyChanged to PropertyChanged, which acts
 * only on State. SetInternalProperities picks one Set...Css method, and that method sets Enabled,
 * RadioCss and RadioValueCss. Selection never touches RadioValueCss here. Properties marked
 * ExtenderControlProperty go to the client script under their ClientPropertyName, including the
 * radio and text IDs built from ClientID and Index, and OnPreRender resets ItemCss from
 * UnselectItemCss.
 */
#region using Directives
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Web;

using AjaxControlToolkit;
#endregion

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The script and HTML template are embedded resources named by these strings, so the names
    /// must match the resource paths in the assembly.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithRadio.Script.ProposalItemWithRadio.js")]
    [HtmlTemplateResourceAttribute(@"Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithRadio.Html.ProposalItemWithRadio.htm", "Selvivik.TellMeMore.WebControls")]
    [System.Web.UI.ToolboxData("<{0}:ProposalItemWithRadio runat=server></{0}:ProposalItemWithRadio>")]
    public class ProposalItemWithRadio : Proposal
    {
        
        #region Init CSSClass const

        /// <summary>
        /// The enable and disable pairs are returned unchanged by the read-only client properties
        /// and copied into RadioCss by the state methods.
        /// </summary>
        private const string CSSCLASS_DISABLE_RADIO = "disableRadio";
        private const string CSSCLASS_ENABLE_RADIO = "enableRadio";

        private const string CSSCLASS_DISABLE_RADIOTEXT = "disableRadioText";
        private const string CSSCLASS_ENABLE_RADIOTEXT = "enableRadioText";

        /// <summary>
        /// Initial and Normal share "normal", so those two states produce the same RadioValueCss;
        /// Finished uses "otheranswer".
        /// </summary>
        private const string CSSCLASS_INITIALITEM = "normal";
        private const string CSSCLASS_BADITEM = "bad";
        private const string CSSCLASS_GOODITEM = "good";
        private const string CSSCLASS_NORMALITEM = "normal";
        private const string CSSCLASS_SOLUTIONITEM = "solution";
        private const string CSSCLASS_FINISHEDITEM = "otheranswer";

        /// <summary>
        /// Placed between ClientID and Index so that the radio and its text get different IDs for
        /// the same item.
        /// </summary>
        private const string RadioIDSeparator = "_r_";
        private const string RadioTextIDSeparator = "_t_";

        #endregion

        #region Init CSSClass attribute

        //Radio的CSSClass
        //由內部設定
        private string _radioCss = string.Empty;
        /// <summary>
        /// Written only by the state methods in this class; IsSelected changes leave it alone.
        /// </summary>
        private string _radioValueCss = string.Empty;

       

        //標題Item的CSSClass
        private string _initialCss = CSSCLASS_INITIALITEM;
        /// <summary>
        /// These values only reach the client script: the state methods assign the constants, so
        /// changing these properties doesn't change RadioValueCss on the server.
        /// </summary>
        private string _badCss = CSSCLASS_BADITEM;
        private string _goodCss = CSSCLASS_GOODITEM;
        private string _normalCss = CSSCLASS_NORMALITEM;
        private string _solutionCss = CSSCLASS_SOLUTIONITEM;
        private string _finishedCss = CSSCLASS_FINISHEDITEM;
       
        //由內部設定radio的ID
        private string _radioId = string.Empty;
        /// <summary>
        /// Empty until first read; the RadioId and RadioTextId getters fill them in and keep the
        /// result.
        /// </summary>
        private string _radioTextId = string.Empty;
        private string _radioName = "RadioGroup";

        #endregion

        #region	Constructors

        public ProposalItemWithRadio()
        {
            // Attached before State is assigned, so if that setter raises PropertyChanged the
            // initial CSS is already applied by the handler.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Proposal_PropertyChanged);
            State = StateType.Initial;
            // The handler ignores IsSelected, so this assignment changes no CSS field of this
            // class.
            IsSelected = false;
        }
        #endregion


        # region Public Properties

        /// <summary>
        /// 設定ItemLi的Css
        /// </summary>
        public string ItemCss { get; set; }
        
       

        /// <summary>
        /// 設定Radio的css環境
        /// </summary>
        public string RadioCss
        {
            get { return _radioCss; }
            // Overwritten by the next State change, so a value set here doesn't last past it.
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
        [ClientPropertyName("enableRadioCss")]
        [ExtenderControlProperty]
        public string EnableRadioCss
        {
            // Read-only and constant: the client always receives "enableRadio" whatever RadioCss
            // holds. The disable and text variants below work the same way.
            get { return CSSCLASS_ENABLE_RADIO; }
        }
    
        #endregion
        
        #region	DisableRadioCss

        /// <summary>
        ///	當state為Good, Finished, Solution時,用來改變為Disable的Css
        /// </summary>
        [ClientPropertyName("disableRadioCss")]
        [ExtenderControlProperty]
        public string DisableRadioCss 
        {
            get { return CSSCLASS_DISABLE_RADIO; }
        }
        #endregion

        #region	EnableRadioTextCss

        /// <summary>
        ///	Radio Text Enable Css
        /// </summary>
        [ClientPropertyName("enableRadioTextCss")]
        [ExtenderControlProperty]
        public string EnableRadioTextCss
        {
            get { return CSSCLASS_ENABLE_RADIOTEXT; }
        }

        #endregion

        #region	DisableRadioTextCss

        /// <summary>
        ///	Radio Text Disable Css
        /// </summary>
        [ClientPropertyName("disableRadioTextCss")]
        [ExtenderControlProperty]
        public string DisableRadioTextCss
        {
            get { return CSSCLASS_DISABLE_RADIOTEXT; }
        }

        #endregion

        #region	Initial Css

        /// <summary>
        ///	Init Item Css,當state為Initial時，設定ItemLi的Css
        /// </summary>
        [ClientPropertyName("initialCss")]
        [ExtenderControlProperty]
        public string InitialItemCss {
            get {return _initialCss;}
            set {_initialCss = value;}
        }
       
        #endregion

        #region	Bad Css
            
        /// <summary>
        ///	Answer is Bad時，改變item的Css
        /// </summary>
        [ClientPropertyName("badCss")]
        [ExtenderControlProperty]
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
        [ClientPropertyName("goodCss")]
        [ExtenderControlProperty]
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
        [ClientPropertyName("normalCss")]
        [ExtenderControlProperty]
        public string NormalCss {
            get { return _normalCss; }
            set { _normalCss = value; }
        }
     
        #endregion

        #region	Solution Css

        /// <summary>
        ///	Solution Answer時，改變item的Css
        /// </summary>
        [ClientPropertyName("solutionCss")]
        [ExtenderControlProperty]
        public string SolutionCss {
            get { return _solutionCss; }
            set { _solutionCss = value; }
        }
      
        #endregion

        #region	Finished Css

        /// <summary>
        ///	Finished Answer時，改變item的Css
        /// </summary>
        [ClientPropertyName("finishedCss")]
        [ExtenderControlProperty]
        public string FinishedCss {
            get { return _finishedCss; }
            set { _finishedCss = value; }
        }

        #endregion

        /// <summary>
        ///設定Radio的ID,以Control的ID＋Index 當ID
        /// Javascript會去找這個ID,並改變Disable或Enable
        /// </summary>
        [ClientPropertyName("_radioId")]
        [ExtenderControlProperty]
        public string RadioId
        {
            get
            {
                if (string.IsNullOrEmpty(_radioId))
                {
                    // Built on first read and then cached: ClientID "list_p" and Index 2 give
                    // "list_p_r_2". Later changes to ClientID or Index don't alter it; assigning
                    // null or empty makes the next read rebuild it.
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
        [ClientPropertyName("radioTextId")]
        [ExtenderControlProperty]
        public string RadioTextId
        {
            get
            {
                if (string.IsNullOrEmpty(_radioTextId))
                {
                    // Same scheme with "_t_": ClientID "list_p" and Index 2 give "list_p_t_2".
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
            // Only State is handled; IsSelected and every other property name fall through with no
            // effect.
            switch (args.PropertyName)
            {
                case "State": SetInternalProperities(State); break; //改變State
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
            // A state outside these six leaves Enabled, RadioCss and RadioValueCss as they were.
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
            
            // Initial, Bad and Normal keep the control enabled; Good, Solution and Finished
            // disable it and switch to the disabled radio class.
            Enabled = true;
            _radioCss = CSSCLASS_ENABLE_RADIO;
            // Same string as CSSCLASS_INITIALITEM and CSSCLASS_NORMALITEM, but written as a
            // literal, so editing those constants won't change what Initial assigns here.
            _radioValueCss = "normal";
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
       

        #endregion

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Runs after base.OnPreRender, so ItemCss becomes UnselectItemCss on every pre-render
            // and any ItemCss assigned earlier in the request is overwritten.
            ItemCss = UnselectItemCss;
        }

    }
}
