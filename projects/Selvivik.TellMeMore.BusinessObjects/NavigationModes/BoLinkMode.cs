/*
 * Link mode holds a link navigation context and takes its activity type from there. Behaviours
 * come from the one-argument expected-behaviour overloads of BoMode, so pupil options and the
 * training-by-topic values used by free mode play no part.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Link mode always counts one item and, like library mode, takes the behaviours the activity type's business object expects (BoMode).
    /// </summary>
    internal class BoLinkMode : BoMode
    {
        private readonly NavigationContextLink _navigationContext;

        public BoLinkMode(NavigationContextLink navigationContext)
        {
            _navigationContext = navigationContext;
        }

        public override BusinessActivityBehaviorDictionary BusinessActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            // The options argument is ignored; the same activity type always yields the same
            // behaviours.
            return BoMode.GetExpectedBusinessActivityBehaviors(NavigationContext.ActivityType);
        }


        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetExpectedPresentationActivityBehaviors(NavigationContext.ActivityType);
        }

        public override int ComputeNumberOfItems()
        {
            // A fixed count of one is returned without any data access, unlike the free and guided
            // modes.
            return 1;
        }

        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }
    }
}
