using System;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Keep the guided mode cells, sequence, level identifiers.
    /// </summary>
    public class CurrentGuidedModePosition
    {
        #region Fields

        /// <summary>
        /// Values are set only by the constructor and have no setters, so a position never changes
        /// once built; move to another spot by creating a new instance.
        /// </summary>
        private SelvivikId _levelId;
        private SelvivikId _sequenceId;
        private SelvivikId _cellId;
        private int _activityIndex;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the level identifier.
        /// </summary>
        /// <value>The level identifier.</value>
        public SelvivikId LevelId
        {
            // Returns whatever the constructor received; no check is made against SelvivikId.Empty
            // or null.
            get { return _levelId; }
        }

        /// <summary>
        /// Gets the sequence identifier.
        /// </summary>
        /// <value>The sequence identifier.</value>
        public SelvivikId SequenceId
        {
            get { return _sequenceId; }
        }

        /// <summary>
        /// Gets the cell identifier.
        /// </summary>
        /// <value>The cell identifier.</value>
        public SelvivikId CellId
        {
            get { return _cellId; }
        }

        /// <summary>
        /// Gets the index of the activity.
        /// </summary>
        /// <value>The index of the activity.</value>
        public int ActivityIndex
        {
            // Taken as given, with no bounds check; zero or negative values pass through
            // unchanged.
            get { return _activityIndex; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentGuidedModePosition"/> class.
        /// </summary>
        /// <param name="levelId">The level identifier.</param>
        /// <param name="sequenceId">The sequence identifier.</param>
        /// <param name="cellId">The cell identifier.</param>
        /// <param name="activityIndex">Index of the activity.</param>
        public CurrentGuidedModePosition( SelvivikId levelId, SelvivikId sequenceId, SelvivikId cellId, int activityIndex )
        {
            // The four values are stored as received, with no validation and no link checked
            // between level, sequence and cell.
            _levelId = levelId;
            _sequenceId = sequenceId;
            _cellId = cellId;
            _activityIndex = activityIndex;
        }

        #endregion Constructor
    }
}
