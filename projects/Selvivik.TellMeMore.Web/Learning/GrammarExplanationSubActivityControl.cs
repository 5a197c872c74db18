/*
 * Runs the server side of a grammar explanation subactivity whose client script receives child
 * control IDs, fixed strings and texts through the extender properties. The setup happens in
 * pre-render and depends on the type of the hosting activity control. A grammar explanation host
 * gets a visible tab area, localized texts, two category popup menus, a level menu and a JSON
 * value for the first category. Key and free mode hosts only hide the tabs and store their own
 * processor state. Every branch stores KeyCurrentLanguage, and the course grammar block is hidden
 * for every host.
 */
using System;
using Selvivik.Web.WebControls;
using System.Globalization;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Types;
using System.Web.UI;
using System.Web;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Web;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.Log;
using System.Security.Principal;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using static Selvivik.TellMeMore.Paths;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Subactivity that displays the information of the grammar exercise.
	/// </summary>
	[CallbackProcessor("Selvivik.TellMeMore.Web.Learning.GrammarExplanationSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
	[ClientScriptResource(
		"Selvivik.Web.WebControls.GrammarExplanationSubActivity",
		"Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarExplanation.GrammarExplanationSubActivity.js")]
	public class GrammarExplanationSubActivityControl : SubActivityControlBase<SubActivityGrammarExplanation>
	{
		/// <summary>
		/// The class names for selected and unselected tabs. They are used as the tabs' inactive
		/// CSS classes and are also sent to the client as currentOption and unCurrentOption.
		/// </summary>
		private const string TabSelected = "current";
		private const string TabUnselected = "normal";
		/// <summary>
		/// The CSS class given to all three popup menus.
		/// </summary>
		private const string MenuClass = "popMenu";
		/// <summary>
		/// These type strings are baked into every menu item's click call and sent to the client,
		/// so the click handler can tell a category item from a level item.
		/// </summary>
		private const string MenuCategoryType = "category";
		private const string MenuLevelType = "level";

        #region Pro

        /// <summary>
        /// Child controls that the ClientID getters and the setup methods read; each must be
        /// assigned before those members run, or reading its ClientID throws a
        /// NullReferenceException.
        /// </summary>
        protected HtmlGenericControl TabAreaId;
        protected SelvivikButton GrammarGroupId;
        protected SelvivikButton WordsGroupId;
        protected SelvivikButton PhoneticGroupId;
        protected HtmlGenericControl FilterAreaId;
        protected HtmlGenericControl GrammarGroupFilter;
        protected SelvivikLabel lblDisplayText;
        protected HtmlInputRadioButton GrammarRadioBox1;
        protected HtmlGenericControl SelectCategroy;
        protected HtmlGenericControl SelectCategroyMenu;
        protected SelvivikLabel lblAllCategory;
        protected HtmlInputRadioButton GrammarRadioBox2;
        protected HtmlGenericControl SelectLevel;
        protected HtmlGenericControl SelectLevelMenu;
        protected SelvivikLabel lblAllLevel;
        protected HtmlGenericControl WordsGroupFilter;
        protected SelvivikLabel lblTriText;
        protected HtmlInputRadioButton WordRadioBox1;
        protected SelvivikLabel lblVocabulary;
        protected HtmlInputRadioButton WordRadioBox2;
        protected SelvivikLabel lblOrthography;
        protected SelvivikLabel lblSelectResultText;
        protected Label lblSelectResultTitle;
        protected HtmlGenericControl pointNumber;
        protected HtmlGenericControl InterGrammar;
        protected HtmlGenericControl GrammarListInfo;
        protected HtmlGenericControl GrammarPartInfo;
        protected HtmlGenericControl CourseGrammar;
        protected HtmlGenericControl GrammarListInfoT;
        protected HtmlGenericControl GrammarPartInfoT;
        protected PopupMenu PopupMenuCategory;
        protected PopupMenu PopupMenuCategoryT;
        protected PopupMenu PopupMenuLevel;

		#endregion
		#region extender properties

		/// <summary>
		/// Each property in this region is published to the client under the name given in its
		/// ClientPropertyName attribute, so renaming that string changes what the script must read.
		/// </summary>
		[ClientPropertyName("tabAreaId")]
        [ExtenderControlProperty]
		public string TabArea
		{
			get
			{
                return (TabAreaId.ClientID); 
			}
		}
		[ClientPropertyName("grammarGroupId")]
        [ExtenderControlProperty]
		public string GrammarGroupTabId
		{
			get { return (GrammarGroupId.ClientID); }
		}
		[ClientPropertyName("wordsGroupId")]
        [ExtenderControlProperty]
		public string WordsGroupTabId
		{
			get { return (WordsGroupId.ClientID); }
		}
        [ClientPropertyName("phoneticGroupId")]
        [ExtenderControlProperty]
		public string PhoneticGroupTabId
        {
            get { return (PhoneticGroupId.ClientID); }
        }
        [ClientPropertyName("filterAreaId")]
        [ExtenderControlProperty]
        public string FilterArea
        {
            get
            {
                return (FilterAreaId.ClientID);
            }
        }
        [ClientPropertyName("grammarGroupFilter")]
        [ExtenderControlProperty]
        public string GrammarGroupFilterId
        {
            get
            {
                return (GrammarGroupFilter.ClientID);
            }
        }
        [ClientPropertyName("selectCategroyId")]
        [ExtenderControlProperty]
		public string SelectCategroyId
		{
			get
			{
				return (SelectCategroy.ClientID);
			}
		}
		[ClientPropertyName("selectLevelId")]
        [ExtenderControlProperty]
		public string SelectLevelId
		{
			get
			{
				return (SelectLevel.ClientID);
			}
		}
		[ClientPropertyName("wordsGroupFilter")]
        [ExtenderControlProperty]
		public string WordsGroupFilterId
		{
			get
			{
				return (WordsGroupFilter.ClientID);
			}
		}
        [ClientPropertyName("grammarRadioBoxId1")]
        [ExtenderControlProperty]
		public string GrammarRadioBoxId1
        {
            get
            {
				return (GrammarRadioBox1.ClientID);
            }
        }
        [ClientPropertyName("grammarRadioBoxId2")]
        [ExtenderControlProperty]
		public string GrammarRadioBoxId2
        {
            get
            {
				return (GrammarRadioBox2.ClientID);
			}
        }
        [ClientPropertyName("wordRadioBoxId1")]
        [ExtenderControlProperty]
		public string WordRadioBoxId1
        {
            get
            {
				return (WordRadioBox1.ClientID);
			}
        }
        [ClientPropertyName("wordRadioBoxId2")]
        [ExtenderControlProperty]
		public string WordRadioBoxId2
        {
            get
            {
				return (WordRadioBox2.ClientID);
			}
        }
        [ClientPropertyName("pointNumberId")]
        [ExtenderControlProperty]
        public string PointNumberId
        {
            get
            {
				// Under the pointNumberId name the client receives the ID of the result-count
				// label, which InitTextInformation fills with its resource text.
				return (lblSelectResultText.ClientID);
			}
        }
		[ClientPropertyName("grammarListInfoId")]
        [ExtenderControlProperty]
		public string GrammarListInfoId
        {
            get
            {
				return (GrammarListInfo.ClientID);
            }
        }
        [ClientPropertyName("grammarPartInfoId")]
        [ExtenderControlProperty]
		public string GrammarPartInfoId
        {
            get
            {
				return (GrammarPartInfo.ClientID);
            }
        }
        [ClientPropertyName("grammarListInfoIdT")]
        [ExtenderControlProperty]
		public string GrammarListInfoIdT
        {
            get
            {
				return (GrammarListInfoT.ClientID); 
            }
        }
        [ClientPropertyName("grammarPartInfoIdT")]
        [ExtenderControlProperty]
		public string GrammarPartInfoIdT
        {
            get
            {
				return (GrammarPartInfoT.ClientID);
            }
        }
        [ClientPropertyName("grammarPointListsEevntName")]
        [ExtenderControlProperty]
        public string GrammarPointListsEevntName
        {
            // Fixed event name strings handed to the client. The client key names keep their
            // spelling, because the script reads exactly the names in the attributes.
            get { return "GrammarpointListEvent"; }
        }
        [ClientPropertyName("grammarPointPartsEevntName")]
        [ExtenderControlProperty]
	    public string GrammarPointPartsEevntName
        {
            get { return "GrammarPartEvent"; }
        }
        [ClientPropertyName("keyGrammarPointListsEevntName")]
        [ExtenderControlProperty]
        public string KeyGrammarPointListsEevntName
        {
            get { return "KeyGrammarpointListEvent"; }
        }
        [ClientPropertyName("freeModeGrammarPointListsEevntName")]
        [ExtenderControlProperty]
	    public string FreeModeGrammarPointListsEevntName
        {
            get { return "FreeModeGrammarpointListEvent"; }
        }
        [ClientPropertyName("currentOption")]
        [ExtenderControlProperty]
        public string CurrentOption
        {
            get { return TabSelected; }
        }
        [ClientPropertyName("unCurrentOption")]
        [ExtenderControlProperty]
	    public string UnCurrentOption
        {
	        get { return TabUnselected; }
        }
        [ClientPropertyName("firstgrammarPointCategories")]
        [ExtenderControlProperty]
		public string FirstgrammarPointCategories { get; set; }
        [ClientPropertyName("selectResultTitleId")]
        [ExtenderControlProperty]
        public string SelectResultTitleId
        {
            get
            {
				return (lblSelectResultTitle.ClientID);
			}
        }
        [ClientPropertyName("chooseYourCategory")]
        [ExtenderControlProperty]
		public string ChooseYourCategory { get; set; }
        [ClientPropertyName("chooseYourLevel")]
        [ExtenderControlProperty]
	    public string ChooseYourLevel { get; set; }
        [ClientPropertyName("categoryMenuClientId")]
        [ExtenderControlProperty]
		public string CategoryMenuClientId { get; set; }
        [ClientPropertyName("categoryMenuTClientId")]
        [ExtenderControlProperty]
        public string CategoryMenuTClientId { get; set; }
        [ClientPropertyName("levelMenuClientId")]
        [ExtenderControlProperty]
		public string LevelMenuClientId { get; set; }
        [ClientPropertyName("menuCategoryTypeValue")]
        [ExtenderControlProperty]
        public string MenuCategoryTypeValue
        {
            get { return MenuCategoryType; }
        }
        [ClientPropertyName("menuLevelTypeValue")]
        [ExtenderControlProperty]
	    public string MenuLevelTypeValue
	    {
	        get { return MenuLevelType; }
	    }
        [ClientPropertyName("accessMode")]
        [ExtenderControlProperty]
		public int AccessMode 
        {
            get
            {
                // The mode is converted to Int16 with the current UI culture and then widened to
                // int. A value outside the Int16 range makes Convert throw an OverflowException.
                return Convert.ToInt16(base.ActivityControl.StartActivityParameter.Mode, CultureInfo.CurrentUICulture);
            }
        }
        [ClientPropertyName("interGrammarClientId")]
        [ExtenderControlProperty]
	    public string InterGrammarClientId
        {
	        get { return InterGrammar.ClientID; }
        }
        [ClientPropertyName("courseGrammarClientId")]
        [ExtenderControlProperty]
		public string CourseGrammarClientId
        {
            get { return CourseGrammar.ClientID; }
        }
		/// <summary>
		/// Picks the concrete activity control by its type: programme grammar explanation, key
		/// grammar explanation, otherwise the free mode one, so an unexpected control fails the
		/// cast here, not later.
		/// </summary>
		private object ActivityControl
		{
			get
			{
				if (base.ActivityControl is GrammarExplanationActivityControl)
				{
					return (GrammarExplanationActivityControl)(object)base.ActivityControl;
				}
				else if (base.ActivityControl is KeyGrammarExplanationActivityControl)
				{
					return (KeyGrammarExplanationActivityControl)(object)base.ActivityControl;
				}
				else
				{
					// A null host fails both type checks, and casting null succeeds, so this
					// returns null; callers then fail later, when they read a member.
					return (FreeModeGrammarExplanationActivityControl)(object)base.ActivityControl;
				}
			}
		}
		[ClientPropertyName("activityInformationClientId")]
        [ExtenderControlProperty]
		public string ActivityInformationClientId
		{
			get
			{
				// The property returns object, so each branch converts it to its own type to read
				// ActivityInformationClientId, which is present on all three host types.
				if (base.ActivityControl is GrammarExplanationActivityControl)
				{
					GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;
					return activityControl.ActivityInformationClientId;
				}
				else if (base.ActivityControl is KeyGrammarExplanationActivityControl)
				{
					KeyGrammarExplanationActivityControl activityControl = ActivityControl as KeyGrammarExplanationActivityControl;
					return activityControl.ActivityInformationClientId;
				}
				else
				{
					FreeModeGrammarExplanationActivityControl activityControl = ActivityControl as FreeModeGrammarExplanationActivityControl;
					return activityControl.ActivityInformationClientId;
				}
			}
		}
        [ClientPropertyName("toolbarClientId")]
        [ExtenderControlProperty]
		public string ToolbarClientId { get; set; }
		#endregion
		#region Private Methods
		private void SetProcessData()
		{
			// Puts this control's client ID into the processor state under KeySubActivityId;
			// InitializeControlProperties calls this.
			SetProcessorStateData("KeySubActivityId", this.ClientID);
		}

		private void SetCategoryMenu()
		{
			GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;
			PopupMenuCategory.CssClass = MenuClass;
			PopupMenuCategory.IsSettingMinWidthReferAim = true;
			PopupMenuCategory.RelativeBerthAimClientId = SelectCategroyMenu.ClientID;
			// Clearing first means that running the setup again rebuilds the menu and does not
			// append duplicates.
			PopupMenuCategory.Items.Clear();
			foreach (var item in activityControl.GrammarPointCategories)
			{
				// Each category item is titled for the interface language, using the activity's
				// translation language.
				var popupMenuItem = Selvivik.TellMeMore.WebControls.Learning.Menu.GetCategoryMenuItem(item, this.ClientID, MenuCategoryTypeValue, LanguageType.InterfaceLanguage,
				                                             activityControl.TranslationLanguage);
				PopupMenuCategory.Items.Add(popupMenuItem);
			}

			// add All SelectionItem
			{
				var popupMenuItem = new PopupMenuItem();
				popupMenuItem.Text = LocalizationUtility.GetResourceString("STR_SELECTION_ALL_CATEGORIES", activityControl.TranslationLanguage);
				// An empty value marks the "all categories" choice. For example, with ClientID
				// "sub1" and text "All", the click runs
				// $find('sub1').MenuItemClick('All','','category').
				popupMenuItem.Value = string.Empty;
				popupMenuItem.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture, "$find('{0}').MenuItemClick('{1}','{2}','{3}');",
					this.ClientID,popupMenuItem.Text, popupMenuItem.Value, this.MenuCategoryTypeValue);

				PopupMenuCategory.Items.Add(popupMenuItem);
			}
		}
		/// <summary>
		/// Builds a second category menu with the same items, titled in the course language. The
		/// items take CourseLanguageId and the "all" text takes CourseLanguage. It is anchored to
		/// the same SelectCategroyMenu element as the first menu.
		/// </summary>
		private void SetCategoryMenuT()
		{
			GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;
			PopupMenuCategoryT.CssClass = MenuClass;
			PopupMenuCategoryT.IsSettingMinWidthReferAim = true;
			PopupMenuCategoryT.RelativeBerthAimClientId = SelectCategroyMenu.ClientID;
			PopupMenuCategoryT.Items.Clear();
			foreach (var item in activityControl.GrammarPointCategories)
			{
				var popupMenuItem = Selvivik.TellMeMore.WebControls.Learning.Menu.GetCategoryMenuItem(item, this.ClientID, MenuCategoryTypeValue, LanguageType.CourseLanguage,
				                                             activityControl.CourseLanguageId);
				PopupMenuCategoryT.Items.Add(popupMenuItem);
			}

			// add All SelectionItem
			{
				var popupMenuItem = new PopupMenuItem();
				popupMenuItem.Text = LocalizationUtility.GetResourceString("STR_SELECTION_ALL_CATEGORIES",activityControl.CourseLanguage);
				popupMenuItem.Value = string.Empty;
				popupMenuItem.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture, "$find('{0}').MenuItemClick('{1}','{2}','{3}');",
					this.ClientID, popupMenuItem.Text, popupMenuItem.Value, this.MenuCategoryTypeValue);

				PopupMenuCategoryT.Items.Add(popupMenuItem);
			}
		}
		/// <summary>
		/// Fills the level menu with one item per level, in the activity's order. Unlike the
		/// category menus, it adds no "all levels" item; the default level text comes from
		/// lblAllLevel instead.
		/// </summary>
		private void SetLevelMenu()
		{
			GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;
			PopupMenuLevel.CssClass = MenuClass;
			PopupMenuLevel.IsSettingMinWidthReferAim = true;
			PopupMenuLevel.RelativeBerthAimClientId = SelectLevelMenu.ClientID;
			PopupMenuLevel.Items.Clear();
			foreach (var item in activityControl.Levels)
			{
			    var popupMenuItem = Selvivik.TellMeMore.WebControls.Learning.Menu.GetLevelMenuItem(item,
			                                              this.ClientID, MenuLevelTypeValue);
			    PopupMenuLevel.Items.Add(popupMenuItem);
			}
		}
		private void SetTheFirstCategoryData()
		{
			GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;

			JsonInstanceDictionary jid = new JsonInstanceDictionary();
		    var title = string.Empty;
		    // When the course and translation languages differ, the translated title is used; when
		    // they are equal, the orthographic transcription is used, so the title appears in the
		    // learner's reading language.
		    if (activityControl.CourseLanguage != base.ActivityControl.TranslationLanguage )
            {
                // An empty category list makes the [0] index throw here, so a grammar explanation
                // host must supply at least one category.
                title = activityControl.GrammarPointCategories[0].Title.Translation;
            }
            else
            {
                title = activityControl.GrammarPointCategories[0].Title.Transcriptions[TranscriptionType.Orthographic];
            }
            jid.AddProperty("Title", title);
            jid.AddProperty("Value", activityControl.GrammarPointCategories[0].Id.Value);

			// The parentheses make the JSON a valid JavaScript expression when it is evaluated,
			// since a leading brace on its own would be read as a block.
			FirstgrammarPointCategories = "(" + jid.ToString() + ")";
		}

		private void InitTextInformation()
		{
            // All three tabs are set inactive and given inactive classes; only the grammar tab's
            // class is the selected one, so it appears as the current tab.
            GrammarGroupId.SetText(LocalizationUtility.GetResourceString("STR_EXPLANATIONS_ON_LANGUAGE_GRAMMAR_TAB"));
		    GrammarGroupId.SetInactiveCssClass(TabSelected);
		    GrammarGroupId.SetActive(false);
            WordsGroupId.SetText(LocalizationUtility.GetResourceString("STR_EXPLANATIONS_ON_LANGUAGE_VOCULARY_TAB"));
            WordsGroupId.SetInactiveCssClass(TabUnselected);
            WordsGroupId.SetActive(false);
            PhoneticGroupId.SetText(LocalizationUtility.GetResourceString("STR_EXPLANATIONS_ON_LANGUAGE_PHONETIC_TAB"));
            PhoneticGroupId.SetInactiveCssClass(TabUnselected);
            PhoneticGroupId.SetActive(false);
            lblDisplayText.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_SELECTION");
            // Both filter areas use the same "display selection" caption.
            lblTriText.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_SELECTION");
            ChooseYourCategory = LocalizationUtility.GetResourceString("STR_GRAMMATICAL_CATEGORY_CHOICE");
            lblAllCategory.Text = ChooseYourCategory;
            ChooseYourLevel = LocalizationUtility.GetResourceString("STR_SELECTED_LEVEL_DEFAULT_TEXT");
            lblAllLevel.Text = ChooseYourLevel;
            lblVocabulary.Text = LocalizationUtility.GetResourceString("STR_SELECTION_RADIOBUTTON_SEMANTIC");
            lblOrthography.Text = LocalizationUtility.GetResourceString("STR_SELECTION_RADIOBUTTON_ORTHOGRAPH");
            lblSelectResultText.Text = LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER");
			// The menu client IDs are read here, after the menus exist, so the client gets the IDs
			// of the rendered popup menus.
			CategoryMenuClientId = PopupMenuCategory.ClientID;
			CategoryMenuTClientId = PopupMenuCategoryT.ClientID;
			LevelMenuClientId = PopupMenuLevel.ClientID;
        }

		private void SetGrammarExplanationProcessorData()
		{
			GrammarExplanationActivityControl activityControl = ActivityControl as GrammarExplanationActivityControl;
			// The grammar explanation host adds only the current language to the processor state.
			SetProcessorStateData("KeyCurrentLanguage", activityControl.CurrentLanguage);
		}

		private void SetKeyGrammarExplanationProcessorData()
		{
			KeyGrammarExplanationActivityControl activityControl = ActivityControl as KeyGrammarExplanationActivityControl;
			// Key grammar explanation adds the content references to the current language shared
			// by all hosts.
			SetProcessorStateData("KeyContentReferencesId", activityControl.ContentReferences);
			SetProcessorStateData("KeyCurrentLanguage", activityControl.CurrentLanguage);
		}

		private void SetFreemodeGrammarExplanationProcessorData()
		{
			FreeModeGrammarExplanationActivityControl activityControl = ActivityControl as FreeModeGrammarExplanationActivityControl;
			// Free mode passes its grammar points to the processor together with the current
			// language.
			SetProcessorStateData("FreeModeGrammarPoints", activityControl.GrammarPoints);
			SetProcessorStateData("KeyCurrentLanguage", activityControl.CurrentLanguage);
		}
		#endregion
		#region Override Methods
		public void LoadData()
		{
		}

		protected override void InitializeControlProperties()
		{
			// The subactivity ID is the only processor state stored before pre-render; the rest
			// depends on the host type and is added in OnPreRender.
			SetProcessData();
		}
		#endregion
		#region Event Handlers
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The order matters: InitTextInformation must run before the menus are built and
			// serialized, and SetTheFirstCategoryData needs the category list the menus also use.
			// A host of none of the three types gets no tab display setting and no processor data.
			if (base.ActivityControl is GrammarExplanationActivityControl)
			{
                TabAreaId.Style["display"] = "block";
				SetGrammarExplanationProcessorData();
                InitTextInformation();
                SetCategoryMenu();
				SetCategoryMenuT();
                SetLevelMenu();
				SetTheFirstCategoryData();
			}
			else if (base.ActivityControl is KeyGrammarExplanationActivityControl)
			{
				// Key and free mode hosts skip the text, menu and first category setup, so the
				// extender properties filled there stay null.
				TabAreaId.Style["display"] = "none";
				SetKeyGrammarExplanationProcessorData();
			}
			else if (base.ActivityControl is FreeModeGrammarExplanationActivityControl)
			{
				TabAreaId.Style["display"] = "none";
				SetFreemodeGrammarExplanationProcessorData();
			}
			// After any branch, the course grammar block is hidden on the server.
			CourseGrammar.Style["display"] = "none";
		}
		#endregion
	}
}
