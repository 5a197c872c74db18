/*
 * Builds the free-mode listening workshop screen. On every request it reads the user, discipline
 * and interface culture, adds one radio button per category, and adds a single topics panel for
 * the selected category (or the first one). On the first load, and again when a topic is clicked,
 * it builds the activity groups for the selected topic. InitProperties,
 * GetTopicItemListBySelectedCategoryId and GetActivityGroups share the selection through
 * CategoryItemId, FamilyItemId and FamilyItem, so they must run in that order. Each activity link
 * carries the topic id, the group and activity type numbers, and the page id.
 */
using System;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types.Resources;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class WorkshopListeningUserControl : UserControl
    {
        #region Private Fields, Properties
        /// <summary>
        /// Format for the count shown next to an activity; a count of 12 becomes "(x12)".
        /// </summary>
        private const string ActivityCount = "(x{0})";
        /// <summary>
        /// Placeholders: {0} topic id (FamilyItemId), {1} activity type group number, {2} activity
        /// type number, {3} the parameter name "pid", {4} the page id. Topic "T1", group 2, type 5,
        /// page "P" gives
        /// FreeMode.aspx?WorkShopType=ListeningWorkshop&amp;TopicId=T1&amp;ActivityTypeGroupName=2&amp;ActivityType=5&amp;pid=P;
        /// values are inserted as they are.
        /// </summary>
        private const string ActivityLink = "FreeMode.aspx?WorkShopType=ListeningWorkshop&TopicId=" + "{0}" + "&ActivityTypeGroupName={1}" + "&ActivityType={2}" + "&{3}={4}";
        private const string ActivityLink2 = "javascript:window.location.href='{0}';";

        /// <summary>
        /// Short ID fragments for dynamically created controls: category radio buttons get "e" plus
        /// their index, and a topics panel gets its category id followed by "d".
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string TopicItem = "a";
            public const string ListeningCategoriesControl = "b";
            public const string CategoryButton = "c";
            public const string TopicsPanel = "d";
            public const string CategoryItem = "e";
        }
        /// <summary>
        /// CSS class names given to the generated panels, title cells and progress cells.
        /// </summary>
        private struct CssClassName
        {
            public const string ActivityItemSupportTitle = "icoListeningSupport";
            public const string ActivityItemExercisesTitle = "icoSpeakingExercises";

            public const string Categories = "part1";
            public const string TopicsPanel = "choose";
            public const string ActivityGroups = "part2";

            public const string SelectedsubTopicItem = "secondCurrent";

            public const string ActivityItemDone = "done";
            public const string ActivityItemSuccess = "success";
            public const string ActivityItemDoneState = "doneState";
            public const string ActivityItemSuccessState = "successState";

            public const string ActivityItemTitle = "list";
            public const string MenuItem = "icoItem pronounceIcoItem";
        }

        #region protected control
        protected System.Web.UI.WebControls.Panel upContainer;

        protected Selvivik.TellMeMore.WebControls.TooltipControl tootipControl;

        protected System.Web.UI.WebControls.Label lblTitle;
        protected Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel CategoriesTopicsPanel1;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityGroups ActivityGroups1;
        #endregion
        #region property

        /// <summary>
        /// Discipline read from the session in GetDisciplineId; it is passed to every
        /// BpListeningWorkshop call.
        /// </summary>
        public Selvivik.Types.SelvivikId DisciplineId { get; set; }
        public Selvivik.Types.SelvivikId UserId { get;set; }

        public string TranslationLanguage { get; set; }

        /// <summary>
        /// Id of the selected category: taken from the panel when it has one, otherwise set to the
        /// first category while topics are built.
        /// </summary>
        public string CategoryItemId { get; set; }

        /// <summary>
        /// Id of the selected topic: taken from the panel when it has one, otherwise set to the
        /// first topic listed; it also becomes the TopicId of every activity link.
        /// </summary>
        public string FamilyItemId { get; set; }

        /// <summary>
        /// Business topic whose id equals FamilyItemId; it stays null when no listed topic matches,
        /// and the activity title then falls back to empty.
        /// </summary>
        public Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem FamilyItem { get; set; }

        /// <summary>
        /// Comma-separated client IDs of the topic items in the current topics panel, rebuilt from
        /// null for each category that is checked.
        /// </summary>
        public string TopicItemIdArray { get; set; }

        #endregion

        #endregion

        #region Event Handlers
        /// <summary>
        /// The category and topic controls are created dynamically, so they are rebuilt on every
        /// request, postbacks included, before postback events are raised. Activity groups are
        /// built here only on the first load; on a postback they come from
        /// CategoriesTopicsPanel1_ItemClick.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            InitProperties();
            GetCategoriesAndTopics();

            if (!IsPostBack)
            {
                this.GetActivityGroups();
            }
        }
        #endregion

        #region   Private method
        /// <summary>
        /// Must run before GetCategoriesAndTopics, which reads UserId, DisciplineId,
        /// TranslationLanguage and the current selection set here.
        /// </summary>
        private void InitProperties()
        {
            // init the global data
            PublicActivityPageData publicData = PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            // Records the current request URL as the workshop page in the parsed public page data.
            publicData.CurrentWorkshopPage = Request.Url.ToString();

            this.lblTitle.Text = LocalizationUtility.GetResourceString(AuraFrmModeResources.STR_FREE_MODE_HOME_LISTEN_WORKSHOP_TITLE);

            CategoriesTopicsPanel1.WorkshopType = WorkshopMode.Listening;

            // init the user id
            this.UserId = new Selvivik.Types.SelvivikId(Selvivik.TellMeMore.Security.UserContext.UserId);
            // The value comes from the session; the user id argument is not used to compute it.
            this.DisciplineId = this.GetDisciplineId(UserId);

            // The interface culture is used as the translation language for all categories, topics
            // and activity groups loaded below.
            this.TranslationLanguage = Selvivik.TellMeMore.Security.UserContext.InterfaceCulture;

            // Only a non-empty panel value replaces the selection; otherwise CategoryItemId stays
            // empty and the first category is chosen later.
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
        /// Wraps the session value stored under ListeningWorkshopDisciplineId in a SelvivikId.
        /// </summary>
        private Selvivik.Types.SelvivikId GetDisciplineId(Selvivik.Types.SelvivikId userId)
        {
            Selvivik.Types.SelvivikId disciplineId = new Selvivik.Types.SelvivikId(
                Selvivik.TellMeMore.Security.UserSession.GetSession(Selvivik.TellMeMore.Security.SessionType.ListeningWorkshopDisciplineId));
            return disciplineId;
        }

        /// <summary>
        /// Fills CategoriesTopicsPanel1 with the category list and then with the topics panel of
        /// the chosen category. The categories must be loaded first because the topics step picks
        /// its category from the same collection.
        /// </summary>
        private void GetCategoriesAndTopics()
        {
            CategoriesTopicsPanel1.CssClass = CssClassName.Categories;
            ActivityGroups1.CssClass = CssClassName.ActivityGroups;

            // get categories
            System.Collections.ObjectModel.Collection<CategoryItem> categorities = BpListeningWorkshop.Instance.GetPrimaryCategoryItems(
                this.UserId, this.DisciplineId, this.TranslationLanguage);
            GetCategories(categorities);

            // get topic item
            GetTopicItemListBySelectedCategoryId(categorities);

            // Drops the trailing comma added after each topics panel ID in the topics method;
            // "x42d," becomes "x42d". An empty or null value is left alone.
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.TopicsPanelIdArray))
            {
                CategoriesTopicsPanel1.TopicsPanelIdArray = CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(0, 
                    CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
            }
        }

        /// <summary>
        /// Creates the category radio list inside a titled CategoriesPanel and records client IDs
        /// so the panel can find the controls on the client side.
        /// </summary>
        private void GetCategories(System.Collections.ObjectModel.Collection<CategoryItem> categorities)
        {
            CategoriesPanel categoriesPanel = new CategoriesPanel();
            categoriesPanel.Title = LocalizationUtility.GetResourceString(AuraFrmModeResources.STR_LISTEN_WORKSHOP_MEDIA_CHOICE);
            ListeningCategoriesControl listeningCategoriesControl = new ListeningCategoriesControl();
            listeningCategoriesControl.ID = ObjectIdPrefix.ListeningCategoriesControl;
            categoriesPanel.AddCategoryControl(listeningCategoriesControl);

            CategoriesTopicsPanel1.AddCategoriesPanel(categoriesPanel);
            // Read after the control joins the panel, so ClientID reflects its position in the
            // control tree.
            CategoriesTopicsPanel1.CategoriesControlId = listeningCategoriesControl.ClientID;

            int num = 0;
            string categoryItemIdArray = null;

            RadioButtonItem radioButton;
            foreach (CategoryItem categoryItem in categorities)
            {
                radioButton = new RadioButtonItem();
                // IDs follow collection order: three categories give "e0", "e1" and "e2", so the
                // same order must come back on postback for the IDs to line up.
                radioButton.ID = ObjectIdPrefix.CategoryItem + num.ToString(System.Globalization.CultureInfo.CurrentUICulture);
                radioButton.Text = categoryItem.Text;
                radioButton.Value = categoryItem.Id.ToString();
                radioButton.Index = num;

                listeningCategoriesControl.AddCategoriesItemList(radioButton);

                // Each ID gets a trailing comma that is removed after the loop; three buttons give
                // "id0,id1,id2,".
                categoryItemIdArray = categoryItemIdArray + radioButton.ClientID + ",";

                num = num + 1;
            }

            // With no categories the list stays null, and null is assigned to CategoryItemIdArray.
            if (!string.IsNullOrEmpty(categoryItemIdArray))
            {
                categoryItemIdArray = categoryItemIdArray.Substring(0, categoryItemIdArray.Length - 1);
            }

            listeningCategoriesControl.CategoryItemIdArray = categoryItemIdArray;
            listeningCategoriesControl.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
        }

        /// <summary>
        /// Walks the categories until one becomes selected and builds its topics panel. With an
        /// empty CategoryItemId the first category is chosen and stored back into the panel.
        /// Otherwise the category with the matching id is used. If none matches, no topics panel is
        /// added and the selected topic is left unchanged. The break means at most one topics panel
        /// is created.
        /// </summary>
        private void GetTopicItemListBySelectedCategoryId(System.Collections.ObjectModel.Collection<CategoryItem> categorities)
        {   
            // set the default value
            foreach (CategoryItem categoryItem in categorities)
            {
                // Reset on every pass so the topic ID list only holds items from the panel
                // actually built.
                this.TopicItemIdArray = null;

                if (string.IsNullOrEmpty(this.CategoryItemId))
                {
                    TopicsPanel topicsPanel = new TopicsPanel();              
                    topicsPanel.WorkshopType = WorkshopMode.Listening;
                    topicsPanel.CssClass = CssClassName.TopicsPanel;//choose

                    this.CategoryItemId = categoryItem.Id.Value;

                    topicsPanel.Display = true;
                    CategoriesTopicsPanel1.CurrentCategoryItemId = this.CategoryItemId;
                    this.GetTopicItemListBySelectedCategoryId(topicsPanel, categoryItem);
                    break;
                }

                if (this.CategoryItemId == categoryItem.Id.Value)
                {
                    TopicsPanel topicsPanel = new TopicsPanel();
                    topicsPanel.WorkshopType = WorkshopMode.Listening;
                    topicsPanel.CssClass = CssClassName.TopicsPanel;//choose

                    topicsPanel.Display = true;
                    this.GetTopicItemListBySelectedCategoryId(topicsPanel, categoryItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds a topics panel for one category, loads that category's topics, marks the selected
        /// topic and gathers the client IDs. FamilyItemId and FamilyItem set here are later read by
        /// GetActivityGroups.
        /// </summary>
        private void GetTopicItemListBySelectedCategoryId(TopicsPanel topicsPanel, CategoryItem categoryItem)
        {
            topicsPanel.CategoryId = categoryItem.Id.Value;
            // The panel ID is the category id followed by "d"; category "42" gives "42d".
            topicsPanel.ID = categoryItem.Id.Value + ObjectIdPrefix.TopicsPanel;
            topicsPanel.Title = LocalizationUtility.GetResourceString(AuraFrmModeResources.STR_LISTEN_WORKSHOP_SUBJECT_CHOICE);

            CategoriesTopicsPanel1.AddTopicsPanel(topicsPanel);

            TopicItemList topicItemList = new TopicItemList();
            topicsPanel.AddTopicItemList(topicItemList);

            System.Collections.ObjectModel.Collection<Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem> topics = 
                BpListeningWorkshop.Instance.GetTopics(this.UserId, this.DisciplineId, categoryItem.Id, this.TranslationLanguage);

            foreach (Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem topicItem in topics)
            {
                Selvivik.TellMeMore.WebControls.Learning.TopicItem child = new Selvivik.TellMeMore.WebControls.Learning.TopicItem();
                child.WorkshopType = WorkshopMode.Listening;

                // If no topic is selected yet, the first topic becomes the selection and is
                // written back to the panel. Later topics then reach the equality test, so only
                // that first one is marked, unless another topic carries the same id.
                if (string.IsNullOrEmpty(FamilyItemId))
                {
                    this.FamilyItemId = topicItem.Id.Value;
                    child.CssClass = CssClassName.SelectedsubTopicItem; //secondCurrent
                    CategoriesTopicsPanel1.CurrentTopicItemId = this.FamilyItemId;
                    this.FamilyItem = topicItem;
                }
                else if ( this.FamilyItemId == topicItem.Id.Value)
                {
                    child.CssClass = CssClassName.SelectedsubTopicItem; //secondCurrent
                    this.FamilyItem = topicItem;
                }

                child.Title = topicItem.Text;
                // The raw topic id is used as the control ID, so topic ids must be unique within
                // one list.
                child.ID = topicItem.Id.Value;
                child.TopicItemId = topicItem.Id.Value;
                child.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;
                topicItemList.AddTopicItem(child);

                // Same trailing-comma pattern as the category list, trimmed after the loop; no
                // topics leaves it null.
                TopicItemIdArray = TopicItemIdArray + child.ClientID + ",";
            }

            if (!string.IsNullOrEmpty(TopicItemIdArray))
            {               
                TopicItemIdArray = TopicItemIdArray.Substring(0, TopicItemIdArray.Length - 1);
            }

            topicsPanel.TopicItemIdArray = TopicItemIdArray;
            // Appends with a trailing comma that GetCategoriesAndTopics removes after all topics
            // panels are added.
            CategoriesTopicsPanel1.TopicsPanelIdArray = CategoriesTopicsPanel1.TopicsPanelIdArray + topicsPanel.ClientID + ",";
        }

        /// <summary>
        /// Builds one ActivityGroup per activity type group of the selected topic, with a header
        /// row and then one row per activity type. It relies on FamilyItemId and FamilyItem set
        /// while the topics were built.
        /// </summary>
        private void GetActivityGroups()
        {
            ActivityGroups1.Title = this.FamilyItem != null ? this.FamilyItem.Text : string.Empty;
            // Set to the CSS display value "block".
            ActivityGroups1.DisplayTitle = "block";

            Selvivik.Types.SelvivikId topicId = new Selvivik.Types.SelvivikId(this.FamilyItemId);
            System.Collections.ObjectModel.Collection<ActivityTypeGroupItem> activityTypeGroups = 
                BpListeningWorkshop.Instance.GetActivityTypeGroups(this.UserId, this.DisciplineId, topicId, this.TranslationLanguage);
            foreach (ActivityTypeGroupItem activityTypeGroupItem in activityTypeGroups)
            {
                #region confirm and create ActivityGroup
                ActivityGroup activityGroup = new ActivityGroup();
                System.Collections.ObjectModel.Collection<ActivityTypeItem> activityTypeItems = activityTypeGroupItem.ActivityTypeItems;
                // check the display mode
                bool IsMainMode = CheckProgressBar(activityTypeItems);

                // Plain layout: one header cell with the group title and icon, then a link row per
                // activity type with no progress columns.
                if (!IsMainMode)
                {
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell titleCell = new ActivityItemTitleCell();
                    titleCell.Title = activityTypeGroupItem.Text;
                    titleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup);

                    activityItem.AddActivityItemTitleCell(titleCell);
                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem child in activityTypeItems)
                    {
                        CreateActivityItemWithoutProgressBar(activityGroup, child.Text, 
                            (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)child.TypeOfActivity, 
                            IsCombinationCell: false);
                    }
                }
                #region Done, Success combination cell Mode
                else
                {
                    // Progress layout: the header has the group title plus "done" and "correct"
                    // columns, matching the two progress cells added per row.
                    ActivityItem activityItem = new ActivityItem();
                    ActivityItemTitleCell titleCell = new ActivityItemTitleCell();
                    ActivityItemTitleCell titleCellDone = new ActivityItemTitleCell();
                    ActivityItemTitleCell titleCellSuccess = new ActivityItemTitleCell();

                    titleCell.Title = activityTypeGroupItem.Text;
                    titleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup); ;

                    titleCellDone.Title = LocalizationUtility.GetResourceString(AuraFrmModeResources.STR_DONE);
                    titleCellDone.CssClass = CssClassName.ActivityItemDoneState; // doneState

                    titleCellSuccess.Title = LocalizationUtility.GetResourceString("STR_CORRECT");
                    titleCellSuccess.CssClass = CssClassName.ActivityItemSuccessState; // successState

                    activityItem.AddActivityItemTitleCell(titleCell);
                    activityItem.AddActivityItemTitleCell(titleCellDone);
                    activityItem.AddActivityItemTitleCell(titleCellSuccess);
                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem child in activityTypeItems)
                    {
                        // Within the progress layout, an item without progress gets a combination
                        // cell in place of the two bars.
                        if (child.PercentDone.Value == -1)
                        {
                            CreateActivityItemWithoutProgressBar(activityGroup, child.Text, 
                                (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)child.TypeOfActivity, 
                                IsCombinationCell: true);
                        }
                        else
                        {
                            this.CreateActivityItemWithProgressBar(activityGroup, child.Text, 
                                child.PercentDone.Value, child.PercentCorrect.Value, child.Count, 
                                (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)child.TypeOfActivity);
                        }
                    }
                }
                #endregion
                ActivityGroups1.AddActivityGroup(activityGroup);
                #endregion
            }
        }

        /// <summary>
        /// Stops at the first item whose PercentDone is not -1; an empty collection returns false.
        /// </summary>
        private bool CheckProgressBar(System.Collections.ObjectModel.Collection<ActivityTypeItem> activityTypeItems)
        {
            bool b = false;
            foreach (ActivityTypeItem child in activityTypeItems)
            {
                if (child.PercentDone.Value != -1)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// Adds a row holding a single link cell with no progress bars. The combination flag is
        /// only set when true; otherwise the cell keeps its default.
        /// </summary>
        private void CreateActivityItemWithoutProgressBar(ActivityGroup activityGroup, string text, int typeOfActivityTypeGroup, int typeOfActivity, bool IsCombinationCell)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();

            // init the activityItemCell
            activityItemCell.Title = text;

            // The integers are formatted with the current culture, while the topic id and page id
            // are inserted as they are.
            string url = string.Format(System.Globalization.CultureInfo.CurrentCulture, ActivityLink, 
                FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)this.Page).PageId);
            activityItemCell.ActivityLink = url;
            activityItemCell.CssClass = CssClassName.ActivityItemTitle;// list

            if (IsCombinationCell)
            {
                activityItemCell.IsCombinationCell = true;
            }

            // add the activityItemCell into the activityItem
            activityItem.AddActivityItemCell(activityItemCell);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Adds a row with a link cell showing the activity count, followed by a "done" progress
        /// cell and a "success" progress cell.
        /// </summary>
        private void CreateActivityItemWithProgressBar(ActivityGroup activityGroup, string text, double percentDone, double percentCorrect, int count, int typeOfActivityTypeGroup, int typeOfActivity)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();

            // init the activityItemCell
            activityItemCell.Title = text;

            string url = string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                ActivityLink, FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)this.Page).PageId);
            activityItemCell.ActivityLink = url;
            // A count of 3 shows as "(x3)".
            activityItemCell.ActivityCount = string.Format(System.Globalization.CultureInfo.CurrentUICulture, ActivityCount, count);
            activityItemCell.CssClass = CssClassName.ActivityItemTitle;// list
         
            // Create the ActivityItemProgressCell based on done
            ActivityItemProgressCell progressCellDone = new ActivityItemProgressCell();
            progressCellDone.CssClass = CssClassName.ActivityItemDone;// done
            ProgressBarControl progressBarDone = new ProgressBarControl();
            progressBarDone.PercentValue = percentDone;
            // The tooltip multiplies the value by 100, so the percentages are treated as
            // fractions: 0.4 gives "40%".
            SetProgressBarTooltip(progressBarDone, percentDone);
            progressCellDone.AddControl(progressBarDone);

            // Create the ActivityItemProgressCell based on success
            ActivityItemProgressCell progressCellSuccess = new ActivityItemProgressCell();
            progressCellSuccess.CssClass = CssClassName.ActivityItemSuccess;//success
            ProgressBarControl progressBarSuccess = new ProgressBarControl();
            progressBarSuccess.PercentValue = percentCorrect;
            SetProgressBarTooltip(progressBarSuccess, percentCorrect);
            progressCellSuccess.AddControl(progressBarSuccess);
            
            // add the activityItemCell, the two ActivityItemProgressCell into activityItem
            activityItem.AddActivityItemCell(activityItemCell);
            // Added after the link cell in the same order as the header: done first, then correct.
            activityItem.AddActivityItemProgressCell(progressCellDone);
            activityItem.AddActivityItemProgressCell(progressCellSuccess);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Chooses the group's header icon class; ListeningExercise gets the exercises icon, while
        /// ListeningSupport and any other type get the support icon.
        /// </summary>
        private string GetActivityTypeGroupCssName(Selvivik.TellMeMore.Types.ActivityTypeGroupType type)
        {
            string activityTypeGroupCss;
            switch (type)
            {
                case ActivityTypeGroupType.ListeningSupport:
                    activityTypeGroupCss = CssClassName.ActivityItemSupportTitle;//icoListeningSupport
                    break;
                case ActivityTypeGroupType.ListeningExercise:
                    activityTypeGroupCss = CssClassName.ActivityItemExercisesTitle;//icoSpeakingExercises
                    break;
                default:
                    activityTypeGroupCss = CssClassName.ActivityItemSupportTitle;//icoListeningSupport
                    break;
            }
            return activityTypeGroupCss;
        }

        /// <summary>
        /// Adds tooltip attributes with the value as a whole percentage. The cast truncates, so
        /// 0.756 gives 75.6 and then "75%". InvariantCulture keeps the digits the same in every
        /// culture.
        /// </summary>
        public static void SetProgressBarTooltip(ProgressBarControl bar, double value)
        {
            bar.Attributes.Add("tooltipclass", "tooltip");
            bar.Attributes.Add("tooltiptext", 
                ((int)(value * 100)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "%");
        }

        #endregion

        #region Events from Activity Category and Topic

        /// <summary>
        /// Raised after Page_Load, so the groups are rebuilt for the FamilyItemId and FamilyItem
        /// selected during this request's load.
        /// </summary>
        protected void CategoriesTopicsPanel1_ItemClick(object sender, Selvivik.TellMeMore.WebControls.Learning.ItemEventArgs e)
        {
            GetActivityGroups();
        }

        #endregion
    }
}
