using System;
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;
using ActivityOfCell = Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.ActivityOfCell;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{

	/// <summary>
	/// Wraps a lesson cell and gives lookup of its activities by id or by position.
	/// </summary>
	public class BoCell
    {
	    private Cell _cell;
	    private Dictionary < SelvivikId, int > _indexOfActivities;
	    /// <summary>
	    /// Built lazily on first use and never refreshed, so activities added to the cell
	    /// afterwards are not found by id. Dictionary.Add throws if two activities share an id.
	    /// </summary>
	    private Dictionary < SelvivikId, int > IndexOfActivities
		 {
			 get
			 {
				if ( _indexOfActivities == null )
				{
					_indexOfActivities = new Dictionary < SelvivikId, int >();
					for ( int i = 0 ; i < _cell.Activities.Count ; ++i )
					{
						_indexOfActivities.Add( _cell.Activities [ i ].ActivityId, i );
					}
				}
				return _indexOfActivities;
			}
		}
		
        public BoCell(Cell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// Returns number of activities in this cell
        /// </summary>
        public int ActivityCount 
        {
            get {return _cell.Activities.Count; }
        }

        /// <summary>
        /// activityId indexed access to activities in this cell
        /// </summary>
        /// <param name="activityId">Activity identifier</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers", Justification="SelvivikId is like a string.")]
        public ActivityOfCell this[SelvivikId activityId]
        {
            // Throws KeyNotFoundException for an unknown id; use ActivityIndex for a
            // BusinessException with the cell id in the message.
            get { return _cell.Activities[IndexOfActivities[activityId]]; }
        }

        /// <summary>
        /// index based access to activity in this cell
        /// </summary>
        /// <param name="activityIndex">Activity index</param>
        public ActivityOfCell this[int activityIndex]
        {
            // No bounds check of its own: an index outside 0 to ActivityCount - 1 throws from the
            // underlying list.
            get { return _cell.Activities[activityIndex]; }
        }

        /// <summary>
        /// Tells wether this cell has an activity with such activity id
        /// </summary>
        /// <param name="activityId">Activity id (key)</param>
        public bool HasActivity(SelvivikId activityId)
        {
            return IndexOfActivities.ContainsKey( activityId );
        }

        /// <summary>
        /// Gets index of activity with such activity id. (like Groups.IndexOf(id))
        /// </summary>
        /// <param name="activityId">Activity id (key)</param>
        public int ActivityIndex(SelvivikId activityId)
        {
            // Checked first so that a missing id raises a BusinessException naming the activity
            // and cell, not a bare KeyNotFoundException.
            if (HasActivity(activityId))
            {
                return IndexOfActivities[activityId];
            }
            else
            {
                throw new BusinessException( "Activity " + activityId + " not found in this cell " + _cell.Id + "." );
            }
        }
    }
}
