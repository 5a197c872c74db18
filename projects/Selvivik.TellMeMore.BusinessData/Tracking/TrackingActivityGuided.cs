/*
 * Tracks an activity reached in guided navigation by adding the learning path, sequence and cell
 * identifiers to the base activity data.
 */
using Selvivik.Types;

using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	public class TrackingActivityGuided : TrackingActivity
	{
		#region Fields
		private SelvivikId _learningPathId;
		private SelvivikId _sequenceId;
		private SelvivikId _cellId;
		#endregion Fields

		#region Properties
		public SelvivikId LearningPathId
		{
			get { return _learningPathId; }
			set { _learningPathId = value; }
		}

		public SelvivikId SequenceId
		{
			get { return _sequenceId; }
			set { _sequenceId = value; }
		}

		public SelvivikId CellId
		{
			get { return _cellId; }
			set { _cellId = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// The base constructor runs first, so assigning Guided here replaces the base default
		/// mode. The three guided ids start as SelvivikId.Empty, but the inherited
		/// LearningProjectId and ActivityInstanceId keep their type defaults.
		/// </summary>
		public TrackingActivityGuided()
		{
			NavigationMode = NavigationMode.Guided;

			_learningPathId = SelvivikId.Empty;
			_sequenceId = SelvivikId.Empty;
			_cellId = SelvivikId.Empty;
		}
		#endregion Constructors
	}
}
