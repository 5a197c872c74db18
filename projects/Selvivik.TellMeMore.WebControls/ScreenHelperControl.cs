using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.Design;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.WebControls.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Utility;
using Selvivik.Web.WebControls;
using System.Text.RegularExpressions;

namespace Selvivik.TellMeMore.WebControls
{
    /// <summary>
    /// This ScreenHelperControl class is designed for screen help purpose.
    /// when user click help button, the screen will display the importent area
    /// then the user will get the information about the areas name and propose.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.ScreenHelper.Html.ScreenHelperControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class ScreenHelperControl : AjaxScriptControlBase
    {
        #region Properties (14)

        /// <summary>
        /// Gets Cssclass.
        /// </summary>
        public override string CssClass
        {
            get
            {
                return GetStateValue<string>("ScreenHelperControlCssclass", string.Empty);
            }
            
            set
            {
                SetStateValue("ScreenHelperControlCssclass", value);
            }
        }

        /// <summary>
        /// Gets the TipText.
        /// </summary>
        public string TipText
        {
            get
            {
                return GetStateValue<string>("TipText", string.Empty);
            }
            
            set
            {
                SetStateValue("TipText", value);
            }
        }
    
        /// <summary>
        /// Gets the TipTitle.
        /// </summary>
        public string TipTitle
        {
            get
            {
                return GetStateValue<string>("TipTitle", string.Empty);
            }
            
            set
            {
                SetStateValue("TipTitle", value);
            }
        }

        /// <summary>
        /// Gets DetailedText.
        /// </summary>
        public string DetailedText
        {
            get
            {
                return GetStateValue<string>("DetailedText", string.Empty);
            }
            
            set
            {
                SetStateValue("DetailedText", value);
            }
        }

        /// <summary>
        /// Gets Text.
        /// </summary>
        public string Text
        {
            get
            {
                string text = GetStateValue<string>("Text", string.Empty);
                // An empty stored text falls back to the localized default, which is written back
                // to state so later reads return it unchanged.
                if (string.IsNullOrEmpty(text))
                {
                    SetStateValue("Text", LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01"));
                }

                return GetStateValue<string>("Text", string.Empty); 
            }
            
            set
            {
                SetStateValue("Text", value);
            }
        }

        /// <summary>
        /// Gets CloseTitle.
        /// </summary>
        public string CloseTitle
        {
            get;
            set;
        }

        private const string HelpExtenderBehaviorID = "ScreenHelperExtender";

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public override string ID
        {
            get
            {
                return base.ID;
            }

            set
            {
                base.ID = value;
                // The behavior id follows the control ID, so several helper controls on one page
                // get distinct client behaviors, for example ID "help" gives
                // "helpScreenHelperExtender".
                helperExtender.BehaviorID = value + HelpExtenderBehaviorID;
            }
        }

        /// <summary>
        /// Gets HelperExtenderId.
        /// </summary>
        public string HelperExtenderId
        {
            get
            {
                // Child controls are built first because Initialization reads this behavior id
                // into the button script.
                EnsureChildControls();

                return helperExtender.BehaviorID;
            }
        }
        
        private readonly Dictionary<string, string> _keyAndId = new Dictionary<string, string>();

        /// <summary>
        /// Gets KeyAndId.
        /// </summary>
        protected Dictionary<string, string> KeyAndId
        {
            get
            {
                return _keyAndId;
            }
        }
        
        /// <summary>
        /// Gets or sets SubActivityId.
        /// </summary>
        public string SubActivityId
        {
            get
            {
                return helperExtender.SubActivityId;
            }
            
            set
            {
                helperExtender.SubActivityId = value;
            }
        }
        
        /// <summary>
        /// Gets CloseWindowJSFunction.
        /// </summary>
        protected string CloseWindowJSFunction
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets HelperExtender.
        /// </summary>
        protected ScreenHelperExtender HelperExtender
        {
            get
            {
                return helperExtender;
            }
        }

        private ScreenHelperExtender helperExtender = new ScreenHelperExtender();

        /// <summary>
        /// Gets HelperButton.
        /// </summary>
        protected SelvivikButton HelpButton
        {
            get
            {
                return _helpButton;
            }
        }

        /// <summary>
        /// Gets InformationPanel.
        /// </summary>
        protected string InformationPanelId
        {
            get
            {
                // The panel id is prefixed with the control ID so that each helper has its own
                // information panel on the page.
                return ID + "screenHelperCtlInformationPanelId";
            }
        }

        /// <summary>
        /// Gets CloseButtonArea.
        /// </summary>
        protected string CloseButtonAreaId
        {
            get
            {
                return "screenHelperCtlCloseButtonAreaId";
            }
        }

        /// <summary>
        /// Gets FlyOutLayerItem.
        /// </summary>
        protected string FlyOutLayerItem
        {
            get
            {
                // A non-empty CssClass becomes a prefix for all derived class names, for example
                // "blue" gives "blueFlyoutLayerItem"; otherwise the fixed default names are used.
                if (!string.IsNullOrEmpty(CssClass))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}FlyoutLayerItem", CssClass);
                }

                return "screenHelperFlyoutLayerItem";
            }
        }
       
