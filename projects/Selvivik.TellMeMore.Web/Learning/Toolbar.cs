/*
 * Builds a learning-activity toolbar, rendered as a div, with script, translation,
 * pedagogical-tools and video-support buttons. The last three each have an arrow button that opens
 * a popup menu. The constructor creates the menus and item collections. CreateChildControls adds a
 * word-help extender and copies the visible items into the menus. OnLoad sets texts, CSS classes,
 * tooltips and click scripts. OnPreRender syncs the arrows, disables buttons with no usable items,
 * orders the button placeholders and builds the default actions. Properties marked
 * ExtenderControlProperty reach the client component under their ClientPropertyName, and several
 * are only finalized in OnPreRender.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Pairs the control with its client component type and the embedded script that defines it, so
    /// the ClientPropertyName values below are the property names that script receives.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.Toolbar", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Common.Toolbar.Script.Toolbar.js")]
    public class Toolbar : ScriptUserControl
    {
        #region private data

        /// <summary>
        /// Keys into the control's Events list for the two obsolete events below; being static,
        /// every instance uses the same key objects, which only need to be distinct from each
        /// other.
        /// </summary>
        private static object EventGoToNext = new object();
        private static object EventGoToNextDifferent = new object();

        private const string ToolbarLoadedFlag = "__ToolbarLoadedFlag";
        private const string PopupMenuControlCssClass = "popupMenu";

        /// <summary>
        /// Created in CreateChildControls and read in OnPreRender, so OnPreRender relies on child
        /// controls having been created first.
        /// </summary>
        private WordHelpExtender _wordHelpExtender;
        /// <summary>
        /// Explicitly assigned activity control; when it is null, ActivityControl falls back to the
        /// parent.
        /// </summary>
        private Web.Common.IActivityControl _activityControl;

        /// <summary>
        /// Built once in the constructor inside the globalNavigation panel; their ClientIDs go to
        /// the client as menu behavior ids and into the arrow click scripts.
        /// </summary>
        private PopupMenu _translationMenu;
        private PopupMenu _pedagogicalToolsMenu;
        private PopupMenu _videoSupportMenu;

        /// <summary>
        /// Receives the button placeholders in OnPreRender, in the order listed by Buttons.
        /// </summary>
        protected PlaceHolder plhMain;
        protected PlaceHolder plhScript;
        protected SelvivikButton tmmScript;
        protected SelvivikButton tmmScriptArrow;
        protected PlaceHolder plhTranslation;
        protected TranslationButton tmmTranslation;
        protected SelvivikButton tmmTranslationArrow;
        protected PlaceHolder plhPedagogicalTools;
        protected SelvivikButton tmmPedagogicalTools;
        protected SelvivikButton tmmPedagogicalToolsArrow;
        protected PlaceHolder plhVideoSupport;
        protected SelvivikButton tmmVideoSupport;
        protected SelvivikButton tmmVideoSupportArrow;

        /// <summary>
        /// Creates what must exist before markup properties are applied and before child creation:
        /// the three item collections, which InitMenuControls and OnPreRender read, and the popup
        /// panel with its three menus under fixed IDs. It also sets defaults for the close-mode tip
        /// and the bottom mode element, which have public setters, and for WordHelpBehaviorId,
        /// which can only be set here.
        /// </summary>
        public Toolbar() : base(HtmlTextWriterTag.Div)
        {
            this.TranslationMenuItems = new TranslationMenuItemCollection();
            this.PedagogicalToolsMenuItems = new PedagogicalToolsMenuItemCollection();
            this.VideoSupportMenuItems = new VideoSupportMenuItemCollection();

            Panel panelPopup = new Panel();
            this.Controls.Add(panelPopup);
            panelPopup.CssClass = "globalNavigation";

            this._translationMenu = new PopupMenu();
            panelPopup.Controls.Add(this._translationMenu);
            this._translationMenu.ID = "popupMenuTranslation";
            this._translationMenu.CssClass = "inner mainMenu";

            this._pedagogicalToolsMenu = new PopupMenu();
            panelPopup.Controls.Add(this._pedagogicalToolsMenu);
            this._pedagogicalToolsMenu.ID = "popupMenuPedagogicalTools";
            this._pedagogicalToolsMenu.CssClass = "inner mainMenu";

            this._videoSupportMenu = new PopupMenu();
            panelPopup.Controls.Add(this._videoSupportMenu);
            this._videoSupportMenu.ID = "popupMenuVideoSupport";
            this._videoSupportMenu.CssClass = "inner mainMenu";

            this.CloseModeTip = LocalizationUtility.GetResourceString("STR_CLOSE_MODE_ON_WORDS");
            this.WordHelpBehaviorId = "behaviorWordHelp";
            this.ModeBottomElementId = "pnlSubActivity";
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Ordered button types to show; when null, OnPreRender leaves plhMain as it is, and
        /// Translation is removed from it when the activity control has translation turned off.
        /// </summary>
        public SelvivikButtonCollection Buttons { get; set; }

        //Note: This property should be specified in order to accelerate the page loading.
        public Web.Common.IActivityControl ActivityControl
        {
            // Returns the assigned control if any, otherwise the parent cast to IActivityControl,
            // which is null when the parent doesn't implement it. ActivityControlBehaviorId,
            // CreateChildControls and OnPreRender all read members of the result, so one of the
            // two must be available.
            get { return _activityControl ?? (this.Parent as Web.Common.IActivityControl); }
            set { _activityControl = value; }
        }

        public PopupMenu TranslationMenu
        {
            get { return _translationMenu; }
        }

        public PopupMenu PedagogicalToolsMenu
        {
            get { return _pedagogicalToolsMenu; }
        }

        public PopupMenu VideoSupportMenu
        {
            get { return _videoSupportMenu; }
        }

        public SelvivikButton Script
        {
            get { return tmmScript; }
        }

        public TranslationButton Translation
        {
            get { return tmmTranslation; }
        }

        public SelvivikButton PedagogicalTools
        {
            get { return tmmPedagogicalTools; }
        }

        public SelvivikButton VideoSupport
        {
            get { return tmmVideoSupport; }
        }

        #endregion

        #region IScriptControl Members

        [ExtenderControlProperty]
        [ClientPropertyName("activityControlBehaviorId")]
        public string ActivityControlBehaviorId
        {
            get { return this.ActivityControl.ActivityExtender.BehaviorID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptId")]
        public string ScriptClientId
        {
            get { return this.tmmScript.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("translationId")]
        public string TranslationClientId
        {
            get { return this.tmmTranslation.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("pedagogicalToolsId")]
        public string PedagogicalToolsClientId
        {
            get { return this.tmmPedagogicalTools.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("videoSupportId")]
        public string VideoSupportClientId
        {
            get { return this.tmmVideoSupport.ClientID; }
        }

        /// <summary>
        /// The same value becomes the WordHelpExtender's BehaviorID, a div attribute written in
        /// OnPreRender and this client property, so all three agree.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("wordHelpBehaviorId")]
        public string WordHelpBehaviorId { get; private set; }

        [ExtenderControlProperty]
        [ClientPropertyName("translationMenuBehaviorId")]
        public string TranslationPopMenuBehaviorId
        {
            get { return this._translationMenu.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("pedagogicalToolsMenuBehaviorId")]
        public string PedagogicalToolsPopMenuBehaviorId
        {
            get { return this._pedagogicalToolsMenu.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("videoSupportMenuBehaviorId")]
        public string VideoSupportPopMenuBehaviorId
        {
            get { return _videoSupportMenu.ClientID; }
        }

        /// <summary>
        /// Replaceable from markup or code; InitMenuControls copies visible items from whichever
        /// collection is set when child controls are created.
        /// </summary>
        public TranslationMenuItemCollection TranslationMenuItems { get; set; }

        public PedagogicalToolsMenuItemCollection PedagogicalToolsMenuItems { get; set; }

        public VideoSupportMenuItemCollection VideoSupportMenuItems { get; set; }

        /// <summary>
        /// A script fragment; SetDefaultAction appends an onClickArrow call after whatever text is
        /// set here.
        /// </summary>
        [ClientPropertyName("translationDefaultAction")]
        [ExtenderControlProperty]
        public string TranslationDefaultAction { get; set; }

        [ClientPropertyName("pedagogicalToolsDefaultAction")]
        [ExtenderControlProperty]
        public string PedagogicalToolsDefaultAction { get; set; }

        /// <summary>
        /// OnPreRender overwrites the top, left and right ids with ModeBottomElementId, so values
        /// set for these three don't reach the client.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("topElementId")]
        [IDReferenceProperty()]
        public string ModeTopElementId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("bottomElementId")]
        [IDReferenceProperty()]
        public string ModeBottomElementId { get; set; }


        [ExtenderControlProperty]
        [ClientPropertyName("leftElementId")]
        [IDReferenceProperty()]
        public string ModeLeftElementId { get; set; }


        [ExtenderControlProperty]
        [ClientPropertyName("rightElementId")]
        [IDReferenceProperty()]
        public string ModeRightElementId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("closeModeTip")]
        public string CloseModeTip { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("modeTip")]
        public string ModeTip { get; set; }

        /// <summary>
        /// Allows to disable context help on word. Both in view and in update modes
        /// </summary>
        public bool DisableContextualHelpOnWord { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Maps a button type to its placeholder; any value other than the four listed yields null.
        /// </summary>
        private PlaceHolder GetPlaceHolder(ToolbarButtonType type)
        {
            switch (type)
            {
                case ToolbarButtonType.Script:
                    return this.plhScript;
                case ToolbarButtonType.Translation:
                    return this.plhTranslation;
                case ToolbarButtonType.PedagogicalTools:
                    return this.plhPedagogicalTools;
                case ToolbarButtonType.VideoSupport:
                    return this.plhVideoSupport;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Called from OnLoad on every request. Gives each main button its label, an
        /// enabled/disabled CSS class pair and a tooltip, and activates it with IsActiveByDisabled
        /// set. Each arrow except the script arrow calls onClickArrow on this toolbar's client
        /// component with its button's and its menu's client ids. Strings are formatted with the
        /// invariant culture so the scripts don't vary with the request culture.
        /// </summary>
        private void InitControlProperties()
        {
            this.tmmScript.SetText(LocalizationUtility.GetResourceString("STR_DISPLAY_SCRIPT"));
            this.tmmScript.SetCssClass("tutor", "tutorDisabled");
            this.tmmScript.SetActive(true);
            this.tmmScript.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(tmmScript, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SCRIPT_BUTTON_Dialog_Title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SCRIPT_BUTTON_Dialog_Text"));

            this.tmmScriptArrow.SetText(string.Empty);
            // The script arrow has no menu, so its href does nothing when clicked.
            this.tmmScriptArrow.SetNavigateHref("javascript:void(0)");
            this.tmmScriptArrow.SetCssClass("noPop", "noPopDisabled");
            this.tmmScriptArrow.SetActive(true);
            this.tmmScriptArrow.IsActiveByDisabled = true;

            this.tmmTranslation.SetText(LocalizationUtility.GetResourceString("STR_TRANSLATION"));
            this.tmmTranslation.SetCssClass("translation", "translationDisabled");
            this.tmmTranslation.SetActive(true);
            this.tmmTranslation.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(tmmTranslation, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_ALL_THE_TEXT_title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_ALL_THE_TEXT_text"));

            this.tmmTranslationArrow.SetText(string.Empty);
            // With toolbar id tb, button id tb_tmmTranslation and menu id tb_popupMenuTranslation,
            // the href becomes javascript:$find('tb').onClickArrow('tb_tmmTranslation',
            // 'tb_popupMenuTranslation');
            this.tmmTranslationArrow.SetNavigateHref("javascript:" + string.Format(CultureInfo.InvariantCulture, "$find('{0}').onClickArrow('{1}', '{2}');",
                                                                        this.ClientID, tmmTranslation.ClientID, this.TranslationPopMenuBehaviorId));
            this.tmmTranslationArrow.SetCssClass("popArrow", "popArrowDisabled");
            this.tmmTranslationArrow.SetActive(true);
            this.tmmTranslationArrow.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(this.tmmTranslationArrow, null,
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_ARROW"));


            // Word is forced visible on every load, overriding any earlier setting; its click
            // script is the string form of a ClientEventHandler for translateWord with the
            // translation mode tooltip, with "();" appended.
            this.TranslationMenuItems.Word.Visible = true;
            this.TranslationMenuItems.Word.CssClass = "text";
            this.TranslationMenuItems.Word.ClientClickedJSFunction = new ClientEventHandler(this.ClientID, true, "translateWord",
                                    null, LocalizationUtility.GetResourceString("STR_TRANSLATION_MODE_TOOLTIP"), string.Empty).ToString() + "();";
            this.TranslationMenuItems.Text.CssClass = "text";
            this.TranslationMenuItems.Sentence.CssClass = "text";
            this.TranslationMenuItems.Setting.CssClass = "text";

            this.tmmPedagogicalTools.SetText(LocalizationUtility.GetResourceString("STR_PEDAGOGICAL_TOOLS_MENU_TITLE"));
            this.tmmPedagogicalTools.SetCssClass("help", "helpDisabled");
            this.tmmPedagogicalTools.SetActive(true);
            this.tmmPedagogicalTools.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(tmmPedagogicalTools, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PEDAGOGICAL_TOOLS_MENU_Title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PEDAGOGICAL_TOOLS_MENU_Text"));

            this.tmmPedagogicalToolsArrow.SetText(string.Empty);
            this.tmmPedagogicalToolsArrow.SetNavigateHref("javascript:"
                + string.Format(CultureInfo.InvariantCulture, "$find('{0}').onClickArrow('{1}', '{2}');",
                                this.ClientID, this.tmmPedagogicalTools.ClientID, this.PedagogicalToolsPopMenuBehaviorId));
            this.tmmPedagogicalToolsArrow.SetCssClass("popArrow", "popArrowDisabled");
            this.tmmPedagogicalToolsArrow.SetActive(true);
            this.tmmPedagogicalToolsArrow.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(this.tmmPedagogicalToolsArrow, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PEDAGOGICAL_TOOLS_MENU_Title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PEDAGOGICAL_TOOLS_MENU_Text"));
            
            this.PedagogicalToolsMenuItems.Conjugation.CssClass = "text";
            // Each pedagogical item calls a different method on this toolbar's client component
            // (conjugateWord, getWordGrammar, pronounceWord, listenWord), passing the localized
            // mode tooltip and the item's own text as single-quoted arguments.
            this.PedagogicalToolsMenuItems.Conjugation.ClientClickedJSFunction = string.Format(CultureInfo.InvariantCulture,
                "javascript:$find('{0}').conjugateWord('{1}','{2}')", this.ClientID, LocalizationUtility.GetResourceString("STR_CONJUGATE_MODE_TOOLTIP"), this.PedagogicalToolsMenuItems.Conjugation.Text);
            this.PedagogicalToolsMenuItems.Grammar.CssClass = "text";
            this.PedagogicalToolsMenuItems.Grammar.ClientClickedJSFunction = string.Format(CultureInfo.InvariantCulture,
                "javascript:$find('{0}').getWordGrammar('{1}','{2}')", this.ClientID, LocalizationUtility.GetResourceString("STR_GRAMMAR_MODE_TOOLTIP"), this.PedagogicalToolsMenuItems.Grammar.Text);
            this.PedagogicalToolsMenuItems.Pronunciation.CssClass = "text";
            this.PedagogicalToolsMenuItems.Pronunciation.ClientClickedJSFunction = string.Format(CultureInfo.InvariantCulture,
                "javascript:$find('{0}').pronounceWord('{1}','{2}')", this.ClientID, LocalizationUtility.GetResourceString("STR_PRONUNCE_MODE_TOOLTIP"), this.PedagogicalToolsMenuItems.Pronunciation.Text);
            this.PedagogicalToolsMenuItems.PlaySound.CssClass = "text";
            this.PedagogicalToolsMenuItems.PlaySound.ClientClickedJSFunction = string.Format(CultureInfo.InvariantCulture,
                "javascript:$find('{0}').listenWord('{1}','{2}')", this.ClientID, LocalizationUtility.GetResourceString("STR_LISTEN_MODE_TOOLTIP"), PedagogicalToolsMenuItems.PlaySound.Text);

            this.tmmVideoSupport.SetText(LocalizationUtility.GetResourceString("STR_LINKED_VIDEO"));
            this.tmmVideoSupport.SetCssClass("help", "helpDisabled");
            this.tmmVideoSupport.SetActive(true);
            this.tmmVideoSupport.IsActiveByDisabled = true;
            TooltipControl.SetTooltip(tmmVideoSupport, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_LINKED_VIDEO_Title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_LINKED_VIDEO_Text"));

            this.tmmVideoSupportArrow.SetText(string.Empty);
            this.tmmVideoSupportArrow.SetNavigateHref("javascript:"
                + string.Format(CultureInfo.InvariantCulture, "$find('{0}').onClickArrow('{1}', '{2}');",
                                this.ClientID, this.tmmVideoSupport.ClientID, this.VideoSupportPopMenuBehaviorId));
            this.tmmVideoSupportArrow.SetCssClass("popArrow", "popArrowDisabled");
            this.tmmVideoSupportArrow.SetActive(true);
            this.tmmVideoSupportArrow.IsActiveByDisabled = true;

            // Video items only get a CSS class here; no click script is set for them.
            this.VideoSupportMenuItems.FullVideo.CssClass = "text";
            this.VideoSupportMenuItems.PartialVideo.CssClass = "text";
        }

        /// <summary>
        /// Rebuilds each popup menu from its item collection. It anchors the menu to its main
        /// button's client id and clears the menu so repeated calls don't duplicate entries. It
        /// then adds the non-null, visible items in collection order, so with the default
        /// translation items the menu shows Word, Sentence, Text and Setting, minus any hidden.
        /// </summary>
        private void InitMenuControls()
        {
            #region translation
            this._translationMenu.RelativeBerthAimClientId = this.tmmTranslation.ClientID;
            this._translationMenu.Items.Clear();

            foreach (PopupMenuItem item in this.TranslationMenuItems)
            {
                if (item != null && item.Visible)
                {
                    this._translationMenu.Items.Add(item);
                }
            }
            #endregion

            #region pedagogical tools
            this._pedagogicalToolsMenu.RelativeBerthAimClientId = this.tmmPedagogicalTools.ClientID;
            this._pedagogicalToolsMenu.Items.Clear();

            foreach (PopupMenuItem item in this.PedagogicalToolsMenuItems)
            {
                if (item != null && item.Visible)
                {
                    this._pedagogicalToolsMenu.Items.Add(item);
                }
            }
            #endregion

            #region video
            this._videoSupportMenu.RelativeBerthAimClientId = this.tmmVideoSupport.ClientID;
            this._videoSupportMenu.Items.Clear();

            foreach (PopupMenuItem item in this.VideoSupportMenuItems)
            {
                if (item != null && item.Visible)
                {
                    this._videoSupportMenu.Items.Add(item);
                }
            }
            #endregion
        }

        /// <summary>
        /// For each of translation and pedagogical tools, appends a call that opens the matching
        /// popup menu, with true as a third argument, and points the main button's client trigger
        /// at the client getter for that string. String concatenation treats null as empty. A null
        /// TranslationDefaultAction with toolbar id tb, button id tb_t and menu id tb_m gives
        /// $find('tb').onClickArrow('tb_t', 'tb_m', true).
        /// </summary>
        private void SetDefaultAction()
        {
            string temp = this.TranslationDefaultAction;
            this.TranslationDefaultAction = temp
                + @"$find('" + this.ClientID + "').onClickArrow('"
                + this.TranslationClientId + "', '" + this.TranslationPopMenuBehaviorId + "', true)";

            if (!string.IsNullOrEmpty(this.TranslationDefaultAction))
            {
                this.tmmTranslation.ClientTriggerId = this.ClientID;
                this.tmmTranslation.ClientTriggerFunction = "get_translationDefaultAction().eval()";
            }


            temp = this.PedagogicalToolsDefaultAction;
            this.PedagogicalToolsDefaultAction = temp
                + @"$find('" + this.ClientID + "').onClickArrow('"
                + this.PedagogicalToolsClientId + "', '" + this.PedagogicalToolsPopMenuBehaviorId + "', true)";

            if (!string.IsNullOrEmpty(this.PedagogicalToolsDefaultAction))
            {
                this.tmmPedagogicalTools.ClientTriggerId = this.ClientID;
                this.tmmPedagogicalTools.ClientTriggerFunction = "get_pedagogicalToolsDefaultAction().eval()";
            }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Adds the word-help extender, targeting this control's ID and linked to the activity
        /// extender's behavior, then fills the popup menus. Menu contents reflect item visibility
        /// at the moment child controls are created.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this._wordHelpExtender = new WordHelpExtender();
            this.Controls.Add(this._wordHelpExtender);
            this._wordHelpExtender.BehaviorID = this.WordHelpBehaviorId;
            this._wordHelpExtender.TargetControlID = this.ID;
            this._wordHelpExtender.ActivityExtenderId = this.ActivityControl.ActivityExtender.BehaviorID;

            this.InitMenuControls();
        }

        /// <summary>
        /// Handlers are stored in the control's Events list under the static keys; only add and
        /// remove are defined here.
        /// </summary>
        [Obsolete("Please don't use GoToNext event any more, use ActivityInformationArea control instead.")]
        public event EventHandler GoToNext
        {
            add { Events.AddHandler(EventGoToNext, value); }
            remove { Events.RemoveHandler(EventGoToNext, value); }
        }

        [Obsolete("Please don't use GoToNextDifferent event any more, use ActivityInformationArea control instead.")]
        public event EventHandler GoToNextDifferent
        {
            add { Events.AddHandler(EventGoToNextDifferent, value); }
            remove { Events.RemoveHandler(EventGoToNextDifferent, value); }
        }

        /// <summary>
        /// Runs on every request, including postbacks, so texts, classes and click scripts are
        /// recomputed each time.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitControlProperties();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Exposes the word-help behavior id as an HTML attribute on the toolbar div as well as
            // through the client property.
            this.Attributes["wordHelpBehaviorId"] = this.WordHelpBehaviorId;

            this._wordHelpExtender.DisableContextualHelpOnWord = this.DisableContextualHelpOnWord;

            // Each arrow copies its main button's Disabled state, so both halves of a pair show
            // the same state.
            tmmScriptArrow.Disabled = tmmScript.Disabled;
            tmmTranslationArrow.Disabled = tmmTranslation.Disabled;
            tmmPedagogicalToolsArrow.Disabled = tmmPedagogicalTools.Disabled;
            tmmVideoSupportArrow.Disabled = tmmVideoSupport.Disabled;

            // Hides the settings item when no translation mode is visible; since OnLoad makes Word
            // visible, this only applies if Word is hidden again between OnLoad and here.
            if (!this.TranslationMenuItems.Word.Visible
                && !this.TranslationMenuItems.Sentence.Visible
                && !this.TranslationMenuItems.Text.Visible)
            {
                this.TranslationMenuItems.Setting.Visible = false;
            }

            // Counts of each word-help kind on the page; a zero count disables the matching item.
            // Each key must be present, because the dictionary indexer throws KeyNotFoundException
            // for a missing key.
            Dictionary<string, int> info = Web.Common.LearningUtility.GetHelpOnWordInfoOnPage();
            PedagogicalToolsMenuItems.PlaySound.Disable = info["Audio"] == 0;
            PedagogicalToolsMenuItems.Pronunciation.Disable = info["Pronunciation"] == 0;
            PedagogicalToolsMenuItems.Grammar.Disable = info["GrammarLinks"] == 0;
            PedagogicalToolsMenuItems.Conjugation.Disable = info["Conjugation"] == 0;

            // A button and its arrow are disabled when every non-null item in its collection is
            // disabled, including when the collection is empty or holds only nulls. Visibility
            // isn't checked, so one enabled but hidden item keeps the button enabled. For example,
            // if all four counts above are zero and the pedagogical collection has no other
            // enabled item, Pedagogical Tools and its arrow get disabled.
            bool disable = true;
            foreach (PopupMenuItem i in this.TranslationMenuItems)
            {
                if (i != null && !i.Disable)
                {
                    disable = false;
                    break;
                }
            }

            if (disable)
            {
                this.tmmTranslation.Enabled = false;
                this.tmmTranslationArrow.Enabled = false;
            }

            disable = true;
            foreach (PopupMenuItem i in this.PedagogicalToolsMenuItems)
            {
                if (i != null && !i.Disable)
                {
                    disable = false;
                    break;
                }
            }

            if (disable)
            {
                this.tmmPedagogicalTools.Enabled = false;
                this.tmmPedagogicalToolsArrow.Enabled = false;
            }

            disable = true;
            foreach (PopupMenuItem i in this.VideoSupportMenuItems)
            {
                if (i != null && !i.Disable)
                {
                    disable = false;
                    break;
                }
            }

            if (disable)
            {
                this.tmmVideoSupport.Enabled = false;
                this.tmmVideoSupportArrow.Enabled = false;
            }



            if (this.Buttons != null)
            {
                #region build train buttons bar

                // When no learning culture is set, defaults to the first language of the first
                // discipline in the solution.
                if (string.IsNullOrEmpty(UserContext.LearningCulture))
                {
                    UserContext.LearningCulture = BpSolution.Instance.GetDisciplineList()[0].Languages[0];
                }

                if (!this.ActivityControl.TranslationEnabled)
                {
                    this.Buttons.Remove(ToolbarButtonType.Translation);
                }

                // plhMain is cleared and each listed placeholder is made visible and inserted at
                // index i, so page order follows Buttons. For example, [VideoSupport, Script] puts
                // video support first and script second, and placeholders for unlisted types
                // aren't re-added.
                this.plhMain.Controls.Clear();

                for (int i = 0; i < this.Buttons.Count; i++)
                {
                    PlaceHolder ph = this.GetPlaceHolder(this.Buttons[i]);
                    ph.Visible = true;

                    this.plhMain.Controls.AddAt(i, ph);
                }

                #endregion
            }

            this.SetDefaultAction();

            // Top, left and right take the bottom element id, so the client receives the same
            // element for all four mode edges.
            this.ModeTopElementId = this.ModeBottomElementId;
            this.ModeLeftElementId = this.ModeBottomElementId;
            this.ModeRightElementId = this.ModeBottomElementId;

            // Gives the translation button this toolbar's server ID.
            this.tmmTranslation.ToolbarId = this.ID;
        }

        #endregion
    }

    #region menu items

    /// <summary>
    /// Default translation menu items, created and added in the order Word, Sentence, Text,
    /// Setting, which becomes the menu order. Each item's element gets a _type attribute with a
    /// short value that tells the items apart. Text reuses the main translation button's tooltip
    /// strings, and Setting has no tooltip. The properties and the collection entries are separate
    /// references, so assigning a new item to a property doesn't replace the entry the menu is
    /// filled from.
    /// </summary>
    public class TranslationMenuItemCollection : Collection<PopupMenuItem>
    {
        public TranslationMenuItemCollection()
            : base()
        {
            this.Word = new PopupMenuItem();
            this.Word.AddElementAttribute("_type", "word");
            this.Word.Text = LocalizationUtility.GetResourceString("STR_TRANSLATION_word");
            TooltipControl.SetTooltip(this.Word, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_BY_WORDS_title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_BY_WORDS_text"));
            this.Add(this.Word);

            this.Sentence = new PopupMenuItem();
            this.Sentence.AddElementAttribute("_type", "sent");
            this.Sentence.Text = LocalizationUtility.GetResourceString("STR_TRANSLATION_sentence");
            TooltipControl.SetTooltip(this.Sentence, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_BY_SENTENCES_title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_BY_SENTENCES_text"));
            this.Add(this.Sentence);

            this.Text = new PopupMenuItem();
            this.Text.AddElementAttribute("_type", "text");
            this.Text.Text = LocalizationUtility.GetResourceString("STR_TRANSLATION_text");
            TooltipControl.SetTooltip(this.Text, 
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_ALL_THE_TEXT_title"),
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_TRANSLATION_BUTTON_ALL_THE_TEXT_text"));
            this.Add(this.Text);

            this.Setting = new PopupMenuItem();
            this.Setting.AddElementAttribute("_type", "set");
            this.Setting.Text = LocalizationUtility.GetResourceString("STR_TRANSLATION_PARAMETERS");
            this.Add(this.Setting);
        }

        public PopupMenuItem Word { get; set; }

        public PopupMenuItem Sentence { get; set; }

        public PopupMenuItem Text { get; set; }

        public PopupMenuItem Setting { get; set; }
    }

    /// <summary>
    /// Two video items, full then partial, each tagged with its own _type value. They get no
    /// tooltips, and like the translation items, replacing a property leaves the collection entry
    /// unchanged.
    /// </summary>
    public class VideoSupportMenuItemCollection : Collection<PopupMenuItem>
    {
        public VideoSupportMenuItemCollection()
            : base()
        {
            this.FullVideo = new PopupMenuItem();
            this.FullVideo.AddElementAttribute("_type", "fuvd");
            this.FullVideo.Text = LocalizationUtility.GetResourceString("STR_LINKED_VIDEO_complete_video");
            this.Add(this.FullVideo);

            this.PartialVideo = new PopupMenuItem();
            this.PartialVideo.AddElementAttribute("_type", "prvd");
            this.PartialVideo.Text = LocalizationUtility.GetResourceString("STR_LINKED_VIDEO_section");
            this.Add(this.PartialVideo);
        }

        public PopupMenuItem FullVideo { get; set; }

        public PopupMenuItem PartialVideo { get; set; }
    }

    #endregion
}
