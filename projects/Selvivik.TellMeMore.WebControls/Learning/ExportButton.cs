/*
 * Renders an export button that opens a client-side popup menu with audio and PDA export items.
 * The constructor builds the item collection and the child menu; OnLoad picks tooltip strings and
 * which items are visible from ModeType; CreateChildControls then copies only the visible items
 * into the menu. Because InitMenuControls reads the Visible flags that InitControlProperties sets,
 * the menu reflects the mode only if child controls are created after OnLoad. OnPreRender
 * registers the script descriptors, which send the attributed properties to the client script
 * (modeType, exportItemId, appRootPath, id, menuBehaviorId).
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Utility;
using System.Globalization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    #region Export Button

    /// <summary>
    /// Encapsulates an export button behavior.
    /// </summary>
    [AjaxControlToolkit.ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ExportButton",
        "Selvivik.TellMeMore.WebControls.Learning.AudioAndPDAExports.ExportButton.Script.ExportButton.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.AudioAndPDAExports.ExportButton.Html.ExportButton.htm",
        "Selvivik.TellMeMore.WebControls")]
    public class ExportButton : SelvivikButton
    {
        #region Class-Level Fields

        private const string ExportButtonCssClass = "";
        private const string MenuCssClass = "exportMenu";
        private const string AudioMenuItemCssClass = "";
        private const string PDAMenuItemCssClass = "";

        /// <summary>
        /// Child popup menu owned by this button; it is created once in the constructor and
        /// refilled by InitMenuControls.
        /// </summary>
        private PopupMenu _menu;
        #endregion

        #region Constructors

        /// <summary>
        /// Initialize a new ExportButton instance
        /// </summary>
        public ExportButton()
            : base()
        {
            // The item collection creates and adds the Audio and PDA items itself, so both exist
            // before any mode-specific code touches them.
            this.MenuItems = new ExportMenuItemCollection();

            // The menu is added to Controls here so that it takes part in the button's control
            // life cycle. Its fixed ID gives the ClientID that MenuBehaviorId returns and that the
            // onclick script passes to showMenu.
            _menu = new PopupMenu();
            Controls.Add(_menu);
            _menu.ID = "popupMenuExport";
            _menu.CssClass = MenuCssClass;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The button's tooltip defaults to the generic export title and text. Only FreeModeTheme
        /// and GuidedModeLesson override it. Any ModeType not listed leaves every item's visibility
        /// untouched and its tooltip strings null.
        /// </summary>
        private void InitControlProperties()
        {
            string exportButtonToolTipTitle = null;
            string exportButtonToolTipText = null;

            string audioMenuItemImageCssClass = null;
            string audioMenuItemTooltipTitle = null;
            string audioMenuItemTooltipText = null;

            string pdaMenuItemImageCssClass = null;
            string pdaMenuItemTooltipTitle = null;
            string pdaMenuItemTooltipText = null;
            exportButtonToolTipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_Title");
            exportButtonToolTipText = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_Text");
            // Free modes mark only Audio visible and leave PDA as it was, while guided modes mark
            // both visible. In the free modes the audio and PDA titles both come from the same
            // free-mode audio key.
            switch (this.ModeType)
            {
                case ModeType.FreeMode:
                    MenuItems.Audio.Visible = true;
                    audioMenuItemImageCssClass = null;
                    audioMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Free_Mode");
                    pdaMenuItemImageCssClass = null;
                    pdaMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Free_Mode");
                    break;

                case ModeType.FreeModeTheme:
                    exportButtonToolTipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_FROM_THEMA_WORKSHOP_Title");
                    exportButtonToolTipText = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_FROM_THEMA_WORSHOP_Text");
                    MenuItems.Audio.Visible = true;
                    audioMenuItemImageCssClass = null;
                    audioMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Free_Mode");
                    pdaMenuItemImageCssClass = null;
                    pdaMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Free_Mode");
                    break;

                case ModeType.GuidedMode:
                    MenuItems.Audio.Visible = true;
                    MenuItems.PDA.Visible = true;
                    audioMenuItemImageCssClass = null;
                    audioMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Guided_Mode");
                    pdaMenuItemImageCssClass = null;
                    pdaMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PDA_EXPORT_ITEM_Guided_Mode");
                    break;

                case ModeType.GuidedModeLesson:
                    exportButtonToolTipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_FROM_lESSON_Title");
                    exportButtonToolTipText = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_EXPORT_BUTTON_FROM_LESSON_Text");
                    MenuItems.Audio.Visible = true;
                    MenuItems.PDA.Visible = true;
                    audioMenuItemImageCssClass = null;
                    audioMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_AUDIO_EXPORT_ITEM_Guided_Mode");
                    pdaMenuItemImageCssClass = null;
                    pdaMenuItemTooltipTitle = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PDA_EXPORT_ITEM_Guided_Mode");
                    break;
            }

            // SetActive(false) is called after the inactive CSS class is set, so the button starts
            // in its inactive look.
            this.SetText(LocalizationUtility.GetResourceString("STR_EXPORT_BUTTON"));
            this.SetInactiveCssClass(ExportButtonCssClass);
            this.SetActive(false);

            // Shows the popup menu by the menu's client id, then calls _onClickArrow on this
            // button's client component. Returning false stops the button's own click, for example
            // a postback. The format has only string arguments, so the culture does not change the
            // output.
            this.Attributes["onclick"] = String.Format(CultureInfo.InstalledUICulture,
                "$popupMenuManagerInstance().showMenu('{0}');$find('{1}')._onClickArrow();return false;", 
                MenuBehaviorId, ClientID);

            TooltipControl.SetTooltip(this, exportButtonToolTipTitle, exportButtonToolTipText);
            TooltipControl.SetTooltip(this.MenuItems.Audio, audioMenuItemImageCssClass, audioMenuItemTooltipTitle);
            TooltipControl.SetTooltip(this.MenuItems.PDA, pdaMenuItemImageCssClass, pdaMenuItemTooltipTitle);

            // Each item's client click calls the matching export method on the client component
            // found through this button's ClientID. That component gets exportItemId, modeType and
            // appRootPath from the script descriptors.
            this.MenuItems.Audio.ClientClickedJSFunction = string.Format("$find('{0}').exportAudio()", ClientID);
            this.MenuItems.Audio.IconCssClass = "";
            this.MenuItems.PDA.ClientClickedJSFunction = string.Format("$find('{0}').exportPDA()", ClientID);
            this.MenuItems.PDA.IconCssClass = "";
        }

        /// <summary>
        /// Anchors the menu to this button's client element. The menu is cleared before refilling
        /// so that repeated calls do not add the items twice.
        /// </summary>
        private void InitMenuControls()
        {
            _menu.RelativeBerthAimClientId = this.ClientID;
            _menu.Items.Clear();

            //Show menu items only if they are visible
            foreach (PopupMenuItem menuItem in this.MenuItems)
            {
                // Only visible, non-null items are added, so in free mode the PDA item is left out
                // unless something else made it visible.
                if (menuItem != null && menuItem.Visible)
                {
                    _menu.Items.Add(menuItem);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Depends on HttpContext.Current, so it only works while a request is being processed.
        /// </summary>
        private static string GetWebSiteUrl()
        {
            HttpContext context = HttpContext.Current;
            return CommonUtility.GetWebsiteUrl(context);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the audio and pda menu items of this button.
        /// </summary>
        public ExportMenuItemCollection MenuItems { get; set; }

        /// <summary>
        /// Backing field for ModeType. It decides the branch taken in InitControlProperties and is
        /// also sent to the client as modeType.
        /// </summary>
        ModeType _modeType;
        /// <summary>
        /// Gets or sets the mode type of this export button.
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("modeType")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public ModeType ModeType
        {
            get
            {
                return _modeType;
            }
            set
            {
                _modeType = value;
            }
        }


        string _exportItemId;
        /// <summary>
        /// Gets or sets the id of the item exported by this button.
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("exportItemId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string ExportItemId
        {
            get
            {
                return _exportItemId;
            }
            set
            {
                _exportItemId = value;
            }
        }

        /// <summary>
        /// Gets or sets the applications root path.
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("appRootPath")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string AppRootPath
        {
            // Recomputed from the current request on every read, including when the script
            // descriptors are built.
            get
            {
                    return GetWebSiteUrl();
            }
        }
        /// <summary>
        /// Gets the AJAX "id" of this button.
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("id")]
        [IDReferenceProperty]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string AjaxId
        {
            get { return ClientID; }
        }

        /// <summary>
        /// Gets the AJAX "id" of this button's menu.
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("menuBehaviorId")]
        public string MenuBehaviorId
        {
            get { return _menu.ClientID; }
        }

        /// <summary>
        /// Gets the actual HTML of the menu used by this button.
        /// </summary>
        public string MenuHtml
        {
            // Renders the child menu to a string on every read, so it reflects whatever items
            // InitMenuControls has put in the menu at that point.
            get { return HtmlTemplateUtility.Render(_menu); }
        }

        #endregion
       
        /// <summary>
        /// The base load runs first, then tooltips, item visibility and client click scripts are
        /// set. These must be in place before InitMenuControls filters the items.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitControlProperties();
        }

        /// <summary>
        /// Fills the menu from the visible items once the base child controls exist.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            InitMenuControls();
        }

        /// <summary>
        /// Registering after the base pre-render sends the client properties with the values they
        /// hold once load-time setup is done.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }

    }
    #endregion

    #region ExportMenuItemCollection
    /// <summary>
    /// Encapsulates ExportButton menu items (audio export and PDA export).
    /// </summary>
    public class ExportMenuItemCollection : Collection<PopupMenuItem>
    {
        #region Constructors

        /// <summary>
        /// Initialize a new ExportMenuItemCollection instance
        /// </summary>
        public ExportMenuItemCollection()
            : base()
        {
            // Audio is added before PDA, so enumeration, and therefore menu order, is Audio first.
            // The _type attribute tags each item's element so the two can be told apart. Assigning
            // a new object to Audio or PDA later does not replace the entry already in the
            // collection, which is what InitMenuControls enumerates.
            this.Audio = new PopupMenuItem();
            this.Audio.AddElementAttribute("_type", "adu");
            this.Audio.Text = LocalizationUtility.GetResourceString("STR_EXPORT_AUDIO_ITEM");
            Add(this.Audio);

            this.PDA = new PopupMenuItem();
            this.PDA.AddElementAttribute("_type", "pda");
            this.PDA.Text = LocalizationUtility.GetResourceString("STR_EXPORT_PDA_ITEM");
            Add(this.PDA);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the AudioExportButton
        /// </summary>
        public PopupMenuItem Audio { get; set; }
        /// <summary>
        /// Gets or sets the PdaExportButton
        /// </summary>
        public PopupMenuItem PDA { get; set; }

        #endregion
    }
    #endregion
}
