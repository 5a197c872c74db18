/*
 * Server control for one answer choice that tracks only a text element ID, with no radio ID, and
 * whose class follows the inherited State. Proposal_PropertyChanged, attached in the constructor,
 * sends State changes through SetInternalProperities to one Set...Css method, which sets Enable
 * and RadioValueCss. IsSelected changes are matched but do nothing. Properties marked
 * ExtenderControlProperty go to the client script under their ClientPropertyName: the state
 * classes, the even and odd disabled-selected classes and the text ID built from ClientID and
 * Index. OnPreRender resets ItemCss to UnselectItemCss.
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
    /// The template and script are embedded resources named by these strings, so the names must
    /// match the resource paths in the assembly.
    /// </summary>
    [HtmlTemplateResourceAttribute(@"Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithoutRadio.Html.ProposalItemWithoutRadio.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithoutRadio.Script.ProposalItemWithoutRadio.js")]
    [System.Web.UI.ToolboxData("<{0}:ProposalItemWithoutRadio runat=server></{0}:ProposalItemWithoutRadio>")]
    public class ProposalItemWithoutRadio : Proposal
    {
        
        #region Init CSSClass const

        /// <summary>
        /// Initial and Normal share "normal", so those two states produce the same RadioValueCss.
        /// </summary>
        private const string CSSCLASS_INITIALITEM = "normal";
        private const string CSSCLASS_BADITEM = "bad";
        private const string CSSCLASS_GOODITEM = "good";
        private const string CSSCLASS_NORMALITEM = "normal";
        private const string CSSCLASS_SOLUTIONITEM = "solution";
        private const string CSSCLASS_FINISHEDITEM = "otheranswer";
        /// <summary>
        /// Reach the client only through EvenDisableSelectedCss and OddDisableSelectedCss; nothing
        /// in this class applies them on the server.
        /// </summary>
        private const string CSSCLASS_EVENDISABLESELECTEDITEM = "evendisableselected";
        private const string CSSCLASS_ODDDISABLESELECTEDITEM = "odddisableselected";

        /// <summary>
        /// Placed between ClientID and Index to build RadioTextId.
        /// </summary>
        private const string RadioTextIDSeparator = "_t_";

        #endregion

        #region Init CSSClass attribute

        //Radio的CSSClass
        //由內部設定
        private string _radioValueCss = string.Empty;

        //標題Radio的CSSClass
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
        private string _evenDisableSelectedCss = CSSCLASS_EVENDISABLESELECTEDITEM;
        private string _oddDisableSelectedCss = CSSCLASS_ODDDISABLESELECTEDITEM;

        //由內部設定radio的ID
        private string _radioTextId = string.Empty;

        #endregion

        #region	Constructors

        public ProposalItemWithoutRadio()
        {
            // Attached before State is assigned, so if that setter raises PropertyChanged the
            // initial class is already applied by the handler.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Proposal_PropertyChanged);
            State = StateType.Initial;
            // The handler matches IsSelected but does nothing with it, so this assignment sets no
            // CSS here.
            IsSelected = false;
           
        }
	    #endregion

        # region Public Properties

        /// <summary>
        /// 設定ItemLi的Css
        /// </summary>
        public string ItemCss { get; set; }


        /// <summary>
        /// radio value
        /// </summary>
        public string RadioValueCss
        {
            // Overwritten by the next State change, so a value set here doesn't last past it.
            get { return _radioValueCss; }
            set { _radioValueCss = value; }
        }

        #region	Initial Css

        /// <summary>
        ///	Init Item Css,當state為Initial時，設定ItemLi的Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("initialCss")]
        public string InitialItemCss {
            get { return _initialCss; }
            set { _initialCss = value; }
        }
        #endregion

        #region	Bad Css

        /// <summary>
        ///	Bad Css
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
        ///Good Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("goodCss")]
        public string GoodCss
        {
            get { return _goodCss; }
            set { _goodCss = value; }
        }

        #endregion

        #region Normal Css

        /// <summary>
        /// Normal Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("normalCss")]
        public string NormalCss {
            get { return _normalCss; }
            set { _normalCss = value; }
        }
     
        #endregion

        #region	Solution Css

        /// <summary>
        ///	Solution Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionCss")]
        public string SolutionCss {
            get { return _solutionCss; }
            set { _solutionCss = value; }
        }
      
        #endregion

        #region	Finished Css

        /// <summary>
        ///	Finished Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("finishedCss")]
        public string FinishedCss {
            get { return _finishedCss; }
            set { _finishedCss = value; }
        }
        #endregion

        #region	Even Disable Selected Css

        /// <summary>
        ///	Even Disable Selected Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("evenDisableSelectedCss")]
        public string EvenDisableSelectedCss
        {
            get { return _evenDisableSelectedCss; }
            set { _evenDisableSelectedCss = value; }
        }

        #endregion

        #region	Odd Disable Selected Css

        /// <summary>
        ///	Odd Disable Selected Css
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("oddDisableSelectedCss")]
        public string OddDisableSelectedCss
        {
            get { return _oddDisableSelectedCss; }
            set { _oddDisableSelectedCss = value; }
        }
        #endregion

        /// <summary>
        /// 設定Radio的ID,以Control的ID＋fitem的Index 當ID
        /// Javascript會去找這個ID,並改變CssClass
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("radioTextId")]
        public string RadioTextId
        {
            get
            {
                // Built on first read and then cached: ClientID "list_p" and Index 2 give
                // "list_p_t_2". Later changes to ClientID or Index don't alter it; assigning null
                // or empty makes the next read rebuild it.
                if (string.IsNullOrEmpty(_radioTextId))
                {
                    _radioTextId = ClientID + RadioTextIDSeparator + Index.ToString(CultureInfo.CurrentCulture);
                }
                return _radioTextId;
            }
            set { _radioTextId = value; }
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
            // Only State leads to any work; unmatched property names are ignored.
            switch (args.PropertyName)
            {
                case "State":
                    SetInternalProperities(State);
                    break; //改變State
                // Matched but empty, so selection never changes RadioValueCss in this class.
                case "IsSelected":
                    break;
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
            // A state outside these six leaves Enable and RadioValueCss as they were.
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
            // Only Initial and Normal set Enable to true; Bad, Good, Solution and Finished all set
            // it to false.
            this.Enable = true;
            _radioValueCss = CSSCLASS_INITIALITEM;
        }
        /// <summary>
        /// Bad Css
        /// </summary>
        private void SetBadCss()
        {
            this.Enable = false;
            _radioValueCss = CSSCLASS_BADITEM;
        }
        /// <summary>
        /// Good Css
        /// </summary>
        private void SetGoodCss()
        {
            this.Enable = false;
            _radioValueCss = CSSCLASS_GOODITEM;
        }
        /// <summary>
        /// Normal Css
        /// </summary>
        private void SetNormalCss()
        {
            this.Enable = true;
            _radioValueCss = CSSCLASS_NORMALITEM;
        }
        /// <summary>
        /// Solution Css
        /// </summary>
        private void SetSolutionCss()
        {
            this.Enable = false;
            _radioValueCss = CSSCLASS_SOLUTIONITEM;
        }
        /// <summary>
        /// Finished Css
        /// </summary>
        private void SetFinishedCss()
        {
            this.Enable = false;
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
