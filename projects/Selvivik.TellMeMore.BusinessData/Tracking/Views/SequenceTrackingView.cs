/*
 * Adds a sequence id to the inherited item counts and time spent.
 */
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Tracking.Views
{
	public class SequenceTrackingView : LearningItemTracking
	{
		#region Fields
		private SelvivikId _sequenceId;

		#endregion Fields

		#region Properties
		public SelvivikId SequenceId
		{
			get { return _sequenceId; }
			set { _sequenceId = value; }
		}

		#endregion Properties
	}
}
