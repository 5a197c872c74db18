/*
 * Names the failure kinds that ServiceMethods reports, each thrown inside a
 * TellMeMoreEntryException.
 */
namespace Selvivik.TellMeMore.Entry
{
    /// <summary>
    /// Error types for the Entry library.
    /// </summary>
    public enum TellMeMoreEntryErrorType
    {
        /// <summary>
        /// Undefined is the zero default, which the parameterless exception constructor sets.
        /// </summary>
        Undefined,
        /// <summary>
        /// Failed native calls map error code 3 to UrlNotFound, code 2 in the weekly lesson call to
        /// ServerIsBusy, code 4 in activation to CannotActivateLicense, and other codes here.
        /// </summary>
        CannotConnectServer,
        ServerIsBusy,
        UrlNotFound,
        CannotActivateLicense,
        LicenseHasNoLevel,
        ActivationHasNoLevel,
        ActivationHasNoDiscipline,
        CannotEncodeTracking,
        ActivateFailed,
        ActivationKeyDoesNotContainLevel,
        ActivationKeyDownLose,
        ActivationKeyInvalid,
        ImpossibleToActivate,
        ImpossibleToActivateLicenceKey,
        LATAPIISNOTAVAILABLE,
        LicenseDownLose,
        NotConnectServer,
        ServerBusy,
        ServerConnectivity,
        Timeout,
        UnableToCheckCSLURLException,
        WcfURLNotFind,
    }
}
