/*
 * Holds the progress of one sub-activity: its index, the presentation data shown, the current and
 * total try counts, how many times it was completed, the items done and correct, and a completion
 * flag. None of these values is checked against the others.
 */
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	public class TrackingSubActivity
	{
		private int _subActivityIndex;
		private PresentationData _currentPresentationData;
		private int _currentTriesCount;
		private int _totalTriesCount;
		private int _numberOfSubActivityCompletion;
		private int _itemsCorrect;
		private int _itemsDone;
		private bool _completed;

		public int SubActivityIndex
		{
			get { return _subActivityIndex; }
			set { _subActivityIndex = value; }
		}

		public PresentationData CurrentPresentationData
		{
			get { return _currentPresentationData; }
			set { _currentPresentationData = value; }
		}

		public int CurrentTriesCount
		{
			get { return _currentTriesCount; }
			set { _currentTriesCount = value; }
		}
		
		public int TotalTriesCount
		{
			get { return _totalTriesCount; }
			set { _totalTriesCount = value; }
		}

		public int NumberOfSubActivityCompletion
		{
			get { return _numberOfSubActivityCompletion; }
			set { _numberOfSubActivityCompletion = value; }
		}

		public int ItemsCorrect
		{
			get { return _itemsCorrect; }
			set { _itemsCorrect = value; }
		}

		public int ItemsDone
		{
			get { return _itemsDone; }
			set { _itemsDone = value; }
		}

		public bool Completed
		{
			get { return _completed; }
			set { _completed = value; }
		}

		/// <summary>
		/// Apart from the two values set here, every field starts at zero or false.
		/// </summary>
		public TrackingSubActivity()
		{
			CurrentPresentationData = null;
			// Starting at -1 rather than 0 separates a fresh instance from one whose counter has
			// been set to zero.
			CurrentTriesCount = -1;
		}
	}
}
