/*
 * Builds the navigation object for library mode and exposes its NavigationContextLibrary through
 * the Context override. The constructor stores the activity type and discipline, and resolves the
 * activity id from both through GetLibraryActivityId. That static resolver looks up the
 * discipline's language and asks ContentReaderFactory for the matching per-language activity id.
 * The second constructor rebuilds from an existing context but recomputes the activity id instead
 * of reusing the stored one.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoNavigationLibrary : BoNavigation
    {
        #region Private attributes

        private NavigationContextLibrary _context;

        #endregion Private attributes

        #region Public attributes

        #region Overriden attributes

        public override NavigationContext Context
        {
            get
            {
                return _context;
            }
        }

        #endregion Overriden attributes

        #endregion Public attributes

        #region Constructors

        public BoNavigationLibrary(SelvivikId userId, ActivityType activityType, SelvivikId disciplineId)
            : base(userId)
        {
            _context = new NavigationContextLibrary();
            _context.ActivityType = activityType;
            // Resolved before DisciplineId is assigned, so an Undefined or unlisted activity type
            // throws here and no object is built.
            _context.ActivityId = GetLibraryActivityId(activityType, disciplineId);
            _context.DisciplineId = disciplineId;
        }

        /// <summary>
        /// The passed context is dereferenced in the initializer and must not be null, and its
        /// ActivityId is ignored because the chained constructor recomputes it.
        /// </summary>
        public BoNavigationLibrary(SelvivikId userId, NavigationContextLibrary context) :
            this(userId, context.ActivityType, context.DisciplineId)
        {
        }

        #endregion Constructors

        #region Public static methods
        public static SelvivikId GetLibraryActivityId(ActivityType activityType, SelvivikId disciplineId)
        {
            // Some type pairs, such as ConjugatedVerbs and Conjugation, map to the same activity
            // id, so two contexts can differ in ActivityType yet share ActivityId.
            switch (activityType)
            {
                case ActivityType.Undefined:
                    throw new BusinessException("Unknown activity type");
                case ActivityType.Grammar:
                    return ContentReaderFactory.GetGrammarActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                case ActivityType.ConjugatedVerbs:
                case ActivityType.Conjugation:
                    return ContentReaderFactory.GetConjugationActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                case ActivityType.Glossary:
                    return ContentReaderFactory.GetGlossaryActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                case ActivityType.CulturalCards:
                case ActivityType.CulturalCard:
                    return ContentReaderFactory.GetCulturalCardsActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                case ActivityType.Maps:
                    return ContentReaderFactory.GetMapsActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                // Any other type, for example GrammarExplanation, gets NotSupportedException,
                // whereas Undefined gets a BusinessException, so callers see different exception
                // types.
                default:
                    throw new NotSupportedException();
            }
        }
        #endregion Public static methods
    }
}
