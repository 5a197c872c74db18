using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The inactive and plain button classes are the same value, "contextButton".
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextDropDownMenu.ContextDropDownMenu.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextDropDownMenu.ContextDropDownMenu.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:ContextDropDownMenu runat=server></{0}:ContextDropDownMenu>")]
    public class ContextDropDownMenu : AjaxScriptControlBase
    {
        /// <summary>
        /// CSS class of the context button menu style        
        /// </summary>
        private const string CSSCLASS_CONTEXT_BUTTON = "contextButton";

        /// <summary>
        /// CSS class of the "active" context button menu style        
        /// </summary>
        private const string CSSCLASS_ACTIVE_BUTTON = "contextButtonSL";

        /// <summary>
        /// CSS class of the "inactive" context button menu style
        /// </summary>
        private const string CSSCLASS_INACTIVE_BUTTON = "contextButton";
        
        /// <summary>
        /// CSS class of the "rollover" context button menu style
        /// </summary>
        private const string CSSCLASS_ROLLOVER_BUTTON = "contextButtonRO";

        public ContextDropDownMenu()
        {
            // The button is created in the constructor, so AudioImageId can read its ClientID at
            // any time.
            ContextButton = new SelvivikButton();
            Controls.Add(ContextButton);
        }

        [ExtenderControlProperty]
        [ClientPropertyName("inactiveButtonCss")]
        public string InactiveButtonCss
        {
            get { return CSSCLASS_INACTIVE_BUTTON; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("activeButtonCss")]
        public string ActiveButtonCss
        {
            get { return CSSCLASS_ACTIVE_BUTTON; }
        }

        [ClientPropertyName("rollOverButtonCss")]
        [ExtenderControlProperty]
        public string RolloverButtonCss
        {
            get { return CSSCLASS_ROLLOVER_BUTTON; }
        }

        public string TooltipCss { get; set; }

        /// <summary>
        /// This property has a public setter. Replacing the button after construction leaves the
        /// original still in Controls.
        /// </summary>
        public SelvivikButton ContextButton { get; set; }
        

        /// <summary>
        /// Returns the client-type id of this location on DOM
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }
        
        /// <summary>
        /// Returns the client-type id of the audio image
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("audioImageId")]
        public string AudioImageId
        {
            get { return ContextButton.ClientID; }
        }


        /// <summary>
        /// Gets or sets the display text of the context button
        /// </summary>
        public string ContextButtonText { get; set; }

        /// <summary>
        /// Gets or sets the visibility of this control
        /// </summary>
        [ClientPropertyName("visible")]
        [ExtenderControlProperty]
        public bool VisibleControl { get; set; }

        public string VisibleString
        {
            get
            {
                if (VisibleControl)
                    return "visible";
                else
                    return "hidden";
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The button is configured on every pre-render: text, inactive class, inactive start
            // state, tooltip attributes and a link that does nothing.
            ContextButton.Text = this.ContextButtonText;
            ContextButton.SetInactiveCssClass(InactiveButtonCss);
            ContextButton.SetActive(false);
            // Attributes.Add appends an attribute, so if it runs again on the same instance the
            // same key gets a second entry.
            ContextButton.Attributes.Add("tooltipclass", TooltipCss);
			// The tooltip title and text come from localized resources, looked up on each request.
			ContextButton.Attributes.Add("tooltiptitle",
				LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_CONTEXT_BUTTON_TITLE"));
			ContextButton.Attributes.Add("tooltiptext",
				LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_CONTEXT_BUTTON_TEXT"));
			// A link that goes nowhere, so clicks are handled only by the client script.
			ContextButton.SetNavigateHref("javascript:void(0)");
            // The button is set up before base pre-render and descriptor registration, so both see
            // the final values.
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }

        
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
            
        }



    }

}