        /// <summary>
        /// Gets ScreenLockerArea.
        /// </summary>
        protected string ScreenLockerArea
        {
            get
            {
                if (!string.IsNullOrEmpty(CssClass))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}ScreenLockerArea", CssClass);
                }

                return "screenHelperScreenLockerArea";
            }
        }

        /// <summary>
        /// Gets ScreenLockerItem.
        /// </summary>
        protected string ScreenLockerItem
        {
            get
            {
                if (!string.IsNullOrEmpty(CssClass))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}ScreenLockerItem", CssClass);
                }

                return "screenHelperScreenLockerItem";
            }
        }

        /// <summary>
        /// Gets HighlighterItem.
        /// </summary>
        protected string HighlighterItem
        {
            get
            {
                if (!string.IsNullOrEmpty(CssClass))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}HightLighterItem", CssClass);
                }

                return "screenHelperHightLighterItem";
            }
        }

        /// <summary>
        /// Gets HelpButtonItem.
        /// </summary>
        protected string HelpButtonItem
        {
            get
            {
                if (!string.IsNullOrEmpty(CssClass))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}MoreInfoButtonItem", CssClass);
                }

                return "screenHelperMoreInfoButtonItem";
            }
        }

        #endregion Properties

        #region Fields (1)

        private SelvivikButton _helpButton = new SelvivikButton();

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenHelperControl"/> class.
        /// </summary>
        public ScreenHelperControl()
        {
            _helpButton.ID = "btnHelper";
        }

        #endregion Constructors

        #region Public Methods (1)

        /// <summary>
        /// Registers the area keywords.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="areaClientId">The control id.</param>
        public void RegisterAreaKeywords(string key, string areaClientId)
        {
             // Dictionary.Add throws when the same key is registered twice. Keys must be
             // registered before child controls are created, since the help text is converted only
             // once at that point.
             _keyAndId.Add(key, areaClientId);
        }

        #endregion Public Methods (1)

        #region Private Methods (1)

        /// <summary>
        /// Initializations this instance.
        /// </summary>
        private void Initialization()
        {  
            _helpButton.SetText(Text);
            _helpButton.SetInactiveCssClass(HelpButtonItem);
            _helpButton.SetActive(false);
            // The click calls the client behavior directly and returns false, so pressing the help
            // button never causes a postback.
            _helpButton.Attributes.Add("onclick", string.Format(CultureInfo.CurrentCulture, "$find('{0}').displayHelpInfoWindow();return false;", helperExtender.BehaviorID));
            CloseWindowJSFunction = string.Format(CultureInfo.CurrentCulture, "javascript:$find('{0}').fadeoutHelpWindow();", helperExtender.BehaviorID);
            CloseTitle = LocalizationUtility.GetResourceString("STR_CLOSE");
            CloseWindowJSFunction = string.Format(CultureInfo.CurrentCulture, "javascript:$find('{0}').fadeoutHelpWindow();", helperExtender.BehaviorID);
            Controls.Add(_helpButton);

            // Register the extender for this control
            InitHelpExtender();
            // The area keywords are converted only after the extender's behavior id is set,
            // because the generated anchors embed that id in their mouse handlers.
            ConvertAreaKeyWord();
            
            // The extender is added after the button because its TargetControlID refers to the
            // button's ID.
            Controls.Add(helperExtender);

            // set the property to display help information
            helperExtender.InformationPanelId = InformationPanelId;
        }

        #endregion Private Methods

        #region Protected Methods (1)

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            Initialization();
        }

        #endregion Protected Methods (1)
        
        private void InitHelpExtender()
        {
            helperExtender.TargetControlID = _helpButton.ID;
            helperExtender.HelpWindowId = InformationPanelId;
            helperExtender.FlyOutAreaClass = FlyOutLayerItem;
            helperExtender.ScreenLockerAreaClass = ScreenLockerArea;
            helperExtender.ScreenLockerItemClass = ScreenLockerItem;
            helperExtender.HighlighterClass = HighlighterItem;
            // The button's ClientID is read here after the button has been added to Controls, so
            // it reflects its naming container.
            helperExtender.HelperButtonId = HelpButton.ClientID;
        }
        
        private void ConvertAreaKeyWord()
        {
            string orignalText = DetailedText;
            
            // Pattern : <[[ areaName ][ key_word ]]>
            Regex regex = new Regex(@"\<\[\[[a-zA-Z0-9 ]*\]\[[a-zA-Z0-9]*\]\]\>");

            MatchCollection matchCollection = regex.Matches(orignalText);
            foreach (Match match in matchCollection)
            {
                // Replace swaps every copy of a matched marker at once, so a repeated marker is
                // already gone when its later match comes round and nothing is replaced twice.
                orignalText = orignalText.Replace(match.Value, GenerateKeyword(match.Value));
            }

            DetailedText = orignalText;
        }
        
        private string GenerateKeyword(string value)
        {
            int namePosition = value.IndexOf("<[[", StringComparison.CurrentCulture);
            int idPosition = value.IndexOf("][", StringComparison.CurrentCulture);
            int endTagPosition = value.IndexOf("]]>", StringComparison.CurrentCulture);

            // For "<[[Menu bar][menu]]>" the name begins after the 3-character opener and runs up
            // to "][", which gives "Menu bar"; the key runs from after "][" up to "]]>", which
            // gives "menu".
            string areaName = value.Substring(namePosition + 3, idPosition - namePosition - 3);
            string id = value.Substring(idPosition + 2, endTagPosition - idPosition - 2);

            if (_keyAndId.ContainsKey(id))
            {
                // A registered key links the anchor to the client id of the page area that should
                // be highlighted on hover.
                return helperExtender.GenerateImportantWord(areaName, _keyAndId[id]);
            }

            // if areaname has not been registered, the area will not be highlighted
            return helperExtender.GenerateImportantWord(areaName, string.Empty);
        }
    }

    /// <summary>
    /// help button extender behavior class
    /// </summary>
    [TargetControlType(typeof(Control))]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.ScreenHelperBehavior", "Selvivik.TellMeMore.WebControls.Common.ScreenHelper.Script.ScreenHelperBehavior.js")]
    public class ScreenHelperExtender : AjaxExtenderControlBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenHelperExtender"/> class.
        /// </summary>
        public ScreenHelperExtender()
        {
            // "targetid" is the HTML attribute on each generated anchor that carries the id of the
            // area to highlight; the client script reads it under the name attrTargetId.
            AttributeTargetId = "targetid";
        }

        private string UnregisteredAnchorStyle
        {
            get
            {
                return "unregisteredAnchor";
            }
        }
        
        private string FunctionHighLightRelationalArea
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "$find('{0}').highLightRelationalArea(event);", BehaviorID);
            }
        }
        
        private string FunctionRecoverRelationalArea
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "$find('{0}').recoverRelationalArea();", BehaviorID);
            }
        }

        /// <summary>
        /// Gets or sets the AttributeTargetId.
        /// This is the id of client side html element.
        /// When user hoveres some text, the HTML with the id equal to AttributeTargetId will be highlightted
        /// AttributeTargetId is used to define witch area will be highlightted
        /// </summary>
        /// <value>The AttributeTargetId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("attrTargetId")]
        public string AttributeTargetId
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the SubActivityId.
        /// </summary>
        /// <value>The SubActivityId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("subActivityId")]
        public string SubActivityId
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the HighlighterClass.
        /// </summary>
        /// <value>The HighlighterClass.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("hightLighterDivClass")]
        public string HighlighterClass
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the FlyOutAreaClass.
        /// </summary>
        /// <value>The FlyOutAreaClass.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("flyoutAreaClass")]
        public string FlyOutAreaClass
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the ScreenLockerAreaClass.
        /// </summary>
        /// <value>The ScreenLockerAreaClass.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("screenLockerAreaClass")]
        public string ScreenLockerAreaClass
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the ScreenLockerItemClass.
        /// </summary>
        /// <value>The ScreenLockerItemClass.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("screenLockerItemClass")]
        public string ScreenLockerItemClass
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the HelpWindowId.
        /// </summary>
        /// <value>The HelpWindowId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("helpWindowId")]
        public string HelpWindowId
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the InformationPanel.
        /// </summary>
        /// <value>The InformationPanelId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("informationPanelId")]
        public string InformationPanelId
        {
            get;
            
            set;
        }

        /// <summary>
        /// Gets or sets the HelperButtonId.
        /// This is the id of client side html element.
        /// When user hoveres some text, the HTML with the id equal to HelperButtonId will be highlightted.
        /// HelperButtonId will be used to mark witch one is the ScreenHelperControl itself.
        /// </summary>
        /// <value>The HelperButtonId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("helperButtonId")]
        public string HelperButtonId
        {
            get;
            
            set;
        }

        /// <summary>
        /// Generates the important word.
        /// And add function on its mouseover and mouseout event.
        /// as the method name indicates this control is designed to mark the keyword which will be highlighted.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="targetId">The target id.</param>
        /// <returns>a string of a markup expression which indicates one of the component is significant.</returns>
        public string GenerateImportantWord(string text, string targetId)
        {
            // {0} and {1} form the attribute that names the target area, {4} is the visible text
            // and {5} is the class. The text is inserted without HTML encoding.
            string returnHtml = @"<a {0}=""{1}"" href=""javascript:void(0);"" onmouseover=""{2}"" onmouseout=""{3}"" class=""{5}"">{4}</a>";
            string localClass = string.Empty;
            
            // If the area has not been registered ,then give it the default css
            if (targetId.Length == 0)
            {
                localClass = UnregisteredAnchorStyle;
            }

            return string.Format(CultureInfo.CurrentCulture, returnHtml, AttributeTargetId, targetId, FunctionHighLightRelationalArea, FunctionRecoverRelationalArea, text, localClass);
        }
    }
}
