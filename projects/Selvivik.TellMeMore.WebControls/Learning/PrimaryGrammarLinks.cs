using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Primary grammar links implement function class.
    /// </summary>
    [ToolboxData("<{0}:PrimaryGrammarLinks ID=\"\" runat=\"server\"> </{0}:PrimaryGrammarLinks>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.PrimaryGrammarLinks.Html.PrimaryGrammarLinks.htm", "Selvivik.TellMeMore.WebControls")]
    public class PrimaryGrammarLinks : AjaxScriptControlBase
    {
        /// <summary>
        /// Pop menu button style class.
        /// </summary>
        private const string popupMenuCssClass = "grammarLinksPopUpMenu";

        /// <summary>
        /// Pop up menu control.
        /// </summary>
        private PopupMenu primaryLinkMenu;

        /// <summary>
        /// Primary link extender control.
        /// </summary>
        private GrammarLinksButtonExtender primaryLinkExtender;

        /// <summary>
        /// Link css class pop menu.
        /// </summary>
        private string _linkCssClass = "popMenu";

        /// <summary>
        /// Pop menu control style.
        /// </summary>
        private string _primaryGrammarClass = "primarygrammarbar";

        /// <summary>
        /// Instruction styles.
        /// </summary>
        private string _firstCssClass = "insturctionClass";

        /// <summary>
        /// Initializes a new instance of the PrimaryGrammarLinks class.
        /// </summary>
        public PrimaryGrammarLinks()
        {
            // The children are added in the constructor, so they exist before CreateChildControls
            // and before property set-up in OnPreRender.
            this.primaryLinkExtender = new GrammarLinksButtonExtender();
            this.primaryLinkMenu = new PopupMenu();
            this.PopButton = new SelvivikButton();
            this.Controls.Add(this.primaryLinkExtender);
            this.Controls.Add(this.primaryLinkMenu);
            this.Controls.Add(this.PopButton);
        }

        /// <summary>
        /// Gets or sets the primary link extend client Id.
        /// </summary>
        public string ActivityExtenderId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PrimaryLink dictionary items, kept in the state: the activity controls bind them on the
        /// activity's first load only.
        /// </summary>
        public Collection<Link> PrimaryLinkItems
        {
            get
            {
                return GetStateValue<Collection<Link>>("PrimaryLinkItems", null);
            }

            set
            {
                SetStateValue("PrimaryLinkItems", value);
            }
        }

        /// <summary>
        /// Gets or sets the instruction.
        /// </summary>
        public string Instruction
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the link css clas.
        /// </summary>
        public string LinkCssClass
        {
            get
            {
                return this._linkCssClass;
            }

            set
            {
                this._linkCssClass = value;
            }
        }

        /// <summary>
        /// Gets or sets foundation language title, kept in the state with the items.
        /// </summary>
        public string PrimaryLinkTitle
        {
            get
            {
                return GetStateValue<string>("PrimaryLinkTitle", null);
            }

            set
            {
                SetStateValue("PrimaryLinkTitle", value);
            }
        }

        /// <summary>
        /// Gets or sets the pop menu control style.
        /// </summary>
        public string PrimaryGrammarClass
        {
            get
            {
                return this._primaryGrammarClass;
            }

            set
            {
                this._primaryGrammarClass = value;
            }
        }

        /// <summary>
        /// Gets or sets the new menu item title font style.
        /// </summary>
        public string FirstCssClass
        {
            get
            {
                return this._firstCssClass;
            }

            set
            {
                this._firstCssClass = value;
            }
        }

        /// <summary>
        /// Gets the primary pop menu control.
        /// </summary>
        public PopupMenu PrimaryPopupMenuControl
        {
            get
            {
                return this.primaryLinkMenu;
            }
        }

        /// <summary>
        /// Gets the primary link.
        /// </summary>
        public GrammarLinksButtonExtender PrimaryLinkExtender
        {
            get
            {
                return this.primaryLinkExtender;
            }
        }

        /// <summary>
        /// Gets or sets the pop down button control.
        /// </summary>
        public SelvivikButton PopButton { get; set; }

        /// <summary>
        /// Set instruction text.
        /// </summary>
        /// <param name="text">Instruction text.</param>
        /// <returns>Return no value.</returns>
        public void SetInstruction(string text)
        {
            this.Instruction = text;
        }

        /// <summary>
        /// Set primary link title text.
        /// </summary>
        /// <param name="text">Primary link title text.</param>
        /// <returns>Return no value.</returns>
        public void SetPrimaryLinkTitle(string text)
        {
            this.PrimaryLinkTitle = text;
        }

        /// <summary>
        /// Sets pop button style class value.
        /// </summary>
        /// <param name="text">Button style class.</param>
        /// <returns>Returns no value.</returns>
        public void SetLinkCssClass(string text)
        {
            this._linkCssClass = text;
        }

        /// <summary>
        /// Sets menu item title font style class value.
        /// </summary>
        /// <param name="text">First menu item class.</param>
        /// <returns>Returns no value.</returns>
        public void SetFirstCssClass(string text)
        {
            this._firstCssClass = text;
        }

        /// <summary>
        /// Configuration info of the control.
        /// </summary>
        private void Initialization()
        {
            if (this.PrimaryLinkItems == null)
            {
                return;
            }

            string linkCssClass = string.Empty;
            string rolloverCssClass = string.Empty;
            string selectedCssClass = string.Empty;
            // A single link uses the popUp1 style set; more links, or none, use popUp2.
            if (this.PrimaryLinkItems.Count == 1)
            {
                linkCssClass = "popUp1";
                rolloverCssClass = "popUp1Hover";
                selectedCssClass = "popUp1Selected";
            }
            else
            {
                linkCssClass = "popUp2";
                rolloverCssClass = "popUp2Hover";
                selectedCssClass = "popUp2Selected";
            }

            this.PopButton.StyleMode = SelvivikButtonStyle.CssClassProvidedStyle;
            this.PopButton.NormalStateCssClass = linkCssClass;
            this.PopButton.RolloverStateCssClass = rolloverCssClass;
            this.PopButton.SelectedStateCssClass = selectedCssClass;
            this.PopButton.DisabledStateCssClass = linkCssClass;
            // The button does not navigate; clicks are handled on the client through the extender.
            this.PopButton.SetNavigateHref("javascript:void(0)");
            this.PopButton.Text = this.PrimaryLinkTitle;

            // The menu ID comes from this control's ID, so ID must be set before pre-render.
            this.primaryLinkMenu.ID = this.ID + "pop";
            this.primaryLinkExtender.ActivityExtenderId = this.ActivityExtenderId;
            this.primaryLinkExtender.TargetControlID = this.ID;
            this.primaryLinkExtender.GrammarLinkType = GrammarLinksType.PrimaryLink;
            this.primaryLinkExtender.AssociatedButtonId = this.PopButton.ClientID;
            // Each call adds the three classes again, so calling Initialization twice would add
            // them twice.
            this.primaryLinkExtender.PopButtonCss.Add(linkCssClass);
            this.primaryLinkExtender.PopButtonCss.Add(rolloverCssClass);
            this.primaryLinkExtender.PopButtonCss.Add(selectedCssClass);
            this.primaryLinkMenu.CssClass = PrimaryGrammarLinks.popupMenuCssClass;
            this.primaryLinkMenu.RelativeBerthAimClientId = this.PopButton.ClientID;
            this.primaryLinkMenu.IsSettingMinWidthReferAim = true;
            // This second null check cannot be true after the first one.
            if (this.PrimaryLinkItems == null)
            {
                return;
            }

            foreach (Link item in this.PrimaryLinkItems)
            {
                PopupMenuItem popItem = new PopupMenuItem();
                popItem.Text = item.Title;
                // Throws when a link has no ActivityId value.
                popItem.Value = item.ActivityId.Value;
                // Apostrophes in the title are replaced so the title cannot end the single-quoted
                // JavaScript string; the third argument is always empty.
                popItem.ClientClickedJSFunction = string.Format(
                    CultureInfo.CurrentCulture, 
                    "$find('{0}').MenuItemClick('{1}','{2}','{3}');", 
                    this.primaryLinkExtender.ClientID, 
                    popItem.Text.Replace("'", "&#180;"),
                    popItem.Value,
                    string.Empty);

                this.primaryLinkMenu.Items.Add(popItem);
            }

            this.primaryLinkExtender.PopupMenuClientId = this.primaryLinkMenu.ClientID;
            // With no links the menu stays empty and the bar gets the hidden class.
            if (this.PrimaryLinkItems.Count == 0)
            {
                this._primaryGrammarClass = "primarygrammarhidden";
            }
        }

        /// <summary>
        /// Called by the ASP.NET page framework.
        /// </summary>
        /// <remarks>To create the child controls, invoke the EnsureChildControls method.</remarks>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        /// <summary>
        /// OnPreRender occurs after the Control object is loaded but prior to rendering.
        /// </summary>
        /// <param name="e">No argument.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Set-up runs after the base pre-render, so the properties must be assigned before
            // this stage.
            this.Initialization();
        }
    }
}
