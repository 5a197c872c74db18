/*
 * Holds the user and the lazily loaded level shared by every navigation mode. Subclasses supply
 * the mode-specific context, and CurrentLevel reads its discipline from that context, so that
 * context must be set before the level is first read.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public abstract class BoNavigation
    {
        private SelvivikId _userId;
        private SelvivikId _currentLevel;

        public SelvivikId UserId
        {
            get { return _userId; }
        }
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "This is how I need it to work.")]
        public SelvivikId CurrentLevel
        {
            get
            {
                // Empty marks the level as not yet loaded. Once a non-empty level is fetched, it
                // is kept for the object's lifetime and never reloaded.
                if (_currentLevel == SelvivikId.Empty)
                {
                    if (Context.DisciplineId == SelvivikId.Empty)
                    {
                        throw new InvalidSelvivikIdException(Context.DisciplineId, "Missing discipline in navigation context.");
                    }

                    _currentLevel = GetCurrentLevel(this.UserId, Context.DisciplineId);
                }

                return _currentLevel;
            }
        }
        public abstract NavigationContext Context { get; }

        /// <summary>
        /// Does nothing here; a mode that records its position overrides it.
        /// </summary>
        public virtual void SaveCurrentPosition()
        {
        }

        /// <summary>
        /// Reads straight from the data layer on every call, with no caching, unlike CurrentLevel.
        /// </summary>
        public static SelvivikId GetCurrentLevel(SelvivikId userId, SelvivikId disciplineId)
        {
            return DaLearningProjectFactory.CreateFactory().GetPupilCurrentLevel(userId, disciplineId);
        }

        protected BoNavigation(SelvivikId userId)
        {
            _userId = userId;
            _currentLevel = SelvivikId.Empty;
        }
    }
}
