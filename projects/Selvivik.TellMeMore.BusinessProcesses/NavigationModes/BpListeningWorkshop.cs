/*
 * Serves the listening workshop's free navigation for pupils, moving from the user's current level
 * to primary categories, then topics in a category, then activity type groups in a topic, and
 * finally a navigation context. Every public method first resolves the user's level for the
 * discipline through BoNavigation, then hands the work to a new BoListeningWorkshop. The class
 * keeps no state of its own, and callers reach it through the shared Instance property.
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
    public class BpListeningWorkshop : BpWorkshopBase {

        /// <summary>
        /// Returns the instance held by Singleton, since the private constructor blocks outside
        /// construction.
        /// </summary>
        public static BpListeningWorkshop Instance {
            get {
                return Singleton<BpListeningWorkshop>.Instance;
            }
        }

        #region Constructor
        /// <summary>
        /// Defines a private constructor to allow this class' instanciation only internally.
        /// </summary>
        private BpListeningWorkshop() : base() { }
        #endregion

        #region IBoListeningWorkshop Members

        /// <summary>
        /// The .NET permission demand throws a SecurityException before the body runs unless the
        /// current thread principal is in the Pupil role.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<CategoryItem> GetPrimaryCategoryItems(SelvivikId userId, SelvivikId disciplineId, string translationLanguage) {
            // Content is filtered by the level the user has reached in this discipline, so this
            // lookup must come before the business object call.
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoListeningWorkshop boListeningWorkshop = new BoListeningWorkshop(disciplineId, translationLanguage);
            return boListeningWorkshop.GetPrimaryCategoryItems(disciplineId, level);

        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<TopicItem> GetTopics(SelvivikId userId, SelvivikId disciplineId, SelvivikId categoryId, string translationLanguage) {
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoListeningWorkshop bo = new BoListeningWorkshop(disciplineId, translationLanguage);
            return bo.GetTopics(disciplineId, level, categoryId);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId,  SelvivikId topicId, string translationLanguage) {
            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            BoListeningWorkshop bo = new BoListeningWorkshop(disciplineId, translationLanguage);
            // Unlike categories and topics, the user id is passed on here as well as the level.
            return bo.GetActivityTypeGroups(userId, disciplineId, level, topicId);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public NavigationContextFree ComputeNavigationContext(SelvivikId userId, SelvivikId disciplineId,
        SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType) {
            // The null test comes first so that Equals is never called on a null reference. The
            // exception reports SelvivikId.Empty rather than the value that was passed.
            if ( userId == null || userId.Equals(SelvivikId.Empty)) {
                throw new BusinessExceptions.InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
            }

            SelvivikId level = BoNavigation.GetCurrentLevel(userId, disciplineId);
            // Built without a discipline or translation language, because only instance ids are
            // fetched here.
            BoListeningWorkshop bo = new BoListeningWorkshop();
            Collection<ActivityInstanceItem> activityInstanceIds = bo.GetActivityInstanceIds(userId, disciplineId, level, topicId, activityTypeGroup, activityType);
            // The base class builds the context and marks it as a Listening workshop.
            return CreateContext(disciplineId, WorkshopType.Listening, activityType, activityInstanceIds);
        }
        #endregion
    }
}
