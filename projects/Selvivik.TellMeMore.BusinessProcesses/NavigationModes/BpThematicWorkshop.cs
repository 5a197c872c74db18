using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using System.Security.Permissions;
 
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
 
 
namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// Bp thematic workshop
    /// </summary>
    public class BpThematicWorkshop : BpWorkshopBase
    {
 
        /// <summary>
        /// One shared instance serves all callers, so the class keeps no per-user state; each call
        /// builds its own BoThematicWorkshop.
        /// </summary>
        public static BpThematicWorkshop Instance
        {
            get { return Selvivik.Types.Singleton<BpThematicWorkshop>.Instance; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        private BpThematicWorkshop()
            : base()
        {
            // nothing to do
        }
 
        /// <summary>
        /// Gets the topics.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>a collection of topic items</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<TopicItem> GetTopics(SelvivikId userId, SelvivikId disciplineId)
        {
            string courseLanguage = BoDiscipline.GetLanguageForDiscipline(disciplineId);
 
            // Topics are always filtered by the pupil's current level in this discipline, never by
            // a level the caller picks.
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoThematicWorkshop thematicWorkshop = new BoThematicWorkshop(disciplineId, courseLanguage);
 
            return thematicWorkshop.GetTopics(disciplineId, level);
        }
 
        /// <summary>
        /// Gets the topic.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="topicId">The topic id.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public TopicItem GetTopic(SelvivikId disciplineId, SelvivikId topicId)
        {
            // GetTopic takes no user, so it returns the topic without checking it belongs to the
            // pupil's current level.
            string courseLanguage = BoDiscipline.GetLanguageForDiscipline(disciplineId);
            BoThematicWorkshop thematicWorkshop = new BoThematicWorkshop(disciplineId, courseLanguage);
            return thematicWorkshop.GetTopic(topicId);
        }
 
        /// <summary>
        /// Gets the activity type groups.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="topicId">The topic id.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId, string translationLanguage)
        {
            SelvivikId levelId = BoNavigation.GetCurrentLevel(userId, disciplineId);
            // The workshop is built with the translation language chosen by the caller, not the
            // course language used by GetTopics and GetTopic.
            BoThematicWorkshop thematicWorkshop = new BoThematicWorkshop(disciplineId, translationLanguage);
            return thematicWorkshop.GetActivityTypeGroups(userId, disciplineId, levelId, topicId);
        }
 
        /// <summary>
        /// Creates the navigation context glossary.
        /// </summary>
        /// <param name="disciplineId">The course id.</param>
        /// <param name="levelId">The level id.</param>
        /// <param name="workshopType">Type of the workshop.</param>
        /// <param name="topicId">The topic id.</param>
        /// <param name="activityType">Type of the activity.</param>
        /// <param name="glossaryWordsIds">The activity instances associated with activityType</param>
        private NavigationContextFree CreateNavigationContextGlossary(SelvivikId disciplineId, SelvivikId levelId, WorkshopType workshopType, SelvivikId topicId, ActivityType activityType, Collection<ActivityInstanceItem> glossaryWordsIds)
        {
            // A glossary context needs at least one word from the topic; an empty list raises
            // InvalidArgumentsException rather than opening an empty activity.
            if (glossaryWordsIds.Count == 0)
            {
                throw new InvalidArgumentsException("Missing words ids to create a NavigationContext");
            }
            NavigationContextFree navigationContext = new NavigationContextFree();
            navigationContext.DisciplineId = disciplineId;
            navigationContext.TypeOfWorkshop = workshopType;
            navigationContext.ActivityType = activityType;
            navigationContext.ActivityId = BoWorkshopBase.GetFreeModeSpecificActivityId(disciplineId, activityType);
            // The instance list holds only the free-mode activity id; the glossary words passed in
            // are counted but never copied, so the activity finds its words from the level and
            // topic set below.
            navigationContext.ActivityInstanceIds.Add(navigationContext.ActivityId);
            LevelAndTopic activityParameters = new LevelAndTopic();
            activityParameters.Level = levelId;
            activityParameters.Topic = topicId;
            // The course language is looked up again from the discipline here and is not taken
            // from the caller.
            activityParameters.CourseLanguage = BoDiscipline.GetLanguageForDiscipline(disciplineId);
            navigationContext.ActivityParameters = activityParameters;
            return navigationContext;
        }
 
       
        /// <summary>
        /// Computes the Navigation Context.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The course id.</param>
        /// <param name="topicId">The topic id.</param>
        /// <param name="activityTypeGroup">The activity type group.</param>
        /// <param name="activityType">Type of the activity.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public NavigationContextFree ComputeNavigationContext(SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            // The user id is checked here because the current level is derived from it; a null or
            // empty id is reported as InvalidSelvivikIdException carrying the empty id.
            if (userId == null || userId.Equals(SelvivikId.Empty))
            {
                throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
            }
 
            SelvivikId levelId = BoNavigation.GetCurrentLevel(userId, disciplineId);
            // Unlike the other methods, this one builds the workshop without a discipline or
            // language.
            BoThematicWorkshop thematicWorkshop = new BoThematicWorkshop();
 
            Collection<ActivityInstanceItem> activityIds = null;
 
            // A single-question group does not ask for instance ids; it uses the one activity
            // instance attached to the topic itself, with order number zero.
            if (activityTypeGroup == ActivityTypeGroupType.SingleQuestion)
            {
                TopicItem topic = thematicWorkshop.GetTopic(topicId);
                activityIds = new Collection<ActivityInstanceItem>();
                ActivityInstanceItem activityInstance = new ActivityInstanceItem();
                activityInstance.ActivityInstanceId = topic.ActivityInstanceId;
                activityInstance.OrderNumber = 0;
                activityIds.Add(activityInstance);
            }
            else
            {
                // For other groups the instances come from the user's current level, so two pupils
                // on different levels may get different lists for the same topic.
                activityIds = thematicWorkshop.GetActivityInstanceIds(userId, disciplineId, levelId, topicId, activityTypeGroup, activityType);
            }
 
            NavigationContextFree context;
            // The topic's glossary (the free mode glossary) carries level and topic as parameters and uses a
            // single free-mode activity id; every other type goes through the shared CreateContext
            // with the instance list.
            if (activityType == ActivityType.FreeModeGlossary)
            {
                context = CreateNavigationContextGlossary(disciplineId, levelId, WorkshopType.ThematicWorkshop, topicId, activityType, activityIds);
            }
            else
            {
                context = CreateContext(disciplineId, WorkshopType.ThematicWorkshop, activityType, activityIds);
            }
            return context;
        }
    }
}
