using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Types;
using TopicItem = Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem;
using WorkshopItem = Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.WorkshopItem;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// User control of the Workshop page: the free-mode workshops of the pupil's current level, each a link to
    /// its workshop page, grouped as the free-mode configuration groups them; with "bonus=1" in the query
    /// string, the topics of the bonus workshop, each a link that starts its activity.
    /// </summary>
    public partial class WorkshopUserControl : Common.UserControl
    {
        #region Fields
        /// <summary>
        /// Query string key of the bonus topic list.
        /// </summary>
        public const string BonusUrlKey = "bonus";
        /// <summary>
        /// Placeholders: topic id, the literal "pid", then the page id.
        /// </summary>
        private const string BonusActivityLink = "FreeMode.aspx?WorkShopType=BonusWorkshop&TopicId={0}&{1}={2}";
        #endregion

        #region Properties
        public SelvivikId DisciplineId { get; set; }
        public SelvivikId UserId { get; set; }
        public string TranslationLanguage { get; set; }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            UserId = new SelvivikId(UserContext.UserId);
            DisciplineId = new SelvivikId(UserSession.GetSession(SessionType.Discipline));
            TranslationLanguage = UserContext.InterfaceCulture;

            PublicActivityPageData pageData = PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            pageData.CurrentWorkshopPage = Request.Url.ToString();

            // Free mode is offered only when a workshop exists for the current level.
            if (!BpFreeMode.Instance.CanAccessFreeMode(UserId, DisciplineId))
            {
                return;
            }

            if (Request.QueryString[BonusUrlKey] == "1")
            {
                GetBonusTopics();
            }
            else
            {
                GetWorkshops();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// One group a workshop group of the configuration, with a link a workshop; a workshop outside any group
        /// is a group of its own.
        /// </summary>
        private void GetWorkshops()
        {
            Collection<WorkshopItem> workshops = BpFreeMode.Instance.GetWorkshops(UserId, DisciplineId, TranslationLanguage);
            foreach (WorkshopItem workshop in workshops)
            {
                WorkshopGroup workshopGroup = new WorkshopGroup();
                workshopGroup.CssClass = workshop.PresentationStyle;
                if (workshop.WorkshopItems.Count > 0)
                {
                    workshopGroup.Title = workshop.Title;
                    workshopGroup.Description = workshop.Description;
                    workshopGroup.ShowDescription = !string.IsNullOrEmpty(workshop.Description);
                    foreach (WorkshopItem subWorkshop in workshop.WorkshopItems)
                    {
                        workshopGroup.AddWorkshopItem(CreateWorkshopItem(subWorkshop));
                    }
                }
                else
                {
                    workshopGroup.AddWorkshopItem(CreateWorkshopItem(workshop));
                }
                WorkshopGroups1.AddWorkshopGroup(workshopGroup);
            }
        }

        private static Selvivik.TellMeMore.WebControls.Learning.WorkshopItem CreateWorkshopItem(WorkshopItem workshop)
        {
            Selvivik.TellMeMore.WebControls.Learning.WorkshopItem item = new Selvivik.TellMeMore.WebControls.Learning.WorkshopItem();
            item.CssClass = workshop.PresentationStyle;
            item.Title = workshop.Title;
            item.Description = workshop.Description;
            item.WorkshopLink = GetWorkshopPage(workshop.TypeOfWorkshop, workshop.Title);
            return item;
        }

        /// <summary>
        /// The page of a workshop type (the pages of the FreeMode folder); the topic workshop's is given its title
        /// for its breadcrumb.
        /// </summary>
        private static string GetWorkshopPage(WorkshopType workshopType, string title)
        {
            switch (workshopType)
            {
                case WorkshopType.Thematic:
                    return "WorkshopTopic.aspx?" + Selvivik.TellMeMore.WebControls.Common.Breadcrumb.TopicWorkshopTitleUrlKey + "=" + HttpUtility.UrlEncode(title);
                case WorkshopType.Bonus:
                    return "Workshop.aspx?" + BonusUrlKey + "=1";
                default:
                    return "Workshop" + workshopType + ".aspx";
            }
        }

        /// <summary>
        /// The bonus topics: each is one activity, started by its link.
        /// </summary>
        private void GetBonusTopics()
        {
            WorkshopGroup workshopGroup = new WorkshopGroup();
            workshopGroup.Title = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_FREE_DIALOG_ACCESS_TITLE");
            Collection<TopicItem> topics = BpBonusWorkshop.Instance.GetTopics(UserId, DisciplineId);
            foreach (TopicItem topic in topics)
            {
                WorkshopActivityItem item = new WorkshopActivityItem();
                item.Title = topic.Text;
                item.ActivityLink = String.Format(CultureInfo.InvariantCulture, BonusActivityLink, topic.Id.Value, "pid", ((BasePage)Page).PageId);
                workshopGroup.AddWorkshopActivityItem(item);
            }
            WorkshopGroups1.AddWorkshopGroup(workshopGroup);
        }
        #endregion
    }
}
