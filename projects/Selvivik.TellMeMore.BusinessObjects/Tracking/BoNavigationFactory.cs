/*
 * Turns a navigation context into the navigation object for its mode, so callers can work through
 * the BoNavigation base without knowing the mode.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public static class BoNavigationFactory
    {
        public static BoNavigation CreateBoNavigation(SelvivikId userId, NavigationContext navigationContext)
        {
            // Each case casts the context to the type matching its Mode. A context whose runtime
            // type disagrees with its Mode fails with InvalidCastException, and an unlisted mode
            // yields null.
            switch (navigationContext.Mode)
            {
                case NavigationMode.Free:
                    return new BoNavigationFree(userId, (NavigationContextFree)navigationContext);
                case NavigationMode.Guided:
                    return new BoNavigationGuided(userId, (NavigationContextGuided)navigationContext);
                case NavigationMode.Link:
                    return new BoNavigationLink(userId, (NavigationContextLink)navigationContext);
                case NavigationMode.Library:
                    return new BoNavigationLibrary(userId, (NavigationContextLibrary)navigationContext);
                default:
                    return null;
            }
        }
    }
}
