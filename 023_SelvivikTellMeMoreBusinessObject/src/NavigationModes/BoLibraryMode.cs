using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Library mode always counts one item; BoMode has no mode type for it, so it takes the empty behaviours of
    /// ActivityType.Undefined (its NavigationContext.ActivityType is a content type, not a mode type).
    /// </summary>
    internal class BoLibraryMode : BoMode
    {
        private readonly NavigationContextLibrary _navigationContext;

        public BoLibraryMode(NavigationContextLibrary navigationContext)
        {
            _navigationContext = navigationContext;
        }

        public override BusinessActivityBehaviorDictionary BusinessActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetBusinessActivityBehaviors(ActivityType.Undefined, tellMeMoreOptions);
        }

        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetPresentationActivityBehaviors(ActivityType.Undefined, tellMeMoreOptions);
        }

        /// <summary>
        /// Library content is treated as a single item, whatever the activity holds.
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
