using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// Every public method demands the Pupil role before running.
    /// </summary>
    public class BpVocabularyWorkshop : BpWorkshopBase
    {
        #region Singleton instance

        public static BpVocabularyWorkshop Instance
        {
            // All callers share one instance through Singleton; the private constructor keeps it
            // the only one, so this class must hold no per-request state.
            get { return Singleton<BpVocabularyWorkshop>.Instance; }
        }

        private BpVocabularyWorkshop()
        {
        }

        #endregion

        /// <summary>
        /// Gets the list of categories for current discipline id (eg. Core, Alphabear)
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<CategoryItem> GetCategories(SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
        {
            // The learner's current level for this discipline filters which categories are
            // returned, so the same call can list different items as the learner progresses.
            SelvivikId numberCompletedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            var bo = new BoVocabularyWorkshop(disciplineId, translationLanguage);
            return bo.GetCategories(disciplineId, numberCompletedLessons);
        }

        /// <summary>
        /// Gets the list of families in Vocabulary Workshop for current discipline id (eg. Core, Alphabear) and category id
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<CategoryItem> GetFamilies(SelvivikId userId, SelvivikId disciplineId, SelvivikId categoryId, string translationLanguage)
        {
            SelvivikId numberCompletedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            var bo = new BoVocabularyWorkshop(disciplineId, translationLanguage);

            return bo.GetFamilies(disciplineId, numberCompletedLessons, categoryId);
        }

        /// <summary>
        /// Gets the list of subfamilies for current discipline id (eg. Core, Alphabear) and family id
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<CategoryItem> GetSubfamilies(SelvivikId userId, SelvivikId disciplineId, SelvivikId familyId, string translationLanguage)
        {
            SelvivikId numberCompletedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            var bo = new BoVocabularyWorkshop(disciplineId, translationLanguage);

            return bo.GetSubfamilies(disciplineId, numberCompletedLessons, familyId);
        }

        /// <summary>
        /// Gets the list of activity type groups for current discipline id (eg. Core, Alphabear), family id and subfamily id
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId familyId, SelvivikId subfamilyId, string translationLanguage)
        {
            SelvivikId numberCompletedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            var bo = new BoVocabularyWorkshop(disciplineId, translationLanguage);

            SelvivikId fId = familyId;
            // A subfamily id, when given and not empty, takes the place of the family id, so
            // activity groups are listed for the subfamily; a null or empty subfamily falls back
            // to the family.
            if (subfamilyId != null && !subfamilyId.Equals(SelvivikId.Empty))
                fId = subfamilyId;

            return bo.GetActivityTypeGroups(userId, disciplineId, numberCompletedLessons, fId);
        }

        /// <summary>
        /// Gets the familyId for Did You Know?
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public SelvivikId GetDidYouKnowFamilyId(SelvivikId userId, SelvivikId disciplineId)
        {
            SelvivikId numberCompletedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            // Built without discipline or translation language, unlike the listing methods; only
            // an id is returned here, so no translated labels are involved.
            var bo = new BoVocabularyWorkshop();
            return bo.GetDidYouKnowFamilyId(disciplineId, numberCompletedLessons);
        }

        /// <summary>
        /// Compute navigation context for current discipline id (eg. Core, Alphabear), family id and specified activity type group
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public NavigationContextFree ComputeNavigationContext(SelvivikId userId, SelvivikId disciplineId, SelvivikId familyId, SelvivikId subfamilyId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            // Only this method rejects a null or empty user id up front, raising
            // InvalidSelvivikIdException before any level lookup or activity query runs.
            if (userId == null || userId.Equals(SelvivikId.Empty))
                throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");

            SelvivikId completedLessons = BoNavigation.GetCurrentLevel(userId, disciplineId);
            var bo = new BoVocabularyWorkshop();

            // Same rule as in GetActivityTypeGroups: a non-empty subfamily id wins over the family
            // id, so both methods resolve the same node and the context matches the listed groups.
            SelvivikId fId = familyId;
            if (subfamilyId != null && !subfamilyId.Equals(SelvivikId.Empty))
                fId = subfamilyId;

            var activities = bo.GetActivityInstanceIds(userId, disciplineId, completedLessons, fId, activityTypeGroup, activityType);
            // The activity instance ids found for the resolved family or subfamily are wrapped
            // into a free-mode context tagged as the vocabulary workshop.
            return CreateContext(disciplineId, WorkshopType.VocabularyWorkshop, activityType, activities);
        }
    }
}
