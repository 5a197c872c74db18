using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// It represents the business logic of the FreeMode navigation mode.
    /// </summary>
    public class BpFreeMode
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static BpFreeMode Instance
        {
            // Every caller shares one instance, so this class holds no per-user state; each call
            // builds its own business objects from its arguments.
            get { return Singleton<BpFreeMode>.Instance; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="BpFreeMode"/> class from being created.
        /// </summary>
        private BpFreeMode() { }

        /// <summary>
        /// Gets the workshops of the current level.
        /// </summary>
        /// <param name="userId">SelvivikId associated to the user.</param>
        /// <param name="disciplineId">The discipline Id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>The workshops.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<WorkshopItem> GetWorkshops(SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
        {
            Collection<WorkshopItem> workshops;
            // Workshops are limited to the learner's current level in this discipline; use
            // GetWorkedLevels for the levels already worked.
            var level = BoNavigation.GetCurrentLevel(userId, disciplineId);

            var workshopTree = new BoWorkshops(disciplineId, translationLanguage);
            workshops = workshopTree.GetWorkshops(disciplineId, level);

            return workshops;
        }

        /// <summary>
        /// Gets the worked levels.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>The worked levels.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<Level> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
        {
            Collection<Level> workedLevels;
            // Unlike GetWorkshops, the current level is not looked up here; the workshop tree
            // resolves the worked levels from the user id.
            var workshopTree = new BoWorkshops(disciplineId, translationLanguage);

            workedLevels = workshopTree.GetWorkedLevels(userId, disciplineId);

            return workedLevels;
        }

        /// <summary>
        /// Gets the synthesis for level.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="levelId">The level id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>the synthesis</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public SynthesisOfFreeMode GetSynthesisForLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, string translationLanguage)
        {
            SynthesisOfFreeMode synthesis;

            // The level is given by the caller rather than taken from the learner's current level,
            // so a summary can be built for any level.
            var workshopGlobal = new BoWorkshops(disciplineId, translationLanguage);
            synthesis = workshopGlobal.GetSynthesisForLevel(userId, disciplineId, levelId);

            return synthesis;
        }

        /// <summary>
        /// Gets the synthesis.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>the synthesis</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public SynthesisOfFreeMode GetSynthesis(SelvivikId userId, SelvivikId disciplineId, string translationLanguage)
        {

            SynthesisOfFreeMode synthesis;

            // This summary covers the whole discipline rather than a single level.
            var workshopGlobal = new BoWorkshops(disciplineId, translationLanguage);
            synthesis = workshopGlobal.GetSynthesis(userId, disciplineId);

            return synthesis;

        }

        /// <summary>
        /// Goes to next activity.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="originalPosition">The original context.</param>
        /// <returns>The new position.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public NavigationContextFree GoToNextActivity(SelvivikId userId, NavigationContextFree originalPosition)
        {
            // A null or empty user id is rejected before any navigation object is built; the
            // exception carries SelvivikId.Empty rather than the passed value, so a null id is
            // never dereferenced when reporting it.
            if (userId == null || userId.Equals(SelvivikId.Empty))
            {
                throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextActivity");
            }

            // The whole position (discipline, workshop type, activity and instance ids) is read
            // from this context, so without it there is nothing to advance from.
            if (originalPosition == null)
            {
                throw new BusinessException("Missing context for GoToNextActivity");
            }

            // A fresh navigator is seeded from every field of the incoming context; the caller's
            // context object is only read here, and the advanced position comes back as a separate
            // result.
            var boNav = new BoNavigationFree(userId, originalPosition.DisciplineId, originalPosition.TypeOfWorkshop,
                                             originalPosition.ActivityType, originalPosition.ActivityId, originalPosition.ActivityInstanceIds);

            boNav.GoToNextActivity();

            // The cast assumes a navigator built by BoNavigationFree exposes a free-mode context;
            // any other context type would throw InvalidCastException here.
            return (NavigationContextFree)boNav.Context;

        }

        /// <summary>
        /// check if freemode it's accessible.
        /// </summary>
        /// <param name="userId">SelvivikId associated to the user.</param>
        /// <param name="disciplineId">The discipline Id.</param>
        /// <returns>True if free mode is accessible for the current level.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public bool CanAccessFreeMode(SelvivikId userId, SelvivikId disciplineId)
        {
            // Accessibility is judged for the learner's current level only, so the answer can
            // change once the learner moves up a level.
            var level = BoNavigation.GetCurrentLevel(userId, disciplineId);

            // An empty translation language is passed because only the existence check is needed
            // and no translated text is returned.
            var workshopTree = new BoWorkshops(disciplineId, string.Empty);
            return workshopTree.IsExist(disciplineId, level);
        }

        /// <summary>
        /// check if has synthesis.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>True if the user has tracking for the discipline.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public bool CanAccessSynthesis(SelvivikId userId, SelvivikId disciplineId)
        {
            // Tracking is checked without any translation, so the empty language string does not
            // affect the answer.
            var workshopTree = new BoWorkshops(disciplineId, string.Empty);
            return workshopTree.HasTracking(userId, disciplineId);
        }
    }
}
