/*
 * Builds a writing workshop panel: a list of topics fetched for the current user, discipline and
 * interface culture, and, for the selected topic, its activity groups with links and, where
 * progress data exists, done and correct progress bars. Page_Load reads the user and the panel's
 * current ids, rebuilds the topic list on every request and picks the first topic when none is
 * current. Activity groups are built on the first load and again when a topic is clicked.
 * FamilyItemId and FamilyItem carry the selection between these steps, and every activity link is
 * built from FamilyItemId and the page's PageId.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using TopicItem = Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class WorkshopWritingUserControl : Common.UserControl
    {
        #region Fields
        /// <summary>
        /// Count suffix shown beside an activity: a count of 4 gives "(x4)".
        /// </summary>
        private const string ActivityCount = "(x{0})";
        /// <summary>
        /// The placeholders are filled in order with the topic id, the group type number, the
        /// activity type number, the literal "pid" and the page id, so topic "12", group 1 and
        /// activity 3 give "...TopicId=12&amp;ActivityTypeGroupName=1&amp;ActivityType=3&amp;pid="
        /// followed by the page id.
        /// </summary>
        protected virtual string ActivityLink { get { return "FreeMode.aspx?WorkShopType=WritingWorkshop&TopicId={0}&ActivityTypeGroupName={1}&ActivityType={2}&{3}={4}"; } }
        private const string ActivityLink2 = "javascript:window.location.href='{0}';";
        #endregion

        #region Properties
        public SelvivikId DisciplineId { get; set; }
        public SelvivikId UserId { get; set; }
        public string TranslationLanguage { get; set; }
        public string CategoryItemId { get; set; }
        public string FamilyItemId { get; set; }
        /// <summary>
        /// Topic whose Text becomes the activity groups title; it is set by GetTopics or by the
        /// click handler and stays unset when no topic id matches FamilyItemId.
        /// </summary>
        public TopicItem FamilyItem { get; set; }
        /// <summary>
        /// Each topic adds its client ID followed by a comma, so two topics give "id1,id2," with
        /// the trailing comma kept.
        /// </summary>
        public string TopicItemIdArray { get; set; }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // InitProperties must run first, because GetTopics and GetActivityGroups read UserId,
            // DisciplineId, TranslationLanguage and FamilyItemId from it.
            InitProperties();
            GetTopics();
            // On a postback the activity groups are rebuilt only by the click handler, which uses
            // the newly clicked topic.
            if (!IsPostBack)
            {
                GetActivityGroups();
            }
        }

        /// <summary>
        /// Runs after Page_Load, so GetTopics has already marked the selection from the previous
        /// id. This takes the clicked topic (its item gives the title) and builds its activity groups.
        /// </summary>
        protected void CategoriesTopicsPanel1_ItemClick(object sender, ItemEventArgs e)
        {
            FamilyItemId = e.ItemId;
            // Topics are fetched again and compared by the string value of their ids; if none
            // matches, FamilyItem keeps what GetTopics set.
            foreach (TopicItem topicItem in GetWorkshopTopics())
            {
                if (topicItem.Id.Value == FamilyItemId)
                {
                    FamilyItem = topicItem;
                    break;
                }
            }

            GetActivityGroups();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initialize properties and control
        /// </summary>
        protected virtual void InitProperties()
        {
            // The hosting page must be a BasePage, otherwise this cast throws.
            PublicActivityPageData pageData = PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            pageData.CurrentWorkshopPage = Request.Url.ToString();

            lblTitle.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_FREE_MODE_HOME_WRITE_WORKSHOP_TITLE);
            CategoriesTopicsPanel1.WorkshopType = WorkshopMode.Writing;

            // The discipline comes from the user session, and the interface culture sets the
            // language of the topic and activity texts.
            UserId = new SelvivikId(UserContext.UserId);
            DisciplineId = GetDisciplineId(UserId);
            TranslationLanguage = UserContext.InterfaceCulture;

            // Panel ids replace the properties only when non-empty, so an empty current topic
            // leaves FamilyItemId for GetTopics to fill with the first topic.
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentCategoryItemId))
            {
                CategoryItemId = CategoriesTopicsPanel1.CurrentCategoryItemId;
            }
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentTopicItemId))
            {
                FamilyItemId = CategoriesTopicsPanel1.CurrentTopicItemId;
            }
        }
        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            // Wraps the session's CurrentDisciplineData entry in a SelvivikId.
            return new SelvivikId(UserSession.GetSession(SessionType.CurrentDisciplineData));
        }
        /// <summary>
        /// Get sub topics and initialize topic panel
        /// </summary>
        protected virtual void GetTopics()
        {
            //Init common style
            CategoriesTopicsPanel1.CssClass = CssClassName.Categories;
            ActivityGroups1.CssClass = CssClassName.ActivityGroups;
            
            Collection<TopicItem> subTopics = GetWorkshopTopics();
            // The topics panel and its list are created anew on each request, so the topic list is
            // rendered from the business layer every time.
            TopicsPanel topicsPanel = new TopicsPanel();
            topicsPanel.CssClass = CssClassName.TopicsPanel;
            topicsPanel.WorkshopType = WorkshopMode.Writing;
            topicsPanel.Display = true;
            // A fixed ID keeps the panel's control ID the same from request to request.
            topicsPanel.ID = ObjectIdPrefix.TopicsPanel;
            topicsPanel.Title = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_WRITE_WORKSHOP_SUBJECT_CHOICE);
            CategoriesTopicsPanel1.AddTopicsPanel(topicsPanel);
            TopicItemList subTopicItemList = new TopicItemList();
            topicsPanel.AddTopicItemList(subTopicItemList);

            Selvivik.TellMeMore.WebControls.Learning.TopicItem subTopicItem;

            foreach (TopicItem topicItem in subTopics)
            {
                subTopicItem = new Selvivik.TellMeMore.WebControls.Learning.TopicItem();
                subTopicItem.WorkshopType = WorkshopMode.Writing;

                // Init display
                if (string.IsNullOrEmpty(FamilyItemId))
                {
                    // With no current topic, the first topic in the list becomes the selection and
                    // is written back to the panel as its current topic.
                    FamilyItemId = topicItem.Id.Value;
                    subTopicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    CategoriesTopicsPanel1.CurrentTopicItemId = FamilyItemId;

                    FamilyItem = topicItem;
                }
                else if (FamilyItemId == topicItem.Id.Value)
                {
                    subTopicItem.CssClass = CssClassName.SelectedsubTopicItem;
                    FamilyItem = topicItem;
                }


                subTopicItem.Title = topicItem.Text;
                subTopicItem.ID = topicItem.Id.Value;
                subTopicItem.TopicItemId = topicItem.Id.Value;
                // Each item records the panel's client ID along with its own topic id.
                subTopicItem.CategoriesTopicsPanelId = CategoriesTopicsPanel1.ClientID;

                subTopicItemList.AddTopicItem(subTopicItem);
                TopicItemIdArray += subTopicItem.ClientID + ",";
            }
            //Delete the lastcomma;
            if (!string.IsNullOrEmpty(CategoriesTopicsPanel1.TopicsPanelIdArray))
            {
                // The last character is dropped only when the string is non-empty, so Substring
                // never gets a negative length.
                CategoriesTopicsPanel1.TopicsPanelIdArray = CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(0, CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
            }
        }

        /// <summary>
        /// Get activity and initialize activity group
        /// </summary>
        protected virtual void GetActivityGroups()
        {
            // FamilyItem must already be set by GetTopics or the click handler, since its Text is
            // read here.
            ActivityGroups1.Title = FamilyItem.Text;
            ActivityGroups1.DisplayTitle = "block";

            // The activity groups are fetched for the topic named by FamilyItemId.
            SelvivikId topicId = new SelvivikId(FamilyItemId);
            Collection<ActivityTypeGroupItem> activityTypeGroups = GetWorkshopActivityTypeGroups(topicId);

            ActivityGroup activityGroup;
            Collection<ActivityTypeItem> activityTypeItems;
            bool IsCombinationCells;

            foreach (ActivityTypeGroupItem activityTypeGroupItem in activityTypeGroups)
            {
                activityGroup = new ActivityGroup();
                activityTypeItems = activityTypeGroupItem.ActivityTypeItems;

                // True when at least one activity in the group has progress data; this decides
                // whether the group gets one header cell or three.
                IsCombinationCells = CheckProgressBar(activityTypeItems);

                if (IsCombinationCells == false)
                {
                    ActivityItem activityItemTitle = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = activityTypeGroupItem.Text;
                    activityItemTitleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup);
                    activityItemTitle.AddActivityItemTitleCell(activityItemTitleCell);
                    activityGroup.AddActivityItem(activityItemTitle);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // Groups with no progress data at all get one cell per activity, none
                        // flagged as a combination cell.
                        CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text, (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity, false);
                    }
                }
                else
                {
                    ActivityItem activityItemTitle = new ActivityItem();
                    ActivityItemTitleCell activityItemTitleCell = new ActivityItemTitleCell();
                    activityItemTitleCell.Title = activityTypeGroupItem.Text;
                    activityItemTitleCell.CssClass = GetActivityTypeGroupCssName(activityTypeGroupItem.TypeOfActivityTypeGroup);
                    // Progress groups add "done" and "correct" header cells after the group title,
                    // lining up with the two progress cells of each row.
                    ActivityItemTitleCell activityItemTitleCell1 = new ActivityItemTitleCell();
                    activityItemTitleCell1.Title = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_DONE);
                    activityItemTitleCell1.CssClass = CssClassName.ActivityItemDoneState;
                    ActivityItemTitleCell activityItemTitleCell2 = new ActivityItemTitleCell();
                    activityItemTitleCell2.Title = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_CORRECT);
                    activityItemTitleCell2.CssClass = CssClassName.ActivityItemSuccessState;

                    activityItemTitle.AddActivityItemTitleCell(activityItemTitleCell);
                    activityItemTitle.AddActivityItemTitleCell(activityItemTitleCell1);
                    activityItemTitle.AddActivityItemTitleCell(activityItemTitleCell2);
                    activityGroup.AddActivityItem(activityItemTitle);

                    foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
                    {
                        // A PercentDone of -1 marks an activity without progress data; inside a
                        // progress group it gets a plain row flagged as a combination cell.
                        if (activityTypeItem.PercentDone.Value == -1)
                        {
                            CreateActivityItemWithoutProgressBar(activityGroup, activityTypeItem.Text, (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity, true);
                        }
                        else
                        {
                            // Activities with progress data get the two bars plus their count.
                            CreateActivityItemWithProgressBar(activityGroup, activityTypeItem.Text, activityTypeItem.PercentDone.Value, activityTypeItem.PercentCorrect.Value, activityTypeItem.Count, (int)activityTypeGroupItem.TypeOfActivityTypeGroup, (int)activityTypeItem.TypeOfActivity);
                        }
                    }
                }
                // Each group is added whether or not it holds any activities.
                ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }

        /// <summary>
        /// Get the workshop's topics
        /// </summary>
        protected virtual Collection<TopicItem> GetWorkshopTopics()
        {
            // Virtual, so a derived control can supply topics from a different source; the writing
            // workshop business process is the default.
            return BpWritingWorkshop.Instance.GetTopics(UserId, DisciplineId, TranslationLanguage);
        }

        /// <summary>
        /// Get the activity type groups of a topic of the workshop
        /// </summary>
        protected virtual Collection<ActivityTypeGroupItem> GetWorkshopActivityTypeGroups(SelvivikId topicId)
        {
            // Virtual counterpart for the activity groups of one topic, queried with the same
            // user, discipline and language.
            return BpWritingWorkshop.Instance.GetActivityTypeGroups(UserId, DisciplineId, topicId, TranslationLanguage);
        }

        private bool CheckProgressBar(Collection<ActivityTypeItem> activityTypeItems)
        {
            // Stops at the first activity whose PercentDone is not -1; an empty list or a list of
            // only -1 values gives false.
            bool IsCombinationCells = false;
            foreach (ActivityTypeItem activityTypeItem in activityTypeItems)
            {
                if (activityTypeItem.PercentDone.Value != -1)
                {
                    IsCombinationCells = true;
                    break;
                }
            }
            return IsCombinationCells;
        }
        /// <summary>
        /// Create activity item without progress bar
        /// </summary>
        /// <param name="activityGroup">Activity Group</param>
        /// <param name="text">Work Items Title</param>
        /// <param name="typeOfActivityTypeGroup">Type Of ActivityType Group</param>
        /// <param name="typeOfActivity">Activity Type</param>
        private void CreateActivityItemWithoutProgressBar(ActivityGroup activityGroup, String text, int typeOfActivityTypeGroup, int typeOfActivity, bool IsCombinationCell)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();
            activityItemCell.Title = text;

            // The link carries the current topic and the group and activity type numbers as
            // integers, formatted with the current culture.
            string activityLink = String.Format(CultureInfo.CurrentCulture, ActivityLink, FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)Page).PageId);
            activityItemCell.ActivityLink = activityLink;

            activityItemCell.CssClass = CssClassName.ActivityItemTitle;
            // Only a true argument sets the flag; false leaves the cell's default unchanged.
            if (IsCombinationCell)
            {
                activityItemCell.IsCombinationCell = true;
            }
            activityItem.AddActivityItemCell(activityItemCell);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Create activity item with progress bar
        /// </summary>
        /// <param name="activityGroup">Activity Group</param>
        /// <param name="text">Text</param>
        /// <param name="percentDone">Percent Done</param>
        /// <param name="percentCorrect">Percent Correct</param>
        /// <param name="count">Count</param>
        /// <param name="typeOfActivityTypeGroup">Type Of ActivityType Group</param>
        /// <param name="typeOfActivity">Activity Type</param>
        private void CreateActivityItemWithProgressBar(ActivityGroup activityGroup, string text, double percentDone, double percentCorrect, int count, int typeOfActivityTypeGroup, int typeOfActivity)
        {
            ActivityItem activityItem = new ActivityItem();
            ActivityItemCell activityItemCell = new ActivityItemCell();
            activityItemCell.Title = text;
            string activityLink = String.Format(CultureInfo.CurrentCulture, ActivityLink, FamilyItemId, typeOfActivityTypeGroup, typeOfActivity, "pid", ((BasePage)Page).PageId);
            

            activityItemCell.ActivityLink = activityLink;
            // Formatted with the current UI culture, so the number inside "(x{0})" follows that
            // culture's format.
            activityItemCell.ActivityCount = String.Format(CultureInfo.CurrentUICulture, ActivityCount, count);
            activityItemCell.CssClass = CssClassName.ActivityItemTitle;

            ActivityItemProgressCell activityItemProgressCellDone = new ActivityItemProgressCell();
            activityItemProgressCellDone.CssClass = CssClassName.ActivityItemDone;
            ProgressBarControl progressBarControlDone = new ProgressBarControl();
            progressBarControlDone.PercentValue = percentDone;
            // The tooltip percentage is derived from the same fraction that fills the bar.
            SetProgressBarTooltip(progressBarControlDone, percentDone);
            activityItemProgressCellDone.AddControl(progressBarControlDone);

            ActivityItemProgressCell activityItemProgressCellSuccess = new ActivityItemProgressCell();
            activityItemProgressCellSuccess.CssClass = CssClassName.ActivityItemSuccess;
            ProgressBarControl progressBarControlSuccess = new ProgressBarControl();
            progressBarControlSuccess.PercentValue = percentCorrect;
            SetProgressBarTooltip(progressBarControlSuccess, percentCorrect);
            activityItemProgressCellSuccess.AddControl(progressBarControlSuccess);

            activityItem.AddActivityItemCell(activityItemCell);
            activityItem.AddActivityItemProgressCell(activityItemProgressCellDone);
            activityItem.AddActivityItemProgressCell(activityItemProgressCellSuccess);
            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Get activity type group css name
        /// </summary>
        /// <param name="type">Activity Type</param>
        /// <returns>Activity type group css</returns>
        private string GetActivityTypeGroupCssName(ActivityTypeGroupType type)
        {
            // Every group type, Trainers included, gets the writing exercises title class.
            switch (type)
            {
                case (ActivityTypeGroupType.Trainers):
                    return CssClassName.ActivityItemExercisesTitle;
                default:
                    return CssClassName.ActivityItemExercisesTitle;
            }
        }
        /// <summary>
        /// Set progress bar tooltip
        /// </summary>
        /// <param name="bar">Bar</param>
        /// <param name="value">Value</param>
        public static void SetProgressBarTooltip(ProgressBarControl bar, double value)
        {
            bar.Attributes.Add("tooltipclass", "tooltip");
            // The value is read as a fraction and truncated, not rounded: 0.756 gives (int)75.6 =
            // 75, so the tooltip reads "75%".
            bar.Attributes.Add("tooltiptext", ((int)(value * 100)).ToString(CultureInfo.InvariantCulture) + "%");
        }
        #endregion

        #region struct
        /// <summary>
        /// CSS class names used by the controls built here; they must match the class names in the
        /// stylesheets.
        /// </summary>
        struct CssClassName
        {
            /// <summary>
            /// Activity item icon title css clss name
            /// </summary>
            public const string ActivityItemExercisesTitle = "icoWritingExercises";
            /// <summary>
            /// Categories css class name
            /// </summary>
            public const string Categories = "part1";
            /// <summary>
            /// Topics panel css class name
            /// </summary>
            public const string TopicsPanel = "choose";
            /// <summary>
            /// Activity group css class name
            /// </summary>
            public const string ActivityGroups = "part2";
            /// <summary>
            /// Second current css class name
            /// </summary>
            public const string SelectedsubTopicItem = "secondCurrent";
            /// <summary>
            /// Activity item done css class name
            /// </summary>
            public const string ActivityItemDone = "done";
            /// <summary>
            /// Activity item success css class name
            /// </summary>
            public const string ActivityItemSuccess = "success";
            /// <summary>
            /// Activity item done state css class name
            /// </summary>
            public const string ActivityItemDoneState = "doneState";
            /// <summary>
            /// Activity item success state css class name
            /// </summary>
            public const string ActivityItemSuccessState = "successState";
            /// <summary>
            /// Activity item title css class name
            /// </summary>
            public const string ActivityItemTitle = "list";
            /// <summary>
            /// Topic item css class name
            /// </summary>
            public const string MenuItem = "icoItem pronounceIcoItem";
        }

        /// <summary>
        /// Control ID values; TopicsPanel is the fixed ID given to the topics panel in GetTopics.
        /// </summary>
        struct ObjectIdPrefix
        {
            /// <summary>
            /// Topic item
            /// </summary>
            public const string TopicItem = "a";
            /// <summary>
            /// Topics panel
            /// </summary>
            public const string TopicsPanel = "d";
        }
        #endregion
    }
}
