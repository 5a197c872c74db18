using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Link mode always counts one item and, like library mode, takes the empty behaviours of
    /// ActivityType.Undefined (its NavigationContext.ActivityType is a content type, not a mode type).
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
            return BoMode.GetBusinessActivityBehaviors (ActivityType.Undefined, tellMeMoreOptions);
        }


        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetPresentationActivityBehaviors (ActivityType.Undefined, tellMeMoreOptions);
        }

        /// <summary>
        /// A linked activity is counted as one item without querying the data layer.
        /// </summary>
        public override int ComputeNumberOfItems()
        {
            return 1;
        }

        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }
    }
}
