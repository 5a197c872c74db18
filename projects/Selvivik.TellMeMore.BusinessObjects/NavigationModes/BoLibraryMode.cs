/*
 * Library mode reads the activity type from its library navigation context and uses only the
 * one-argument expected-behaviour overloads of BoMode. Unlike free mode, it passes no
 * training-by-topic values as a base, and it ignores the pupil options argument.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Library mode always counts one item and takes the behaviours the activity type's business object expects (BoMode).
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
            // tellMeMoreOptions is not read, so behaviours depend only on the context's activity
            // type.
            return BoMode.GetExpectedBusinessActivityBehaviors(NavigationContext.ActivityType);
        }

        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetExpectedPresentationActivityBehaviors(NavigationContext.ActivityType);
        }

        public override int ComputeNumberOfItems()
        {
            // The count stays at one whatever the activity or its referential item count.
            return 1;
        }

        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }

    }
}
