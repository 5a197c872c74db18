/*
 * Ajax script control for a templated button carrying text, href, client and server trigger
 * settings and a css class chosen between an active and an inactive class. During PreRender it
 * applies its strategy, a DefaultStrategy if none was set, then the style mode's state class and
 * client mouse handlers, and finally, when IsActiveByDisabled is set, switches active state to
 * match Disabled. A postback to the control raises Click.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Types;
using HtmlTemplateResourceAttribute=Selvivik.Web.HtmlTemplateResourceAttribute;

namespace Selvivik.Web.WebControls
{
    [HtmlTemplateResourceAttribute("Selvivik.Web.WebControls.Button.SelvivikButton.htm", "Selvivik.Web.WebControls")]
    public class SelvivikButton : AjaxScriptControlBase
    {
        ////////////////// Constant Variables
        private const string ServerTriggerClientEventJs = "javascript:__doPostBack('{0}','{1}');";

        /// <summary>
        /// Class names AppendStylingAttributes assigns in AutoStyle mode; the Link variants below
        /// are used in AutoLinkStyle mode.
        /// </summary>
        private const string DEFAULT_NORMAL_STATE_CSS_CLASS = "selvivikButtonDefaultStyle_Normal";

        private const string DEFAULT_DISABLED_STATE_CSS_CLASS = "selvivikButtonDefaultStyle_Disabled";

        private const string DEFAULT_SELECTED_STATE_CSS_CLASS = "selvivikButtonDefaultStyle_Selected";

        private const string DEFAULT_ROLLOVER_STATE_CSS_CLASS = "selvivikButtonDefaultStyle_Rollover";

        private const string DEFAULT_NORMAL_STATE_LINK_CSS_CLASS = "selvivikButtonDefaultLinkStyle_Normal";

        private const string DEFAULT_DISABLED_STATE_LINK_CSS_CLASS = "selvivikButtonDefaultLinkStyle_Disabled";

        private const string DEFAULT_SELECTED_STATE_LINK_CSS_CLASS = "selvivikButtonDefaultLinkStyle_Selected";

        private const string DEFAULT_ROLLOVER_STATE_LINK_CSS_CLASS = "selvivikButtonDefaultLinkStyle_Rollover";

        /// <summary>
        /// Message of the exception thrown when a mode that needs caller-given classes lacks any of
        /// the four.
        /// </summary>
        private const string INCOMPLETE_CSS_SETTINGS_MESSAGE = "You need to set all the css classes in order to use custom style mode.";

        ////////////////// Instance Variable

        // The javascript that sets the class of an element
        private const string SET_CSS_JAVASCRIPT_FORMAT_STR = "javascript:this.className='{0}';";

        private object _tag;

        #region Client Section

        // For switch between different characteristic of button.
        private string activeCss = string.Empty;

        /// <summary>
        /// Class applied by SetActive(false); it starts empty, and an empty value leaves
        /// ButtonCssClass unchanged.
        /// </summary>
        private string inactiveCss = string.Empty;

        // For changing server characteristic.
        private string _buttonCssClass = string.Empty;

        private string _text = string.Empty;

        private string _href = string.Empty;

        #endregion

        /// <summary>
        /// Set through SetStrategy; if still null at PreRender, ApplyStrategy creates a
        /// DefaultStrategy and keeps it.
        /// </summary>
        private SelvivikButtonStrategies.Strategy _strategy;

        #region Click-Event

        public event EventHandler Click;

        #endregion

        private string _clientTriggerId;
        
        private string _clientTriggerFunction;
        
        private string _clientHref;

        /// <summary>
        /// Created once; the property returns this same instance, so callers fill it in place.
        /// </summary>
        private Collection<string> _serverTriggerEventArgs = new Collection<string>();

        private Control _serverTrigger;

        private string _serverTriggerEventName;

        /// <summary>
        /// Space-separated extra tokens; the Disabled setter adds or removes the disabled token
        /// here, and ExtendedAttributes normalises leading spaces.
        /// </summary>
        private string _extendedAttributes = string.Empty;

        private bool _visible = true;

        private SelvivikButtonStyle _styleMode;

        private SiteMapNode _siteMapNode;

        #region Properties

        /// <summary>
        /// Get and Set the ButtonCssClass
        /// </summary>
        protected string ButtonCssClass
        {
            get { return _buttonCssClass; }
            set
            {
                // Empty values are ignored so an unset active or inactive class never clears the
                // current one; a null value would throw on Length.
                if (value.Length > 0)
                {
                    _buttonCssClass = value;
                }
            }
        }

        /// <summary>
        /// Get and Set the buttong disabled, controlling the colour of image.
        /// </summary>
        public bool Disabled
        {
            // Reads the inverse of Enabled, so disabling through Enabled shows here too, though
            // the disabled token is written only by this setter.
            get { return !Enabled; }
            set
            {
                // Any existing " disabled" token is removed first, so at most one is present and
                // only while the button is disabled.
                _extendedAttributes = _extendedAttributes.Replace(" disabled", "") + (value ? " disabled" : "");
                Enabled = !value;
            }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string ControlId
        {
            // ControlId is the control's ID; NavigationBar stores a node Url here and matches
            // clicks by it.
            get { return ID; }
            set { ID = value; }
        }

        /// <summary>
        /// Get And Set the Button text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Href
        {
            get { return _href; }
            set { _href = value; }
        }

        #region ClientTrigger Properties

        /// <summary>
        /// Get and set the ClientTriggerId.
        /// </summary>
        public string ClientTriggerId
        {
            get { return _clientTriggerId; }
            set { _clientTriggerId = value; }
        }

        /// <summary>
        /// JavaScript function name as a string.
        /// </summary>
        public string ClientTriggerFunction
        {
            get { return _clientTriggerFunction; }
            set { _clientTriggerFunction = value; }
        }

        public string ClientHref
        {
            get { return _clientHref; }
            set { _clientHref = value; }
        }

        #endregion

        #region Server Properties

        /// <summary>
        /// Server Trigger control so that event listener can be attached.
        /// </summary>
        public Control ServerTrigger
        {
            get { return _serverTrigger; }
            set { _serverTrigger = value; }
        }

        /// <summary>
        /// Name of the server event.  Currently there is no predefined names in ASP.NET.
        /// </summary>
        public string ServerTriggerEventName
        {
            get { return _serverTriggerEventName; }
            set { _serverTriggerEventName = value; }
        }

        public Collection<string> ServerTriggerEventArgs
        {
            get { return _serverTriggerEventArgs; }
        }
        #endregion

        protected string ExtendedAttributes
        {
            get
            {
                // Null or all-space gives an empty string; otherwise leading spaces collapse to
                // one. Example: "  disabled" becomes " disabled", ready to follow another
                // attribute.
                if (_extendedAttributes == null || _extendedAttributes.TrimStart(' ').Length == 0)
                    return string.Empty;

                return " " + _extendedAttributes.TrimStart(' ');
            }
        }

        public SiteMapNode SiteMapNode
        {
            get { return _siteMapNode; }
            set { _siteMapNode = value; }
        }

        protected string ClientAttribute
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Writes each attribute as key="value" followed by a space. Example: in AutoStyle
                // mode the result includes
                // onmouseover="javascript:this.className='selvivikButtonDefaultStyle_Rollover';"
                // and the other mouse handlers.
                IEnumerator attributeKeys = Attributes.Keys.GetEnumerator();
                while (attributeKeys.MoveNext())
                {
                    stringBuilder.Append(attributeKeys.Current.ToString());
                    stringBuilder.Append("=");
                    stringBuilder.Append("\"");
                    stringBuilder.Append(Attributes[attributeKeys.Current.ToString()]);
                    stringBuilder.Append("\" ");
                }
                return stringBuilder.ToString();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public string Display
        {
            get
            {
                // False yields the inline style display:none; true yields an empty string.
                if (_visible == false)
                {
                    return "display:none";
                }
                else
                {
                    return String.Empty;
                }
            }
        }


        public SelvivikButtonStyle StyleMode
        {
            get { return _styleMode; }
            set { _styleMode = value; }
        }
        
        /// <summary>
        /// The four state classes are read by AppendStylingAttributes; AutoStyle and AutoLinkStyle
        /// overwrite them, and the other styled modes require all four to be set.
        /// </summary>
        public string NormalStateCssClass
        {
            get;
            set;
        }
        
        public string RolloverStateCssClass
        {
            get;
            set;
        }

        public string SelectedStateCssClass
        {
            get;
            set;
        }

        public string DisabledStateCssClass
        {
            get;
            set;
        }

        #endregion

        // public access allows the server click event to be registered programmatically
        public bool IsServerClickRegistered
        {
            // True when any handler is attached to Click.
            get { return Click != null; }
        }

        // this property targets to preserve active state of selvivik button
        // when custom property 'disabled' or normal asp.net '-enabled' is on
        public bool IsActiveByDisabled
        {
            // When set, OnPreRender ends with SetActive(!Disabled), so an enabled button shows its
            // active class and a disabled one its inactive class.
            get;
            set;
        }

        #region Client Method Section

        public void SetText(string text)
        {
            Text = text;
        }

        public void SetActive(bool isActive)
        {
            // Because ButtonCssClass ignores empty values, calling this before the matching class
            // is set leaves the current class in place.
            if (isActive)
            {
                ButtonCssClass = activeCss;
            }
            else
            {
                ButtonCssClass = inactiveCss;
            }
        }

        public void SetNavigateHref(string href)
        {
            Href = href;
        }

        public void SetActiveCssClass(string cssClass)
        {
            activeCss = cssClass;
        }

        public void SetInactiveCssClass(string cssClass)
        {
            inactiveCss = cssClass;
        }

        /// <summary>
        /// Sets both classes without applying either; SetActive applies one of them.
        /// </summary>
        public void SetCssClass(string activeCssClass, string inactiveCssClass)
        {
            activeCss = activeCssClass;
            inactiveCss = inactiveCssClass;
        }

        #endregion

        /// <summary>
        /// The argument is ignored; every postback to this control raises Click with this control
        /// as sender and null event args.
        /// </summary>
        public override void RaisePostBackEvent(string eventArgument)
        {
            if (Click != null)
                Click(this, null);
        }
        
        public void SetStrategy(SelvivikButtonStrategies.Strategy strategy)
        {
            // A null strategy is ignored and the previous one kept.
            if (strategy != null)
            {
                _strategy = strategy;
            }
        }
    
        /// <summary>
        /// If the property StyleMode equals Default then set to normal state,
        /// Or if equals AutoSytle then, all the CSS Classes will be set according
        /// to the relevant constant variables, but if equals CustomStyle, then 
        /// all the CSS Classes must not be null couldn't be empty, or throw
        /// an exception.
        /// </summary>
        protected void AppendStylingAttributes()
        {
            // Default mode, and the modes whose look comes from css alone, leave ButtonCssClass and
            // Attributes untouched.
            if (StyleMode == SelvivikButtonStyle.Default
                || StyleMode == SelvivikButtonStyle.Validation
                || StyleMode == SelvivikButtonStyle.Legacy
                || StyleMode == SelvivikButtonStyle.link
                || StyleMode == SelvivikButtonStyle.Icon_text)
                return;

            // AutoStyle and AutoLinkStyle replace any caller-set state classes with the built-in
            // ones; CustomStyle, Pushbutton, Menu and CssClassProvidedStyle fall through to the
            // check below and need all four set.
            if (StyleMode == SelvivikButtonStyle.AutoStyle)
            {
                NormalStateCssClass = DEFAULT_NORMAL_STATE_CSS_CLASS;
                DisabledStateCssClass = DEFAULT_DISABLED_STATE_CSS_CLASS;
                SelectedStateCssClass = DEFAULT_SELECTED_STATE_CSS_CLASS;
                RolloverStateCssClass = DEFAULT_ROLLOVER_STATE_CSS_CLASS;
            }
            else if(StyleMode == SelvivikButtonStyle.AutoLinkStyle)
            {
                NormalStateCssClass = DEFAULT_NORMAL_STATE_LINK_CSS_CLASS;
                DisabledStateCssClass = DEFAULT_DISABLED_STATE_LINK_CSS_CLASS;
                SelectedStateCssClass = DEFAULT_SELECTED_STATE_LINK_CSS_CLASS;
                RolloverStateCssClass = DEFAULT_ROLLOVER_STATE_LINK_CSS_CLASS;
            }
            else if (string.IsNullOrEmpty(NormalStateCssClass)
                     || string.IsNullOrEmpty(DisabledStateCssClass)
                     || string.IsNullOrEmpty(SelectedStateCssClass)
                     || string.IsNullOrEmpty(RolloverStateCssClass))
            {
                // Thrown from OnPreRender, so a button missing any of the four classes stops the
                // page before rendering.
                throw new SelvivikException(INCOMPLETE_CSS_SETTINGS_MESSAGE);
            }

            // A disabled button gets only the disabled class and no mouse handlers, so it does not
            // react to hover or press.
            if (Disabled)
            {
                ButtonCssClass = DisabledStateCssClass;
                return;
            }

            ButtonCssClass = NormalStateCssClass;
            // The handlers swap className on the client: over and up show rollover, down shows
            // selected, out returns to normal. Example: pressing and releasing over the button
            // goes Rollover, Selected, Rollover.
            Attributes.Add("onmouseover",
                           string.Format(CultureInfo.InvariantCulture,
                                         SET_CSS_JAVASCRIPT_FORMAT_STR,
                                         RolloverStateCssClass));
            Attributes.Add("onmouseout",
                           string.Format(CultureInfo.InvariantCulture,
                                         SET_CSS_JAVASCRIPT_FORMAT_STR,
                                         NormalStateCssClass));
            Attributes.Add("onmousedown",
                           string.Format(CultureInfo.InvariantCulture,
                                         SET_CSS_JAVASCRIPT_FORMAT_STR,
                                         SelectedStateCssClass));
            Attributes.Add("onmouseup",
                           string.Format(CultureInfo.InvariantCulture,
                                         SET_CSS_JAVASCRIPT_FORMAT_STR,
                                         RolloverStateCssClass));
        }

        #region System Events

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        /// <summary>
        /// Apply the button cell's strategy to apply the schenes need to be applied.
        /// Take the chance to add some client attribute
        /// </summary>
        protected void ApplyStrategy()
        {
            // The fallback is created only here, so a strategy passed to SetStrategy before
            // PreRender is the one used.
            if (_strategy == null)
            {
                _strategy = new SelvivikButtonStrategies.DefaultStrategy();
            }

            _strategy.Apply(this);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Order matters: the strategy runs first, the style mode's class and handlers next,
            // and the IsActiveByDisabled switch last, so its active or inactive class replaces the
            // style mode's class whenever that class is non-empty.
            ApplyStrategy();
            AppendStylingAttributes();
            
            if (IsActiveByDisabled) SetActive(!Disabled);
        }

        #endregion
    }
}
