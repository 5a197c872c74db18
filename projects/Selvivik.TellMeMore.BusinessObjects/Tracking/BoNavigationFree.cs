/*
 * Free-mode navigation steps through a fixed list of activity instance ids kept in its own
 * context. It moves the current activity id forward one entry per call and raises an end flag once
 * the list is used up.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoNavigationFree : BoNavigation
    {
        private NavigationContextFree _context;

        public override NavigationContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Builds a fresh context and copies the instance ids one by one, so later changes to the
        /// caller's collection do not reach this object.
        /// </summary>
        public BoNavigationFree(SelvivikId userId, SelvivikId disciplineId, WorkshopType workshopType, ActivityType activityType, SelvivikId activityId, Collection<SelvivikId> activityInstanceIds)
            : base(userId)
        {
            _context = new NavigationContextFree();
            _context.DisciplineId = disciplineId;
            _context.TypeOfWorkshop = workshopType;
            _context.ActivityId = activityId;
            _context.ActivityType = activityType;
            for (int i = 0; i < activityInstanceIds.Count; i++)
            {
                _context.ActivityInstanceIds.Add(activityInstanceIds[i]);
            }
        }

        public BoNavigationFree(SelvivikId userId, NavigationContextFree context)
            : this(userId, context.DisciplineId, context.TypeOfWorkshop, context.ActivityType, context.ActivityId, context.ActivityInstanceIds)
        {
        }

        public void GoToNextActivity()
        {
            Collection<SelvivikId> activityInstanceIds = _context.ActivityInstanceIds;

            // With no current activity, navigation starts at the first instance, so the list needs
            // at least one id.
            if (_context.ActivityId.Equals(SelvivikId.Empty))
            {
                _context.ActivityId = activityInstanceIds[0];
                return;
            }

            // For ids [A, B, C], being at B moves to C. Being at C, or at an id not in the list,
            // ends the loop without a move, sets the end flag and leaves ActivityId as it was.
            for (int i = 0; i < activityInstanceIds.Count; i++)
            {
                if (_context.ActivityId.Equals(activityInstanceIds[i]))
                {
                    if (i < (activityInstanceIds.Count - 1))
                    {
                        _context.ActivityId = activityInstanceIds[(i + 1)];
                        return;
                    }
                    else
                    {
                        break;
                    }
                }   
            }
            _context.EndOfActivityInstances = true;
        }
    }
}
