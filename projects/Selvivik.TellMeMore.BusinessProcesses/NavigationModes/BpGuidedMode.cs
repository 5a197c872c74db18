using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// Business process for the guided mode
    /// </summary>
    public class BpGuidedMode
    {
        #region Instance

        /// <summary>
        /// Gets the instance of the business process dealing with the guided mode.
        /// </summary>
        /// <value>the instance of the business process dealing with the guided mode.</value>
        public static BpGuidedMode Instance
        {
            get
            {
                // The constructor below is private, so callers reach this business process only
                // through this property and share the one object it returns.
                return Singleton<BpGuidedMode>.Instance;
            }
        }

        private BpGuidedMode()
        {
        }

        #endregion

        #region Get the data to start a sequence

        /// <summary>
        /// Gets an id for the 1st sequence of a learning path in proper order.
        /// </summary>
        /// <returns>an id for a sequence according to the learning path model</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public SelvivikId GetSequenceToStartWith(
            SelvivikId userId,
            SelvivikId disciplineId)
        {
            // A null id and SelvivikId.Empty are rejected the same way. Both throw
            // InvalidSelvivikIdException carrying SelvivikId.Empty, with a message naming the
            // missing argument and this method. The null case is tested first, so Equals is never
            // called on a null reference.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GetSequenceToStartWith");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GetSequenceToStartWith");
                    break;
            }
            // The discipline id is checked only after the user id. When both are missing, the
            // error reports userId.
            switch (disciplineId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing disciplineId for GetSequenceToStartWith");
                default:
                    if (disciplineId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing disciplineId for GetSequenceToStartWith");
                    break;
            }
            // This is reached only when both ids are non-null and not Empty. The role demand on
            // the method applies before any of these checks run.
            return BoGuidedModePresenter.GetStartingSequence(userId, disciplineId);
        }

        /// <summary>
        /// Gets an id for the last incomplete cell of a learning path sequence.
        /// </summary>
        /// <returns>an id for an incomplete cell in a sequence according to the learning path model, or Selvivik.Types.SelvivikId.Empty if the sequence workout sequence is completed</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="sequenceId">the sequence id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public SelvivikId GetSuggestedStartingCell(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId sequenceId)
        {
            // The same null-or-Empty rule applies to each of the three ids, in the order of the
            // parameters. The first missing one decides the message.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GetSuggestedStartingCell");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GetSuggestedStartingCell");
                    break;
            }
            switch (disciplineId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing disciplineId for GetSuggestedStartingCell");
                default:
                    if (disciplineId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing disciplineId for GetSuggestedStartingCell");
                    break;
            }
            switch (sequenceId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for GetSuggestedStartingCell");
                default:
                    if (sequenceId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for GetSuggestedStartingCell");
                    break;
            }
            // Per the summary, the result may be SelvivikId.Empty when the sequence is completed.
            // Callers have to test for that value rather than expect a cell id.
            return BoGuidedModePresenter.GetSuggestedStartingCell(userId, disciplineId, sequenceId);
        }

        #endregion

        #region Start a sequence

        /// <summary>
        /// Start the 1st incomplete sequence of a learning path context.
        /// </summary>
        /// <returns>The context of a cell selection, with the 1st incomplete sequence of the learning path.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="levelId">the level id concerned</param>
        /// <param name="sequenceId">the sequence id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided StartSequence(
            SelvivikId userId,
            SelvivikId levelId,
            SelvivikId sequenceId)
        {
            // The three ids are checked in parameter order. A missing userId is reported before a
            // missing levelId or sequenceId.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for StartSequence");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for StartSequence");
                    break;
            }
            switch (levelId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing levelId for StartSequence");
                default:
                    if (levelId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing levelId for StartSequence");
                    break;
            }
            switch (sequenceId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for StartSequence");
                default:
                    if (sequenceId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for StartSequence");
                    break;
            }
            // The navigation object is keyed by learning path, not by level. The path is therefore
            // resolved from the pair of sequence and level before the object is built, and the
            // levelId is not passed on.
            SelvivikId learningPathId = BoGuidedMode.GetLearningPathIdForSequenceInLevel(sequenceId, levelId);

            // The constructor only records the position. Nothing moves until StartSequence is
            // called on it.
            BoNavigationGuided boNavigation = new BoNavigationGuided(userId, learningPathId, sequenceId);

            // StartSequence changes the state of boNavigation. Context has to be read after this
            // call, or it would not reflect the started sequence.
            boNavigation.StartSequence();

            // Context is cast to the guided type. If it held any other context type, the cast
            // would throw InvalidCastException.
            return (NavigationContextGuided)boNavigation.Context;
        }

        /// <summary>
        /// Start a specified incomplete sequence of a learning path context, on a given cell.
        /// </summary>
        /// <returns>The context of a cell selection in the sequence.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="levelId">the level id concerned</param>
        /// <param name="sequenceId">the sequence id concerned</param>
        /// <param name="cellId">the cell id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided StartSequence(
            SelvivikId userId,
            SelvivikId levelId,
            SelvivikId sequenceId,
            SelvivikId cellId)
        {
            // The fourth id, cellId, follows the same null-or-Empty rule. It is checked last,
            // after the three ids shared with the other overload.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for StartSequence");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for StartSequence");
                    break;
            }
            switch (levelId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing levelId for StartSequence");
                default:
                    if (levelId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing levelId for StartSequence");
                    break;
            }
            switch (sequenceId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for StartSequence");
                default:
                    if (sequenceId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing sequenceId for StartSequence");
                    break;
            }
            switch (cellId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing cellId for StartSequence");
                default:
                    if (cellId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing cellId for StartSequence");
                    break;
            }
            // The learning path is resolved from sequence and level, exactly as in the overload
            // without a cell.
            SelvivikId learningPathId = BoGuidedMode.GetLearningPathIdForSequenceInLevel(sequenceId, levelId);

            // Unlike the overload without a cell, the cell id is passed here, so the start
            // position is that cell.
            BoNavigationGuided boNavigation = new BoNavigationGuided(userId, learningPathId, sequenceId, cellId);

            // StartSequenceOnCellContext is used instead of StartSequence so that the given cell
            // is kept. Context is read only after it returns.
            boNavigation.StartSequenceOnCellContext();

            return (NavigationContextGuided)boNavigation.Context;
        }

        #endregion

        #region Provide the business context: Generic parts for all navigation mode

        /// <summary>
        /// Get the navigation context of the guided mode, where the WorkId of the original context is the next one in the sequence.
        /// </summary>
        /// <returns>The navigation context where the current workout has been completed.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="originalPosition">the current workout in the navigation context</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided GoToNextActivity(
            SelvivikId userId,
            NavigationContextGuided originalPosition)
        {
            // Only the user id is checked for null or Empty. The ids inside the context are passed
            // on unchecked.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextActivity");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextActivity");
                    break;
            }
            // This check must come before the constructor call below, which reads four properties
            // of originalPosition. Without it a null context would fail there with a
            // NullReferenceException instead of a BusinessException.
            if (originalPosition == null)
            {
                throw new BusinessException("Missing context for GoToNextActivity");
            }
            // The navigation object is rebuilt from only the learning path, sequence, cell and
            // activity ids of the incoming context. Any other state it carries is not passed on,
            // and the returned context is a new one built by boNavigation.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                originalPosition.LearningPathId,
                originalPosition.SequenceId,
                originalPosition.CellId,
                originalPosition.ActivityId);

            // The move happens on boNavigation. Context is read only after this call.
            boNavigation.GoToNextActivity();

            return (NavigationContextGuided)boNavigation.Context;
        }

        /// <summary>
        /// Get the navigation context of the guided mode, where the WorkId of the original context is the next one without any solution.
        /// </summary>
        /// <returns>The navigation context where the current workout has been completed.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="originalPosition">the current workout in the navigation context</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided GoToNextIncompleteActivity(
            SelvivikId userId,
            NavigationContextGuided originalPosition)
        {
            // Same checks as GoToNextActivity: the user id for null or Empty, then the context for
            // null.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextIncompleteActivity");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextIncompleteActivity");
                    break;
            }
            if (originalPosition == null)
            {
                throw new BusinessException("Missing context for GoToNextIncompleteActivity");
            }
            // The position is rebuilt from the same four ids of the context as in
            // GoToNextActivity. Only the move called next differs.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                originalPosition.LearningPathId,
                originalPosition.SequenceId,
                originalPosition.CellId,
                originalPosition.ActivityId);

            boNavigation.GoToNextIncompleteActivity();

            return (NavigationContextGuided)boNavigation.Context;
        }

        #endregion

        #region Provide the business context: type of activities specific part

        /// <summary>
        /// Get the navigation context of the guided mode, where the WorkId of the original context is the first one of the next type of activity.
        /// </summary>
        /// <returns>The navigation context positioned on the next type of activity.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="originalPosition">the current workout in the navigation context</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided GoToNextTypeOfActivity(
            SelvivikId userId,
            NavigationContextGuided originalPosition)
        {
            // Same checks as the other moves: user id first, then the context.
            switch (userId)
            {
                case null:
                    throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextTypeOfActivity");
                default:
                    if (userId.Equals(SelvivikId.Empty))
                        throw new InvalidSelvivikIdException(SelvivikId.Empty, "Missing userId for GoToNextTypeOfActivity");
                    break;
            }
            if (originalPosition == null)
            {
                throw new BusinessException("Missing context for GoToNextTypeOfActivity");
            }
            // The position is rebuilt from the four ids. The move to the next type of activity is
            // then done by boNavigation.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                originalPosition.LearningPathId,
                originalPosition.SequenceId,
                originalPosition.CellId,
                originalPosition.ActivityId);

            boNavigation.GoToNextTypeOfActivity();

            return (NavigationContextGuided)boNavigation.Context;
        }

        /// <summary>
        /// Checks if an explanation is needed for the "NeedToHighlightTheGoToNextTypeOfActivityFunctionality" action, given its position in a navigation context.
        /// </summary>
        /// <returns><value>true</value> if the next type of exercices has not been seen yet.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position for the guided mode</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public bool NeedToHighlightTheGoToNextTypeOfActivityFunctionality(
            SelvivikId userId,
            NavigationContextGuided currentPosition)
        {
            // Neither argument is checked here. currentPosition must not be null, because its
            // properties are read directly.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition.LearningPathId,
                currentPosition.SequenceId,
                currentPosition.CellId,
                currentPosition.ActivityId);

            // This only queries boNavigation. Nothing in this method moves the position or returns
            // a new context.
            return boNavigation.NeedToHighlightTheGoToNextTypeOfActivityFunctionality();
        }

        #endregion

        #region Provide the business context: sequence specific part

        /// <summary>
        /// Checks whether the end of the level has been reached.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public bool HasReachedEndOfLevel(
            SelvivikId userId,
            NavigationContextGuided currentPosition)
        {
            // This constructor overload takes the whole context instead of the four ids.
            // currentPosition is not checked here and must not be null.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition);

            // This is a query only. The position held by boNavigation is not moved.
            return boNavigation.HasReachedEndOfLevel();
        }

        /// <summary>
        /// Checks whether the end of the last level has been reached.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public bool HasReachedEndOfLastLevel(
            SelvivikId userId,
            NavigationContextGuided currentPosition)
        {
            // This is built the same way as in HasReachedEndOfLevel. It differs only in the check
            // made on boNavigation.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition);

            return boNavigation.HasReachedEndOfLastLevel();
        }

        #endregion

        #region Provide the business context: Sequence synthesis specific part

        /// <summary>
        /// Gets the synthesis of the work in the sequence the navigation context points at.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetWorkSynthesisOnCurrentSequence", CacheKey = "{0}{1}{2}", Duration = Constants.BpCacheSynthesis)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public LearningItemSynthesis GetWorkSynthesisOnCurrentSequence(
            SelvivikId userId,
            NavigationContextGuided currentPosition,
            string interfaceLanguage)
        {
            // The cache key format lists all three arguments, so the learner, the position and the
            // language all take part in it. The presenter is built from the learner and the
            // language only.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage);

            // Only the discipline and sequence ids are read from the context. It must not be null.
            return guidedModePresenter.GetWorkSynthesisOnSequence(currentPosition.DisciplineId, currentPosition.SequenceId);
        }

        /// <summary>
        /// Gets the synthesis of the work in the sequence following the one the navigation context points at.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetWorkSynthesisOnNextSequence", CacheKey = "{0}{1}{2}", Duration = Constants.BpCacheSynthesis)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public LearningItemSynthesis GetWorkSynthesisOnNextSequence(
            SelvivikId userId,
            NavigationContextGuided currentPosition,
            string interfaceLanguage)
        {
            // boNavigation is built only to find the sequence after the current one. It is not
            // moved.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition);

            SelvivikId nextSequenceId = boNavigation.GetNextSequenceId();

            // Empty means there is no next sequence. In that case the method throws
            // BadNavigationContextException instead of returning a synthesis, so call it only when
            // a next sequence exists.
            if (nextSequenceId.Equals(SelvivikId.Empty))
            {
                throw new BadNavigationContextException("Next sequence does not exists. Maybe GetWorkSynthesisOnNextSequence is called at a bad time?");
            }

            // The synthesis is built the same way as for the current sequence, but for
            // nextSequenceId.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage);

            return guidedModePresenter.GetWorkSynthesisOnSequence(currentPosition.DisciplineId, nextSequenceId);
        }

        #endregion

        #region Provide the business context: level specific part

        /// <summary>
        /// Gets the synthesis of the work in the level the navigation context points at.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetWorkSynthesisOnCurrentLevel", CacheKey = "{0}{1}{2}", Duration = Constants.BpCacheSynthesis)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public LearningItemSynthesis GetWorkSynthesisOnCurrentLevel(
            SelvivikId userId,
            NavigationContextGuided currentPosition,
            string interfaceLanguage)
        {
            // The interface language is given both to the presenter here and to the call below.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage);

            // Only DisciplineId is read from the context. The level is not passed and is left to
            // the presenter to determine.
            return guidedModePresenter.GetWorkSynthesisOnCurrentLevel(currentPosition.DisciplineId, interfaceLanguage);
        }

        #endregion

        #region Provide the business context: to change navigation scope within a learning path

        /// <summary>
        /// Gets the opening cell of the next sequence.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided GoToNextSequence(
            SelvivikId userId,
            NavigationContextGuided currentPosition)
        {
            // There is no argument check here. currentPosition must not be null.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition);

            boNavigation.GoToNextSequence();

            // ContextGuided is returned directly. GoToNextActivity and the other moves above cast
            // Context instead.
            return boNavigation.ContextGuided;
        }

        /// <summary>
        /// Gets the opening cell of the next level.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="currentPosition">the current position</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreFunctionalError]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public NavigationContextGuided GoToNextLevel(
            SelvivikId userId,
            NavigationContextGuided currentPosition)
        {
            // There is no argument check here. currentPosition must not be null.
            BoNavigationGuided boNavigation = new BoNavigationGuided(
                userId,
                currentPosition);

            // The move is made on boNavigation. ContextGuided is read after it, so it reflects the
            // next level.
            boNavigation.GoToNextLevel();

            return boNavigation.ContextGuided;
        }

        #endregion

        #region Provide the business context: Generic parts, access rights

        /// <summary>
        /// Checks for guided mode accessibility for a user account in a discipline.
        /// </summary>
        /// <returns>True if there exist data to build the guided mode of the discipline.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <remarks>Do not cache.</remarks>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public bool CanAccessGuidedMode(
            SelvivikId userId,
            SelvivikId disciplineId)
        {
            // The language is fixed to "en-US" because only the number of learning paths is used.
            // Per the remarks the result is not cached, so it reflects the data at the time of the
            // call.
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, "en-US");
            // Zero learning paths for the discipline means no access. Any positive count gives
            // access.
            return (worker.GetLearningPaths(disciplineId).Count > 0);
        }

        /// <summary>
        /// Gets the sequences of a level, for the dashboard.
        /// </summary>
        /// <returns>the sequences of the level</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="levelId">the level id concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetDashboardOfSequencesForLevel", CacheKey = "{0}{1}{2}{3}", Duration = Constants.BpCacheDashboardSequence)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public Collection<Sequence> GetDashboardOfSequencesForLevel(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId levelId,
            string interfaceLanguage)
        {
            // These checks use SelvivikId.IsNullOrEmpty. Each id raises its own exception type:
            // user, discipline, or a generic id error for the level.
            if (SelvivikId.IsNullOrEmpty(userId))
                throw new InvalidUserAccountIdException(userId, "BpGuidedMode.GetDashboardOfSequencesForLevel");
            if (SelvivikId.IsNullOrEmpty(disciplineId))
                throw new InvalidDisciplineIdException(disciplineId, "BpGuidedMode.GetDashboardOfSequencesForLevel");
            if (SelvivikId.IsNullOrEmpty(levelId))
                throw new InvalidSelvivikIdException(levelId, "levelId in BpGuidedMode.GetDashboardOfSequencesForLevel");

            // This presenter overload takes the discipline, so the level id alone is passed below.
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, interfaceLanguage, disciplineId);
            return worker.GetSequencesForLevel(levelId);
        }

        /// <summary>
        /// Gets the synthesis corresponding to a sequence results.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="sequenceId">the sequence id concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetSequenceSummary", CacheKey = "{0}{1}{2}{3}", Duration = Constants.BpCacheDashboardSequence)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public LearningItemSynthesis GetSequenceSummary(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId sequenceId,
            string interfaceLanguage)
        {
            // There are no checks here. All ids are passed to the presenter as given.
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, interfaceLanguage);
            return worker.GetWorkSynthesisOnSequence(disciplineId, sequenceId);
        }

        /// <summary>
        /// Gets the students' progression within a sequence of a level, in each cell, for a sequence dashboard.
        /// </summary>
        /// <returns>the students' progression within the sequence, per cell</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        /// <param name="levelId">the level id concerned</param>
        /// <param name="sequenceId">the sequence id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetSequenceDashboard", CacheKey = "{0}{1}{2}{3}{4}", Duration = Constants.BpCacheDashboardSequence)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public Collection<Cell> GetSequenceDashboard(
            SelvivikId userId,
            SelvivikId disciplineId,
            string interfaceLanguage,
            SelvivikId levelId,
            SelvivikId sequenceId)
        {
            // The learning path is resolved from sequence and level. The cells are then read from
            // the pair of path and sequence, not from the level.
            SelvivikId learningPathId = BoGuidedMode.GetLearningPathIdForSequenceInLevel(sequenceId, levelId);
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, interfaceLanguage);
            return worker.GetSequenceCells(learningPathId, sequenceId);
        }

        /// <summary>
        /// Gets the index of the current activity within its sequence and the number of activities in that sequence.
        /// </summary>
        /// <returns>the position of the current activity within the sequence</returns>
        /// <param name="currentPosition">the navigation position that will be used to query the context</param>
        /// <param name="trackingActivityId">the context tracking id for an activity</param>
        /// <param name="interfaceLanguage">the language to use (not needed yet)</param>
        /// <remarks>trackingActivityId and interfaceLanguage are unused.</remarks>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public MiniDashboard GetMiniDashboard(
            NavigationContextGuided currentPosition,
            SelvivikId trackingActivityId,
            string interfaceLanguage)
        {
            MiniDashboard retVal = new MiniDashboard();
            // The sequence is loaded from the context's SequenceId. currentPosition must not be
            // null.
            BoSequence sequence = new BoSequence(currentPosition.SequenceId);
            // The index is found from both the cell and the activity ids of the context.
            retVal.ActivityIndexInSequence = sequence.ActivityIndex(currentPosition.CellId, currentPosition.ActivityId);
            // Index and count come from the same BoSequence instance, so both describe the same
            // sequence.
            retVal.NumberOfActivitiesInSequence = sequence.ActivityCount;
            return retVal;
        }

        /// <summary>
        /// Gets the SelvivikId of the current level the user is working in.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetCurrentLevel", CacheKey = "{0}{1}", Duration = Constants.BpCacheDashboardSequence)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public SelvivikId GetCurrentLevel(
            SelvivikId userId,
            SelvivikId disciplineId)
        {
            // The cache key format lists both arguments, so the result is kept per learner and per
            // discipline.
            return BoNavigation.GetCurrentLevel(userId, disciplineId);
        }

        #endregion

        #region Provide the business context: Generic parts, access rights for synthesis

        /// <summary>
        /// Checks for guided mode synthesis accessibility for a user account in a discipline.
        /// </summary>
        /// <returns>True if there exist at least one worked on level for the discipline.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <remarks>Do not cache.</remarks>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public bool CanAccessGuidedModeSynthesis(
            SelvivikId userId,
            SelvivikId disciplineId)
        {
            // The language is fixed to "en-US" because only the count of levels is used. Per the
            // remarks the result is not cached.
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, "en-US");
            // userId is passed again, even though the presenter was built with it. An empty
            // collection means no access to the synthesis.
            return (worker.GetWorkedLevels(userId, disciplineId).Count > 0);
        }

        #endregion

        #region Provide the business context: synthesis specific part, worked levels

        /// <summary>
        /// Gets the levels the user has worked on.
        /// </summary>
        /// <returns>The levels the user has worked on.</returns>
        /// <param name="userId">the user account id concerned.</param>
        /// <param name="disciplineId">the discipline id concerned.</param>
        /// <param name="translationLanguage">the interface language concerned.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnUserOfflineConnection]
        [BpOnUserOfflineNoTracking]
        [Cache("BpOnCacheGetWorkedLevels", CacheKey = "{0}{1}{2}", Duration = Constants.BpCacheDashboardSequence)]
        [BpOnTellMeMoreInfrastructureError]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public Collection<Level> GetWorkedLevels(
            SelvivikId userId,
            SelvivikId disciplineId,
            string translationLanguage)
        {
            // The translation language is used only to build the presenter. The user id is passed
            // both to the presenter and to the call.
            BoGuidedModePresenter worker = new BoGuidedModePresenter(userId, translationLanguage);
            return worker.GetWorkedLevels(userId, disciplineId);
        }

        #endregion

        #region Provide the business context: synthesis of the work in all sequences within a level specific part

        /// <summary>
        /// Gets the synthesis of the results per sequence in a level, for the dashboard.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="levelId">the id of the level concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetSyntheticViewOfWorkOnSequencesForLevel", CacheKey = "{0}{1}{2}{3}", Duration = Constants.BpCacheSynthesis * 3)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public Collection<SynthesisOfSequence> GetSyntheticViewOfWorkOnSequencesForLevel(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId levelId,
            string interfaceLanguage)
        {
            // The discipline goes to the presenter here, so only the level id is passed below.
            // This result is cached for three times Constants.BpCacheSynthesis.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage, disciplineId);

            return guidedModePresenter.GetSyntheticViewOfWorkOnSequencesForLevel(levelId);
        }

        /// <summary>
        /// Gets the synthesis of a page of the results per sequence in all levels, for the dashboard.
        /// </summary>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="pageNumber">the page number</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetPaginatedSyntheticViewOfWorkOnSequences", CacheKey = "{0}{1}{2}{3}", Duration = Constants.BpCacheSynthesis * 3)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public Collection<SynthesisOfSequence> GetPaginatedSyntheticViewOfWorkOnSequences(
            SelvivikId userId,
            SelvivikId disciplineId,
            int pageNumber,
            string interfaceLanguage)
        {
            // The discipline is bound in the presenter. Only the page number is passed on,
            // unchanged and without a range check here.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage, disciplineId);

            return guidedModePresenter.GetPaginatedSyntheticViewOfWorkOnSequences(pageNumber);
        }

        /// <summary>
        /// Gets the synthesis of all sequences in a level, for the synthesis.
        /// </summary>
        /// <returns>The synthesis of all sequences in a level.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="levelId">the id of the level concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetSynthesisOfAllSequencesForLevel", CacheKey = "{0}{1}{2}{3}", Duration = Constants.BpCacheSynthesis)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public SynthesisOfAllSequences GetSynthesisOfAllSequencesForLevel(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId levelId,
            string interfaceLanguage)
        {
            // This presenter is built without the discipline, so both the discipline and the level
            // are passed to the call below.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage);

            return guidedModePresenter.GetSynthesisOfAllSequencesForLevel(disciplineId, levelId);
        }

        /// <summary>
        /// Gets the synthesis of all sequences in all levels, for the synthesis.
        /// </summary>
        /// <returns>The synthesis of all sequences in all levels.</returns>
        /// <param name="userId">the user account id concerned</param>
        /// <param name="disciplineId">the discipline id concerned</param>
        /// <param name="interfaceLanguage">the interface language concerned</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpOnTellMeMoreInfrastructureError]
        [Cache("BpOnCacheGetSynthesisOfAllSequences", CacheKey = "{0}{1}{2}", Duration = Constants.BpCacheSynthesis)]
        [DebugExit("BusinessProcesses", Message = "Returned value = {returnValue}")]
        public SynthesisOfAllSequences GetSynthesisOfAllSequences(
            SelvivikId userId,
            SelvivikId disciplineId,
            string interfaceLanguage)
        {
            // Built like GetSynthesisOfAllSequencesForLevel, but without a level, so the synthesis
            // covers every level of the discipline.
            BoGuidedModePresenter guidedModePresenter = new BoGuidedModePresenter(userId, interfaceLanguage);

            return guidedModePresenter.GetSynthesisOfAllSequences(disciplineId);
        }

        #endregion
    }
}
