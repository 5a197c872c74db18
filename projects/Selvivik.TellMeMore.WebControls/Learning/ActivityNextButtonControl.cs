/*
 * Renders a "next activity" button, an arrow button that opens a popup navigation menu, and a
 * navigation tip, and turns clicks on them into calls on the attached IActivityControl. On load it
 * styles the two buttons, adds all four child controls, builds the menu items and fills the tip.
 * In Guided mode the menu gets two extra entries, and the client script is told to highlight the
 * second one. At pre-render both buttons are set inactive and the script descriptors are
 * registered, so the client behavior receives the child ClientIDs and CSS values exposed as
 * extender properties. Postbacks from the button or a menu item end up in
 * NavigationMenu_ItemClicked or NextButton_Click.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;

using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The client behavior script and the HTML template are embedded resources, found by these full
    /// resource names.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior",
        "Selvivik.TellMeMore.WebControls.Learning.Common.ActivityNextButton.ActivityNextButtonControl.Script.ActivityNextButtonBehavior.js")]
    [ToolboxData("<{0}:ActivityNextButtonControl runat=server></{0}:ActivityNextButtonControl>")]
    [Themeable(true)]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.ActivityNextButton.ActivityNextButtonControl.Html.ActivityNextButtonControl.html", "Selvivik.TellMeMore.WebControls")]
    public class ActivityNextButtonControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Menu item Ids. SetMenu assigns them and NavigationMenu_ItemClicked compares against
        /// them, so both sides must use the same constants.
        /// </summary>
        private const string MenuItemNextExercise = "MenuItemNextExercise";
        private const string MenuItemNextDifferentActivity = "MenuItemNextDifferentActivity";
        private const string MenuItemNextIncompleteActivity = "MenuItemNextIncompleteActivity";

        /// <summary>
        /// The four child controls live for the whole control's lifetime and are added to Controls
        /// by Initialization on every load.
        /// </summary>
        private readonly SelvivikButton _nextButton = new SelvivikButton();
        private readonly SelvivikButton _nextActivityArrow = new SelvivikButton();
        private readonly NavigationTipsControl _tip = new NavigationTipsControl();
        private readonly PopupMenu _navigationMenu = new PopupMenu();

        /// <summary>
        /// Backing value for Highlight. It is a plain field, so it only lasts for the current
        /// request.
        /// </summary>
        private bool _highlight;

        #region properties

        public string CssClassOfMenu { get; set; }

        public string CssClassOfTip { get; set; }

        public string CssClassOfNextActivityButton { get; set; }

        public string CssClassOfArrowButton { get; set; }

        public string CssClassToolTipWithTitle { get; set; }

        public string CssClassToolTipWithoutTitle { get; set; }

        /// <summary>
        /// The activity that receives the navigation calls. When it is null, both click handlers do
        /// nothing and the Guided-only menu items are not built.
        /// </summary>
        public IActivityControl ActivityInstance { get; set; }

        protected SelvivikButton NextButton
        {
            get { return _nextButton; }
        }

        protected SelvivikButton NextActivityArrow
        {
            get { return _nextActivityArrow; }
        }

        protected PopupMenu NavigationMenu
        {
            get { return _navigationMenu; }
        }

        protected NavigationTipsControl NavigationTip
        {
            get { return _tip; }
        }

        /// <summary>
        /// Properties marked ExtenderControlProperty are passed to the client behavior under their
        /// ClientPropertyName when the descriptors are registered in OnPreRender.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonHighLightCss")]
        public string NextButtonHighLightCss { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("highlightNextTypeActivity")]
        public bool HighlightNextTypeActivity { get; set; }

        /// <summary>
        /// The child ClientIDs are passed through so the client script can find the rendered
        /// button, arrow, menu and tip elements.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonClientId")]
        public string NextButtonClientId
        {
            get { return NextButton.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonArrowHighLightCss")]
        public string NextButtonArrowHighLightCss { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonArrowClientId")]
        public string NextButtonArrowClientId
        {
            get { return NextActivityArrow.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("navigationMenuId")]
        public string NavigationMenuId
        {
            get { return _navigationMenu.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("navigationTipId")]
        public string NavigationTipId
        {
            get { return _tip.ClientID; }
        }

        /// <summary>
        /// Indexes follow the order in which SetMenu adds items. In Guided mode, index 1 is the
        /// next-different-activity item, which exists only in that mode. In every other case the
        /// first item, index 0, is highlighted.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("highlightMenuItemIndex")]
        public string HighlightMenuItemIndex
        {
            get
            {
                if (ActivityInstance != null && ActivityInstance.StartActivityParameter.Mode == NavigationMode.Guided)
                {
                    return "1";
                }

                return "0";
            }
        }

        /// <summary>
        /// The setter applies the highlight or normal inactive CSS to both buttons at once.
        /// SetButton reapplies the same choice during OnLoad, so a value set before load still
        /// takes effect.
        /// </summary>
        public bool Highlight
        {
            get { return _highlight; }

            set
            {
                if (value)
                {
                    NextButton.SetInactiveCssClass(NextButtonHighLightCss);
                    NextActivityArrow.SetInactiveCssClass(NextButtonArrowHighLightCss);
                }
                else
                {
                    NextButton.SetInactiveCssClass(CssClassOfNextActivityButton);
                    NextActivityArrow.SetInactiveCssClass(CssClassOfArrowButton);
                }

                _highlight = value;
            }
        }

        /// <summary>
        /// The tip is anchored to the arrow button, so this returns the same id as
        /// NextButtonArrowClientId.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("tipTargetControlId")]
        public string TipTargetControlId
        {
            get { return NextActivityArrow.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("cssClassOfHighlightMenuItem")]
        public string CssClassOfHighlightMenuItem { get; set; }

        /// <summary>
        /// The cast requires ActivityInstance to be a Control. When no activity is attached, an
        /// empty id is sent.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("activityClientId")]
        public string ActivityClientId
        {
            get { return ActivityInstance != null ? ((Control)ActivityInstance).ClientID : string.Empty; }
        }        
        #endregion   

        #region constructors

        public ActivityNextButtonControl()
        {
        }

        /// <summary>
        /// Sets SkinID for theming. Because the class is Themeable, the skin can supply the CSS
        /// class properties.
        /// </summary>
        public ActivityNextButtonControl(string skinId)
        {
            SkinID = skinId;
        }

        #endregion

        #region methods

        /// <summary>
        /// Chooses the inactive CSS from Highlight, sets localized text and tooltip attributes, and
        /// wires the server click on the main button. The arrow has no server action: its href does
        /// nothing and its onclick asks the client behavior to open the menu.
        /// </summary>
        private void SetButton()
        {
            if (Highlight)
            {
                NextButton.SetInactiveCssClass(NextButtonHighLightCss);
                NextActivityArrow.SetInactiveCssClass(NextButtonArrowHighLightCss);
            }
            else
            {
                NextButton.SetInactiveCssClass(CssClassOfNextActivityButton);
                NextActivityArrow.SetInactiveCssClass(CssClassOfArrowButton);
            }

            NextButton.SetText(LocalizationUtility.GetResourceString("STR_NEXT_ACTIVITY"));
            // The handler is attached on every load; this is what routes a postback click to
            // NextButton_Click.
            NextButton.Click += NextButton_Click;
            NextButton.Attributes.Add("tooltipclass", CssClassToolTipWithTitle);
            NextButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Title"));
            NextButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Text"));
            NextActivityArrow.SetText(string.Empty);
            NextActivityArrow.Attributes.Add("tooltipclass", CssClassToolTipWithTitle);
            NextActivityArrow.SetNavigateHref("javascript:void(0)");
            // $find looks up the client behavior by this control's ClientID, so the behavior has
            // to be registered under that id (see OnPreRender).
            NextActivityArrow.Attributes.Add("onclick", string.Format(CultureInfo.CurrentCulture, "$find('{0}').showNavigationMenu()", ClientID));           
            NextActivityArrow.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_ARROW"));
        }        

        /// <summary>
        /// Sets the menu's id, its left-side anchoring to the next button, its CSS and its click
        /// handler on every load. Items are created only when the menu reports IsFirstTimeLoaded;
        /// on later loads the existing items are left alone.
        /// </summary>
        private void SetMenu()
        {
            _navigationMenu.ID = "navigationMenu";
            // This runs after Initialization in OnLoad, so the ClientID is read while the button
            // is already inside this control's tree.
            _navigationMenu.RelativeBerthAimClientId = NextButton.ClientID;
            _navigationMenu.BerthPosition = BerthPosition.Left;
            _navigationMenu.CssClass = CssClassOfMenu;
            _navigationMenu.ItemClicked += NavigationMenu_ItemClicked;
            
            //create menu
            if (_navigationMenu.IsFirstTimeLoaded)
            {
                // The first item repeats the main button's action. UsePostBack makes a click reach
                // NavigationMenu_ItemClicked on the server.
                PopupMenuItem nextButtonMenu = new PopupMenuItem();
                nextButtonMenu.UsePostBack = true;             
                nextButtonMenu.Id = MenuItemNextExercise;
                nextButtonMenu.Text = LocalizationUtility.GetResourceString("STR_NEXT_ACTIVITY");
                nextButtonMenu.AddElementAttribute("tooltipclass", CssClassToolTipWithTitle);
                nextButtonMenu.AddElementAttribute("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Title"));
                nextButtonMenu.AddElementAttribute("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Text"));
                _navigationMenu.Items.Add(nextButtonMenu);

                // The same Guided check as HighlightMenuItemIndex. Together they keep the
                // highlighted index pointing at the next-different-activity item.
                if (ActivityInstance != null && ActivityInstance.StartActivityParameter.Mode == NavigationMode.Guided)
                {
                    PopupMenuItem nextDifferentMenu = new PopupMenuItem();
                    nextDifferentMenu.UsePostBack = true;
                    nextDifferentMenu.Id = MenuItemNextDifferentActivity;
                    nextDifferentMenu.Text = LocalizationUtility.GetResourceString("STR_NEXT_DIFFERENT_ACTIVITY");                    
                    nextDifferentMenu.AddElementAttribute("tooltipclass", CssClassToolTipWithTitle);
                    nextDifferentMenu.AddElementAttribute("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_DIFFERENT_ACTIVITY_BUTTON_Title"));
                    nextDifferentMenu.AddElementAttribute("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_DIFFERENT_ACTIVITY_BUTTON_ITEM"));
                    _navigationMenu.Items.Add(nextDifferentMenu);

                    PopupMenuItem nextIncompleteActivityMenu = new PopupMenuItem();
                    nextIncompleteActivityMenu.UsePostBack = true;
                    nextIncompleteActivityMenu.Id = MenuItemNextIncompleteActivity;
                    nextIncompleteActivityMenu.Text = LocalizationUtility.GetResourceString("STR_NEXT_ACTIVITY_TO_COMPLETE_BUTTON");
                    nextIncompleteActivityMenu.AddElementAttribute("tooltipclass", CssClassToolTipWithTitle);
                    nextIncompleteActivityMenu.AddElementAttribute("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_TO_COMPLETE_BUTTON_Title"));
                    nextIncompleteActivityMenu.AddElementAttribute("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_TO_COMPLETE_BUTTON_text"));
                    _navigationMenu.Items.Add(nextIncompleteActivityMenu);
                }
                _navigationMenu.IsKeepingRawPosition = true;
            }
        }

        /// <summary>
        /// The tip reuses the tooltip text of the next-different-activity menu item.
        /// </summary>
        private void SetTip()
        {
            _tip.Text = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_DIFFERENT_ACTIVITY_BUTTON_ITEM");
            _tip.CssClass = CssClassOfTip;
        }

        /// <summary>
        /// Adds the children in a fixed order. OnLoad runs this before SetMenu so the ClientIDs
        /// read there reflect the final tree.
        /// </summary>
        private void Initialization()
        {
            Controls.Add(_nextButton);
            Controls.Add(_nextActivityArrow);
            Controls.Add(_tip);
            Controls.Add(_navigationMenu);
        }

        #endregion

        #region events

        /// <summary>
        /// The order matters: styling and handlers first, then adding the children, then building
        /// the menu (which reads NextButton.ClientID), then the tip.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetButton();
            Initialization();
            SetMenu();
            SetTip();
        }        

        /// <summary>
        /// Both buttons are set inactive before base pre-render, so they always render with the
        /// inactive CSS chosen by Highlight.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            _nextButton.SetActive(false);
            _nextActivityArrow.SetActive(false);

            base.OnPreRender(e);

            // Registers the script descriptors so the client behavior is created with the extender
            // property values above.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Dispatches on the clicked item's Id to the matching navigation call on the activity. An
        /// unknown Id, or no attached activity, does nothing.
        /// </summary>
        protected void NavigationMenu_ItemClicked(object sender, PopupMenuClickedEventArgs e)
        {
            if (ActivityInstance == null)
            {
                return;
            }

            if (e.ClickedItem.Id.Equals(MenuItemNextExercise))
            {
                ActivityInstance.NextActivity();
                return;
            }

            if (e.ClickedItem.Id.Equals(MenuItemNextDifferentActivity))
            {
                ActivityInstance.NextDifferentActivity();
                return;
            }

            if (e.ClickedItem.Id.Equals(MenuItemNextIncompleteActivity))
            {
                ActivityInstance.NextIncompleteActivity();
            }
        }

        /// <summary>
        /// Postback handler for the main button, wired in SetButton. It does the same as the first
        /// menu item.
        /// </summary>
        protected void NextButton_Click(object sender, EventArgs e)
        {
            if (ActivityInstance == null)
            {
                return;
            }

            ActivityInstance.NextActivity();
        }

        #endregion
    }
}
