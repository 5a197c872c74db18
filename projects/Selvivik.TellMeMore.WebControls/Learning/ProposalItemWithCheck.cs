using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The ProposalItemWithCheck for item with check.
    /// </summary>
    [ToolboxData("<{0}:ProposalItemWithCheck runat=server></{0}:ProposalItemWithCheck>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithCheck.Html.ProposalItemWithCheck.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithCheck.Script.ProposalItemWithCheckBehavior.js")]
    public class ProposalItemWithCheck : Proposal
    {
        /// <summary>
        /// css name
        /// </summary>
        private const string CSSCLASS_DISABLE_RADIO = "warning";

        /// <summary>
        /// Cssclass_s the enable_ radio.
        /// </summary>
        private const string CSSCLASS_ENABLE_RADIO = "good";

        /// <summary>
        /// Cssclass_s the disable_ radio.
        /// </summary>
        private const string CSSCLASS_DISABLE_RADIOTEXT = "warning";

        /// <summary>
        /// Cssclass_s the enable_ radio text.
        /// </summary>
        private const string CSSCLASS_ENABLE_RADIOTEXT = "good";

        /// <summary>
        /// Cssclass_selects the item.
        /// </summary>
        private const string CSSCLASS_SELECT_RADIOTEXT = "current";

        /// <summary>
        /// Cssclass_unselects the item.
        /// </summary>
        private const string CSSCLASS_UNSELECT_RADIOTEXT = "enableRadioText";

        /// <summary>
        /// Cssclass_controls the specified id.
        /// </summary>
        private const string CSSCLASS_CONTROL = "selectItem";

        /// <summary>
        /// Cssclass_initial item.
        /// </summary>
        private const string CSSCLASS_INITIALITEM = "initialItem";

        /// <summary>
        /// Cssclass_bad item.
        /// </summary>
        private const string CSSCLASS_BADITEM = "badItem";

        /// <summary>
        /// Cssclass_good item.
        /// </summary>
        private const string CSSCLASS_GOODITEM = "goodItem";

        /// <summary>
        /// Cssclass_normal item.
        /// </summary>
        private const string CSSCLASS_NORMALITEM = "normalItem";

        /// <summary>
        /// Cssclass_solution item.
        /// </summary>
        private const string CSSCLASS_SOLUTIONITEM = "solutionItem";

        /// <summary>
        /// Cssclass_finished item.
        /// </summary>
        private const string CSSCLASS_FINISHEDITEM = "finishedItem";

        /// <summary>
        /// Cssclass_right answer item.
        /// </summary>
        private const string CSSCLASS_RIGHTITEM = "rightAnser";

        /// <summary>
        /// Cssclass_controls the parent control.
        /// </summary>
        private const string CSSCLASS_CONTROL1 = "question";

        /// <summary>
        /// separator of radio id
        /// </summary>
        private const string RadioIDSeparator = "_r_";

        /// <summary>
        /// separator of radio text id
        /// </summary>
        private const string RadioTextIDSeparator = "_t_";

        /// <summary>
        /// css name
        /// </summary>
        private string _controlCSS = CSSCLASS_CONTROL1;

        /// <summary>
        /// use radio css
        /// </summary>
        private string _radioCSS = string.Empty;

        /// <summary>
        /// use radio value css
        /// </summary>
        private string _radioValueCSS = string.Empty;

        /// <summary>
        /// select radio text css
        /// </summary>
        private string _selectRadioTextCss = CSSCLASS_SELECT_RADIOTEXT;

        /// <summary>
        /// unselect radio text css
        /// </summary>
        private string _unselectRadioTextCss = CSSCLASS_UNSELECT_RADIOTEXT;

        /// <summary>
        /// init css
        /// </summary>
        private string _initialCss = CSSCLASS_INITIALITEM;

        /// <summary>
        /// css for bad
        /// </summary>
        private string _badCss = CSSCLASS_BADITEM;

        /// <summary>
        /// css for good
        /// </summary>
        private string _goodCss = CSSCLASS_GOODITEM;

        /// <summary>
        /// css for normal
        /// </summary>
        private string _normalCss = CSSCLASS_NORMALITEM;

        /// <summary>
        /// css for solution
        /// </summary>
        private string _solutionCss = CSSCLASS_SOLUTIONITEM;

        /// <summary>
        /// css for finished
        /// </summary>
        private string _finishedCss = CSSCLASS_FINISHEDITEM;

        /// <summary>
        /// css for right answer
        /// </summary>
        private string _rightCss = CSSCLASS_RIGHTITEM;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProposalItemWithCheck"/> class.
        /// </summary>
        public ProposalItemWithCheck()
        {
            // Restyling follows the base class's PropertyChanged event, so changes made through
            // the base property setters also update the CSS fields here.
            PropertyChanged += Proposal_PropertyChanged;
        }

        /// <summary>
        /// Gets or sets the item LI CSS.
        /// </summary>
        /// <value>The item LI CSS.</value>
        [ClientPropertyName("itemLiCss")]
        [ExtenderControlProperty]
        public string ItemLICss { get; set; }

        /// <summary>
        /// Gets or sets the control CSS.
        /// </summary>
        /// <value>The control CSS.</value>
        public string ControlCss
        {
            get { return _controlCSS; }
            set { _controlCSS = value; }
        }

        /// <summary>
        /// Gets or sets the radio CSS.
        /// </summary>
        /// <value>The radio CSS.</value>
        public string RadioCss
        {
            get { return _radioCSS; }
            set { _radioCSS = value; }
        }

        /// <summary>
        /// Gets or sets the radio value CSS.
        /// </summary>
        /// <value>The radio value CSS.</value>
        public string RadioValueCss
        {
            get { return _radioValueCSS; }
            set { _radioValueCSS = value; }
        }

        /// <summary>
        /// Gets or sets the father control ID.
        /// </summary>
        /// <value>The father control ID.</value>
        [ClientPropertyName("fatherControlID")]
        [ExtenderControlProperty]
        public string FatherControlID { get; set; }
        
        /// <summary>
        /// Gets or sets the father activity ID.
        /// </summary>
        /// <value>The father activity ID.</value>
        [ClientPropertyName("fatherActivityID")]
        [ExtenderControlProperty]
        public string FatherActivityID { get; set; }

        /// <summary>
        /// Gets the enable radio CSS.
        /// </summary>
        /// <value>The enable radio CSS.</value>
        [ClientPropertyName("enableRadioCss")]
        [ExtenderControlProperty]
        public string EnableRadioCss
        {
            get { return CSSCLASS_ENABLE_RADIO; }
        }

        /// <summary>
        /// Gets the disable radio CSS.
        /// </summary>
        /// <value>The disable radio CSS.</value>
        [ClientPropertyName("disableRadioCss")]
        [ExtenderControlProperty]
        public string DisableRadioCss
        {
            get { return CSSCLASS_DISABLE_RADIO; }
        }

        /// <summary>
        /// Gets the enable radio text CSS.
        /// </summary>
        /// <value>The enable radio text CSS.</value>
        [ClientPropertyName("enableRadioTextCss")]
        [ExtenderControlProperty]
        public string EnableRadioTextCss
        {
            get { return CSSCLASS_ENABLE_RADIOTEXT; }
        }

        /// <summary>
        /// Gets the disable radio text CSS.
        /// </summary>
        /// <value>The disable radio text CSS.</value>
        [ClientPropertyName("disableRadioTextCss")]
        [ExtenderControlProperty]
        public string DisableRadioTextCss
        {
            get { return CSSCLASS_DISABLE_RADIOTEXT; }
        }       

        /// <summary>
        /// Gets or sets the select radio text CSS.
        /// </summary>
        /// <value>The select radio text CSS.</value>
        [ClientPropertyName("selectRadioTextCss")]
        [ExtenderControlProperty]
        public string SelectRadioTextCss
        {
            get { return _selectRadioTextCss; }
            set { _selectRadioTextCss = value; }
        }

        /// <summary>
        /// Gets or sets the unselect radio text CSS.
        /// </summary>
        /// <value>The unselect radio text CSS.</value>
        [ClientPropertyName("unselectRadioTextCss")]
        [ExtenderControlProperty]
        public string UnselectRadioTextCss
        {
            get { return _unselectRadioTextCss; }
            set { _unselectRadioTextCss = value; }
        }

        /// <summary>
        /// Gets or sets the initial item CSS.
        /// </summary>
        /// <value>The initial item CSS.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("initialCss")]
        public string InitialItemCss
        {
            get { return _initialCss; }
            set { _initialCss = value; }
        }

        /// <summary>
        /// Gets or sets the bad CSS.
        /// </summary>
        /// <value>The bad CSS.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("badCss")]
        public string BadCss
        {
            get { return _badCss; }
            set { _badCss = value; }
        }

        /// <summary>
        /// Gets or sets the good CSS.
        /// </summary>
        /// <value>The good CSS.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("goodCss")]
        public string GoodCss
        {
            get { return _goodCss; }
            set { _goodCss = value; }
        }

        /// <summary>
        /// Gets or sets the normal CSS.
        /// </summary>
        /// <value>The normal CSS.</value>
        [ClientPropertyName("normalCss")]
        [ExtenderControlProperty]
        public string NormalCss
        {
            get { return _normalCss; }
            set { _normalCss = value; }
        }

        /// <summary>
        /// Gets or sets the solution CSS.
        /// </summary>
        /// <value>The solution CSS.</value>
        [ClientPropertyName("solutionCss")]
        [ExtenderControlProperty]
        public string SolutionCss
        {
            get { return _solutionCss; }
            set { _solutionCss = value; }
        }

        /// <summary>
        /// Gets or sets the finished CSS.
        /// </summary>
        /// <value>The finished CSS.</value>
        [ClientPropertyName("finishedCss")]
        [ExtenderControlProperty]
        public string FinishedCss
        {
            get { return _finishedCss; }
            set { _finishedCss = value; }
        }

        /// <summary>
        /// Gets or sets the right css.
        /// </summary>
        /// <value>The right CSS.</value>
        [ClientPropertyName("rightCss")]
        [ExtenderControlProperty]
        public string RightCss
        {
            get { return _rightCss; }
            set { _rightCss = value; }
        }

        /// <summary>
        /// Gets or sets the radio ID.
        /// </summary>
        /// <value>The radio ID.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("radioID")]
        public string RadioId
        {
            get
            {
                if (string.IsNullOrEmpty(_radioID))
                {
                    // The id is built once and cached on first read, for example ClientID "p1"
                    // with Index 3 gives "p1_r_3". Changing Index or ClientID later does not
                    // change it unless the value is reset to empty.
                    _radioID = ClientID + RadioIDSeparator + Index.ToString(CultureInfo.CurrentUICulture);
                }

                return _radioID;
            }

            set
            {
                _radioID = value;
            }
        }

        /// <summary>
        /// Gets or sets the radio text ID.
        /// </summary>
        /// <value>The radio text ID.</value>
        [ClientPropertyName("radioTextID")]
        [ExtenderControlProperty]
        public string RadioTextId
        {
            get
            {
                if (string.IsNullOrEmpty(_radioTextID))
                {
                    // Cached the same way as RadioId, but with "_t_", so the radio and its text
                    // get different ids for the same Index.
                    _radioTextID = ClientID + RadioTextIDSeparator + Index.ToString(CultureInfo.CurrentUICulture);
                }

                return _radioTextID;
            }

            set
            {
                _radioTextID = value;
            }
        }

        /// <summary>
        /// Defaults to "RadioGroup". It is not sent to the script.
        /// </summary>
        public string RadioName
        {
            get { return _radioName; }
            set { _radioName = value; }
        }        

        /// <summary>
        /// radio name
        /// </summary>
        private string _radioName = "RadioGroup";

        /// <summary>
        /// radio control ID
        /// </summary>
        private string _radioID = string.Empty;

        /// <summary>
        /// radio text control ID
        /// </summary>
        private string _radioTextID = string.Empty;

        /// <summary>
        /// handle the Property Changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Proposal_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "State":
                    // Only State and IsSelected restyle; the other properties that fire the event
                    // fall through without effect.
                    SetInternalProperities(State);
                    break;
                case "IsSelected":
                    // State and selection both write _radioValueCSS, so whichever was set last
                    // decides the text style.
                    SetSelectCss(IsSelected);
                    break;
            }
        }

        /// <summary>
        /// Sets the internal properities.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SetInternalProperities(StateType state)
        {
            switch (state)
            {
                case StateType.Initial:
                    SetInitialCss();
                    break;
                case StateType.Bad:
                    SetBadCss();
                    break;
                case StateType.Good:
                    SetGoodCss();
                    break;
                case StateType.Normal:
                    // Normal is styled the same as Initial here; SetNormalCss is never reached
                    // from this switch.
                    SetInitialCss();
                    break;
                case StateType.Solution:
                    SetSolutionCss();
                    break;
                case StateType.Finished:
                    SetFinishedCss();
                    break;
            }
        }

        /// <summary>
        /// Sets the initial CSS.
        /// </summary>
        private void SetInitialCss()
        {
            // Initial and Bad leave the item enabled so the learner can answer again. Good,
            // Solution and Finished disable it.
            Enabled = true;           
            _radioCSS = CSSCLASS_ENABLE_RADIO;
            _radioValueCSS = CSSCLASS_INITIALITEM;
        }

        /// <summary>
        /// Sets the bad CSS.
        /// </summary>
        private void SetBadCss()
        {
            Enabled = true;            
            _radioCSS = CSSCLASS_ENABLE_RADIO;
            _radioValueCSS = CSSCLASS_BADITEM;
        }

        /// <summary>
        /// Sets the good CSS.
        /// </summary>
        private void SetGoodCss()
        {
            Enabled = false;           
            _radioCSS = CSSCLASS_DISABLE_RADIO;
            _radioValueCSS = CSSCLASS_GOODITEM;
        }

        /// <summary>
        /// Sets the normal CSS.
        /// </summary>
        protected void SetNormalCss()
        {
            Enabled = true;            
            // Unlike the other enabled states, this one pairs Enabled = true with the disabled
            // radio class "warning".
            _radioCSS = CSSCLASS_DISABLE_RADIO;
            _radioValueCSS = CSSCLASS_NORMALITEM;
        }

        /// <summary>
        /// Sets the solution CSS.
        /// </summary>
        private void SetSolutionCss()
        {
            Enabled = false;          
            _radioCSS = CSSCLASS_DISABLE_RADIO;
            _radioValueCSS = CSSCLASS_SOLUTIONITEM;
        }

        /// <summary>
        /// Sets the finished CSS.
        /// </summary>
        private void SetFinishedCss()
        {
            Enabled = false;            
            _radioCSS = CSSCLASS_DISABLE_RADIO;
            _radioValueCSS = CSSCLASS_FINISHEDITEM;
        }

        /// <summary>
        /// Sets the select CSS.
        /// </summary>
        /// <param name="isSelect">if set to <c>true</c> [is select].</param>
        private void SetSelectCss(bool isSelect)
        {
            if (isSelect)
            {
                // The selected and unselected text classes replace the state class, so selecting
                // an item hides its bad, good or other state style until State is set again.
                _radioValueCSS = SelectRadioTextCss;
            }
            else
            {
                _radioValueCSS = UnselectRadioTextCss;
            }
        }
    }
}
