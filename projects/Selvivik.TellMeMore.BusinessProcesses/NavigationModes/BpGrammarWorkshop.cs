using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Types.Core;
using System.Collections.ObjectModel;
using Selvivik.Tracing;
using System;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// BpGrammarWorkshop class is used to access BoGrammarWorkshop 
    /// to get hierarchy of grammar.</summary>
    public class BpGrammarWorkshop : BpWorkshopBase
    {
        #region BpGrammarWorkshop Instance

        /// <summary>
        /// BpGrammarWorkshop Instance
        /// </summary>
        public static BpGrammarWorkshop Instance
        {
            get
            {
                // All callers share one instance held by Singleton; the private constructor leaves
                // this property as the only way to obtain it, so the class must hold no
                // per-learner state.
                return Singleton<BpGrammarWorkshop>.Instance;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        private BpGrammarWorkshop()
        { }

        #endregion

        #region GetCategories

        /// <summary>
        /// Method that retrieves the hierarchy of grammar 
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="disciplineId">disciplineId</param>
        /// <param name="translationLanguage">translationLanguage</param>         
        /// <returns>Collection of categories</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil"),
        ResourceAccessLog(),
        Performance()]
        [NavigationMode(NavigationModeType.ComNav), Transaction()]
        public Collection<CategoryItem> GetCategories(SelvivikId userId,
                                                      SelvivikId disciplineId,
                                                      string translationLanguage)
        {
            SelvivikId currentLevelId;
            BoGrammarWorkshop tmmBo;

            // The learner's current level for this discipline is read first, because the
            // categories returned are those for that level; a learner who changes level sees a
            // different list on the next call.
            currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);

            // A new business object is made per call with the discipline and translation language,
            // so the labels come back in the requested language and no state is shared between
            // calls on the singleton.
            tmmBo = new BoGrammarWorkshop(disciplineId,
                                          translationLanguage);

            return tmmBo.GetCategories(disciplineId, currentLevelId);
        }

        #endregion

        #region GetSubcategories

        /// <summary>
        /// Method that retrieves subcategories of grammar 
        /// </summary>
        /// <param name="userId">SelvivikId userId</param>
        /// <param name="disciplineId">SelvivikId disciplineId</param>
        /// <param name="categoryId">SelvivikId categoryId</param>
        /// <param name="translationLanguage">string translationLanguage</param>       
        /// <returns>Collection of categories</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil"),
        ResourceAccessLog(),
        Performance()]
        [NavigationMode(NavigationModeType.ComNav), Transaction()]
        public Collection<CategoryItem> GetSubcategories(SelvivikId userId,
                                                         SelvivikId disciplineId,
                                                         SelvivikId categoryId,
                                                         string translationLanguage)
        {
            SelvivikId currentLevelId;
            BoGrammarWorkshop tmmBo;

            // The level is looked up again on each call rather than carried from GetCategories, so
            // subcategories always match the learner's level at the time of this call.
            currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);

            tmmBo = new BoGrammarWorkshop(disciplineId,
                                          translationLanguage);

            return tmmBo.GetSubcategories(disciplineId, currentLevelId,
                                          categoryId);
        }

        #endregion

        #region GetGrammarRules

        /// <summary>
        /// Method that retrieves grammar rules        
        /// </summary>
        /// <param name="userId">SelvivikId userId</param>
        /// <param name="disciplineId">SelvivikId disciplineId</param>
        /// <param name="subcategoryId">SelvivikId subcategoryId</param>
        /// <param name="translationLanguage">string translationLanguage</param>
        /// <returns>Collection of categories</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil"),
        ResourceAccessLog(),
        Performance()]
        [NavigationMode(NavigationModeType.ComNav), Transaction()]
        public Collection<CategoryItem> GetGrammarRules(SelvivikId userId,
                                                        SelvivikId disciplineId,
                                                        SelvivikId subcategoryId,
                                                        string translationLanguage)
        {
            SelvivikId currentLevelId;
            BoGrammarWorkshop tmmBo;

            // Rules are filtered by the learner's current level as well as by subcategory, so one
            // subcategory can list different rules at different levels.
            currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);

            tmmBo = new BoGrammarWorkshop(disciplineId,
                                          translationLanguage);

            return tmmBo.GetRules(disciplineId, currentLevelId,
                                  subcategoryId);
        }

        #endregion

        #region GetActivityTypeGroups

        /// <summary>
        /// Method that retrieves the list of exercise types
        /// associated to a given grammar subcategory        
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="disciplineId">disciplineId</param>
        /// <param name="subcategoryId">subcategoryId</param>
        /// <param name="translationLanguage">translationLanguage</param>
        /// <returns>Collection of activityTypes</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil"),
        ResourceAccessLog(),
        Performance()]
        [NavigationMode(NavigationModeType.ComNav), Transaction()]
        public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId,
                                                                 SelvivikId disciplineId,
                                                                 SelvivikId subcategoryId,
                                                                 string translationLanguage)
        {
            SelvivikId currentLevelId;
            BoGrammarWorkshop tmmBo;

            // The current level is read in the same way as for categories, so the groups listed
            // here match what the learner could reach through the hierarchy.
            currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);

            tmmBo = new BoGrammarWorkshop(disciplineId,
                                          translationLanguage);

            // Unlike the other listing calls, this one also passes the learner id, so the
            // exercise-type groups can differ between learners at the same level.
            return tmmBo.GetActivityTypeGroups(userId, disciplineId,
                                         currentLevelId, subcategoryId);
        }

        #endregion

        #region ComputeNavigationContext

        /// <summary>
        /// Method that retrieves navigation contextual data associated
        /// to an exercise type
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="disciplineId">disciplineId</param>
        /// <param name="subcategoryId">subcategoryId</param>
        /// <param name="activityTypeGroup">The Activity Group Item</param>
        /// <param name="activityType">The current activity type</param>
        /// <returns>navigationContext</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil"),
        ResourceAccessLog(),
        Performance()]
        [NavigationMode(NavigationModeType.ComNav), Transaction()]
        public NavigationContextFree ComputeNavigationContext(SelvivikId userId,
                                                              SelvivikId disciplineId,
                                                              SelvivikId subcategoryId,
                                                              ActivityTypeGroupType activityTypeGroup,
                                                              ActivityType activityType)
        {
            SelvivikId currentLevelId;
            BoGrammarWorkshop tmmBo;
            Collection<ActivityInstanceItem> activityInstancesItems;

            // Only this method rejects a missing learner: a null id or SelvivikId.Empty throws
            // InvalidSelvivikIdException before any level lookup or data access, so an empty
            // navigation context is never built for an unknown learner.
            if (userId == null || userId.Equals(SelvivikId.Empty))
            {
                // The exception is built with SelvivikId.Empty whatever the rejected value was, so
                // a null id and an empty id throw the same exception.
                throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
            }

            currentLevelId = BoNavigation.GetCurrentLevel(userId, disciplineId);

            // Unlike the listing methods, this business object takes no discipline or translation
            // language, because the exercises it gathers are identified by ids rather than shown
            // as translated labels.
            tmmBo = new BoGrammarWorkshop();

            // The learner id is passed on as well as the level, so the exercises gathered can
            // depend on that learner; the same subcategory and exercise type can give different
            // exercises to two learners at the same level.
            activityInstancesItems = tmmBo.GetActivityInstanceIds(userId,
                                                                 disciplineId,
                                                                 currentLevelId,
                                                                 subcategoryId,
                                                                 activityTypeGroup,
                                                                 activityType);

            // The exercise list goes to the shared context builder in BpWorkshopBase tagged as a
            // grammar workshop, so the navigation context records which workshop it came from.
            return CreateContext(disciplineId,
                                 WorkshopType.Grammar,
                                 activityType,
                                 activityInstancesItems);
        }

        #endregion
    }

}
