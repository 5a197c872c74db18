/*
 * Groups sub-activity tracking records by cell and activity.
 */
using System.Collections.Generic;
using Selvivik.Types;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	public class TrackingSubActivities
	{
		/// <summary>
		/// Each (cellId, activityId) pair maps to a collection that can hold several records.
		/// </summary>
		private Dictionary<KeyValuePair<SelvivikId, SelvivikId>, Collection<TrackingSubActivity>> _trackingSubActivities;

		/// <summary>
		/// The constructor creates an empty dictionary.
		/// </summary>
		public TrackingSubActivities()
		{
			_trackingSubActivities = new Dictionary<KeyValuePair<SelvivikId, SelvivikId>, Collection<TrackingSubActivity>>();
		}

		/// <summary>
		/// The collection for a pair is created on its first Add, and later Adds append to it, so
		/// duplicate records are kept.
		/// </summary>
		public void Add(SelvivikId cellId, SelvivikId activityId, TrackingSubActivity trackingSubActivity)
		{
			KeyValuePair<SelvivikId, SelvivikId> key = Key(cellId, activityId);
			if (!_trackingSubActivities.ContainsKey(key))
				_trackingSubActivities.Add(key, new Collection<TrackingSubActivity>());
			_trackingSubActivities[key].Add(trackingSubActivity);
		}

		public bool HasTrackingForActivityOfCell(SelvivikId cellId, SelvivikId activityId)
		{
			return _trackingSubActivities.ContainsKey(Key(cellId, activityId));
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException when the pair has no entry, so check
		/// HasTrackingForActivityOfCell first.
		/// </summary>
		public Collection<TrackingSubActivity> GetTrackingForCellAndActivity(SelvivikId cellId, SelvivikId activityId)
		{
			return _trackingSubActivities[Key(cellId, activityId)];
		}

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Code remains readable enough.")]
		public ICollection < KeyValuePair<SelvivikId, SelvivikId> > Keys
		{
			// This is the dictionary's live key collection, so it reflects pairs added later.
			get { return _trackingSubActivities.Keys; }
		}

		/// <summary>
		/// The cell id is always the Key and the activity id the Value; swapping the arguments
		/// yields a different key.
		/// </summary>
		private static KeyValuePair<SelvivikId, SelvivikId> Key(SelvivikId cellId, SelvivikId activityId)
		{
			return new KeyValuePair<SelvivikId, SelvivikId>(cellId, activityId);
		}
	}
}
