/*
 * Builds the navigation object for following a link, with a context that records the tracking id
 * the link was followed from, the discipline, and the target activity's id, type and parameters.
 * Both public constructors pass their values to the protected one: one unpacks a Link, and the
 * other rebuilds from the fields of an existing NavigationContextLink.
 */
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoNavigationLink : BoNavigation
    {
        #region Private attributes

        private NavigationContextLink _context;

        #endregion Private attributes

        #region Public attributes

        #region Overriden attributes

        public override NavigationContext Context
        {
            get
            {
                return this._context;
            }
        }

        #endregion Overriden attributes

        #endregion Public attributes

        #region Constructors

        public BoNavigationLink(SelvivikId userId, SelvivikId trackingId, SelvivikId disciplineId, Link link) :
            this(userId, trackingId, disciplineId, link.ActivityId, link.ActivityType, link.AdditionalLinkData)
        {
        }

        /// <summary>
        /// LinkFrom goes back in as the trackingId, so a context read from one instance rebuilds an
        /// equivalent one.
        /// </summary>
        public BoNavigationLink(SelvivikId userId, NavigationContextLink context) :
            this(userId, context.LinkFrom, context.DisciplineId, context.ActivityId, context.ActivityType, context.ActivityParameters)
        {
        }

        protected BoNavigationLink(SelvivikId userId, SelvivikId trackingId, SelvivikId disciplineId,
            SelvivikId activityId, ActivityType activityType, ActivityParameters additionalLinkData)
            : base(userId)
        {
            // The object keeps its own NavigationContextLink instance rather than holding on to
            // the context passed in.
            _context = new NavigationContextLink();
            _context.LinkFrom = trackingId;
            _context.DisciplineId = disciplineId;
            _context.ActivityId = activityId;
            _context.ActivityType = activityType;
            _context.ActivityParameters = additionalLinkData;
        }

        #endregion Constructors
    }
}
