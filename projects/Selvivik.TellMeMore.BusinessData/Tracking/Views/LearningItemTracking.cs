/*
 * Holds counts of items done and correct plus time spent, with no check that ItemsCorrect stays at
 * or below ItemsDone.
 */
namespace Selvivik.TellMeMore.BusinessData.Tracking.Views
{
	public class LearningItemTracking
	{
		#region Fields
		private int _itemsDone;
		private int _itemsCorrect;
		private long _timeSpent;

		#endregion Fields

		#region Properties

		public int ItemsDone
		{
			get { return _itemsDone; }
			set { _itemsDone = value; }
		}

		public int ItemsCorrect
		{
			get { return _itemsCorrect; }
			set { _itemsCorrect = value; }
		}

		public long TimeSpent
		{
			get { return _timeSpent; }
			set { _timeSpent = value; }
		}

		#endregion Properties

	}
}
