/*
 * Builds the free-mode cultural workshop screen: a left-hand list of categories plus a
 * did-you-know entry, and a right-hand set of activity groups for the selected category. Page_Load
 * first fills the user, discipline, culture and current selection, then looks up the did-you-know
 * id, then builds the category list, which also picks a default selection. Only then, and only on
 * the first request, are the groups built. The properties act as shared state: CategoryItemId,
 * FamilyItem and DidYouKnowItemId are written by the earlier steps and read by the later ones, so
 * the call order matters. A category click replaces the selection and rebuilds the groups.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using TopicItem = Selvivik.TellMeMore.WebControls.Learning.TopicItem;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public class WorkshopCulturalUserControl : Common.UserControl
    {
		# region str
		/// <summary>
		/// Only constants: the CSS class names given to the generated topic, did-you-know and
		/// activity controls.
		/// </summary>
		private struct CssClassName
		{
			public const string ActivityItemExercisesTitle = "icoCulturalExercises";
			public const string ActivityItemLibraryTitle = "icoCulturalLibrary";
			public const string Categories = "part1";
			public const string TopicsPanel = "choose";
			public const string ActivityGroups = "part2";
			public const string SelectedsubTopicItem = "secondCurrent";
			public const string ActivityItemTitleNoProcessBar = "title04";
			public const string ActivityItemHeadTitle = "title02";
			public const string ActivityItemCulturalTitle = "lesson";
			public const string ActivityItemDone = "done";
			public const string ActivityItemSuccess = "success";
			public const string ActivityItemDoneState = "doneState";
			public const string ActivityItemSuccessState = "successState";
			public const string ActivityItemTitle = "list";
			public const string DidYouKnowItemNormal = "btn";
			public const string DidYouKnowItemDisable = "btnDisable";
		}
		#endregion

		#region variables
		/// <summary>
		/// Formats the activity count shown next to a title; a count of 3 gives "(x3)".
		/// </summary>
		private const string ActivityCount = "(x{0})";

		/// <summary>
		/// Placeholders are the category id, the activity type number, the Category flag, and one
		/// extra query name and value. For example, id 12, type 4 and page id P give
		/// "...CategoryId=12&amp;ActivityType=4&amp;Category=1&amp;pid=P".
		/// </summary>
		private const string ActivityLink = "FreeMode.aspx?WorkShopType=CulturalWorkshop&CategoryId={0}&ActivityType={1}&Category={2}&{3}={4}";   
		
		/// <summary>
		/// Fixed server IDs for the single topics panel and the did-you-know item; the ClientIDs
		/// that ASP.NET derives from them are handed to CategoriesTopicsPanel1.
		/// </summary>
		private struct ObjectIdPrefix
		{
			public const string TopicsPanel="a";
			public const string DidYouKnowItem="e";
		}
		
		private const string ActivityLink2="javascript:window.location.href='{0}';";

        protected Panel upContainer;
        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipControl;
        protected Label lblTitle;
        /// <summary>
        /// CategoriesTopicsPanel1 holds the category list and the did-you-know item, and
        /// ActivityGroups1 receives the groups built for the selected category; both are filled
        /// entirely from code here.
        /// </summary>
        protected CategoriesTopicsPanel CategoriesTopicsPanel1;
        protected ActivityGroups ActivityGroups1;
        #endregion
        #region Properties

        /// <summary>
        /// Discipline
        /// </summary>
        public SelvivikId DisciplineId
        {
            set;
            get;
        }
        /// <summary>
        /// UserId
        /// </summary>
        public SelvivikId UserId
        {
            set;
            get;
        }
        /// <summary>
        /// TranslationLanguage
        /// </summary>
        public String TranslationLanguage
        {
            set;
            get;
        }
        /// <summary>
        /// Category Item Id
        /// </summary>
        public String CategoryItemId
        {
            set;
            // Comes from the panel's current item in InitProperties. If empty, GetCategories sets
            // it to the first category, and the click handler replaces it. It may equal
            // DidYouKnowItemId.
            get;
        }

        /// <summary>
        /// Choose Category item
        /// </summary>
        public CategoryItem FamilyItem
        {
            // The category whose id matches CategoryItemId, set in GetCategories. It stays null
            // when no category matches, and the group title reads its Text unless the did-you-know
            // entry is selected.
            set;
            get;
        }
        /// <summary>
        /// Ids of right nav Item
        /// </summary>
        public String TopicItemIdArray
        {
            // Client IDs of the category items, each followed by a comma, for example "a,b,"; the
            // final comma is kept.
            set;
            get;
        }
        /// <summary>
        /// DidYouKnowItem Id
        /// </summary>
        public String DidYouKnowItemId 
        {
            // Empty string when the business layer returns SelvivikId.Empty, which disables the
            // did-you-know item.
            set;
            get;
        }
        #endregion

        #region events
        /// <summary>
        /// Occurs when the server control is loaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Order matters: GetCategories reads DidYouKnowItemId and the user and discipline ids
            // set above, and the group building reads CategoryItemId and FamilyItem set by
            // GetCategories.
            InitProperties();
            GetDidYouKnowItemId();
            GetCategories();

            // On postbacks, groups are built only by CategoriesTopicsPanel1_ItemClick.
            if (!IsPostBack)
            {
                GetActivityTypeGroupsAndCategoryTypeGroups();
            }
        }

        private void GetDidYouKnowItemId()
        {
            SelvivikId id = BpCulturalWorkshop.Instance.GetDidYouKnowCategoryId(UserId, DisciplineId);
            // Maps the empty id to "", so the String.IsNullOrEmpty checks later treat "no
            // did-you-know category" and an unset value the same way.
            if (!id.Equals(SelvivikId.Empty))
            {
                DidYouKnowItemId = id.Value;
            }
            else
            {
                DidYouKnowItemId = "";
            }
        }

        #endregion
        #region functions
        private void InitProperties()
        {
            PublicActivityPageData pageData =
                PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            // The setter stores the page into the page's public data at once.
            pageData.CurrentWorkshopPage = Request.Url.ToString();

            // The title is a localized resource string in the user's interface culture.
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_CULTURE_WORKSHOP_TITLE");

            UserId =
                new SelvivikId(UserContext.UserId);

            // The discipline is read from the session value stored under CurrentDisciplineType.
            DisciplineId =
                GetDisciplineId(UserId);

            TranslationLanguage
                = UserContext.InterfaceCulture;

            CategoriesTopicsPanel1.WorkshopType = WorkshopMode.Cultural;


            // Keeps the selection the panel already holds. When it is empty, CategoryItemId stays
            // unset and GetCategories falls back to the first category.
            if (!String.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentCategoryItemId))
            {
                CategoryItemId = CategoriesTopicsPanel1.CurrentCategoryItemId;
            }
        }

        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            return new SelvivikId(UserSession.GetSession(SessionType.CurrentDisciplineType));
        }

        private void GetCategories()
        {
            CategoriesTopicsPanel1.CssClass = CssClassName.Categories;
            ActivityGroups1.CssClass = CssClassName.ActivityGroups;

            //getting left side categories...
            Collection<CategoryItem> categoryItems = BpCulturalWorkshop.Instance.GetCategoryItems(
                UserId,
                DisciplineId,
                TranslationLanguage);

            // One topics panel with one list holds every category; it is attached to
            // CategoriesTopicsPanel1 before the items are added.
            TopicsPanel topicPanel = new TopicsPanel();
            topicPanel.CssClass = CssClassName.TopicsPanel;

            topicPanel.Display = true;
            topicPanel.ID = ObjectIdPrefix.TopicsPanel;

            topicPanel.Title = LocalizationUtility
                .GetResourceString("STR_CULTURE_WORKSHOP_SUBJECT_CHOICE");

            CategoriesTopicsPanel1.AddTopicsPanel(topicPanel);
            TopicItemList topicItemList = new TopicItemList();
            topicPanel.AddTopicItemList(topicItemList);

            // The first category becomes the selection when none is set. After that,
            // CategoryItemId is no longer empty, so the later items only compare against it. For
            // example, with ids 7 and 9 and nothing selected, 7 is highlighted and becomes
            // FamilyItem. With no categories at all, CategoryItemId stays unset.
            foreach (CategoryItem familyCategoryItem in categoryItems)
            {
                TopicItem topicItem = new TopicItem();

                if (String.IsNullOrEmpty(CategoryItemId))
                {
                    CategoryItemId = familyCategoryItem.Id.Value;
                    topicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    // The panel is told its current item only when the default was chosen here; an
                    // existing selection is already known to it.
                    CategoriesTopicsPanel1.CurrentTopicItemId = CategoryItemId;
                    FamilyItem = familyCategoryItem;
                }
                else if (CategoryItemId == familyCategoryItem.Id.Value)
                {
                    topicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    FamilyItem = familyCategoryItem;
                }

                topicItem.Title = familyCategoryItem.Text;
                // The category id serves as both the server ID and the TopicItemId, so each item's
                // ClientID derives from it.
                topicItem.ID = familyCategoryItem.Id.Value;
                topicItem.TopicItemId = familyCategoryItem.Id.Value;
                topicItem.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;

                topicItemList.AddTopicItem(topicItem);
                // ClientID is read after AddTopicItem, when the item sits in the control tree
                // under the panel.
                TopicItemIdArray += topicItem.ClientID + ",";
            }
            //add Did you know
            GetDidYouKnowItem();

            // Drops the last character of the panel id list, for example "a," becomes "a". The
            // guard avoids calling Substring with length -1 on an empty value.
            if (!String.IsNullOrEmpty(CategoriesTopicsPanel1.TopicsPanelIdArray))
            {
                CategoriesTopicsPanel1.TopicsPanelIdArray =
                    CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(0, CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
            }
        }

        private void GetDidYouKnowItem()
        {
            DidYouKnowItem didYouKnowItem = new DidYouKnowItem();
            didYouKnowItem.Title = LocalizationUtility.GetResourceString("STR_CULTURE_WORKSHOP_LANGUAGE_AND_CULTURE");

            // The item is shown and styled as a normal button only when a did-you-know category
            // exists; otherwise it is hidden with the disabled style.
            if (!String.IsNullOrEmpty(DidYouKnowItemId))
            {
                didYouKnowItem.CssClass = CssClassName.DidYouKnowItemNormal;
                didYouKnowItem.Display = true;
            }
            else
            {
                didYouKnowItem.CssClass = CssClassName.DidYouKnowItemDisable;
                didYouKnowItem.Display = false;
            }

            didYouKnowItem.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
            // Carries the possibly empty id, so the panel receives the same value that
            // GetActivityTypeGroupsAndCategoryTypeGroups compares against CategoryItemId.
            didYouKnowItem.DidYouKnowItemId = DidYouKnowItemId;
            didYouKnowItem.ID = ObjectIdPrefix.DidYouKnowItem;
            didYouKnowItem.WorkshopType = WorkshopMode.Cultural;
            CategoriesTopicsPanel1.AddDidYouKnowItem(didYouKnowItem);
            // Read after AddDidYouKnowItem, so the ClientID reflects the item's place under the
            // panel.
            CategoriesTopicsPanel1.DidYouKnowControlId = didYouKnowItem.ClientID;
        }

        private void GetActivityTypeGroupsAndCategoryTypeGroups()
        {
            // When the did-you-know entry is selected, the title is the fixed localized text.
            // Otherwise FamilyItem must be set, since its Text is read.
            if (CategoryItemId == DidYouKnowItemId)
            {
                ActivityGroups1.Title = LocalizationUtility.GetResourceString("STR_CULTURE_WORKSHOP_LANGUAGE_AND_CULTURE");
            }
            else
            {
                ActivityGroups1.Title = FamilyItem.Text;
            }
            
            // A CSS display value, used to show the group title.
            ActivityGroups1.DisplayTitle = "block";

            // Both kinds of group use the same id, and they are added in this order: activity type
            // groups first, then category type groups.
            SelvivikId familyId = new SelvivikId(CategoryItemId);

            GetActivityTypeGroups(familyId);


            GetCategoryTypeGroups(familyId);

        }

        private void GetActivityTypeGroups(SelvivikId familyId)
        {
            // Each group becomes one ActivityGroup with a header row followed by one row per
            // activity type. A group with no progress data gets a single title header, and its
            // rows are plain links. Otherwise the header adds Done and Correct columns, and each
            // row either shows two progress bars or, when its PercentDone is -1, a combination
            // cell with no bars.
            Collection<ActivityTypeGroupItem> activityTypeGroups 
                = BpCulturalWorkshop.Instance.GetActivityTypeGroups(UserId, DisciplineId, familyId, TranslationLanguage);

            foreach (ActivityTypeGroupItem item in activityTypeGroups)
            {
                ActivityGroup activityGroup = new ActivityGroup();
                Collection<ActivityTypeItem> activityTypeItems = item.ActivityTypeItems;
                bool IsProcessBar = CheckProgressBar(activityTypeItems);

                if (!IsProcessBar)
                {
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = item.Text;

                    activityItemTitleCell.CssClass = GetActivityTypeGroupCssName(item.TypeOfActivityTypeGroup);

                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // Passing null makes the link use the selected CategoryItemId.
                        CreateActivityItemWithoutProgressBar(
                            activityGroup, activityTypeItem.Text, (int)activityTypeItem.TypeOfActivity, false, null);
                    }
                }
                else
                {
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = item.Text;
                    activityItemTitleCell.CssClass 
						= GetActivityTypeGroupCssName(item.TypeOfActivityTypeGroup);

                    ActivityItemTitleCell doneTitleCell = new ActivityItemTitleCell();
                    doneTitleCell.Title = LocalizationUtility.GetResourceString("STR_DONE");
                    doneTitleCell.CssClass = CssClassName.ActivityItemDoneState;

                    ActivityItemTitleCell correctTitleCell = new ActivityItemTitleCell();
                    correctTitleCell.Title = LocalizationUtility.GetResourceString("STR_CORRECT");
                    correctTitleCell.CssClass = CssClassName.ActivityItemSuccessState;

                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityItem.AddActivityItemTitleCell(doneTitleCell);
                    activityItem.AddActivityItemTitleCell(correctTitleCell);

                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // -1 marks an activity type without progress data inside a table that has
                        // progress columns.
                        if (activityTypeItem.PercentDone.Value == -1)
                        {
                            CreateActivityItemWithoutProgressBar(
                                activityGroup, activityTypeItem.Text, (int)activityTypeItem.TypeOfActivity, true, null);
                        }
                        else
                        {
                            CreateActivityItemWithProgressBar(
                                activityGroup, activityTypeItem.Text,
                                activityTypeItem.PercentDone.Value,
                                activityTypeItem.PercentCorrect.Value,
                                activityTypeItem.Count,
                                (int)activityTypeItem.TypeOfActivity, null);
                        }
                    }
                }

                ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }
        /// <summary>
        /// Built like the activity type groups, but the header uses fixed classes, and every link
        /// points at the group's own id instead of the selected category.
        /// </summary>
        private void GetCategoryTypeGroups(SelvivikId familyId)
        {
            Collection<CategoryTypeGroupItem> categoryTypeGroups =
                BpCulturalWorkshop.Instance.GetCategoryTypeGroups(UserId, DisciplineId, familyId, TranslationLanguage);

            foreach (CategoryTypeGroupItem item in categoryTypeGroups)
            {
                ActivityGroup activityGroup = new ActivityGroup();
                Collection<ActivityTypeItem> activityTypeItems = item.ActivityTypeItems;
                bool IsProcessBar = CheckProgressBar(activityTypeItems);

                if (!IsProcessBar)
                {
                    ActivityItem activityItem = new ActivityItem();

                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = item.Text;
                    activityItemTitleCell.CssClass = CssClassName.ActivityItemTitleNoProcessBar;

                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        CreateActivityItemWithoutProgressBar(
                        activityGroup, activityTypeItem.Text, (int)activityTypeItem.TypeOfActivity, false, item.Id);
                    }
                }
                else
                {
                    ActivityItem activityItem = new ActivityItem();

                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = item.Text;
                    activityItemTitleCell.CssClass = CssClassName.ActivityItemCulturalTitle;

                    ActivityItemTitleCell doneTitleCell = new ActivityItemTitleCell();
                    doneTitleCell.Title = LocalizationUtility.GetResourceString("STR_DONE");
                    doneTitleCell.CssClass = CssClassName.ActivityItemDoneState;

                    ActivityItemTitleCell correctTitleCell = new ActivityItemTitleCell();
                    correctTitleCell.Title = LocalizationUtility.GetResourceString("STR_CORRECT");
                    correctTitleCell.CssClass = CssClassName.ActivityItemSuccessState;

                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityItem.AddActivityItemTitleCell(doneTitleCell);
                    activityItem.AddActivityItemTitleCell(correctTitleCell);

                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        if (activityTypeItem.PercentDone.Value == -1)
                        {
                            CreateActivityItemWithoutProgressBar(
                            activityGroup, activityTypeItem.Text, (int)activityTypeItem.TypeOfActivity, true, item.Id);
                        }
                        else
                        {
                            CreateActivityItemWithProgressBar(
                            activityGroup, activityTypeItem.Text,
                            activityTypeItem.PercentDone.Value,
                            activityTypeItem.PercentCorrect.Value,
                            activityTypeItem.Count,
                            (int)activityTypeItem.TypeOfActivity,
                            item.Id);
                        }
                    }
                }
                ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }

        /// <summary>
        /// Returns true as soon as any item has a PercentDone other than -1. An empty list, or a
        /// list where every value is -1, returns false. For example, the values -1 and 0.5 give
        /// true.
        /// </summary>
        private bool CheckProgressBar(
            Collection<ActivityTypeItem>
            activityTypeItems)
        {
            bool b = false;

            foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
            {
                if (activityTypeItem.PercentDone.Value != -1)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// Adds a row with one linked title cell. IsCombinationCell marks a row that sits in a
        /// table with progress columns but has no bars of its own.
        /// </summary>
        private void CreateActivityItemWithoutProgressBar(
                        ActivityGroup activityGroup,
                        string text,
                        int typeOfActivity,
                        bool IsCombinationCell,
                        SelvivikId categoryTypeGroupItemID)
        {
            ActivityItem activityItem = new ActivityItem();

            ActivityItemCell activityItemTitleCell = new ActivityItemCell();
            activityItemTitleCell.Title = text;

            // The link uses the category type group when one is given, otherwise the selected
            // category, and always the Category flag 1.
            string s = string.Format(CultureInfo.CurrentCulture, ActivityLink,
                categoryTypeGroupItemID!=null?categoryTypeGroupItemID.Value:CategoryItemId,
                typeOfActivity, 1, "pid", ((BasePage)Page).PageId);

            activityItemTitleCell.ActivityLink = s;

            activityItemTitleCell.CssClass = CssClassName.ActivityItemTitle;
            if (IsCombinationCell)
            {
                activityItemTitleCell.IsCombinationCell = true;
            }

            activityItem.AddActivityItemCell(activityItemTitleCell);

            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Adds a row with a linked title cell that carries the activity count, followed by Done
        /// and Correct cells that each hold a progress bar. The order of the cells matches the
        /// header built by the caller.
        /// </summary>
        private void CreateActivityItemWithProgressBar(
            ActivityGroup activityGroup,
            string text,
            double percentDone,
            double percentCorrect,
            int count,
            int typeOfActivity,
            SelvivikId categoryTypeGroupItemID)
        {
            ActivityItem activityItem = new ActivityItem();

            ActivityItemCell activityTitleCell = new ActivityItemCell();
            activityTitleCell.Title = text;

            string s = string.Format(CultureInfo.CurrentCulture, ActivityLink,
                categoryTypeGroupItemID!=null?categoryTypeGroupItemID.Value:CategoryItemId,
                typeOfActivity, 1, "pid", ((BasePage)Page).PageId);
            activityTitleCell.ActivityLink = s;

            // For example, a count of 5 gives "(x5)".
            activityTitleCell.ActivityCount = string.Format(CultureInfo.CurrentUICulture,
                    ActivityCount, count);
            activityTitleCell.CssClass = CssClassName.ActivityItemTitle;

            ActivityItemProgressCell doneTitleCell = new ActivityItemProgressCell();
            doneTitleCell.CssClass = CssClassName.ActivityItemDone;
            Selvivik.Web.WebControls.ProgressBarControl progressBarControlDone
                    = new Selvivik.Web.WebControls.ProgressBarControl();
            // The percentages are treated as fractions: SetProgressBarTooltip multiplies by 100,
            // so 0.42 shows as 42%.
            progressBarControlDone.PercentValue = percentDone;
            SetProgressBarTooltip(progressBarControlDone, percentDone);
            doneTitleCell.AddControl(progressBarControlDone);

            ActivityItemProgressCell correctTitleCell = new ActivityItemProgressCell();
            correctTitleCell.CssClass = CssClassName.ActivityItemSuccess;
            Selvivik.Web.WebControls.ProgressBarControl progressBarControlCorrect
                = new Selvivik.Web.WebControls.ProgressBarControl();
            progressBarControlCorrect.PercentValue = percentCorrect;
            SetProgressBarTooltip(progressBarControlCorrect, percentCorrect);
            correctTitleCell.AddControl(progressBarControlCorrect);

            activityItem.AddActivityItemCell(activityTitleCell);
            activityItem.AddActivityItemProgressCell(doneTitleCell);
            activityItem.AddActivityItemProgressCell(correctTitleCell);

            activityGroup.AddActivityItem(activityItem);
        }
        /// <summary>
        /// CulturalExercises gets the exercises icon class. LibraryAndCulture, Library and any
        /// other value get the library icon class.
        /// </summary>
        private string GetActivityTypeGroupCssName(ActivityTypeGroupType type)
        {
			switch (type)
            {
				case ActivityTypeGroupType.LibraryAndCulture:
					return CssClassName.ActivityItemLibraryTitle;
                case ActivityTypeGroupType.CulturalExercises:
                    return CssClassName.ActivityItemExercisesTitle;
                case ActivityTypeGroupType.Library:
                default:
                    return CssClassName.ActivityItemLibraryTitle;
            }
        }

        /// <summary>
        /// The tooltip text truncates toward zero after scaling, so 0.426 gives "42%" and 0.999
        /// gives "99%".
        /// </summary>
        public static void SetProgressBarTooltip(Selvivik.Web.WebControls.ProgressBarControl bar, double value)
        {
            bar.Attributes.Add("tooltipclass", "tooltip");
            bar.Attributes.Add("tooltiptext", ((int)(value * 100)).ToString(CultureInfo.InvariantCulture) + "%");
        }
        #endregion
        #region Control event Handlers
        protected void CategoriesTopicsPanel1_ItemClick(object sender, ItemEventArgs e)
        {
            // Page_Load did not build groups on this postback, so the groups are built here for
            // the clicked item's id.
            CategoryItemId = e.ItemId;
            GetActivityTypeGroupsAndCategoryTypeGroups();
        }

        #endregion
	}
}
