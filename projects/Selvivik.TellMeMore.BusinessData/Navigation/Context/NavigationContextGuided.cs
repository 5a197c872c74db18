using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Context of navigation in guided mode
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Guided context:  {_disciplineId} LP{_learningPathId} Seq{_sequenceId} Cell{_cellId} {_activityType}({_activityId})")]
    public class NavigationContextGuided : NavigationContext
    {
        #region Fields

        /// <summary>
        /// Together with the base ActivityId, these three ids place the learner in the path, then
        /// the sequence, then the cell.
        /// </summary>
        private SelvivikId _learningPathId;
        private SelvivikId _sequenceId;
        private SelvivikId _cellId;

        /// <summary>
        /// False by default; callers set it when the last activity of the sequence has been passed.
        /// </summary>
        private bool _endOfSequence;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the learning path id.
        /// </summary>
        /// <value>The learning path id.</value>
        public SelvivikId LearningPathId
        {
            get { return _learningPathId; }
            set { _learningPathId = value; }
        }

        /// <summary>
        /// Gets or sets the sequence id.
        /// </summary>
        /// <value>The sequence id.</value>
        public SelvivikId SequenceId
        {
            get { return _sequenceId; }
            set { _sequenceId = value; }
        }

        /// <summary>
        /// Gets or sets the cell id.
        /// </summary>
        /// <value>The cell id.</value>
        public SelvivikId CellId
        {
            get { return _cellId; }
            set { _cellId = value; }
        }

        /// <summary>
        /// End of sequence reached.
        /// </summary>
        /// <value><c>true</c> if [end of sequence]; otherwise, <c>false</c>.</value>
        public bool EndOfSequence
        {
            get { return _endOfSequence; }
            set { _endOfSequence = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationContextGuided"/> class.
        /// </summary>
        public NavigationContextGuided()
        {
            // This overrides the base default. Guided is also the base default, but setting it
            // here keeps the subclass's intent independent of the base.
            Mode = NavigationMode.Guided;
            // Empty ids mean no path, sequence or cell has been chosen yet.
            _learningPathId = SelvivikId.Empty;
            _sequenceId = SelvivikId.Empty;
            _cellId = SelvivikId.Empty;
        }

        #endregion Constructor

        #region Overridden CLR methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Adds "; eos" only when EndOfSequence is true; the output is wrapped in braces like
            // the other modes.
            return ("{" + base.ToString() + "; LP=" + _learningPathId + "; Sq=" + _sequenceId + "; Cl=" + _cellId
                + (_endOfSequence ? "; eos" : "") + "}");
        }

        #endregion Overridden CLR methods
    }
}
