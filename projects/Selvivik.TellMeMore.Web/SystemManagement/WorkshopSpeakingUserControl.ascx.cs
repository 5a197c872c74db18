/*
 * Builds a speaking-workshop screen in three linked parts: a radio list of categories, a topics
 * panel for the selected category, and the activity groups of the selected topic with optional
 * done/correct progress bars. Page_Load rebuilds the categories and topics on every request, then
 * builds the activity groups only on the first request. On a postback,
 * CategoriesTopicsPanel1_ItemClick builds the activity groups instead. CategoryItemId,
 * FamilyItemId and FamilyItem carry the selection between these steps, so GetCategoriesAndTopics
 * must run before GetActivityGroups. Comma-separated lists of client ids are collected along the
 * way and handed to the child controls.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Selvivik.TellMeMore.Web.SystemManagement
    /// WorkshopSpeakingUserControl:System.Web.UI.UserControl
    /// </summary>
    public partial class WorkshopSpeakingUserControl : Selvivik.TellMeMore.Web.Common.UserControl
    {
        /// <summary>
        /// Composite format for the activity counter shown next to an activity title; a count of 3
        /// gives "(x3)".
        /// </summary>
        private const string ActivityCount = "(x{0})";

        /// <summary>
        /// Composite format for an activity's target URL. The placeholders are the topic id, the
        /// numeric group type, the numeric activity type, the parameter name and its value. For
        /// example, topic "T1", group 2, type 5 and page id P give
        /// FreeMode.aspx?WorkShopType=SpeakingWorkshop&amp;TopicId=T1&amp;ActivityTypeGroupName=2&amp;ActivityType=5&amp;pid=P.
        /// </summary>
        private const string ActivityLink = "FreeMode.aspx?WorkShopType=SpeakingWorkshop" +
                                            "&TopicId={0}&ActivityTypeGroupName={1}" +
                                            "&ActivityType={2}&{3}={4}";

        private const string ActivityLink2 = "javascript:window.location.href='{0}';";

        /// <summary>
        /// Short fragments used to form server control IDs. SpeakingCategoriesControl is used as a
        /// whole ID, CategoryItem is followed by an index, and TopicsPanel is appended after a
        /// category id.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string TopicItem = "a";
            public const string SpeakingCategoriesControl = "b";
            public const string CategoryButton = "c";
            public const string TopicsPanel = "d";
            public const string CategoryList = "e";

            public const string CategoryItem = "f";
        }

        /// <summary>
        /// CSS class names given to the generated panels, header cells, activity rows and progress
        /// cells.
        /// </summary>
        private struct CssClassName
        {
            public const string ActivityItemSupportTitle = "icoSpeakingSupport";
            public const string ActivityItemExercisesTitle = "icoSpeakingExercises";
            public const string ActivityItemLibraryTitle = "icoSpeakingLibrary";

            public const string Categories = "part1";

            public const string TopicsPanel = "choose";

            public const string ActivityGroups = "part2";

            public const string SelectedsubTopicItem = "secondCurrent";

            public const string ActivityItemDone = "done";
            public const string ActivityItemSuccess = "success";
            public const string ActivityItemDoneState = "doneState";
            public const string ActivityItemSuccessState = "successState";
            public const string ActivityItemTitle = "list";
        }

        /// <summary>
        /// discipline id of the current user session
        /// </summary>
        public SelvivikId DisciplineId { get; set; }

        /// <summary>
        /// id of the current user
        /// </summary>
        public SelvivikId UserId { get; set; }

        /// <summary>
        /// interface culture of the current user
        /// </summary>
        public string TranslationLanguage { get; set; }

        /// <summary>
        /// Id of the selected category, taken from CategoriesTopicsPanel1 when it has one;
        /// otherwise GetFamiliesByCategoryId fills it with the first category's id.
        /// </summary>
        public string CategoryItemId{set;get;}

        /// <summary>
        /// Id of the selected topic, taken from CategoriesTopicsPanel1 when it has one; otherwise
        /// GetTopicItemListBySelectedCategoryId fills it with the first topic's id.
        /// </summary>
        public string FamilyItemId { set; get; }

        /// <summary>
        /// current sub topic
        /// </summary>
        public Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem FamilyItem { set; get; }

        /// <summary>
        /// comma-separated client ids of the topic items
        /// </summary>
        public string TopicItemIdArray { get; set; }

        /// <summary>
        /// on every page load pull data from DB
        /// and save it in global variables
        /// render html content if necessary
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // User, discipline, language and the stored selection must be set first, because the
            // category, topic and activity queries all use them.
            InitProperties();
            // Categories and topics are recreated on every request, postbacks included; this step
            // also sets FamilyItem, which GetActivityGroups reads.
            GetCategoriesAndTopics();
            // On a postback the activity groups are not built here;
            // CategoriesTopicsPanel1_ItemClick builds them.
            if (!IsPostBack)
            {
                GetActivityGroups();
            }
        }

        private void InitProperties()
        {
            // Parses the page's public data string and stores the current request URL in it as the
            // current workshop page.
            Common.PublicActivityPageData publicData =
                Common.PublicActivityPageData.Parse(((Common.BasePage)this.Page).PublicData);
            publicData.CurrentWorkshopPage = Request.Url.ToString();

            lblTitle.Text = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_SPEAK_WORKSHOP_TITLE");
            CategoriesTopicsPanel1.WorkshopType = WorkshopMode.Speaking;
            // The user id and interface culture come from UserContext, and the discipline comes
            // from the session.
            this.UserId = new SelvivikId(UserContext.UserId);
            this.DisciplineId = GetDisciplineId(UserId);
            this.TranslationLanguage = UserContext.InterfaceCulture;
            // An empty value from the panel leaves CategoryItemId unset, which later makes the
            // first category the selected one; the same applies to FamilyItemId and the first
            // topic.
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentCategoryItemId))
            {
                this.CategoryItemId = CategoriesTopicsPanel1.CurrentCategoryItemId;
            }
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentTopicItemId))
            {
                this.FamilyItemId = CategoriesTopicsPanel1.CurrentTopicItemId;
            }
        }

        /// <summary>
        /// Get the disciplineId stored in the user session.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            // Reads the discipline id from the user session entry TmmDisciplineId and wraps it in
            // a SelvivikId.
            return new SelvivikId(Security.UserSession.GetSession(Security.SessionType.TmmDisciplineId));
        }

        /// <summary>
        /// Get categories and topics from database,
        /// and then show them in UI
        /// </summary>
        private void GetCategoriesAndTopics()
        {
            CategoriesTopicsPanel1.CssClass = CssClassName.Categories;
            ActivityGroups1.CssClass = CssClassName.ActivityGroups;
            // The category list is fetched once per request and shared by GetCategories and
            // GetFamiliesByCategoryId.
            Collection<CategoryItem> categorities =
                BpSpeakingWorkshop.Instance.GetCommunicationMediumItems(this.UserId, this.DisciplineId, this.TranslationLanguage);

            GetCategories(categorities);
            GetFamiliesByCategoryId(categorities);
            // GetTopicItemListBySelectedCategoryId appends each panel id followed by a comma, so
            // the trailing comma is cut off here; for example "x," becomes "x". An empty or null
            // list is left as it is.
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.TopicsPanelIdArray))
            {
                CategoriesTopicsPanel1.TopicsPanelIdArray =
                    CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(0,CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
            }
        }

        /// <summary>
        /// Load and present the all skill button items.
        /// </summary>
        private void GetCategories(Collection<CategoryItem> categorities)
        {
            // Wraps a single SpeakingCategoriesControl in a CategoriesPanel and registers it with
            // CategoriesTopicsPanel1 before any items are added.
            CategoriesPanel categoriesPanel = new CategoriesPanel();
            categoriesPanel.Title =
                LocalizationUtility.GetResourceString("STR_SPEAK_WORKSHOP_SUPPORT_CHOICE");
            SpeakingCategoriesControl speakingCategoriesControl = new SpeakingCategoriesControl();
            speakingCategoriesControl.ID = ObjectIdPrefix.SpeakingCategoriesControl;
            categoriesPanel.AddCategoryControl(speakingCategoriesControl);
            CategoriesTopicsPanel1.AddCategoriesPanel(categoriesPanel);
            CategoriesTopicsPanel1.CategoriesControlId = speakingCategoriesControl.ClientID;
            int index = 0;
            string categorieItemIdArray = null;
            foreach (CategoryItem category in categorities)
            {
                RadioButtonItem categoriesItem = new RadioButtonItem();
                // Item IDs are "f" plus the zero-based position, giving f0, f1 and so on, with the
                // index formatted in the current UI culture.
                categoriesItem.ID = ObjectIdPrefix.CategoryItem + index.ToString(CultureInfo.CurrentUICulture);
                categoriesItem.Text = category.Text;
                categoriesItem.Value = category.Id.ToString();
                categoriesItem.Index = index;
                speakingCategoriesControl.AddCategoriesItemList(categoriesItem);
                // Concatenating onto the initial null treats it as empty, so the first pass yields
                // "id0," and later passes append "id1," and so on.
                categorieItemIdArray += categoriesItem.ClientID + ",";
                index++;
            }
            if (!string.IsNullOrEmpty(categorieItemIdArray))
            {
                // Drops the trailing comma; when there are no categories the list stays null.
                categorieItemIdArray = categorieItemIdArray.Substring(0, categorieItemIdArray.Length - 1);
            }
            speakingCategoriesControl.CategoryItemIdArray = categorieItemIdArray;
            speakingCategoriesControl.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
        }

        /// <summary>
        /// Load and present the topic items by categoryId
        /// </summary>
        private void GetFamiliesByCategoryId(Collection<CategoryItem> categorities)
        {
            // At most one topics panel is built: either for the first category when none is
            // selected, or for the category whose id matches CategoryItemId. If nothing matches,
            // no panel is added.
            foreach (CategoryItem category in categorities)
            {
                // Cleared before building a panel, so TopicItemIdArray holds only the topic ids of
                // that panel.
                TopicItemIdArray = null;
                if (string.IsNullOrEmpty(CategoryItemId))
                {
                    // select first category to show its topics.
                    TopicsPanel selectedPanel;
                    selectedPanel = new TopicsPanel();
                    selectedPanel.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Speaking;
                    selectedPanel.CssClass = CssClassName.TopicsPanel;
                    // The defaulted selection is also written back to CategoriesTopicsPanel1, so
                    // the panel reports the same category as this control.
                    CategoryItemId = category.Id.Value;
                    selectedPanel.Display = true;
                    CategoriesTopicsPanel1.CurrentCategoryItemId = CategoryItemId;
                    GetTopicItemListBySelectedCategoryId(selectedPanel, category);
                    break;
                }
                else
                {
                    if (CategoryItemId == category.Id.Value)
                    {
                        TopicsPanel topicsPanel = new TopicsPanel();
                        topicsPanel.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Speaking;
                        topicsPanel.CssClass = CssClassName.TopicsPanel;
                        topicsPanel.Display = true;
                        GetTopicItemListBySelectedCategoryId(topicsPanel, category);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Load and present the topic and sub-topic items.
        /// </summary>
        private void GetTopicItemListBySelectedCategoryId(TopicsPanel topicsPanel, CategoryItem categoryItem)
        {
            topicsPanel.CategoryId = categoryItem.Id.Value;
            // The panel ID is the category id followed by "d".
            topicsPanel.ID = categoryItem.Id.Value + ObjectIdPrefix.TopicsPanel;
            topicsPanel.Title =
                LocalizationUtility.GetResourceString("STR_SPEAK_WORKSHOP_SITUATION_CHOICE");
            CategoriesTopicsPanel1.AddTopicsPanel(topicsPanel);
            TopicItemList topicItemList = new TopicItemList();
            topicsPanel.AddTopicItemList(topicItemList);
            Collection<Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem> topicItemies =
                BpSpeakingWorkshop.Instance.GetTopics(this.UserId, this.DisciplineId, categoryItem.Id, this.TranslationLanguage);
            foreach (Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem topicItem in topicItemies)
            {
                Selvivik.TellMeMore.WebControls.Learning.TopicItem item = new Selvivik.TellMeMore.WebControls.Learning.TopicItem();
                item.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Speaking;
                // With no topic selected, the first topic becomes the selection: it gets the
                // highlight class, the panel's current topic is set, and FamilyItem is set. Later
                // topics then go through the id comparison against that first id.
                if (string.IsNullOrEmpty(FamilyItemId))
                {
                    FamilyItemId = topicItem.Id.Value;
                    item.CssClass = CssClassName.SelectedsubTopicItem;
                    CategoriesTopicsPanel1.CurrentTopicItemId = FamilyItemId;
                    FamilyItem = topicItem;
                }

                else if (FamilyItemId == topicItem.Id.Value)
                {
                    item.CssClass = CssClassName.SelectedsubTopicItem;
                    FamilyItem = topicItem;
                }
                item.Title = topicItem.Text;
                item.ID = topicItem.Id.Value;
                item.TopicItemId = topicItem.Id.Value;
                item.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
                topicItemList.AddTopicItem(item);
                // Builds the comma-separated client-id list of topic items, trimmed just below
                // before it is handed to the panel.
                this.TopicItemIdArray += item.ClientID + ",";
            }
            if (!string.IsNullOrEmpty(this.TopicItemIdArray))
            {
                this.TopicItemIdArray =
                    this.TopicItemIdArray.Substring(0, this.TopicItemIdArray.Length - 1);
            }
            topicsPanel.TopicItemIdArray = this.TopicItemIdArray;
            // Adds this panel's client id plus a comma; GetCategoriesAndTopics removes the final
            // comma.
            CategoriesTopicsPanel1.TopicsPanelIdArray += topicsPanel.ClientID + ",";
        }

        private void GetActivityGroups()
        {
            // FamilyItem and FamilyItemId come from GetCategoriesAndTopics earlier in the same
            // request; the topic's text becomes the activity groups' title.
            this.ActivityGroups1.Title = FamilyItem.Text;
            this.ActivityGroups1.DisplayTitle = "block";
            SelvivikId topicItemIdLocal = new SelvivikId(FamilyItemId);
            Collection<ActivityTypeGroupItem> activityTypeGroupItems =
                BpSpeakingWorkshop.Instance.GetActivityTypeGroups(this.UserId, this.DisciplineId, topicItemIdLocal, this.TranslationLanguage);
            // Each group becomes one ActivityGroup made of a header row followed by one row per
            // activity type.
            foreach (ActivityTypeGroupItem activityTypeGroupItem in activityTypeGroupItems)
            {
                ActivityGroup activityGroup = new ActivityGroup();
                Collection<ActivityTypeItem> activityTypeItems = activityTypeGroupItem.ActivityTypeItems;
                // Without progress data, the header has only the group title cell. Otherwise it
                // also has the localized Done and Correct column headings.
                bool showProgressBar = CheckProgressBar(activityTypeItems);
                if (!showProgressBar)
                {
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = activityTypeGroupItem.Text;
                    activityItemTitleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup);
                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityGroup.AddActivityItem(activityItem);
                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text,
                            (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity, false);
                    }
                }
                else
                {
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = activityTypeGroupItem.Text;
                    activityItemTitleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup);
                    ActivityItemTitleCell activityItemTitleCell2 = new ActivityItemTitleCell();
                    activityItemTitleCell2.Title = LocalizationUtility.GetResourceString("STR_DONE");
                    activityItemTitleCell2.CssClass = CssClassName.ActivityItemDoneState;
                    ActivityItemTitleCell activityItemTitleCell3 = new ActivityItemTitleCell();
                    activityItemTitleCell3.Title = LocalizationUtility.GetResourceString("STR_CORRECT");
                    activityItemTitleCell3.CssClass = CssClassName.ActivityItemSuccessState;
                    activityItem.AddActivityItemTitleCell(activityItemTitleCell);
                    activityItem.AddActivityItemTitleCell(activityItemTitleCell2);
                    activityItem.AddActivityItemTitleCell(activityItemTitleCell3);
                    activityGroup.AddActivityItem(activityItem);
                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // A PercentDone of -1 marks an activity without progress values. In a
                        // group that has progress columns, such an activity gets a plain row
                        // flagged as a combination cell, while the others get two bars.
                        if (activityTypeItem.PercentDone.Value == -1)
                        {
                            CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text,
                                (int)activityTypeGroupItem.TypeOfActivityTypeGroup,
                                (int)activityTypeItem.TypeOfActivity, true);
                        }
                        else
                        {
                            CreateActivityItemWithProgressBar(activityGroup, activityTypeItem.Text,
                                activityTypeItem.PercentDone.Value,
                                activityTypeItem.PercentCorrect.Value, activityTypeItem.Count,
                                (int)activityTypeGroupItem.TypeOfActivityTypeGroup,
                                (int)activityTypeItem.TypeOfActivity);
                        }
                    }
                }
                // The group is added after all its rows are built, in the order the groups are
                // returned.
                ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }

        /// <summary>
        /// Returns true as soon as one item's PercentDone is not -1. Returns false when every item
        /// is -1 or the collection is empty.
        /// </summary>
        private bool CheckProgressBar(Collection<ActivityTypeItem> activityTypeItems)
        {
            bool showProgressBar = false;
            foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
            {
                if (activityTypeItem.PercentDone.Value != -1)
                {
                    showProgressBar = true;
                    break;
                }
            }
            return showProgressBar;
        }

        /// <summary>
        /// Adds a row with only a linked title cell. IsCombinationCell is set when the row sits in
        /// a group that also shows progress bars.
        /// </summary>
        private void CreateActivityItemWithoutProgressBar(ActivityGroup activityGroup,
            string text, int typeOfActivityTypeGroup, int typeOfActivity, bool IsCombinationCell)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();
            activityItemCell.Title = text;
            // The link points at the currently selected topic (FamilyItemId), not at the topic the
            // group was loaded for; both are the same after GetActivityGroups.
            string activityLink = string.Format(CultureInfo.CurrentCulture,
                ActivityLink, this.FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((Common.BasePage)this.Page).PageId);
            activityItemCell.ActivityLink = activityLink;
            activityItemCell.CssClass = CssClassName.ActivityItemTitle;
            if (IsCombinationCell)
            {
                activityItemCell.IsCombinationCell = true;
            }
            activityItem.AddActivityItemCell(activityItemCell);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Adds a row with a linked title cell carrying the "(xN)" counter, followed by a done bar
        /// and a correct bar, each in its own progress cell.
        /// </summary>
        private void CreateActivityItemWithProgressBar(ActivityGroup activityGroup, string text,
            double percentDone, double percentCorrect, int count,
            int typeOfActivityTypeGroup, int typeOfActivity)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();
            activityItemCell.Title = text;
            string activityLink = string.Format(CultureInfo.CurrentCulture,
                ActivityLink, this.FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((Common.BasePage)this.Page).PageId);
            activityItemCell.ActivityLink = activityLink;
            activityItemCell.ActivityCount =
                string.Format(CultureInfo.CurrentUICulture, ActivityCount, count);
            activityItemCell.CssClass = CssClassName.ActivityItemTitle;
            ActivityItemProgressCell activityItemProgressCell1 = new ActivityItemProgressCell();
            activityItemProgressCell1.CssClass = CssClassName.ActivityItemDone;
            Selvivik.Web.WebControls.ProgressBarControl doneBar =
                new Selvivik.Web.WebControls.ProgressBarControl();
            // The same percent value drives the bar and its tooltip; SetProgressBarTooltip scales
            // the value by 100 for display.
            doneBar.PercentValue = percentDone;
            SetProgressBarTooltip(doneBar, percentDone);
            activityItemProgressCell1.AddControl(doneBar);
            ActivityItemProgressCell activityItemProgressCell2 = new ActivityItemProgressCell();
            activityItemProgressCell2.CssClass = CssClassName.ActivityItemSuccess;
            Selvivik.Web.WebControls.ProgressBarControl successBar =
                new Selvivik.Web.WebControls.ProgressBarControl();
            successBar.PercentValue = percentCorrect;
            SetProgressBarTooltip(successBar, percentCorrect);
            activityItemProgressCell2.AddControl(successBar);
            activityItem.AddActivityItemCell(activityItemCell);
            activityItem.AddActivityItemProgressCell(activityItemProgressCell1);
            activityItem.AddActivityItemProgressCell(activityItemProgressCell2);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Maps the group type to its icon class. Any type other than Support or Exercise,
        /// including unknown values, uses the Library class.
        /// </summary>
        private string GetActivityTypeGroupCssName(ActivityTypeGroupType type)
        {
            string cssName;
            switch (type)
            {
                case ActivityTypeGroupType.Support:
                    cssName = CssClassName.ActivityItemSupportTitle;
                    break;
                case ActivityTypeGroupType.Library:
                    cssName = CssClassName.ActivityItemLibraryTitle;
                    break;
                case ActivityTypeGroupType.Exercise:
                    cssName = CssClassName.ActivityItemExercisesTitle;
                    break;
                default:
                    cssName = CssClassName.ActivityItemLibraryTitle;
                    break;
            }
            return cssName;
        }

        /// <summary>
        /// Attaches the tooltip attributes to a progress bar. The value is multiplied by 100 and
        /// truncated toward zero, so 0.456 becomes "45%" and 0.999 becomes "99%"; invariant culture
        /// keeps the digits culture-neutral.
        /// </summary>
        public static void SetProgressBarTooltip(
                            Selvivik.Web.WebControls.ProgressBarControl bar,
                            double value)
        {
            bar.Attributes.Add("tooltipclass", "tooltip");
            bar.Attributes.Add("tooltiptext",((int)(value*100)).ToString(CultureInfo.InvariantCulture)+"%");
        }

        /// <summary>
        /// fired when
        /// the category button is clicked our selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CategoriesTopicsPanel1_ItemClick(object sender, ItemEventArgs e)
        {
            // In the ASP.NET lifecycle, control events fire after Page_Load, so the categories and
            // topics and the resolved FamilyItem are already in place when the groups are built
            // here.
            GetActivityGroups();
        }
    }
}
