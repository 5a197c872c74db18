using System.Collections.ObjectModel;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.Types;
using Selvivik.TellMeMore.Localization;
using TopicItem = Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// The thematic workshop: the writing workshop's lists, filled from the thematic workshop, with the export button of the topic shown.
    /// </summary>
    public partial class WorkshopTopicUserControl : WorkshopWritingUserControl
    {
        #region Fields
        /// <summary>
        /// Query string key of the topic shown first (a link to one topic of the workshop).
        /// </summary>
        public const string TopicIdUrlKey = "TopicId";
        #endregion

        #region Methods
        protected override string ActivityLink { get { return "FreeMode.aspx?WorkShopType=ThematicWorkshop&TopicId={0}&ActivityTypeGroupName={1}&ActivityType={2}&{3}={4}"; } }

        protected override void InitProperties()
        {
            base.InitProperties();
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_THEMATIC_WORKSHOP_TITLE");
            if (string.IsNullOrEmpty(CategoriesTopicsPanel1.CurrentTopicItemId) && !IsPostBack && !string.IsNullOrEmpty(Request.QueryString[TopicIdUrlKey]))
            {
                FamilyItemId = Request.QueryString[TopicIdUrlKey];
            }
        }

        protected override void GetTopics()
        {
            base.GetTopics();
            ((TopicsPanel)CategoriesTopicsPanel1.TopicsPanelContainer.Controls[0]).Title = LocalizationUtility.GetResourceString("STR_THEMATIC_WORKSHOP_SUBJECT_CHOICE");
        }

        protected override Collection<TopicItem> GetWorkshopTopics()
        {
            return BpThematicWorkshop.Instance.GetTopics(UserId, DisciplineId);
        }

        protected override void GetActivityGroups()
        {
            // the export button exports the topic shown (the free mode's audio export of the Loader page)
            exportButton.ExportItemId = FamilyItemId;
            base.GetActivityGroups();
        }

        protected override Collection<ActivityTypeGroupItem> GetWorkshopActivityTypeGroups(SelvivikId topicId)
        {
            return BpThematicWorkshop.Instance.GetActivityTypeGroups(UserId, DisciplineId, topicId, TranslationLanguage);
        }
        #endregion
    }
}
