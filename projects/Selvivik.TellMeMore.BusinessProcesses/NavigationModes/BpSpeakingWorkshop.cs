/*
 * Gives pupils free navigation through the speaking workshop, going from communication media to
 * the topics of a medium, then to activity type groups, and finally to a navigation context built
 * from activity instances. Each call looks up the user's current level for the discipline, then
 * delegates to a BoSpeakingWorkshop created just for that call. It mirrors the listening workshop,
 * but it is grouped by medium instead of category.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.Types;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes {
    public class BpSpeakingWorkshop : BpWorkshopBase {

        /// <summary>
        /// Access goes through Singleton because the constructor is private.
        /// </summary>
        public static BpSpeakingWorkshop Instance {
            get {
                return Singleton<BpSpeakingWorkshop>.Instance;
            }
        }

        #region Constructor
        /// <summary>
        /// Defines a private constructor to allow this class' instanciation only internally.
        /// </summary>
        private BpSpeakingWorkshop() : base() { }
        #endregion

        #region IBoSpeakingWorkshop Members

        /// <summary>
        /// A caller whose thread principal lacks the Pupil role gets a SecurityException before any
        /// lookup runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<CategoryItem> GetCommunicationMediumItems(SelvivikId userId, SelvivikId disciplineId, string translationLanguage) {
            // The level is needed first, because the business object filters media by it.
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoSpeakingWorkshop boSpeakingWorkshop = new BoSpeakingWorkshop(disciplineId, translationLanguage);
            return boSpeakingWorkshop.GetCommunicationMediumItems(disciplineId, level);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<TopicItem> GetTopics(SelvivikId userId, SelvivikId disciplineId, SelvivikId mediumId, string translationLanguage) {
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoSpeakingWorkshop bo = new BoSpeakingWorkshop(disciplineId, translationLanguage);
            // The medium id takes the place of the category id that the listening workshop uses to
            // pick topics.
            return bo.GetTopics(disciplineId, level, mediumId);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId, string translationLanguage) {
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoSpeakingWorkshop bo = new BoSpeakingWorkshop(disciplineId, translationLanguage);
            return bo.GetActivityTypeGroups(userId, disciplineId, level, topicId);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public NavigationContextFree ComputeNavigationContext(SelvivikId userId, SelvivikId disciplineId,
        SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType) {
            // Checking for null before calling Equals avoids a NullReferenceException, and the
            // error carries SelvivikId.Empty, not the argument.
            if ( userId == null || userId.Equals(SelvivikId.Empty)) {
                throw new BusinessExceptions.InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
            }

            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            // The parameterless constructor is enough here because fetching instance ids uses no
            // translation language.
            BoSpeakingWorkshop bo = new BoSpeakingWorkshop();
            Collection<ActivityInstanceItem> activityInstanceIds = bo.GetActivityInstanceIds(userId, disciplineId, level, topicId, activityTypeGroup, activityType);
            // Tags the context as Speaking so that it is built the same way as the listening one,
            // apart from this workshop type.
            return CreateContext(disciplineId, WorkshopType.Speaking, activityType, activityInstanceIds);
        }
        #endregion
    }
}
