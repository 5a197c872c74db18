using Selvivik.TellMeMore.BusinessData.Navigation.Context;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Maps a navigation context to its business object by mode.
    /// </summary>
    public static class BoModeFactory
    {
        /// <summary>
        /// Creates the Business Object Model from the given navigation context.
        /// </summary>
        /// <param name="navigationContext">The navigation context that is
        /// presently loading or resuming an activity.</param>
        /// <returns>The resulting Business Object Model, a subclass of BoMode,
        /// depending on which NavigationMode is contained within the
        /// navigationContext.</returns>
        public static BoMode CreateBoMode(NavigationContext navigationContext)
        {
            // Each case casts the context to its concrete type. A context whose Mode does not
            // match its runtime type throws InvalidCastException. A null context throws before the
            // switch.
            switch (navigationContext.Mode)
            {
                case Selvivik.TellMeMore.Types.NavigationMode.Guided:
                    return new BoGuidedMode((NavigationContextGuided)navigationContext);
                case Selvivik.TellMeMore.Types.NavigationMode.Free:
                    return new BoFreeMode((NavigationContextFree)navigationContext);
                case Selvivik.TellMeMore.Types.NavigationMode.Library:
                    return new BoLibraryMode((NavigationContextLibrary)navigationContext);
                case Selvivik.TellMeMore.Types.NavigationMode.Link:
                    return new BoLinkMode((NavigationContextLink)navigationContext);
                // Unhandled modes return null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}
