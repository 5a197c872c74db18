/*
 * Builds the grammar workshop screen: a popup menu of grammar categories and their subcategories,
 * one topics panel listing the grammar rules of the selected subcategory, and a list of activity
 * groups for the selected rule. Each request first reads the user, discipline and interface
 * culture, then copies any saved selection out of CategoriesTopicsPanel1. Missing selections
 * default to the first category, subcategory or rule met while building. The selection lives in
 * shared properties that the builders fill in order: CategoryItemId, then SubcategoryId, then
 * SubfamilyItemId and FamilyItem. GetActivityGroups reads the last two, so it must run after the
 * topics have been built. Activity groups are built on the first load, or by the item-click
 * handler on postback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.WebControls.Learning;
using TopicItem = Selvivik.TellMeMore.WebControls.Learning.TopicItem;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Web;


namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// User control whose fields and properties are wired by the page load sequence; all data comes
    /// from BpGrammarWorkshop.Instance.
    /// </summary>
    public class WorkshopGrammarUserControl : Common.UserControl
    {
        /// <summary>
        /// CSS class names assigned to the CssClass of the controls this class creates; the values
        /// are passed through unchanged.
        /// </summary>
        private struct CssClassName
        {
            #region ActivityItemTitle
            public const string ActivityItemExercisesTitle = "icoGrammarExercises";
            public const string ActivityItemLibraryTitle = "icoGrammarLibrary";
            #endregion

            #region Categories
            public const string Categories = "part1";
            #endregion

            #region TopicsPanel
            public const string TopicsPanel = "choose";
            #endregion
            #region ActivityGroups
            public const string ActivityGroups = "part2";
            #endregion
            #region SelectedsubTopicItem
            public const string SelectedsubTopicItem = "secondCurrent";
            #endregion

            #region ActivityItemProgressCell
            public const string ActivityItemDone = "done";
            #endregion

            #region ActivityItemProgressCell
            public const string ActivityItemSuccess = "success";
            #endregion

            #region ActivityItemProgress
            public const string ActivityItemDoneState = "doneState";
            #endregion

            #region ActivityItemProgress
            public const string ActivityItemSuccessState = "successState";
            #endregion

            #region Activity ItemTitle
            public const string ActivityItemTitle = "list";
            #endregion

            #region PopMenu
            public const string PopMenu = "FreeModePopupMenu";
            #endregion

            #region MenuItem
            public const string MenuItem = "icoItem pronounceIcoItem";
            #endregion
        }

        /// <summary>
        /// Short strings used in generated control IDs: grammarCategoriesControl is the whole ID of
        /// the categories control, and TopicsPanel is appended to a subcategory id, so subcategory
        /// "17" gives panel ID "17d".
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string topicItem = "a"; // tooltip topicitem
            public const string grammarCategoriesControl = "b";// GrammarCategoriesControl
            public const string CategoryButton = "c";//button
            public const string TopicsPanel = "d";// TopicsPanel
        }
        /// <summary>
        /// Suffix showing how many activities a row holds; a count of 3 renders as "(x3)".
        /// </summary>
        private const string ActivityCount = "(x{0})";
        /// <summary>
        /// Client script for a subcategory menu item: {0} is the CategoriesTopicsPanel1 client ID,
        /// {1} and {2} are the category and subcategory ids, {3} is the categories control client
        /// ID, and {4} and {5} are the JavaScript-encoded category and subcategory texts placed
        /// inside single quotes.
        /// </summary>
        private const string ClientClickedJSFunction = "$find('{0}').GetTopicList('{1}','{2}');$find('{3}').ChangeCategoryAndSubCategoryText('{4}','{5}');";
        /// <summary>
        /// Activity URL; {3}={4} becomes "pid=" plus the page id. With rule "42", group type 1,
        /// activity type 5 and page id "p1", it yields
        /// FreeMode.aspx?WorkShopType=GrammarWorkshop&amp;SubcategoryId=42&amp;ActivityTypeGroupName=1&amp;ActivityType=5&amp;pid=p1,
        /// so the SubcategoryId parameter carries the selected rule id.
        /// </summary>
        private const string ActivityLink = "FreeMode.aspx?WorkShopType=GrammarWorkshop&SubcategoryId={0}&ActivityTypeGroupName={1}&ActivityType={2}&{3}={4}";
        private const string ActivityLink2 = "javascript:window.location.href='{0}';";
        protected System.Web.UI.WebControls.Panel upContainer;

        protected TooltipControl tootipControl;


        protected Label lblTitle;


		/// <summary>
		/// Container that holds the categories panel and topics panel built below; it also keeps
		/// the current category, topic and subtopic ids, which are read back on each load.
		/// </summary>
		protected CategoriesTopicsPanel CategoriesTopicsPanel1;


        /// <summary>
        /// Receives one ActivityGroup per activity type group of the selected rule.
        /// </summary>
        protected ActivityGroups ActivityGroups1;

        /// <summary>
        /// Menu rebuilt on every load: one item per category, with a nested item for each of its
        /// subcategories.
        /// </summary>
        protected PopupMenu popupMenu;

        #region Data members and properties

        /// <summary>
		/// Gets or sets current discipline ID.
		/// </summary>
		/// <value>Current disicpline ID.</value>
		public SelvivikId DisciplineId
		{
			get;
			set;
		}

        /// <summary>
        /// Set in InitProperties from UserContext and passed to every BpGrammarWorkshop query.
        /// </summary>
        public SelvivikId UserId
        {
            get;
            set;
        }
        public string TranslationLanguage
        {
            get;
            set;
        }

		/// <summary>
		/// Selected top-level category id; restored from CategoriesTopicsPanel1, or else set to the
		/// first category returned.
		/// </summary>
		public string CategoryItemId
        {
            get;
            set;
        }

		/// <summary>
		/// Selected subcategory id; it decides which subcategory gets a topics panel, and the first
		/// subcategory seen is used when it is empty.
		/// </summary>
		public string SubcategoryId
        {
            get;
            set;
        }

		/// <summary>
		/// Selected grammar rule id; used to load activity groups and written into every activity
		/// link.
		/// </summary>
		public string SubfamilyItemId
        {
            get;
            set;
        }

		/// <summary>
		/// The rule item whose id equals SubfamilyItemId, found while listing rules; it stays null
		/// when no listed rule matches, and the activity title is then empty.
		/// </summary>
		public CategoryItem FamilyItem
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets TopicItemIdArray
        /// </summary>
        public string TopicItemIdArray
        {
            get;
            set;
        }
	#endregion


        #region Event Handlers

        /// <summary>
        /// Categories and topics are created on every request, postbacks included, because
        /// dynamically added controls must exist again before their events and state can be
        /// processed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            InitProperties();

            GetCategoriesAndTopics();

			if (!IsPostBack)
            {
                // On postback, activity groups are built only by CategoriesTopicsPanel1_ItemClick;
                // building them here as well would add a second set.
                GetActivityGroups();
			}
		}

        #endregion

        #region Initilize

        private void InitProperties()
        {
            // Sets the current request URL as CurrentWorkshopPage on the page data parsed from the
            // page's PublicData.
            PublicActivityPageData pageData =
                   PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            pageData.CurrentWorkshopPage = Request.Url.ToString();
            // GetCategories adds the menu items again on each load, so the list is emptied first.
            popupMenu.Items.Clear();
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_GRAMMAR_WORKSHOP_TITLE");
            CategoriesTopicsPanel1.WorkshopType = WorkshopMode.Grammar;
            UserId = new SelvivikId(UserContext.UserId);
            DisciplineId = GetDisciplineId(UserId);
            TranslationLanguage = UserContext.InterfaceCulture;

            // Saved ids are copied only when non-empty; otherwise the property stays empty and the
            // builders below fall back to the first item.
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentCategoryItemId))
            {
                CategoryItemId = CategoriesTopicsPanel1.CurrentCategoryItemId;
            }

            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentTopicItemId))
            {
                SubcategoryId = CategoriesTopicsPanel1.CurrentTopicItemId;
            }
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentSubtopicItemId))
            {
                SubfamilyItemId = CategoriesTopicsPanel1.CurrentSubtopicItemId;
            }
        }
        private SelvivikId GetDisciplineId(SelvivikId userId)
       {

            // The discipline comes from the session value, not from the userId argument.
            return new SelvivikId(UserSession.GetSession(SessionType.DisciplineId));

        }
        #endregion

        #region GetCategoriesAndTopics

        /// <summary>
        /// Builds the categories menu and the topics panel, then strips the trailing comma that
        /// GetTopicItemListBySelectedSubcategoryId leaves on TopicsPanelIdArray, so "p1,p2,"
        /// becomes "p1,p2".
        /// </summary>
        private void GetCategoriesAndTopics()
        {
            CategoriesTopicsPanel1.CssClass = CssClassName.Categories;
            ActivityGroups1.CssClass = CssClassName.ActivityGroups;

            Collection<CategoryItem> categorities = BpGrammarWorkshop.Instance.GetCategories(UserId, DisciplineId, TranslationLanguage);

            GetCategories(categorities);
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.TopicsPanelIdArray))
            CategoriesTopicsPanel1.TopicsPanelIdArray = CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(0, CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
        }

		/// <summary>
		/// The categories control is added to the panel tree before its ClientID is read, because a
		/// ClientID includes the IDs of its naming containers only once the control is placed in
		/// the tree.
		/// </summary>
		private void GetCategories(Collection<CategoryItem> categorities)
        {
            CategoriesPanel categoriesPanel = new CategoriesPanel();
            categoriesPanel.Title = LocalizationUtility.GetResourceString("STR_GRAMMATICAL_CATEGORY_CHOICE");
            GrammarCategoriesControl grammarCategoriesControl = new GrammarCategoriesControl();
            grammarCategoriesControl.ID = ObjectIdPrefix.grammarCategoriesControl;
            categoriesPanel.AddCategoryControl(grammarCategoriesControl);
            CategoriesTopicsPanel1.AddCategoriesPanel(categoriesPanel);

            CategoriesTopicsPanel1.CategoriesControlId = grammarCategoriesControl.ClientID;
            grammarCategoriesControl.CategoryButtonId = grammarCategoriesControl.ClientID;
            grammarCategoriesControl.DropMenuId = popupMenu.ClientID;
            popupMenu.RelativeBerthAimClientId = grammarCategoriesControl.ClientID;
            popupMenu.CssClass = CssClassName.PopMenu; 

            foreach (CategoryItem categorityItem in categorities)
            {
                // Only the first category is picked as the default; later iterations see a
                // non-empty CategoryItemId.
                if (string.IsNullOrEmpty(CategoryItemId))
                {
                    CategoryItemId = categorityItem.Id.Value;
                    CategoriesTopicsPanel1.CurrentCategoryItemId = CategoryItemId;
                }


				PopupMenuItem popupMenuItem = new PopupMenuItem();
				popupMenuItem.Text = categorityItem.Text;                
				popupMenuItem.CssClass = CssClassName.MenuItem;
				popupMenu.Items.Add(popupMenuItem);
                // Subcategories and the topics panel are built inside this loop, once per
                // category, so the selected subcategory is found under whichever category contains
                // it.
                GetSubcategories(categorityItem, popupMenuItem, grammarCategoriesControl, grammarCategoriesControl.ClientID);
            }
        }
        private void GetSubcategories(CategoryItem item, PopupMenuItem parentMenuItem, GrammarCategoriesControl grammarCategoriesControl, string grammarCategoriesControlId)
        {
            // Runs one query per category and adds each subcategory as a nested menu item under
            // that category's menu item.
            Collection<CategoryItem> categorities = BpGrammarWorkshop.Instance.GetSubcategories(UserId, DisciplineId, item.Id, TranslationLanguage);
           
            foreach (CategoryItem categorityItem in categorities)
            {
                    PopupMenuItem popupMenuItem = new PopupMenuItem();
                    popupMenuItem.Text = categorityItem.Text;
                    popupMenuItem.CssClass = CssClassName.MenuItem;
                    // Texts are JavaScript-encoded because they sit inside single-quoted literals
                    // in the script; a quote in a category name would otherwise end the literal.
                    popupMenuItem.ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, ClientClickedJSFunction, CategoriesTopicsPanel1.ClientID, item.Id.Value, categorityItem.Id.Value,grammarCategoriesControlId, HttpUtility.JavaScriptStringEncode(item.Text), HttpUtility.JavaScriptStringEncode(categorityItem.Text));
                    parentMenuItem.Items.Add(popupMenuItem);
            }

            //create subcategory's topic list by current category item id  
			this.GetSubcategoryByCategoryId(categorities, grammarCategoriesControl);
        }

		/// <summary>
		/// Builds at most one topics panel per call. With no selection it takes the first
		/// subcategory and sets SubcategoryId; calls for later categories then build a panel only
		/// when one of their subcategory ids equals that id. CategoryItemId is not checked here.
		/// </summary>
		private void GetSubcategoryByCategoryId(Collection<CategoryItem> categorities, GrammarCategoriesControl grammarCategoriesControl)
        {
            TopicsPanel topicsPanel;
            foreach (CategoryItem categorityItem in categorities)
            {
                TopicItemIdArray = null;

                if (string.IsNullOrEmpty(SubcategoryId))
                {
                    topicsPanel = new TopicsPanel();
                    topicsPanel.WorkshopType = WorkshopMode.Grammar;
                    topicsPanel.CssClass = CssClassName.TopicsPanel;

					// The categories control's title shows the chosen subcategory's text.
					grammarCategoriesControl.Title = categorityItem.Text;
                    SubcategoryId = categorityItem.Id.Value;

                    topicsPanel.Display = true;
                    // Records the default so later loads restore the same subcategory.
                    CategoriesTopicsPanel1.CurrentTopicItemId = SubcategoryId;
                    GetTopicItemListBySelectedSubcategoryId(topicsPanel, categorityItem);
                    break;
                }
                else if (SubcategoryId == categorityItem.Id.Value)
                {
                    topicsPanel = new TopicsPanel();
                    topicsPanel.WorkshopType = WorkshopMode.Grammar;
                    topicsPanel.CssClass = CssClassName.TopicsPanel;
                    grammarCategoriesControl.Title = categorityItem.Text;
                    topicsPanel.Display = true;

                    GetTopicItemListBySelectedSubcategoryId(topicsPanel, categorityItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one topics panel whose ID is the subcategory id plus "d", adds it to
        /// CategoriesTopicsPanel1, then adds a topic item for each grammar rule of that
        /// subcategory.
        /// </summary>
        private void GetTopicItemListBySelectedSubcategoryId(TopicsPanel topicsPanel, CategoryItem categoryItem)
        {
            topicsPanel.CategoryId = categoryItem.Id.Value;
            topicsPanel.ID = categoryItem.Id.Value + ObjectIdPrefix.TopicsPanel;
            topicsPanel.Title = LocalizationUtility.GetResourceString("STR_SUB_GRAMMATICAL_CATEGORY_CHOICE");
            // The panel enters the control tree before its items are created, so the item
            // ClientIDs read below include its naming path.
            CategoriesTopicsPanel1.AddTopicsPanel(topicsPanel);

            TopicItemList topicItemList = new TopicItemList();
            topicsPanel.AddTopicItemList(topicItemList);
            Collection<CategoryItem> grammarRules = BpGrammarWorkshop.Instance.GetGrammarRules(UserId, DisciplineId, categoryItem.Id, TranslationLanguage);

            foreach (CategoryItem grammarRuleItem in grammarRules)
            {
                TopicItem topicItem = new TopicItem();
                topicItem.WorkshopType = WorkshopMode.Grammar;

                // With no rule chosen, the first rule becomes the selection and is marked with the
                // highlight class; a chosen rule is highlighted only where its id matches.
                if (string.IsNullOrEmpty(SubfamilyItemId))
                {
                    SubfamilyItemId = grammarRuleItem.Id.Value;
                    topicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    CategoriesTopicsPanel1.CurrentSubtopicItemId = SubfamilyItemId;
                    FamilyItem = grammarRuleItem;
                }
                else if (SubfamilyItemId == grammarRuleItem.Id.Value)
                {
                    topicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    FamilyItem = grammarRuleItem;
                }

                topicItem.Title = grammarRuleItem.Text;
                // The rule id serves as both the server ID and the TopicItemId of the item.
                topicItem.ID = grammarRuleItem.Id.Value;
				topicItem.TopicItemId = grammarRuleItem.Id.Value;
				topicItem.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
                topicItemList.AddTopicItem(topicItem);
				// Appending to a null string treats null as empty, so the first item gives "id1,"
				// and the next gives "id1,id2,".
				TopicItemIdArray += topicItem.ClientID + ",";
            }
            if (!string.IsNullOrEmpty(TopicItemIdArray))
            TopicItemIdArray = TopicItemIdArray.Substring(0, TopicItemIdArray.Length - 1);

            topicsPanel.TopicItemIdArray = TopicItemIdArray;
            // Adds this panel's client ID with a trailing comma, which GetCategoriesAndTopics
            // trims later.
            CategoriesTopicsPanel1.TopicsPanelIdArray += topicsPanel.ClientID + ",";
        }
        #endregion

        #region GetActivityGroups
        /// <summary>
        /// Fills ActivityGroups1 for SubfamilyItemId. Each activity type group chooses its layout:
        /// a single title column when none of its items has progress, or title, Done and Correct
        /// columns when at least one has.
        /// </summary>
        private void GetActivityGroups()
        {
            ActivityGroups1.Title = FamilyItem != null ? FamilyItem.Text : string.Empty;
            // Value sent to the control as a CSS display setting for the title.
            ActivityGroups1.DisplayTitle = "block";

            SelvivikId subfamilyId = new SelvivikId(SubfamilyItemId);
            Collection<ActivityTypeGroupItem> activityTypeGroups = BpGrammarWorkshop.Instance.GetActivityTypeGroups(UserId, DisciplineId, subfamilyId, TranslationLanguage);

            foreach (ActivityTypeGroupItem activityTypeGroup in activityTypeGroups)
            {
                ActivityGroup activityGroup = new ActivityGroup();
                // Activitytype
                Collection<ActivityTypeItem> activityTypeItems = activityTypeGroup.ActivityTypeItems;
                
                // The choice is made per group, so groups on the same page can use different
                // layouts.
                bool isCheckProgressBar = this.CheckProgressBar(activityTypeItems);
                if (!isCheckProgressBar)
                {                   
                    ActivityItem activityItemHead = new ActivityItem();
                    ActivityItemTitleCell cellHead = new ActivityItemTitleCell();
                    cellHead.Title = activityTypeGroup.Text;
                    cellHead.CssClass = GetActivityTypeGroupCssName(activityTypeGroup.TypeOfActivityTypeGroup);
                    activityItemHead.AddActivityItemTitleCell(cellHead);
                    activityGroup.AddActivityItem(activityItemHead);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    { 
                        this.CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity,false);                                                       
                    }
                }
                else
                {
                    //create activity titleitem
                    ActivityItem activityItemHead = new ActivityItem();
                    ActivityItemTitleCell cellHead = new ActivityItemTitleCell();
                    cellHead.Title = activityTypeGroup.Text;
                    cellHead.CssClass = GetActivityTypeGroupCssName(activityTypeGroup.TypeOfActivityTypeGroup);
                    ActivityItemTitleCell cellHead1 = new ActivityItemTitleCell();
                    cellHead1.Title = LocalizationUtility.GetResourceString("STR_DONE");
                    cellHead1.CssClass = CssClassName.ActivityItemDoneState;
                    ActivityItemTitleCell cellHead2 = new ActivityItemTitleCell();
                    cellHead2.Title = LocalizationUtility.GetResourceString("STR_CORRECT");
                    cellHead2.CssClass = CssClassName.ActivityItemSuccessState;
                    activityItemHead.AddActivityItemTitleCell(cellHead);
                    activityItemHead.AddActivityItemTitleCell(cellHead1);
                    activityItemHead.AddActivityItemTitleCell(cellHead2);
                    activityGroup.AddActivityItem(activityItemHead);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // Inside a group that has progress columns, an item whose PercentDone is
                        // -1 gets a combination cell instead of bars.
                        if (activityTypeItem.PercentDone.Value == -1)
                        {
                            this.CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity,true);
                        }
                        else
                        {
                            // Both percentages are fractions that SetProgressBarTooltip scales by
                            // 100; the count becomes the "(x{0})" suffix.
                            this.CreateActivityItemWithProgressBar(activityGroup, activityTypeItem.Text, activityTypeItem.PercentDone.Value, activityTypeItem.PercentCorrect.Value, activityTypeItem.Count, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity);
                        }
                    }                                       
                }
                ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }

        /// <summary>
        /// Returns true as soon as one item has a PercentDone other than -1; an empty collection,
        /// or one where all items are -1, returns false.
        /// </summary>
        private bool CheckProgressBar(Collection<ActivityTypeItem> activityTypeItems)
        {
            bool isCheck = false; 
            foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
            {
                             
                if (activityTypeItem.PercentDone.Value != -1)
                {
                    isCheck = true;
                    break;
                }
            }
            return isCheck;
        }

        /// <summary>
        /// Adds a row with only a linked title cell. IsCombinationCell is set only when requested,
        /// which marks a row inside a group that has progress columns.
        /// </summary>
        private void CreateActivityItemWithoutProgressBar(ActivityGroup activityGroup, string text, int typeOfActivityTypeGroup, int typeOfActivity,bool IsCombinationCell)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell cell = new ActivityItemCell();
            cell.Title = text;
            // The group and activity type enum values are formatted as numbers in the link.
            string link = string.Format(CultureInfo.CurrentCulture, ActivityLink, SubfamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)Page).PageId);

            cell.ActivityLink = link;
            cell.CssClass = CssClassName.ActivityItemTitle;
            if (IsCombinationCell)
            {
                cell.IsCombinationCell = true;
            }
            activityItem.AddActivityItemCell(cell);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Adds a row with a linked title, the activity count, and two progress cells holding the
        /// done and correct bars, added in that order to match the Done and Correct headers.
        /// </summary>
        private void CreateActivityItemWithProgressBar(ActivityGroup activityGroup, string text, double percentDone, double percentCorrect, int count, int typeOfActivityTypeGroup, int typeOfActivity)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell cell = new ActivityItemCell();
            cell.Title = text;
            string link = string.Format(CultureInfo.CurrentCulture, ActivityLink, SubfamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)Page).PageId);
            cell.ActivityLink = link;
            cell.ActivityCount = string.Format(CultureInfo.CurrentUICulture, ActivityCount, count);
            cell.CssClass = CssClassName.ActivityItemTitle;
            //Progress
            ActivityItemProgressCell cellDone = new ActivityItemProgressCell();
            cellDone.CssClass = CssClassName.ActivityItemDone;
            ProgressBarControl progressBarDone = new ProgressBarControl();
            progressBarDone.PercentValue = percentDone;
            SetProgressBarTooltip(progressBarDone, percentDone);
            cellDone.AddControl(progressBarDone);
            ActivityItemProgressCell cellSuccess = new ActivityItemProgressCell();
            cellSuccess.CssClass = CssClassName.ActivityItemSuccess;
            ProgressBarControl progressBarSuccess = new ProgressBarControl();
            progressBarSuccess.PercentValue = percentCorrect;
            SetProgressBarTooltip(progressBarSuccess, percentCorrect);
            cellSuccess.AddControl(progressBarSuccess);

            activityItem.AddActivityItemCell(cell);
            activityItem.AddActivityItemProgressCell(cellDone);
            activityItem.AddActivityItemProgressCell(cellSuccess);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Exercises groups get the exercises icon class; GrammarRuleExamples,
        /// GrammarRuleExplanations and any other value fall through to the library icon class.
        /// </summary>
        private string GetActivityTypeGroupCssName(ActivityTypeGroupType type)
        {
            string cssName;
            switch (type)
            {
                case ActivityTypeGroupType.Exercises:
                    cssName = CssClassName.ActivityItemExercisesTitle;
                    break;
                case ActivityTypeGroupType.GrammarRuleExamples:
                case ActivityTypeGroupType.GrammarRuleExplanations:
                default:
                    cssName = CssClassName.ActivityItemLibraryTitle;
                    break;
            }
            return cssName;
        }
        /// <summary>
        /// The value is treated as a fraction and truncated, so 0.756 becomes (int)75.6 = 75 and
        /// the tooltip reads "75%". Invariant culture keeps the digits independent of the user's
        /// locale.
        /// </summary>
        public static void SetProgressBarTooltip(ProgressBarControl bar, double value)
        {
            bar.Attributes.Add("tooltipclass", "tooltip");
            bar.Attributes.Add("tooltiptext", ((int)(value * 100)).ToString(CultureInfo.InvariantCulture) + "%");
        }
        #endregion

        /// <summary>
        /// Runs after Page_Load, which skipped GetActivityGroups on postback, so the groups are
        /// built only once per request. FamilyItem still holds the rule found during Page_Load.
        /// </summary>
        protected void CategoriesTopicsPanel1_ItemClick(Object sender, ItemEventArgs e)
        {
            // An id that contains "$" is not taken as a rule id; the current SubfamilyItemId is
            // kept and its groups are rebuilt.
            if (e.ItemId.IndexOf("$") == -1)
            {
                SubfamilyItemId = e.ItemId;

            }
            GetActivityGroups();
        }
	}

}
