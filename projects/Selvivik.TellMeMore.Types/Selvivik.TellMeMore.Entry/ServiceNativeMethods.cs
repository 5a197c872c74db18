using System.Runtime.InteropServices;
using System.Text;

namespace Selvivik.TellMeMore.Entry
{
    /// <summary>
    /// Class of native calls that manages web services connections.
    /// </summary>
    internal static class ServiceNativeMethods
    {
        /// <summary>
        /// Sets the URL the services should connect to.
        /// </summary>
        /// <param name="serverUrl">The URL object containing the URL to connect to.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        internal static extern void SetServicesUrl(string serverUrl);

        /// <summary>
        /// Unallocate the ServicesUrl memory.
        /// </summary>
        [DllImport("TMMEntryService.cdll")]
        internal static extern void FreeServicesUrl();

        /// <summary>
        /// Sets the content version the services should connect to.
        /// </summary>
        /// <param name="contentVersion">Content version.</param>
        [DllImport("TMMEntryService.cdll")]
        internal static extern void SetContentVersion(int contentVersion);

        /// <summary>
        /// Gets the address of the true/false test for the positionning test.
        /// For example, for American English, contents = UrlBase + "LessonsMerge/en/US/litttrue".
        /// For example, for European French, contents = UrlBase + "LessonsMerge/fr/FR/litttrue".
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="urlTest">URL of the test.</param>
        /// <param name="urlMark">URL of the mark.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlTestPositionning(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder urlTest,
            StringBuilder urlMark,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the true/false test for the progression.
        /// That page registers the results.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="urlTest">URL of the test.</param>
        /// <param name="urlMark">URL of the mark.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlTestProgression(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder urlTest,
            StringBuilder urlMark,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the true/false test for the certification.
        /// That page registers the results.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="urlTest">URL of the test.</param>
        /// <param name="urlMark">URL of the mark.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlTestCertification(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder urlTest,
            StringBuilder urlMark,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the weekly lesson for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="url">[out] URL of the weekly lesson.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlWeeklyLesson(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder url,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the live support for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="url">[out] URL of the live support.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlLiveSupport(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder url,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the recording center for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="url">[out] URL of the recording center.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlOnlineRecord(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder url,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the FAQ for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="url">[out] URL of the FAQ.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlOnlineFaq(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder url,
            ref uint errCode);

        /// <summary>
        /// Gets the address of the online store for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        /// <param name="url">[out] URL of the store.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetUrlOnlineStore(
            byte idDiscipline,
            byte idLanguage,
            StringBuilder url,
            ref uint errCode);

        /// <summary>
        /// Checks the validity of a serial number.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool LicenseIsValid(string licenseNumber);

        /// <summary>
        /// Checks if the license is preactivated.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="activableModuleCount">Levels count.</param>
        /// <param name="tabModuleId">Levels.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool LicenseIsPreActivated(string licenseNumber,
                                                   ref byte activableModuleCount,
                                                   StringBuilder tabModuleId);

        /// <summary>
        /// Activates the license.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="modules">Levels.</param>
        /// <param name="disciplines">Disciplines.</param>
        /// <param name="interfaceLanguage">Language of the interface.</param>
        /// <param name="emailAddress">Email of the user.</param>
        /// <param name="appName">Name of the application.</param>
        /// <param name="activationKey">[out] Activation key.</param>
        /// <param name="errCode">[out] Activation error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ActivateLicense(
            string licenseNumber,
            string modules,
            string disciplines,
            byte interfaceLanguage,
            string emailAddress,
            string appName,
            StringBuilder activationKey,
            ref uint errCode);

        /// <summary>
        /// Checks if the license number has already been activated (through activation key),
        /// on the server (to prevent serial copy).
        /// Actually, this method should not be called. Only the method IsActivationValidForLicense()
        /// should be used, because it ensures that the local activation has not been modified
        /// (eg, by copying the activation file of someone else).
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="activationKey">[out] Activation key.</param>
        /// <param name="errCode">[out] Error code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IsLicenseActivatedByServer(
            string licenseNumber,
            StringBuilder activationKey,
            ref uint errCode);

        /// <summary>
        /// Checks the validity of an activation key.
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IsActivationKeyValid(string activationKey);

        /// <summary>
        /// Checks the coherence between a license number and an activation key.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="activationKey">Activation key.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IsActivationValidForLicense(string licenseNumber,
                                                    string activationKey);

        /// <summary>
        /// Gets the number of activable modules in the given license.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="activableModules">Number of levels.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        internal static extern int GetNumberOfActivableLevels(string licenseNumber,
                StringBuilder activableModules);

        /// <summary>
        /// Gets the activation key.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="disciplines">Disciplines.</param>
        /// <param name="modules">Levels.</param>
        /// <param name="activationKey">[out] Activation key.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetActivationKeyForLicense(string licenseNumber,
                                                    string disciplines,
                                                    string modules,
                                                    StringBuilder activationKey);

        /// <summary>
        /// Gets the activation levels of the given activation key.
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        /// <param name="activatedLevels">[out] levels array.</param>
        /// <param name="activatedDisciplines">[out] disciplines array.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        internal static extern void GetLevelsOfActivatedLicense(
                                                    string activationKey,
                                                    StringBuilder activatedLevels,
                                                    StringBuilder activatedDisciplines);

        /// <summary>
        /// Encodes a tracking code.
        /// </summary>
        /// <param name="disciplineId">Id of the discipline.</param>
        /// <param name="workHours">Work hours.</param>
        /// <param name="licenseCRC">License CRC.</param>
        /// <param name="generatedCode">[out] Generated code.</param>
        [DllImport("TMMEntryService.cdll", CharSet = CharSet.Ansi, ThrowOnUnmappableChar = true, BestFitMapping = false)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool EncodeTracking(byte disciplineId, byte workHours, string licenseCRC,
            StringBuilder generatedCode);
    }
}
