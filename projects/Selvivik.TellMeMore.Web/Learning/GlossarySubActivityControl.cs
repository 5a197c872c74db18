/*
 * Builds the server side of a glossary sub-activity and passes element ids, text templates and the
 * initial selection to a client-side script component through attribute-marked properties.
 * InitializeControlProperties switches on the parent activity's type. Glossary mode sets up speed
 * search, a family menu, a level menu and an alphabet list. Free mode sets up only a family menu
 * and alphabet, and only when lexical families exist. Key vocabulary mode hides every search
 * panel. Each generated menu or letter handler calls back into the client component, found by
 * $find with this control's ClientID. Init methods also set CurrentFamilyId and CurrentLevelId as
 * side effects.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// GlossarySubActivityControl
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.GlossarySubActivity",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Glossary.GlossarySubActivity.js")]
    [CallbackProcessor(
        "Selvivik.TellMeMore.Web.Learning.GlossarySubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    public class GlossarySubActivityControl : SubActivityControlBase<SubActivityGlossary>
    {
        /// <summary>
        /// Filled with the family tree by InitFamilySubmenu and positioned relative to
        /// btnAdvancedSearchFamily, in Glossary mode and in free mode when families exist.
        /// </summary>
        protected PopupMenu menuFamily;

        /// <summary>
        /// Filled by InitLevelList only in Glossary mode; in the other modes it stays empty and
        /// LevelMenuId stays null.
        /// </summary>
        protected PopupMenu menuLevel;

        /// <summary>
        /// Hidden with display:none in free mode and key vocabulary mode, so speed search is shown
        /// only in Glossary mode.
        /// </summary>
        protected HtmlGenericControl pnlSpeedSearch;

        protected TextBox tbxSpeedSearch;
        protected SelvivikButton btnSpeedSearch;

        /// <summary>
        /// Holds the family and level buttons; hidden in key vocabulary mode and in free mode
        /// without lexical families.
        /// </summary>
        protected HtmlGenericControl pnlAdvancedSearch;
        protected HtmlGenericControl pnlAdvancedSearchCondition;

        protected SelvivikLabel lblDisplay;

        protected SelvivikButton btnAdvancedSearchFamily;
        protected SelvivikLabel lblAnd;
        protected SelvivikButton btnAdvancedSearchLevel;

        protected SelvivikButton btnAdvancedSearch;

        protected SelvivikLabel lblSearchCondition;

        /// <summary>
        /// Starts with visibility:hidden when the alphabet is built, which keeps its layout space;
        /// uses display:none when the mode has no letter search.
        /// </summary>
        protected HtmlGenericControl pnlLetters;
        /// <summary>
        /// A Literal renders no tag of its own, so InitAlphabetList writes a complete ul into its
        /// Text and reuses its ClientID as the ul id.
        /// </summary>
        protected Literal lstInitial;
        protected SelvivikLabel lblInitialWordsCount;

        /// <summary>
        /// Receives an empty div in every mode; the div uses this Literal's ClientID, which is
        /// passed to the client as VocabularyListId.
        /// </summary>
        protected Literal lstVocabulary;

        protected SoundPlayerCtrl tmmSoundPlayer;

        #region Private methods

        //Initialize the alphabet list
        private void InitAlphabetList(Collection<string> alphabet)
        {
            // Builds the letter index as raw HTML rather than child controls, so ids and handlers
            // are spelled out in the format strings.
            string liFormat = "<li id='{0}'>{1}</li>";
            string ulFormat = "<ul id='{0}' class='{1}'>{2}</ul>";
            StringBuilder sb = new StringBuilder();

            // The first entry is an empty li with class hover. Moving the mouse off it hides it,
            // and clicking it calls clickLetter on the client component.
            string tempMOo = "<li class='hover' onmouseout='{0}' onclick = '{1}'></li>";
            string tempLi1 = "this.style.visibility = \"hidden\"";
            string tempLi2 = "$find(\"" + ClientID + "\").clickLetter()";

            sb.Append(string.Format(tempMOo, tempLi1, tempLi2));
                      
            // The "all" entry's id ends in "|" with nothing after it, while letters get their
            // zero-based index. For a ClientID of "g_lstInitial" and alphabet {A, B}, the ids are
            // "g_lstInitial|", "g_lstInitial|0" and "g_lstInitial|1".
            sb.Append(string.Format(liFormat, lstInitial.ClientID + "|" + string.Empty,
                                    LocalizationUtility.GetResourceString("STR_SELECTION_ALL")));
            for (int i = 0; i < alphabet.Count; i++)
            {
                sb.Append(string.Format(liFormat, lstInitial.ClientID + "|" + i,
                                        alphabet[i]));
            }
            // An empty alphabet still yields the hover item and the "all" item.
            lstInitial.Text = string.Format(ulFormat, lstInitial.ClientID, "alphIndex", sb.ToString());
        }

        //Initialize the level list
        private void InitLevelList(Collection<LibraryLevelName> levels)
        {
            // One menu item per level, in the collection's order; the click handler passes the
            // level's integer enum value and its display name.
            PopupMenuItem item;
            foreach (LibraryLevelName level in levels)
            {
                item = new PopupMenuItem();
                item.Text = level.LevelName;
                // Double and single quotes in the name are backslash-escaped so the name stays one
                // string literal inside the generated script.
                item.ClientClickedJSFunction = "$find(\"" + ClientID + "\").setCurrentLevel(" + (int)level.LibraryLevel +
                                               ", \"" + level.LevelName.Replace("\"", "\\\"").Replace("'", "\\'") + "\")";
                menuLevel.Items.Add(item);

                // The Beginner level becomes the initial selection: the level button shows its
                // name and CurrentLevelId takes its value. If no Beginner level exists,
                // CurrentLevelId keeps its default 0 and the button keeps its text. If several
                // match, the last one wins.
                if (level.LibraryLevel == LibraryLevel.Beginner)
                {
                    btnAdvancedSearchLevel.Text = level.LevelName;
                    CurrentLevelId = (int)level.LibraryLevel;
                }
            }
        }

        /// <summary>
        /// Recursive: adds one item that selects parentFamily itself, then one item per child. Leaf
        /// children select themselves. Children with their own children get no handler, and their
        /// subitems are built one level deeper.
        /// </summary>
        private void InitFamilySubmenu(LexicalFamily parentFamily, Collection<PopupMenuItem> subMenuItems, int level)
        {
            PopupMenuItem item = new PopupMenuItem();
            // At depth 0 the root family is labelled by its own name and becomes the initial
            // selection. Deeper, the first subitem is the localized "all" entry, which selects the
            // parent family. For root R with a leaf A and a family B holding B1 and B2, the menu
            // is R, A, B, and B opens onto all(B), B1, B2.
            if (level == 0)
            {
                item.Text = parentFamily.Name;
                CurrentFamilyId = parentFamily.Id.Value;
                btnAdvancedSearchFamily.Text = parentFamily.Name;
            }
            else
            {
                item.Text = LocalizationUtility.GetResourceString("STR_SELECTION_ALL");
            }

            item.ClientClickedJSFunction = "$find(\"" + ClientID + "\").setCurrentFamily(\"" + parentFamily.Id.Value +
                                           "\", \"" + parentFamily.Name.Replace("\"", "\\\"").Replace("'", "\\'") + "\")";

            subMenuItems.Add(item);

            for (int i = 0; i < parentFamily.Families.Count; i++)
            {
                LexicalFamily itemFamily = parentFamily.Families[i];
                PopupMenuItem childItem = new PopupMenuItem();
                // The child is added before its text is set, so its position matches the order of
                // parentFamily.Families.
                subMenuItems.Add(childItem);
                childItem.Text = itemFamily.Name;
                if (itemFamily.Families.Count == 0)
                {
                    childItem.ClientClickedJSFunction = "$find(\"" + ClientID + "\").setCurrentFamily(\"" +
                                                        itemFamily.Id.Value + "\", \"" +
                                                        itemFamily.Name.Replace("\"", "\\\"").Replace("'", "\\'") + "\")";
                }
                else
                {
                    InitFamilySubmenu(itemFamily, childItem.Items, level + 1);
                }
            }
        }

        //Initialize the family menu
        private void InitFamilyMenu(LexicalFamily family)
        {
            // Starts at depth 0 on the menu's top-level items, so the passed family is both the
            // first menu entry and the initial CurrentFamilyId.
            InitFamilySubmenu(family, menuFamily.Items, 0);
        }

        #endregion Private methods

        #region AbstractControlBase Members

        /// <summary>
        /// Runs base setup first, then fills controls and client ids by activity type, then adds
        /// the vocabulary container, mode and sound player common to every type.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();
            // Each glossary activity type sets up only the controls and client ids it uses. Properties
            // that a type does not set stay null or 0 on the client.
            switch (ActivityControl.ActivityType)
            {
                    #region Glossary Mode

                // The only mode that sets every client id property and builds both menus.
                case ActivityType.Glossary:
                    ToolBarControlId = (ActivityControl as GlossaryActivityControl).Toolbar.ID;
                    tbxSpeedSearch.Text = LocalizationUtility.GetResourceString("STR_SEARCHED_WORD_DEFAULT_TEXT");
                    btnSpeedSearch.Text = LocalizationUtility.GetResourceString("STR_SEARCH");
                    // The speed search button starts disabled, and every state uses the same
                    // disabled classes, so rollover and selection do not change its look here.
                    btnSpeedSearch.Disabled = true;
                    btnSpeedSearch.StyleMode = SelvivikButtonStyle.Pushbutton;
                    btnSpeedSearch.NormalStateCssClass = "glossaryButton_Base speedSearchButton_Disabled speedSearchButton";
                    btnSpeedSearch.RolloverStateCssClass =
                        "glossaryButton_Base speedSearchButton_Disabled speedSearchButton";
                    btnSpeedSearch.SelectedStateCssClass =
                        "glossaryButton_Base speedSearchButton_Disabled speedSearchButton";
                    btnSpeedSearch.DisabledStateCssClass =
                        "glossaryButton_Base speedSearchButton_Disabled speedSearchButton";

                    lblDisplay.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_SELECTION") +
                                      LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

                    btnAdvancedSearchFamily.StyleMode = SelvivikButtonStyle.Pushbutton;
                    btnAdvancedSearchFamily.NormalStateCssClass =
                        "glossaryButton_Base menuButton_Normal familyMenuButton";
                    btnAdvancedSearchFamily.RolloverStateCssClass =
                        "glossaryButton_Base menuButton_Rollover familyMenuButton";
                    btnAdvancedSearchFamily.SelectedStateCssClass =
                        "glossaryButton_Base menuButton_Selected familyMenuButton";
                    btnAdvancedSearchFamily.DisabledStateCssClass =
                        "glossaryButton_Base menuButton_Normal familyMenuButton";

                    lblAnd.Text = LocalizationUtility.GetResourceString("STR_AND");

                    btnAdvancedSearchLevel.StyleMode = SelvivikButtonStyle.Pushbutton;
                    btnAdvancedSearchLevel.NormalStateCssClass =
                        "glossaryButton_Base menuButton_Normal levelMenuButton";
                    btnAdvancedSearchLevel.RolloverStateCssClass =
                        "glossaryButton_Base menuButton_Rollover levelMenuButton";
                    btnAdvancedSearchLevel.SelectedStateCssClass =
                        "glossaryButton_Base menuButton_Selected levelMenuButton";
                    btnAdvancedSearchLevel.DisabledStateCssClass =
                        "glossaryButton_Base menuButton_Normal levelMenuButton";

                    btnAdvancedSearch.Text = LocalizationUtility.GetResourceString("STR_OK");
                    btnAdvancedSearch.StyleMode = SelvivikButtonStyle.Pushbutton;
                    btnAdvancedSearch.NormalStateCssClass =
                        "glossaryButton_Base advancedSearchButton_Normal advancedSearchButton";
                    btnAdvancedSearch.RolloverStateCssClass =
                        "glossaryButton_Base advancedSearchButton_Rollover advancedSearchButton";
                    btnAdvancedSearch.SelectedStateCssClass =
                        "glossaryButton_Base advancedSearchButton_Selected advancedSearchButton";
                    btnAdvancedSearch.DisabledStateCssClass =
                        "glossaryButton_Base advancedSearchButton_Normal advancedSearchButton";

                    // ActivityControl is cast again here to reach LexicalFamilies, Levels and
                    // Alphabet, which the parent activity supplies.
                    GlossaryActivityControl activityControl = ActivityControl as GlossaryActivityControl;

                    LexicalFamily family = activityControl.LexicalFamilies;
                    InitFamilyMenu(family);
                    // The menu is tied to its button's client id so it opens relative to that
                    // button.
                    menuFamily.IsSettingMinWidthReferAim = true;
                    menuFamily.RelativeBerthAimClientId = btnAdvancedSearchFamily.ClientID;

                    // Also sets the level button text and CurrentLevelId to the Beginner level, as
                    // the family menu did for the root family.
                    InitLevelList(activityControl.Levels);
                    menuLevel.RelativeBerthAimClientId = btnAdvancedSearchLevel.ClientID;
                    menuLevel.IsSettingMinWidthReferAim = true;

                    InitAlphabetList(activityControl.Alphabet);

                    // These client ids let the script find the rendered elements; they must be
                    // read after the controls exist, which holds since they are declared fields.
                    FamilyMenuId = menuFamily.ClientID;
                    LevelMenuId = menuLevel.ClientID;
                    SpeedSearchTextBoxId = tbxSpeedSearch.ClientID;
                    SpeedSearchButtonId = btnSpeedSearch.ClientID;
                    FamilyButtonId = btnAdvancedSearchFamily.ClientID;
                    LevelButtonId = btnAdvancedSearchLevel.ClientID;
                    AdvancedSearchButtonId = btnAdvancedSearch.ClientID;
                    SearchConditionLabelId = lblSearchCondition.ClientID;

                    InitialListId = lstInitial.ClientID;
                    InitialWordsCountLabelId = lblInitialWordsCount.ClientID;

                    LettersPanelId = pnlLetters.ClientID;
                    // The letters panel starts hidden; nothing on the server here makes it
                    // visible.
                    pnlLetters.Style.Add("visibility", "hidden");
                    break;

                    #endregion

                    #region Free Mode

                // Free mode branches on whether the activity has lexical families: without them
                // all search panels are hidden; with them only the family filter and letters
                // remain.
                case ActivityType.FreeModeGlossary:
                    ToolBarControlId = (ActivityControl as FreeModeGlossaryActivityControl).Toolbar.ID;
                    FreeModeGlossaryActivityControl freeControl = ActivityControl as FreeModeGlossaryActivityControl;
                    LexicalFamily lexFamilies = freeControl.LexicalFamilies;
                    // IsThematicWorkshop tells the client which of the two free-mode layouts it
                    // got.
                    if (lexFamilies == null)
                    {
                        IsThematicWorkshop = false;
                        pnlSpeedSearch.Style.Add("display", "none");
                        pnlAdvancedSearch.Style.Add("display", "none");
                        pnlLetters.Style.Add("display", "none");
                    }
                    else
                    {
                        // Level filtering and speed search are hidden. InitLevelList is not
                        // called, so CurrentLevelId stays 0, and LevelMenuId, LevelButtonId and
                        // the speed search ids stay null.
                        IsThematicWorkshop = true;
                        //Speed Search
                        pnlSpeedSearch.Style.Add("display", "none");
                        //Advanced Search
                        lblAnd.Style.Add("display", "none");
                        btnAdvancedSearchLevel.Style.Add("display", "none");

                        lblDisplay.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_SELECTION") +
                                          LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

                        btnAdvancedSearchFamily.StyleMode = SelvivikButtonStyle.Pushbutton;
                        btnAdvancedSearchFamily.NormalStateCssClass =
                            "glossaryButton_Base menuButton_Normal familyMenuButton";
                        btnAdvancedSearchFamily.RolloverStateCssClass =
                            "glossaryButton_Base menuButton_Rollover familyMenuButton";
                        btnAdvancedSearchFamily.SelectedStateCssClass =
                            "glossaryButton_Base menuButton_Selected familyMenuButton";
                        btnAdvancedSearchFamily.DisabledStateCssClass =
                            "glossaryButton_Base menuButton_Normal familyMenuButton";

                        btnAdvancedSearch.Text = LocalizationUtility.GetResourceString("STR_OK");
                        btnAdvancedSearch.StyleMode = SelvivikButtonStyle.Pushbutton;
                        btnAdvancedSearch.NormalStateCssClass =
                            "glossaryButton_Base advancedSearchButton_Normal advancedSearchButton";
                        btnAdvancedSearch.RolloverStateCssClass =
                            "glossaryButton_Base advancedSearchButton_Rollover advancedSearchButton";
                        btnAdvancedSearch.SelectedStateCssClass =
                            "glossaryButton_Base advancedSearchButton_Selected advancedSearchButton";
                        btnAdvancedSearch.DisabledStateCssClass =
                            "glossaryButton_Base advancedSearchButton_Normal advancedSearchButton";

                        InitFamilyMenu(lexFamilies);
                        menuFamily.IsSettingMinWidthReferAim = true;
                        menuFamily.RelativeBerthAimClientId = btnAdvancedSearchFamily.ClientID;

                        // The alphabet is built from the free-mode activity's own Alphabet, not
                        // the Glossary one.
                        InitAlphabetList(freeControl.Alphabet);

                        FamilyMenuId = menuFamily.ClientID;
                        FamilyButtonId = btnAdvancedSearchFamily.ClientID;
                        AdvancedSearchButtonId = btnAdvancedSearch.ClientID;
                        SearchConditionLabelId = lblSearchCondition.ClientID;

                        InitialListId = lstInitial.ClientID;
                        InitialWordsCountLabelId = lblInitialWordsCount.ClientID;

                        LettersPanelId = pnlLetters.ClientID;
                        pnlLetters.Style.Add("visibility", "hidden");
                    }

                    break;

                    #endregion

                    #region Key Vocabulary Mode

                // Only the toolbar id is set; every search-related id property stays null and
                // IsThematicWorkshop stays false.
                case ActivityType.KeyVocabulary:
                    ToolBarControlId = (ActivityControl as KeyVocabularyActivityControl).Toolbar.ID;
                    pnlSpeedSearch.Style.Add("display", "none");
                    pnlAdvancedSearch.Style.Add("display", "none");
                    pnlLetters.Style.Add("display", "none");
                    
                    break;

                    #endregion
            }

            // Added in every mode after the switch, so the vocabulary container and its id exist
            // even when all search panels are hidden.
            lstVocabulary.Text = "<div id='" + lstVocabulary.ClientID + "' class='vocabulary'></div>";
            VocabularyListId = lstVocabulary.ClientID;

            // The start parameter's mode enum is sent to the client as its integer value.
            ModeType = (int) ActivityControl.StartActivityParameter.Mode;

            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            // The format uses the current UI culture, but the only argument is a path string, so
            // the culture does not change the output.
            string startScript = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');",
                                                ComponentFilePath.SoundPlayer);
            // A new GUID key makes each registration distinct, so ScriptManager does not drop it
            // as a duplicate of an earlier script registered under the same type and key.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), startScript, true);
        }

        #endregion

        #region Client properties

        /// <summary>
        /// True only in free mode when lexical families exist; false in Glossary and key vocabulary
        /// modes.
        /// </summary>
        [ClientPropertyName("isThematicWorkshop")]
        [ExtenderControlProperty]
        public bool IsThematicWorkshop { get; set; }

        /// <summary>
        /// Serialized to a JSON string from CultureRules.Spaces each time the property is read; no
        /// value is stored on the control.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("spaces")]
        public string Spaces
        {
            get
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                return serializer.Serialize(CultureRules.Spaces);
            }
        }

        /// <summary>
        /// Set from the start parameter's mode in InitializeControlProperties, after the
        /// mode-specific setup.
        /// </summary>
        [ClientPropertyName("modeType")]
        [ExtenderControlProperty]
        public int ModeType { get; set; }

        /// <summary>
        /// Null in key vocabulary mode and in free mode without families, as are the other id
        /// properties that the switch did not set.
        /// </summary>
        [ClientPropertyName("familyMenuId")]
        [ExtenderControlProperty]
        public string FamilyMenuId { get; set; }

        /// <summary>
        /// Set only in Glossary mode, since only that mode builds the level menu.
        /// </summary>
        [ClientPropertyName("levelMenuId")]
        [ExtenderControlProperty]
        public string LevelMenuId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("speedSearchTextBoxId")]
        public string SpeedSearchTextBoxId { get; set; }

        [ClientPropertyName("speedSearchButtonId")]
        [ExtenderControlProperty]
        public string SpeedSearchButtonId { get; set; }

        [ClientPropertyName("familyButtonId")]
        [ExtenderControlProperty]
        public string FamilyButtonId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("levelButtonId")]
        public string LevelButtonId { get; set; }

        [ClientPropertyName("advancedSearchButtonId")]
        [ExtenderControlProperty]
        public string AdvancedSearchButtonId { get; set; }

        /// <summary>
        /// The id of the ul written into lstInitial; letter item ids begin with this value followed
        /// by "|".
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("initialListId")]
        public string InitialListId { get; set; }

        /// <summary>
        /// Set in every mode, unlike the search-related ids.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("vocabularyListId")]
        public string VocabularyListId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("lettersPanelId")]
        public string LettersPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("initialWordsCountLabelId")]
        public string InitialWordsCountLabelId { get; set; }

        /// <summary>
        /// Returned as the raw localized resource string; no count is formatted into it on the
        /// server.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("initialWordsCountTemplate")]
        public string InitialWordsCountTemplate
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_NUMBER_OF_WORDS");
            }
        }

        /// <summary>
        /// Set as a side effect of InitFamilySubmenu at depth 0 to the root family's id; null when
        /// no family menu was built.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("currentFamilyId")]
        public string CurrentFamilyId { get; set; }

        /// <summary>
        /// The Beginner level's enum value in Glossary mode; 0 in every other mode.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("currentLevelId")]
        public int CurrentLevelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("searchConditionLabelId")]
        public string SearchConditionLabelId { get; set; }

        /// <summary>
        /// A bold label followed by one space, made by concatenating the selection-result text and
        /// the STR_B_SEMI_COLON resource inside b tags.
        /// </summary>
        [ClientPropertyName("totalWordsCountTemplate")]
        [ExtenderControlProperty]
        public string TotalWordsCountTemplate
        {
            get
            {
                string result = "<b>" + LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER") +
                                LocalizationUtility.GetResourceString("STR_B_SEMI_COLON") + "</b> ";
                return result;
            }
        }

        /// <summary>
        /// Holds format placeholders {0} and {1} around a bold localized "and"; this control
        /// formats nothing into it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("familyAndLevelTemplate")]
        public string FamilyAndLevelTemplate
        {
            get
            {
                return "{0} <b>" + LocalizationUtility.GetResourceString("STR_AND") + "</b> {1}";
            }
        }

        /// <summary>
        /// Wraps the localized no-results text in b tags; read fresh on each access.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("noResultTemplate")]
        public string NoResultTemplate
        {
            get
            {
                return "<b>" + LocalizationUtility.GetResourceString("STR_NO_RESULTS") + "</b>";
            }
        }

        /// <summary>
        /// A fixed name sent to the client; no server code in this class reads it.
        /// </summary>
        [ClientPropertyName("speedSearchEventName")]
        [ExtenderControlProperty]
        public string SpeedSearchEventName
        {
            get { return "SpeedSearchEvent"; }
        }

        /// <summary>
        /// A fixed name sent to the client; no server code in this class reads it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("advancedSearchEventName")]
        public string AdvancedSearchEventName
        {
            get { return "AdvancedSearchEvent"; }
        }

        /// <summary>
        /// A fixed name sent to the client; no server code in this class reads it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("letterSearchEventName")]
        public string LetterSearchEventName
        {
            get { return "LetterSearchEvent"; }
        }

        /// <summary>
        /// A fixed name sent to the client; no server code in this class reads it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("allSearchEventName")]
        public string AllSearchEventName
        {
            get { return "AllSearchEvent"; }
        }

        /// <summary>
        /// Sent in every mode, including key vocabulary mode, where no search panel is visible.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("keyVocabularySearchEventName")]
        public string KeyVocabularySearchEventName
        {
            get { return "KeyVocabularySearchEvent"; }
        }

        #endregion
    }
}
