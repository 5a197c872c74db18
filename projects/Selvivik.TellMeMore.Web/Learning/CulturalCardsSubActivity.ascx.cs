/*
 * Shows one cultural card of a learning activity (its image or video, theme, title, keywords, and
 * summary and detailed script texts) and passes client IDs and card data to a client script
 * through ExtenderControlProperty values. The control works under either a single-card activity
 * control or a several-card one. With several cards it also fills two theme popup menus and
 * reloads the selected card on every load and after every menu click. OnLoad calls ReloadData,
 * which for several cards fetches the card through BpCulturalCards and hands it to LoadData;
 * LoadData fills the controls, picks the summary or detailed tab from the user level, and builds a
 * JSON object holding both language versions of each text. OnPreRender then registers the video
 * and sound player scripts from the MediumReference and DefaultSound values that LoadData left,
 * while CurrentLanguage and _isInterfaceLanguage carry the language choice between methods.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Menu = Selvivik.TellMeMore.WebControls.Learning.Menu;
#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.CulturalCardsSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.CulturalCardsSubActivity", @"Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.CulturalCards.CulturalCardsSubActivity.js")]
    public class CulturalCardsSubActivityControl : SubActivityControlBase<SubActivityCulturalCards>
    {
        #region Constants

        /// <summary>
        /// CSS classes for the selected and unselected tab buttons; LoadData applies them, and the
        /// client receives them as currentOption and unCurrentOption.
        /// </summary>
        private const string TabSelected = "current";
        private const string TabUnselected = "normal";

        /// <summary>
        /// Written after each rendered keyword by GetKeywordString.
        /// </summary>
        private const string KeywordSplit = " | ";
        /// <summary>
        /// GetHighlightText wraps each highlighted span of an interface-language script in this
        /// div.
        /// </summary>
        private const string HighlightKeyword = "<div class='bondstyle'>{0}</div>";

        /// <summary>
        /// Filled by RegisterComponentsScript with MediumReference, a fixed number and
        /// DefaultSound.
        /// </summary>
        private const string InitialVideoJavaScriptFormat = "vp_setData('{0}',{1},'{2}',false);";

        /// <summary>
        /// Used as the CSS class of both theme popup menus.
        /// </summary>
        private const string MenuClass = "popMenu";
        private const string DisplayUpClass = "popUp";
        private const string DisplayDownClass = "popDown";
        #endregion Constants

        #region Controls

        protected HtmlGenericControl FilterArea;
        protected Label LabelDisplay;
        protected HtmlGenericControl ShowThemeMenu;
        protected SelvivikLabel lblSelectedTheme;
        protected HtmlInputHidden isInterfaceLanguageHidden;
        protected HtmlGenericControl TabAreaId;
        protected SelvivikButton SummaryCards;
        protected SelvivikButton CompleteCards;
        protected HtmlGenericControl ImageTitle;
        protected Label ImageArea;
        protected Image ThemeImage;
        protected VideoPlayerControlBar VideoPlayerControlBar;
        protected Label ThemeTitle;
        protected Label CulturalCardTitle;
        protected HyperLink LinkToMap;
        protected Label KeywordTitle;
        protected Label KeywordArea;
        protected HtmlAnchor displayButotn;
        protected HtmlGenericControl ScriptHeader;
        protected HtmlGenericControl ScriptText;
        protected HtmlGenericControl ScriptSummaryText;
        protected HtmlGenericControl ScriptCompleteText;
        protected PopupMenu PopupMenuThemes;
        protected PopupMenu PopupMenuThemesT;
        #endregion Controls

        #region Properties


        /// <summary>
        /// The popup menus are positioned against this element, because both binding methods set
        /// their RelativeBerthAimClientId to it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("showThemeMenuId")]
        public string ShowThemeMenuId
        {
            get
            {
                return ShowThemeMenu.ClientID;
            }
        }
        /// <summary>
        /// ActivityControl is typed as object, so the runtime type decides which cast is used; any
        /// type other than CulturalCardActivityControl falls through to the several-card cast.
        /// </summary>
        [ClientPropertyName("headerToolBarID")]
        [ExtenderControlProperty]
        public string HeaderToolBarID
        {
            get
            {
                if (ActivityControl is CulturalCardActivityControl)
                {
                    return (ActivityControl as CulturalCardActivityControl).ClientToolbarId;
                }
                return (ActivityControl as CulturalCardsActivityControl).ClientToolbarId;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("moreInfoButtonID")]
        public string MoreInfoButtonID
        {
            get
            {
                if (ActivityControl is CulturalCardActivityControl)
                {
                    return (ActivityControl as CulturalCardActivityControl).MoreInfoButtonID;
                }
                return (ActivityControl as CulturalCardsActivityControl).MoreInfoButtonID;

            }
        }

        /// <summary>
        /// This hidden field is read back on the server in ThemeItem_Click to set
        /// _isInterfaceLanguage.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("isInterfaceLanguageHiddenID")]
        public string isInterfaceLanguageHiddenID
        {
            get
            {
                return isInterfaceLanguageHidden.ClientID;
            }
        }

        /// <summary>
        /// LoadData sets this from CardType, giving 0 for summary and 1 for complete; it stays 0
        /// when the user level is outside 1 to 10.
        /// </summary>
        [ClientPropertyName("currentCardType")]
        [ExtenderControlProperty]
        public int CurrentCardType { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("hasSound")]
        public bool HasSound { get; set; }

        [ClientPropertyName("displayUpClass")]
        [ExtenderControlProperty]
        public string DisplayUpClassc { get { return DisplayUpClass; } }

        [ClientPropertyName("displayDownClass")]
        [ExtenderControlProperty]
        public string DisplayDownClassc { get { return DisplayDownClass; } }

        [ClientPropertyName("currentOption")]
        [ExtenderControlProperty]
        public string CurrentOption { get { return TabSelected; } }

        [ExtenderControlProperty]
        [ClientPropertyName("unCurrentOption")]
        public string UnCurrentOption { get { return TabUnselected; } }

        [ExtenderControlProperty]
        [ClientPropertyName("imageTitleId")]
        public string ImageTitleId { get { return ImageTitle.ClientID; } }

        [ClientPropertyName("themeTitleId")]
        [ExtenderControlProperty]
        public string ThemeTitleId { get { return ThemeTitle.ClientID; } }

        [ClientPropertyName("culturalCardTitleId")]
        [ExtenderControlProperty]
        public string CulturalCardTitleId { get { return CulturalCardTitle.ClientID; } }

        [ClientPropertyName("summaryCardsId")]
        [ExtenderControlProperty]
        public string SummaryCardsId { get { return SummaryCards.ClientID; } }

        [ClientPropertyName("completeCardsId")]
        [ExtenderControlProperty]
        public string CompleteCardsId { get { return CompleteCards.ClientID; } }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptHeaderId")]
        public string ScriptHeaderId { get { return ScriptHeader.ClientID; } }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptSummaryTextId")]
        public string ScriptSummaryTextId { get { return ScriptSummaryText.ClientID; } }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptCompleteTextId")]
        public string ScriptCompleteTextId { get { return ScriptCompleteText.ClientID; } }

        [ClientPropertyName("selectedThemeLabelId")]
        [ExtenderControlProperty]
        public string SelectedThemeLabelId
        {
            get
            {
                return lblSelectedTheme.ClientID;
            }
        }

        /// <summary>
        /// Set by LoadData to the URL of the card image; it becomes the ThemeImage URL when there
        /// is no sound, and the first argument of vp_setData.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("mediumImageReference")]
        public string MediumReference { get; set; }

        /// <summary>
        /// Set by LoadData only when the card has sound, as is CompleteSound.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("summarySound")]
        public string SummarySound { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("completeSound")]
        public string CompleteSound { get; set; }

        /// <summary>
        /// JSON built by TranslateToJson from a CultrualCardsTranslate object.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("cultrualCardsTranslateInformation")]
        public string CultrualCardsTranslateInformation { get; set; }

        /// <summary>
        /// These two IDs are copied from the popup menus in InitTextInformation.
        /// </summary>
        [ClientPropertyName("themeMenuClientId")]
        [ExtenderControlProperty]
        public string ThemeMenuClientId { get; set; }

        [ClientPropertyName("themeMenuTClientId")]
        [ExtenderControlProperty]
        public string ThemeMenuTClientId { get; set; }

        /// <summary>
        /// The event name sent to the client is the property's own name as a literal.
        /// </summary>
        [ClientPropertyName("tabSelectedEventName")]
        [ExtenderControlProperty]
        public string TabSelectedEventName { get { return "TabSelectedEventName"; } }

        [ClientPropertyName("activityInformationClientId")]
        [ExtenderControlProperty]
        public string ActivityInformationClientId
        {
            get
            {
                // This picks the control type like HeaderToolBarID and MoreInfoButtonID, by the
                // runtime type of the activity control.
                if (!(base.ActivityControl is CulturalCardsActivityControl))
                {
                    return (ActivityControl as CulturalCardActivityControl).ActivityInformationClientId;
                }
                return (ActivityControl as CulturalCardsActivityControl).ActivityInformationClientId;
            }
        }

        [ClientPropertyName("videoControlId")]
        [ExtenderControlProperty]
        public string VideoControlId
        {
            get
            {
                return VideoPlayerControlBar.ClientID;
            }
        }

        /// <summary>
        /// LoadData picks this by user level; it is not set when the level is outside 1 to 10, and
        /// it is written into the vp_setData call.
        /// </summary>
        public string DefaultSound { get; set; }

        /// <summary>
        /// Shared state: the one-argument GetScriptText and GetSentenceText read it, and the
        /// two-argument GetScriptText overwrites it as a side effect.
        /// </summary>
        public LanguageType CurrentLanguage { get; set; }

        private object ActivityControl
        {
            get
            {
                // The base activity control is a CulturalCardsActivityControl (several cards) or a
                // CulturalCardActivityControl (one card). Each "as" cast in this class relies on
                // that pairing.
                return base.ActivityControl is CulturalCardsActivityControl ? (CulturalCardsActivityControl)(object)base.ActivityControl : (CulturalCardActivityControl)(object)base.ActivityControl;
            }
        }

        /// <summary>
        /// Converts the current level ID with Convert.ToInt16 and returns -1 when no level is
        /// available; -1 matches neither level range in LoadData. Each read calls ActivityCatalogue
        /// again.
        /// </summary>
        private int UserLevel
        {
            get
            {
                // get current user level
                SelvivikId level = ActivityCatalogue.GetCurrentLevelId();
                if (level != null)
                {
                    return Convert.ToInt16(level.Value, CultureInfo.CurrentCulture); ;
                }
                return -1;
            }
        }

        /// <summary>
        /// A local copy of the selected card ID, written in ThemeItem_Click, ReloadData and
        /// OnPreRender.
        /// </summary>
        private SelvivikId CurrentCulturalCard { get; set; }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Registers the player resources and then three startup scripts: inserting the video
        /// player at 354 by 316 into VideoPlayerControlBar, setting its data, and inserting the
        /// sound player. It reads MediumReference and DefaultSound, so it has to run after
        /// LoadData, which is why OnPreRender calls it.
        /// </summary>
        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
            string script = string.Format(
                                    CultureInfo.CurrentUICulture,
                                    "vp_insert('{0}','{1}', 354, 316);",
                                    ComponentFilePath.VideoPlayer,
                                    VideoPlayerControlBar.ClientID);
            // A new Guid key makes every call register another script, whereas the fixed
            // "RestoreVideo" key below lets that script be registered only once per type and key.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), script, true);

            string videoScriptFormat = string.Format(CultureInfo.CurrentUICulture, InitialVideoJavaScriptFormat, MediumReference, 3, DefaultSound);
            ScriptManager.RegisterStartupScript(this, GetType(), "RestoreVideo", videoScriptFormat, true);

            script = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// Sets localized button and label texts, and copies the popup menu client IDs into the
        /// properties that are sent to the client.
        /// </summary>
        private void InitTextInformation()
        {
            SummaryCards.SetText(LocalizationUtility.GetResourceString("STR_EASIER_TOPIC"));
            CompleteCards.SetText(LocalizationUtility.GetResourceString("STR_DETAILED_TOPIC"));
            ScriptHeader.InnerHtml = LocalizationUtility.GetResourceString("STR_SCRIPT");
            LinkToMap.Text = LocalizationUtility.GetResourceString("STR_LINKED_CARD_BIS");
            // With "#" as the URL, the link does not navigate to another page.
            LinkToMap.NavigateUrl = "#";
            KeywordTitle.Text = LocalizationUtility.GetResourceString("STR_KEYWORDS");

            ThemeMenuClientId = PopupMenuThemes.ClientID;
            ThemeMenuTClientId = PopupMenuThemesT.ClientID;
            LabelDisplay.Text =  LocalizationUtility.GetResourceString("STR_DISPLAY_SELECTION") + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
        }

        /// <summary>
        /// Fills the course-language theme menu with one item per theme. When no card is selected
        /// yet, it selects the first card of the first theme, so it assumes at least one theme
        /// whose first entry holds a card.
        /// </summary>
        private void BindingThemesItems()
        {
            PopupMenuThemes.CssClass = MenuClass;
            PopupMenuThemes.RelativeBerthAimClientId = ShowThemeMenu.ClientID;
            PopupMenuThemes.Items.Clear();

            CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;

            foreach (Theme theme in control.Themes)
            {
                PopupMenuThemes.Items.Add(Menu.GetThemeMenuItem(theme, LanguageType.CourseLanguage));
            }

            // Whichever of the two binding methods runs first sets the default card; the second
            // then finds it non-null and leaves it alone.
            if (control.CurrentCulturalCard == null)
            {
                control.CurrentCulturalCard = control.Themes[0].CulturalCards[0].Id;
                control.CurrentCulturalCardText = control.Themes[0].CulturalCards[0].Name.Transcriptions[TranscriptionType.WorldTransliteration];
            }
        }

        /// <summary>
        /// The same binding as BindingThemesItems, but with menu item texts in the interface
        /// language.
        /// </summary>
        private void BindingThemesItemsT()
        {
            PopupMenuThemesT.CssClass = MenuClass;
            PopupMenuThemesT.RelativeBerthAimClientId = ShowThemeMenu.ClientID;
            PopupMenuThemesT.Items.Clear();

            CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;

            foreach (Theme theme in control.Themes)
            {
                PopupMenuThemesT.Items.Add(Menu.GetThemeMenuItem(theme, LanguageType.InterfaceLanguage));
            }

            if (control.CurrentCulturalCard == null)
            {
                control.CurrentCulturalCard = control.Themes[0].CulturalCards[0].Id;
                control.CurrentCulturalCardText = control.Themes[0].CulturalCards[0].Name.Transcriptions[TranscriptionType.WorldTransliteration];
            }
        }

        /// <summary>
        /// Handles a click in either theme menu, where the clicked item's Id is the card ID and its
        /// Text becomes the selected-theme label. It stores the card on the activity control and
        /// locally, rebinds the menus and texts, and reloads so that LoadData renders the new card.
        /// </summary>
        protected void ThemeItem_Click(object sender, PopupMenuClickedEventArgs e)
        {
            SelvivikId culturalCardId = new SelvivikId(e.ClickedItem.Id);

            CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;

            control.CurrentCulturalCard = culturalCardId;
            control.CurrentCulturalCardText = e.ClickedItem.Text;
            CurrentCulturalCard = culturalCardId;
            CurrentLanguage = LanguageType.InterfaceLanguage;

            InitializeControlProperties();
            // The hidden field is read before ReloadData because LoadData picks the display
            // language from _isInterfaceLanguage. If the value cannot be parsed, TryParse sets it
            // to false, which selects LanguageType.CourseLanguage.
            Boolean.TryParse(isInterfaceLanguageHidden.Value, out _isInterfaceLanguage);
            ReloadData();
        }

        /// <summary>
        /// Fetches the card for the activity's tracking ID and translation language, renders it
        /// through LoadData, and then records the consultation with BpCulturalCards.
        /// </summary>
        private void GetSubActivityData(SelvivikId subActivityId)
        {
            SubActivityCulturalCards subActivityData = BpCulturalCards.Instance.GetSubActivityDataById(base.ActivityControl.TrackingId, subActivityId, base.ActivityControl.TranslationLanguage);
            LoadData(subActivityData);
            BpCulturalCards.Instance.ConsultSubActivity(new SelvivikId(TrackingId), subActivityId);
        }

        /// <summary>
        /// Renders each keyword as HTML through GetSentenceHTML, so the keywords get the activity's
        /// links, and follows each one with KeywordSplit.
        /// </summary>
        private string GetKeywordString(Collection<Sentence> Keywords)
        {
            StringBuilder keywords = new StringBuilder();

            foreach (Sentence sentence in Keywords)
            {
                keywords.Append(GetSentenceHTML(sentence));
                keywords.Append(KeywordSplit);
            }
            return keywords.ToString().TrimEnd(KeywordSplit[0]);
        }

        /// <summary>
        /// For any language other than the interface language, it returns the translation
        /// unchanged. For the interface language, it rebuilds the transliteration with each
        /// Highlighting range wrapped in the highlight div.
        /// </summary>
        private string GetScriptText(Sentence script)
        {
            string result = GetSentenceText(script);
            if (CurrentLanguage != LanguageType.InterfaceLanguage)
            {
                return result;
            }
            StringBuilder htmlResult = new StringBuilder();
            Highlighting highlighting = null;
            int prevEnd = 0; // current end position in text
            int corners = script.Highlighting.Count; // highlighting number in script
            int prevCornersEnd = 0; // there is total count char in prev hilighting corner

            if (corners > 0)
            {
                // BeginIndex and EndIndex are inclusive positions in the transliterated text. For
                // "a big cat" with one highlight at 2..4, this emits "a ", then the highlight div
                // around "big", then "&nbsp;" for the space at 5, and finally "cat".
                for (int i = 0; i < script.Highlighting.Count; i++)
                {
                    highlighting = script.Highlighting[i];
                    // When a highlight begins at or before prevEnd, the gap is 0 and no plain text
                    // is copied before it.
                    prevCornersEnd = highlighting.BeginIndex - prevEnd > 0 ? highlighting.BeginIndex - prevEnd : 0;//pervCornerEnd now is the count of word between two corner
                    htmlResult.Append(result.Substring(prevEnd, prevCornersEnd));
                    htmlResult.Append(GetHighlightText(result.Substring(highlighting.BeginIndex, highlighting.EndIndex - highlighting.BeginIndex + 1)));
                    prevEnd = highlighting.EndIndex + 1;
                    // A single space right after a highlighted span is written as &nbsp; and
                    // skipped, so the spacing next to the highlight div is kept in the HTML.
                    if (prevEnd < result.Length && result.Substring(prevEnd, 1).Equals(" "))
                    {
                        htmlResult.Append("&nbsp;");
                        prevEnd++;
                    }
                    // The text after the last highlight is appended only once, after the final
                    // range has been processed.
                    if ((i == script.Highlighting.Count - 1))
                    {
                        htmlResult.Append(result.Substring(prevEnd));
                    }
                }
            }
            else
            {
                htmlResult.Append(result);
            }
            // Trimming removes leading or trailing spaces left over from the source text.
            return htmlResult.ToString().Trim();
        }

        /// <summary>
        /// This overload sets CurrentLanguage, and the new value remains for any later one-argument
        /// GetScriptText or GetSentenceText call.
        /// </summary>
        private string GetScriptText(Sentence script, LanguageType type)
        {
            CurrentLanguage = type;
            return GetScriptText(script);
        }

        private string GetHighlightText(string word)
        {
            return string.Format(CultureInfo.CurrentCulture, HighlightKeyword, word);
        }

        /// <summary>
        /// Builds the links delegate lazily from the activity extender if ReloadData or OnPreRender
        /// has not built it yet.
        /// </summary>
        private string GetSentenceHTML(Sentence sentence)
        {
            if (linkMethod == null)
            {
                linkMethod = base.ActivityControl is CulturalCardsActivityControl ? new SetLinksMethod((ActivityControl as CulturalCardsActivityControl).ActivityExtender.SetLinks) : new SetLinksMethod((ActivityControl as CulturalCardActivityControl).ActivityExtender.SetLinks);
            }

            return LearningUtility.GetSentenceHtml(sentence, base.ActivityControl.TranslationLanguage, linkMethod);
        }

        /// <summary>
        /// Chooses the text by CurrentLanguage: the world transliteration for the interface
        /// language, otherwise the translation.
        /// </summary>
        private string GetSentenceText(Sentence sentence)
        {
            string result = string.Empty;
            if (CurrentLanguage == LanguageType.InterfaceLanguage)
            {
                sentence.Transcriptions.TryGetValue(TranscriptionType.WorldTransliteration, out result);
            }
            else
            {
                result = sentence.Translation;
            }
            return result;
        }

        /// <summary>
        /// The same choice as the overload above, but driven by the type argument, and
        /// CurrentLanguage is left untouched.
        /// </summary>
        private string GetSentenceText(Sentence sentence, LanguageType type)
        {
            string result = string.Empty;
            if (type == LanguageType.InterfaceLanguage)
            {
                sentence.Transcriptions.TryGetValue(TranscriptionType.WorldTransliteration, out result);
            }
            else
            {
                result = sentence.Translation;
            }
            return result;
        }

        /// <summary>
        /// JavaScriptSerializer writes the public properties of the object as a JSON object.
        /// </summary>
        private string ToJson(object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }

        /// <summary>
        /// Each text is stored twice, with the interface-language version in the plain property and
        /// the course-language version in the T-suffixed one. The last GetScriptText call passes
        /// CourseLanguage, so CurrentLanguage is left as CourseLanguage afterwards.
        /// </summary>
        private void TranslateToJson(SubActivityCulturalCards subActivity)
        {
            CultrualCardsTranslate cultrualCardsTranslate = new CultrualCardsTranslate();
            //Title
            cultrualCardsTranslate.CulturalCardTitle = GetSentenceText(subActivity.Title, LanguageType.InterfaceLanguage);
            cultrualCardsTranslate.CulturalCardTitleT = GetSentenceText(subActivity.Title, LanguageType.CourseLanguage);

            cultrualCardsTranslate.DetailInformation = GetScriptText(subActivity.DetailedText, LanguageType.InterfaceLanguage);
            cultrualCardsTranslate.DetailInformationT = GetScriptText(subActivity.DetailedText, LanguageType.CourseLanguage);

            cultrualCardsTranslate.SummaryInformation = GetScriptText(subActivity.Introduction, LanguageType.InterfaceLanguage);
            cultrualCardsTranslate.SummaryInformationT = GetScriptText(subActivity.Introduction, LanguageType.CourseLanguage);

            cultrualCardsTranslate.ThemeTitle = GetSentenceText(subActivity.Theme, LanguageType.InterfaceLanguage);
            cultrualCardsTranslate.ThemeTitleT = GetSentenceText(subActivity.Theme, LanguageType.CourseLanguage);

            cultrualCardsTranslate.ImageTitle = GetSentenceText(subActivity.TipText, LanguageType.InterfaceLanguage);
            cultrualCardsTranslate.ImageTitleT = GetSentenceText(subActivity.TipText, LanguageType.CourseLanguage);


            CultrualCardsTranslateInformation = ToJson(cultrualCardsTranslate);
        }

        /// <summary>
        /// Rebuilds the links delegate and, with several cards, fetches and renders the current
        /// card again; with a single card nothing further is loaded here.
        /// </summary>
        private void ReloadData()
        {
            // Help-on-word information from an earlier load is cleared, except on the first load.
            if (!IsFirstTimeLoaded)
            {
                LearningUtility.ClearHelpOnWordInfoOnPage();
            }

            // The delegate is rebuilt on every load so it always points at the extender of the
            // current activity control.
            linkMethod = base.ActivityControl is CulturalCardsActivityControl ?
               new SetLinksMethod((ActivityControl as CulturalCardsActivityControl).ActivityExtender.SetLinks) :
               new SetLinksMethod((ActivityControl as CulturalCardActivityControl).ActivityExtender.SetLinks);


            // with several cards (CulturalCardsActivityControl), page state doesn't work, so reload data
            if (base.ActivityControl is CulturalCardsActivityControl)
            {
                CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;
                // The assignment inside the argument updates the local CurrentCulturalCard before
                // the card is fetched.
                GetSubActivityData(CurrentCulturalCard = control.CurrentCulturalCard);
            }
        }

        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Shows the theme filter and binds both menus only for the several-card control, then sets
        /// the localized texts for both kinds of control. ThemeItem_Click also calls it to rebind
        /// after a selection.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            if (base.ActivityControl is CulturalCardsActivityControl)
            {
                // The theme filter only appears with several cards, the only activity control
                // that holds Themes.
                FilterArea.Visible = true;
                BindingThemesItems();
                BindingThemesItemsT();
            }
            else
            {
                FilterArea.Visible = false;
            }
            InitTextInformation();
        }

        /// <summary>
        /// The card is loaded before base.OnLoad runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ReloadData();
            base.OnLoad(e);
        }

        /// <summary>
        /// Makes sure the links delegate exists and, with several cards, shows the selected card's
        /// text in the theme label; it then registers the player scripts from the values LoadData
        /// set.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (base.ActivityControl is CulturalCardsActivityControl)
            {
                CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;

                linkMethod = linkMethod ?? new SetLinksMethod(control.ActivityExtender.SetLinks);

                CurrentCulturalCard = control.CurrentCulturalCard;
                lblSelectedTheme.Text = control.CurrentCulturalCardText;
            }
            else
            {
                CulturalCardActivityControl control = ActivityControl as CulturalCardActivityControl;

                linkMethod = linkMethod ?? new SetLinksMethod(control.ActivityExtender.SetLinks);
            }

            RegisterComponentsScript();

            // call OnPreRender on parent object
            base.OnPreRender(e);
        }
        #endregion Protected Methods

        #region Public Methods
        /// <summary>
        /// Renders one card into the controls and exposes its data to the client. With a single
        /// card it records the consultation through BpCulturalCard using the card's Index. It then
        /// picks image or video by HasSound, picks the tab by user level, and fills the texts in
        /// the language chosen by _isInterfaceLanguage.
        /// </summary>
        public void LoadData(SubActivityCulturalCards subActivity)
        {
            // With several cards the consultation is recorded by GetSubActivityData through
            // BpCulturalCards, so it is skipped here to avoid recording it twice.
            if (!(base.ActivityControl is CulturalCardsActivityControl))
            {
                BpCulturalCard.Instance.ConsultSubActivity(new SelvivikId(TrackingId), subActivity.Index);
            }

            MediumReference = MediumUtility.GetMediumUrlAddress(subActivity.Image);
            HasSound = subActivity.HasSound;
            // A card with sound shows the video player instead of the image, hides the script
            // text, sets the image title to 352px wide, and shows the display button.
            if (HasSound)
            {
                ImageArea.Visible = false;
                ThemeImage.Visible = false;
                VideoPlayerControlBar.Visible = true;
                ScriptText.Style["display"] = "none";
                ImageTitle.Style["width"] = "352px";

                SummarySound = MediumUtility.GetMediumUrlAddress(subActivity.Introduction.Audio);
                CompleteSound = MediumUtility.GetMediumUrlAddress(subActivity.DetailedText.Audio);
                displayButotn.Style["display"] = "block";
            }
            else
            {
                ImageArea.Visible = true;
                ThemeImage.ImageUrl = MediumReference;
                ThemeImage.Visible = true;
                VideoPlayerControlBar.Visible = false;
                displayButotn.Style["display"] = "none";
                ScriptText.Style["display"] = "block";
                ImageTitle.Style["width"] = string.Empty;
            }

            // For example, level 2 selects the summary tab, CurrentCardType 0 and SummarySound,
            // while level 5 selects the complete tab, 1 and CompleteSound. A level of 0, -1 or
            // above 10 changes none of these.
            if (UserLevel >= 1 && UserLevel <= 3)
            {
                CurrentCardType = Convert.ToInt16(CardType.Summary, CultureInfo.CurrentCulture);
                ScriptCompleteText.Style["display"] = "none";
                SummaryCards.SetInactiveCssClass(TabSelected);
                CompleteCards.SetInactiveCssClass(TabUnselected);
                DefaultSound = this.SummarySound;

            }
            else if (UserLevel >= 4 && UserLevel <= 10)
            {
                CurrentCardType = Convert.ToInt16(CardType.Complete, CultureInfo.CurrentCulture);
                ScriptSummaryText.Style["display"] = "none";
                SummaryCards.SetInactiveCssClass(TabUnselected);
                CompleteCards.SetInactiveCssClass(TabSelected);
                DefaultSound = CompleteSound;
            }

            // _isInterfaceLanguage starts as true, so the interface language is used unless
            // ThemeItem_Click has read false from the hidden field.
            LanguageType type = _isInterfaceLanguage ? LanguageType.InterfaceLanguage : LanguageType.CourseLanguage;
            SummaryCards.SetActive(false);
            CompleteCards.SetActive(false);
            // This uses the one-argument overload, so the tip text follows CurrentLanguage as set
            // by earlier calls, not type.
            ImageTitle.InnerHtml = GetSentenceText(subActivity.TipText);
            ThemeTitle.Text = GetSentenceText(subActivity.Theme, type);
            CulturalCardTitle.Text = GetSentenceText(subActivity.Title, type);
            KeywordArea.Text = GetKeywordString(subActivity.Keywords);
            ScriptSummaryText.InnerHtml = GetScriptText(subActivity.Introduction, type);
            ScriptCompleteText.InnerHtml = GetScriptText(subActivity.DetailedText, type);
            TranslateToJson(subActivity);

            // Both branches make the same two calls, and differ only in the cast needed to reach
            // them.
            if (ActivityControl is CulturalCardActivityControl)
            {
                CulturalCardActivityControl control = ActivityControl as CulturalCardActivityControl;

                // show help
                control.SetHelpInfoOnScreen(subActivity.Instruction, subActivity.HasSound);

                // set client toolbar id
                ToolBarControlId = control.ClientToolbarId;
            }
            else
            {
                CulturalCardsActivityControl control = ActivityControl as CulturalCardsActivityControl;

                // show help
                control.SetHelpInfoOnScreen(subActivity.Instruction, subActivity.HasSound);
                // set client toolbar id
                ToolBarControlId = control.ClientToolbarId;
            }
        }
        #endregion Public Methods

        #region Private Field
        /// <summary>
        /// Set only in ThemeItem_Click; on any other load it keeps its initial true.
        /// </summary>
        private Boolean _isInterfaceLanguage = true;
        /// <summary>
        /// The delegate that GetSentenceHTML passes to LearningUtility to add links to sentence
        /// HTML.
        /// </summary>
        private SetLinksMethod linkMethod { get; set; }
        #endregion
        /// <summary>
        /// Numeric values that LoadData converts into CurrentCardType for the client.
        /// </summary>
        private enum CardType
        {
            Summary = 0,
            Complete = 1
        }

        /// <summary>
        /// Holds the card texts that ToJson serializes into CultrualCardsTranslateInformation. Each
        /// property ending in T holds the course-language version of the property before it.
        /// </summary>
        [Serializable]
        class CultrualCardsTranslate
        {
            public String ImageTitle { get; set; }
            public String ImageTitleT { get; set; }
            public String ThemeTitle { get; set; }
            public String ThemeTitleT { get; set; }
            public String CulturalCardTitle { get; set; }
            public String CulturalCardTitleT { get; set; }
            public String SummaryInformation { get; set; }
            public String SummaryInformationT { get; set; }
            public String DetailInformation { get; set; }
            public String DetailInformationT { get; set; }
        }
    }
}
