/*
 * Stores per-sequence completion state; both values start at false and zero and are serialized
 * through their DataMember properties.
 */
using Selvivik.Types;

using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	[DataContract]
	public class TrackingSequence
	{
		private bool _sequenceCompletionNotified;
		/// <summary>
		/// Only stores the count; nothing here increments it.
		/// </summary>
		private int _numberOfTimesEndOfSequenceHasBeenReached;

		[DataMember]
		public bool SequenceCompletionNotified
		{
			get { return _sequenceCompletionNotified; }
			set { _sequenceCompletionNotified = value; }
		}

		[DataMember]
		public int NumberOfTimesEndOfSequenceHasBeenReached
		{
			get { return _numberOfTimesEndOfSequenceHasBeenReached; }
			set { _numberOfTimesEndOfSequenceHasBeenReached = value; }
		}
	}
}
