/*
 * Drives guided-mode navigation, where a pupil works through the cells of a sequence, each cell
 * lists activities, and sequences belong to levels within a discipline. Every move ends in
 * GoToForContext, which writes cell, activity type and activity into a context and derives
 * EndOfSequence from an empty activity id; GoTo adds a guard against moving past an end and
 * persists the position. Sequence structure is read through a BoSequence cached per sequence id,
 * while pupil level, next sequence, learning path and activity tracking come from data-access
 * factories. Reaching an end increments a stored counter, and moving to the next sequence or level
 * is allowed only once EndOfSequence is set.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.DataAccess.Tracking;
using ActivityOfCell = Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.ActivityOfCell;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoNavigationGuided : BoNavigation
    {
        /// <summary>
        /// Stays null after the protected constructor until a subclass assigns ContextGuided; the
        /// Context getter reads it without a check.
        /// </summary>
        private NavigationContextGuided _context;
        private BoSequence _boSequence;

        private BoSequence BoSequence
        {
            get
            {
                // Rebuilt whenever the context points at a different sequence, for instance after
                // GoToNextSequence changes SequenceId, so cell indexes refer to the current
                // sequence.
                if (_boSequence == null || _boSequence.SequenceId != ContextGuided.SequenceId)
                {
                    _boSequence = new BoSequence(ContextGuided.SequenceId);
                }

                return _boSequence;
            }
        }

        public override NavigationContext Context
        {
            get
            {
                // DisciplineId is filled in from the learning path on first need. This lets
                // contexts built from only a path and a sequence still answer level and position
                // queries.
                if (SelvivikId.IsNullOrEmpty(_context.DisciplineId) && !SelvivikId.IsNullOrEmpty(_context.LearningPathId))
                {
                    _context.DisciplineId = new BoLearningPath(_context.LearningPathId).DisciplineId;
                }
                return _context; 
            }
        }
        public NavigationContextGuided ContextGuided
        {
            // Reads through Context, so every access also runs the discipline fill-in.
            get { return (NavigationContextGuided)Context; }
            // Replaces the whole context object. GoToNextIncompleteActivity and StartSequence
            // adopt a search result this way.
            protected set { _context = value; }
        }

        /// <summary>
        /// Leaves the context unset, so a subclass using this constructor has to assign
        /// ContextGuided before anything reads Context.
        /// </summary>
        protected BoNavigationGuided(SelvivikId userId)
            : base(userId)
        {
        }

        public BoNavigationGuided(SelvivikId userId, SelvivikId learningPathId, SelvivikId sequenceId)
            : base(userId)
        {
            _context = new NavigationContextGuided();
            _context.LearningPathId = learningPathId;
            _context.SequenceId = sequenceId;
        }

        public BoNavigationGuided(SelvivikId userId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId)
            : this(userId, learningPathId, sequenceId)
        {
            _context.CellId = cellId;
        }

        public BoNavigationGuided(SelvivikId userId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId)
            : this(userId, learningPathId, sequenceId, cellId)
        {
            _context.ActivityId = activityId;
        }

        /// <summary>
        /// Copies the identifiers and the end flag into a new context. DisciplineId is not copied
        /// but is restored from the learning path by the Context getter.
        /// </summary>
        public BoNavigationGuided(SelvivikId userId, NavigationContextGuided context)
            : this(userId, context.LearningPathId, context.SequenceId, context.CellId, context.ActivityId)
        {
            _context.EndOfSequence = context.EndOfSequence;
        }

        /// <summary>
        /// Advances one activity: to the next activity in the current cell, otherwise to the first
        /// activity of the next cell, otherwise to the end of the sequence. In a cell with 3
        /// activities, index 2 gives 2 + 1 &gt;= 3 and moves to the next cell, while index 1 moves
        /// to index 2. With no cell or activity set, it goes to the first activity of cell 0.
        /// </summary>
        public void GoToNextActivity()
        {
            int currentCellIndex = 0;
            if (!SelvivikId.IsNullOrEmpty(ContextGuided.CellId))
            {
                currentCellIndex = BoSequence.CellIndex(ContextGuided.CellId);
            }

            BoCell boCell = new BoCell(BoSequence[currentCellIndex]);
            int currentActivityIndex = 0;

            if (!SelvivikId.IsNullOrEmpty(ContextGuided.ActivityId))
            {
                int nextActivityIndex = boCell.ActivityIndex(ContextGuided.ActivityId);
                if ((nextActivityIndex + 1) >= boCell.ActivityCount)
                {
                    // Past the last cell the sequence ends instead of moving; SetEndOfSequence
                    // saves the empty position and counts the end.
                    currentCellIndex++;
                    if (currentCellIndex >= BoSequence.CellCount)
                    {
                        // EndOfSequence
                        SetEndOfSequence();
                        return;
                    }

                    // New Cell
                    boCell = new BoCell(BoSequence[currentCellIndex]);
                    currentActivityIndex = 0;
                }
                else
                {
                    currentActivityIndex = nextActivityIndex + 1;
                }
            }
            // Both paths land here with boCell already holding the cell at currentCellIndex, which
            // may have changed above.
            Cell nextCell = BoSequence[currentCellIndex];
            GoTo(nextCell.Id, nextCell.ActivityType, boCell[currentActivityIndex].ActivityId);
        }

        /// <summary>
        /// Skips every following cell whose activity type equals the current cell's, then goes to
        /// the first activity of the first cell with a different type. For cell types [X, X, Y]
        /// starting at cell 0, the loop stops at index 2 and moves to Y; for [X, X] it runs off the
        /// end and the sequence ends. Without a current cell it moves to cell 0.
        /// </summary>
        public void GoToNextTypeOfActivity()
        {
            int currentCellIndex = 0;

            if (!SelvivikId.IsNullOrEmpty(ContextGuided.CellId))
            {
                currentCellIndex = BoSequence.CellIndex(ContextGuided.CellId);
                ActivityType currentActivityType = BoSequence[currentCellIndex].ActivityType;

                while(currentCellIndex < BoSequence.CellCount && currentActivityType == BoSequence[currentCellIndex].ActivityType)
                {
                    currentCellIndex++;
                }

                if (currentCellIndex >= BoSequence.CellCount)
                {
                    // EndOfSequence
                    SetEndOfSequence();
                    return;
                }
            }

            GoTo(BoSequence[currentCellIndex].Id, BoSequence[currentCellIndex].ActivityType, BoSequence[currentCellIndex].Activities[0].ActivityId);
        }

        /// <summary>
        /// Returns a separate context pointing at the first later activity that has no tracking, or
        /// whose items done, summed over its tracking records, are below its item count.
        /// ContextGuided itself is not changed.
        /// </summary>
        protected NavigationContextGuided GetNextIncompleteActivityContext()
        {
            // Fields are copied one by one so the search can move this copy while ContextGuided
            // keeps the current position until a caller adopts the result.
            NavigationContextGuided context = new NavigationContextGuided();
            context.ActivityId = ContextGuided.ActivityId;
            context.ActivityParameters = ContextGuided.ActivityParameters;
            context.ActivityType = ContextGuided.ActivityType;
            context.CellId = ContextGuided.CellId;
            context.DisciplineId = ContextGuided.DisciplineId;
            context.EndOfSequence = ContextGuided.EndOfSequence;
            context.LearningPathId = ContextGuided.LearningPathId;
            context.Mode = ContextGuided.Mode;
            context.SequenceId = ContextGuided.SequenceId;

            // Tracking for the whole sequence is fetched once, then queried per cell and activity
            // in the loop below.
            TrackingSubActivities sequenceTracking = DaActivityFactory.CreateFactory().GetTrackingSubActivitiesOfSequence(UserId, context.LearningPathId, context.SequenceId);

            // Finding the position to start the search...
            int currentCellIndex = 0;
            if (!SelvivikId.IsNullOrEmpty(context.CellId))
            {
                currentCellIndex = BoSequence.CellIndex(context.CellId);
            }

            BoCell boCell = new BoCell(BoSequence[currentCellIndex]);
            int currentActivityIndex = 0;
            // The search starts just after the current activity, so the current one is never
            // returned even when it is incomplete. With no current activity, the search starts at
            // index 0 of the current cell.
            if (!SelvivikId.IsNullOrEmpty(context.ActivityId))
            {
                int nextActivityIndex = boCell.ActivityIndex(context.ActivityId);
                currentActivityIndex = nextActivityIndex + 1;
            }

            // Starting from the current position...
            for(int iCell = currentCellIndex; iCell < BoSequence.CellCount; iCell++)
            {
                Cell cell = BoSequence[iCell];
                SelvivikId cellId = cell.Id;

                for(int iActivity = currentActivityIndex; iActivity < cell.Activities.Count; iActivity++)
                {
                    SelvivikId activityId = cell.Activities[iActivity].ActivityId;
                    if (sequenceTracking.HasTrackingForActivityOfCell(cellId, activityId))
                    {
                        // For example, two tracking records with 3 and 4 items done give 7: an
                        // activity of 10 items is still incomplete and is chosen, while one of 7
                        // items is skipped.
                        int itemsDone = 0;
                        foreach (TrackingSubActivity trackingActivity in sequenceTracking.GetTrackingForCellAndActivity(cellId, activityId))
                        {
                            itemsDone += trackingActivity.ItemsDone;
                        }
                        if (itemsDone < cell.Activities[iActivity].NumberOfItems)
                        {
                            GoToForContext(context, cell.Id, cell.ActivityType, cell.Activities[iActivity].ActivityId);
                            return context;
                        }
                    }
                    else
                    {
                        GoToForContext(context, cell.Id, cell.ActivityType, cell.Activities[iActivity].ActivityId);
                        return context;
                    }
                }
                // Cells after the starting one are searched from their first activity.
                currentActivityIndex = 0;
            }

            // Nothing incomplete remains, so the empty activity id makes GoToForContext set
            // EndOfSequence on the copy.
            GoToForContext(context, SelvivikId.Empty, 0, SelvivikId.Empty);
            return context;
        }

        public void GoToNextIncompleteActivity()
        {
            // Search for the next incomplete activity...
            ContextGuided = GetNextIncompleteActivityContext();

            // If we are off a sequence
            if(ContextGuided.EndOfSequence)
            {
                // We have a potential new "end of sequence"
                this.AddNewEndOfSequenceReached();
            }
        }

        /// <summary>
        /// Allowed only at the end of a sequence. It resets the position, finds the sequence after
        /// the current one in the pupil's stored level, and opens its first activity, which saves
        /// the new position. When no sequence follows, the context is left with an empty sequence
        /// and learning path and with EndOfSequence false when the exception is thrown.
        /// </summary>
        public void GoToNextSequence()
        {
            if (!ContextGuided.EndOfSequence)
            {
                throw new BadNavigationContextException("It is only possible to go to the next sequence at the end of a sequence.");
            }

            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            ContextGuided.ActivityId = SelvivikId.Empty;
            ContextGuided.ActivityParameters = null;
            ContextGuided.ActivityType = 0;
            ContextGuided.CellId = SelvivikId.Empty;
            ContextGuided.EndOfSequence = false;
            ContextGuided.Mode = NavigationMode.Guided;
            // The old SequenceId is read as an argument before it is overwritten, so the lookup
            // finds the sequence after it.
            ContextGuided.SequenceId = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(pupilPosition.LevelId, ContextGuided.SequenceId, Context.DisciplineId);
            if (SelvivikId.IsNullOrEmpty(ContextGuided.SequenceId))
            {
                ContextGuided.LearningPathId = SelvivikId.Empty;
                throw new BadNavigationContextException("There are no more sequence in this level.");
            }

            ContextGuided.LearningPathId = DaLearningContentFactory.CreateFactory().GetLearningPathIdForSequenceInLevel(ContextGuided.SequenceId, pupilPosition.LevelId);

            // With cell and activity cleared, GoToNextActivity goes to the first activity of cell
            // 0 of the new sequence, through a BoSequence rebuilt for the new id.
            GoToNextActivity();
        }

        /// <summary>
        /// Performs the same reset as GoToNextSequence, but opens the first sequence of the pupil's
        /// next level, found by passing an empty sequence id.
        /// </summary>
        public void GoToNextLevel()
        {
            if (!ContextGuided.EndOfSequence)
            {
                throw new BadNavigationContextException("It is only possible to go to the next level at the end of a sequence.");
            }

            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            ContextGuided.ActivityId = SelvivikId.Empty;
            ContextGuided.ActivityParameters = null;
            ContextGuided.ActivityType = 0;
            ContextGuided.CellId = SelvivikId.Empty;
            ContextGuided.EndOfSequence = false;
            ContextGuided.Mode = NavigationMode.Guided;

            SelvivikId nextLevelId = DaLearningProjectFactory.CreateFactory().GetNextPupilLevel(UserId, Context.DisciplineId, pupilPosition.LevelId);

            if (nextLevelId.Equals(SelvivikId.Empty))
            {
                ContextGuided.SequenceId = SelvivikId.Empty;
                ContextGuided.LearningPathId = SelvivikId.Empty;
                throw new BadNavigationContextException("There are no more level available.");
            }

            ContextGuided.SequenceId = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(nextLevelId, SelvivikId.Empty, Context.DisciplineId);
            if (ContextGuided.SequenceId.Equals(SelvivikId.Empty))
            {
                ContextGuided.LearningPathId = SelvivikId.Empty;
                throw new BadNavigationContextException("Could not find a sequence for this new level.");
            }

            ContextGuided.LearningPathId = DaLearningContentFactory.CreateFactory().GetLearningPathIdForSequenceInLevel(ContextGuided.SequenceId, nextLevelId);

            // The new level is stored for the pupil before the move, so the position saved by
            // GoToNextActivity is written after the level change.
            BoLearningProject.SetPupilCurrentLevel(UserId, ContextGuided.DisciplineId, nextLevelId);

            GoToNextActivity();
        }

        /// <summary>
        /// Predicts the sequence that GoToNextSequence or GoToNextLevel would open, without
        /// changing the context or the stored level. It returns Empty when neither this level nor a
        /// next level offers a sequence.
        /// </summary>
        public SelvivikId GetNextSequenceId()
        {
            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            SelvivikId nextSequenceId = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(pupilPosition.LevelId, ContextGuided.SequenceId, Context.DisciplineId);
            SelvivikId nextLevelId = pupilPosition.LevelId;

            if (nextSequenceId.Equals(SelvivikId.Empty))
            {
                nextLevelId = DaLearningProjectFactory.CreateFactory().GetNextPupilLevel(UserId, Context.DisciplineId, pupilPosition.LevelId);
                if (!nextLevelId.Equals(SelvivikId.Empty))
                {
                    nextSequenceId = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(nextLevelId, SelvivikId.Empty, Context.DisciplineId);
                }
            }

            return nextSequenceId;
        }

        /// <summary>
        /// Requires a current cell, sequence and learning path, with the context not at the end of
        /// a sequence. It returns true only when the current activity sits at index 10 of its cell.
        /// </summary>
        public bool NeedToHighlightTheGoToNextTypeOfActivityFunctionality()
        {
            if ((ContextGuided.CellId == SelvivikId.Empty) ||
                (ContextGuided.SequenceId == SelvivikId.Empty) ||
                (ContextGuided.LearningPathId == SelvivikId.Empty) ||
                (ContextGuided.EndOfSequence))
            {
                throw new BadNavigationContextException("Can't highlight functionality with this context.");
            }

            BoCell cell = new BoCell(BoSequence[ContextGuided.CellId]);
            return (cell.ActivityIndex(ContextGuided.ActivityId) == 10);
        }

        /// <summary>
        /// True when no sequence follows the current one in the pupil's stored level; later levels
        /// are not considered.
        /// </summary>
        public bool HasReachedEndOfLevel()
        {
            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            SelvivikId nextSequence = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(pupilPosition.LevelId, ContextGuided.SequenceId, Context.DisciplineId);
            return nextSequence == SelvivikId.Empty;
        }

        /// <summary>
        /// True only when the current sequence is the last in its level and the pupil has no next
        /// level.
        /// </summary>
        public bool HasReachedEndOfLastLevel()
        {
            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            SelvivikId nextSequence = DaSequenceFactory.CreateFactory().GetNextSequenceInLevel(pupilPosition.LevelId, ContextGuided.SequenceId, Context.DisciplineId);
            if (nextSequence == SelvivikId.Empty)
            {
                SelvivikId nextLevelId = DaLearningProjectFactory.CreateFactory().GetNextPupilLevel(UserId, Context.DisciplineId, pupilPosition.LevelId);
                return nextLevelId.Equals(SelvivikId.Empty);
            }
            return false;
        }

        /// <summary>
        /// Places the context at the pupil's saved cell and activity index, then moves to the next
        /// incomplete activity after it. If none remains, it restarts from the first cell: the
        /// context gets that cell's first activity and fresh parameters holding its sub-activity
        /// indexes, and the incomplete-activity search runs again from the start of the sequence.
        /// </summary>
        public void StartSequence()
        {
            // Get the current Pupil position
            CurrentGuidedModePosition pupilPosition = DaLearningContentFactory.CreateFactory().GetCurrentGuidedModePosition(UserId, Context.DisciplineId);

            ContextGuided.CellId = pupilPosition.CellId;
            ContextGuided.ActivityType = BoSequence[pupilPosition.CellId].ActivityType;
            // Indexes the stored cell's activities with the stored activity index; both values
            // come from the data layer.
            ContextGuided.ActivityId = BoSequence[pupilPosition.CellId].Activities[pupilPosition.ActivityIndex].ActivityId;

            // Search for the next incomplete activity...
            NavigationContextGuided iContext = GetNextIncompleteActivityContext();
            if(iContext.EndOfSequence)
            {
                // we're starting off at the end of a sequence
                // find the first activity of the cells...
                Cell iCell = BoSequence[0];
                ActivityOfCell iActivity = iCell.Activities[0];

                ContextGuided.ActivityId = iActivity.ActivityId;
                ContextGuided.ActivityType = iCell.ActivityType;
                ContextGuided.CellId = iCell.Id;
                ContextGuided.EndOfSequence = false;

                // The first activity gets parameters of its own, in place of none or those of the
                // previous activity, and its sub-activity indexes are added to them.
                ContextGuided.ActivityParameters = new ActivityParameters();
                for (int i = 0; i < iActivity.SubActivityIndexes.Count; i++)
                {
                    ContextGuided.ActivityParameters.SubActivityIndexes.Add(iActivity.SubActivityIndexes[i]);
                }
            }
            else
            {
                // The searched context replaces the current one, and the position is not saved
                // here.
                ContextGuided = iContext;
                return;
            }

            // The activity id is cleared so the search begins at the first activity of the first
            // cell, and it counts another end of sequence if nothing is incomplete.
            ContextGuided.ActivityId = SelvivikId.Empty;
            // The new parameters set above carry into the search result, because
            // GetNextIncompleteActivityContext assigns ActivityParameters from ContextGuided to
            // its copy.
            this.GoToNextIncompleteActivity();
        }

        /// <summary>
        /// Goes to the first activity of the cell already in the context and saves the position.
        /// </summary>
        public void StartSequenceOnCellContext()
        {
            Cell cell = BoSequence[ContextGuided.CellId];
            GoTo(cell.Id, cell.ActivityType, cell.Activities[0].ActivityId);
        }

        /// <summary>
        /// Persists the sequence, cell and activity index as the pupil's step. With no sequence,
        /// all are stored empty; with no cell or activity, index 0 is stored, which is the case
        /// after SetEndOfSequence.
        /// </summary>
        public override void SaveCurrentPosition()
        {
            IDaLearningContent daLearningContent = DaLearningContentFactory.CreateFactory();
            if (ContextGuided.SequenceId.Equals(SelvivikId.Empty))
            {
                daLearningContent.SaveCurrentStepInCurrentLevel(UserId, Context.DisciplineId, SelvivikId.Empty, SelvivikId.Empty, 0);
            }
            else
            {
                int activityIndex = 0;
                if (!ContextGuided.CellId.Equals(SelvivikId.Empty) && !ContextGuided.ActivityId.Equals(SelvivikId.Empty))
                {
                    activityIndex = new BoCell(BoSequence[ContextGuided.CellId]).ActivityIndex(ContextGuided.ActivityId);
                }
                daLearningContent.SaveCurrentStepInCurrentLevel(UserId, Context.DisciplineId, ContextGuided.SequenceId, ContextGuided.CellId, activityIndex);
            }
        }

        public void BackToPreviousSupport()
        {
            // Scans backwards starting at the current cell itself, so a cell that is already a
            // support stays put. Only CellId changes: activity and type keep their values, and
            // nothing is saved.
            for (int i = BoSequence.CellIndex(_context.CellId); i >= 0; i--)
            {
                if (BoSequence[i].IsSupport)
                {
                    _context.CellId = BoSequence[i].Id;
                    return;
                }
            }

            throw new BusinessException("No support found...");
        }

        /// <summary>
        /// A read-modify-write of the stored end-of-sequence count for the current sequence; two
        /// calls add 2.
        /// </summary>
        private void AddNewEndOfSequenceReached()
        {
            TrackingSequence sequenceTracking = Selvivik.TellMeMore.DataAccess.Tracking.Sequence.DaSequenceFactory.CreateFactory().GetSequenceTracking(UserId, ContextGuided.DisciplineId, ContextGuided.SequenceId);
            sequenceTracking.NumberOfTimesEndOfSequenceHasBeenReached += 1;
            Selvivik.TellMeMore.DataAccess.Tracking.Sequence.DaSequenceFactory.CreateFactory().UpdateSequenceTracking(UserId, ContextGuided.DisciplineId, ContextGuided.SequenceId, sequenceTracking);
        }

        private void GoTo(SelvivikId cellId, ActivityType activityType, SelvivikId activityId)
        {
            // Throws when the context is already at the end of a sequence, so SetEndOfSequence
            // cannot count the same end twice through this path.
            if (ContextGuided.EndOfSequence)
            {
                throw new BadNavigationContextException("Call to a GoToNextActivity with a context at the end of a sequence.");
            }
            GoToForContext(ContextGuided, cellId, activityType, activityId);
            SaveCurrentPosition();
        }

        private static void GoToForContext(NavigationContextGuided contextGuided, SelvivikId cellId, ActivityType activityType, SelvivikId activityId)
        {
            contextGuided.CellId = cellId;
            contextGuided.ActivityType = activityType;
            contextGuided.ActivityId = activityId;
            // The only place EndOfSequence is derived: an empty activity id marks the end, and any
            // other id clears the flag.
            contextGuided.EndOfSequence = (activityId == SelvivikId.Empty);
        }

        private void SetEndOfSequence()
        {
            // GoTo checks the flag before setting it, and only then is the count incremented.
            GoTo(SelvivikId.Empty, 0, SelvivikId.Empty);
            this.AddNewEndOfSequenceReached();
        }
    }
}
