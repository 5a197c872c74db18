using System;
using System.Text;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Entry
{
    /// <summary>
    /// Static class that manages all calls to the web services for Tell Me More.
    /// </summary>
    public static class ServiceMethods
    {
        /// <summary>
        /// Sets the URL the services should connect to.
        /// </summary>
        /// <param name="serverUrl">The URL object containing the URL to connect to.</param>
        public static void SetServicesUrl(Uri serverUrl)
        {
            // A null serverUrl throws here before any native call. The string is marshalled as
            // ANSI with unmappable characters rejected, so an address containing characters
            // outside the ANSI code page throws rather than being silently altered.
            ServiceNativeMethods.SetServicesUrl(serverUrl.ToString());
        }

        /// <summary>
        /// Unallocate the ServicesUrl memory.
        /// </summary>
        public static void FreeServicesUrl()
        {
            // Releases the address stored by SetServicesUrl. Call SetServicesUrl again before any
            // further service call.
            ServiceNativeMethods.FreeServicesUrl();
        }

        /// <summary>
        /// Sets the content version the services should connect to.
        /// </summary>
        /// <param name="contentVersion">Content version.</param>
        public static void SetContentVersion(int contentVersion)
        {
            ServiceNativeMethods.SetContentVersion(contentVersion);
        }

        /// <summary>
        /// Gets the address of the true/false test for the native language placement.
        /// That page registers the results.
        /// For example, for American English, contents = UrlBase + "LessonsMerge/en/US/litttrue".
        /// For example, for European French, contents = UrlBase + "LessonsMerge/fr/FR/litttrue".
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static UriTestWithMark GetUrlTestPositionning(byte idDiscipline, byte idLanguage)
        {
            // These stay empty unless the native call succeeds. Every failure path throws, so they
            // are never returned empty.
            string urlTest = String.Empty;
            string urlMark = String.Empty;
            // The capacity sets the size of the buffer that the native side writes the address
            // into. An address longer than 511 characters will not fit.
            StringBuilder bufUrlTest = new StringBuilder(512);
            StringBuilder bufUrlMark = new StringBuilder(512);
            // Only read when the native call returns false. Its value on success is ignored.
            uint errCode = 0;

            if (ServiceNativeMethods.GetUrlTestPositionning(
                idDiscipline, idLanguage,
                bufUrlTest, bufUrlMark, ref errCode))
            {
                urlTest = bufUrlTest.ToString();
                urlMark = bufUrlMark.ToString();
            }
            else
            {
                // Code 3 is the only failure reported as UrlNotFound. Any other code, including 0,
                // is reported as a connection failure.
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            // A successful call that leaves either buffer empty still counts as not found, so
            // callers never receive a half-filled pair.
            if (String.IsNullOrEmpty(urlTest) || String.IsNullOrEmpty(urlMark))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            // The constructor parses both strings as absolute URIs. A malformed address escapes as
            // UriFormatException, not as TellMeMoreEntryException.
            return new UriTestWithMark(urlTest, urlMark);
        }

        /// <summary>
        /// Gets the address of the true/false test for the progression.
        /// That page registers the results.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static UriTestWithMark GetUrlTestProgression(byte idDiscipline, byte idLanguage)
        {
            string urlTest = String.Empty;
            string urlMark = String.Empty;
            StringBuilder bufUrlTest = new StringBuilder(512);
            StringBuilder bufUrlMark = new StringBuilder(512);
            uint errCode = 0;

            // Same contract as GetUrlTestPositionning: code 3 means not found, anything else means
            // a connection failure, and both addresses must be non-empty.
            if (ServiceNativeMethods.GetUrlTestProgression(
                idDiscipline, idLanguage,
                bufUrlTest, bufUrlMark, ref errCode))
            {
                urlTest = bufUrlTest.ToString();
                urlMark = bufUrlMark.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlTest) || String.IsNullOrEmpty(urlMark))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new UriTestWithMark(urlTest, urlMark);
        }

        /// <summary>
        /// Gets the address of the true/false test for the certification.
        /// That page registers the results.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static UriTestWithMark GetUrlTestCertification(byte idDiscipline, byte idLanguage)
        {
            string urlTest = String.Empty;
            string urlMark = String.Empty;
            StringBuilder bufUrlTest = new StringBuilder(512);
            StringBuilder bufUrlMark = new StringBuilder(512);
            uint errCode = 0;

            // Same contract as GetUrlTestPositionning: code 3 means not found, anything else means
            // a connection failure, and both addresses must be non-empty.
            if (ServiceNativeMethods.GetUrlTestCertification(
                idDiscipline, idLanguage,
                bufUrlTest, bufUrlMark, ref errCode))
            {
                urlTest = bufUrlTest.ToString();
                urlMark = bufUrlMark.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlTest) || String.IsNullOrEmpty(urlMark))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new UriTestWithMark(urlTest, urlMark);
        }

        /// <summary>
        /// Gets the address of the weekly lesson for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static Uri GetUrlWeeklyLesson(byte idDiscipline, byte idLanguage)
        {
            string urlLesson = String.Empty;
            StringBuilder bufUrlLesson = new StringBuilder(512);
            uint errCode = 0;

            if (ServiceNativeMethods.GetUrlWeeklyLesson(idDiscipline, idLanguage, bufUrlLesson, ref errCode))
            {
                urlLesson = bufUrlLesson.ToString();
            }
            else
            {
                // This method maps failures differently from the other address getters. Code 2
                // becomes ServerIsBusy, and every other code, 3 included, becomes
                // CannotConnectServer.
                if (errCode == 2)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.ServerIsBusy);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            // An empty address after a successful call is reported as UrlNotFound.
            if (String.IsNullOrEmpty(urlLesson))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            // A malformed or relative address throws UriFormatException, not
            // TellMeMoreEntryException.
            return new Uri(urlLesson);
        }

        /// <summary>
        /// Gets the address of the live support for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static Uri GetUrlLiveSupport(byte idDiscipline, byte idLanguage)
        {
            string urlLiveSupport = String.Empty;
            StringBuilder bufUrlLiveSupport = new StringBuilder(512);
            uint errCode = 0;

            // Code 3 means not found. Any other failure code means a connection failure.
            if (ServiceNativeMethods.GetUrlLiveSupport(idDiscipline, idLanguage, bufUrlLiveSupport, ref errCode))
            {
                urlLiveSupport = bufUrlLiveSupport.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlLiveSupport))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new Uri(urlLiveSupport);
        }

        /// <summary>
        /// Gets the address of the recording center for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static Uri GetUrlOnlineRecord(byte idDiscipline, byte idLanguage)
        {
            string urlOnlineRecord = String.Empty;
            StringBuilder bufOnlineRecord = new StringBuilder(512);
            uint errCode = 0;

            // Code 3 means not found. Any other failure code means a connection failure.
            if (ServiceNativeMethods.GetUrlOnlineRecord(idDiscipline, idLanguage, bufOnlineRecord, ref errCode))
            {
                urlOnlineRecord = bufOnlineRecord.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlOnlineRecord))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new Uri(urlOnlineRecord);
        }

        /// <summary>
        /// Gets the address of the FAQ for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static Uri GetUrlOnlineFaq(byte idDiscipline, byte idLanguage)
        {
            string urlOnlineFaq = String.Empty;
            StringBuilder bufOnlineFaq = new StringBuilder(512);
            uint errCode = 0;

            // Code 3 means not found. Any other failure code means a connection failure.
            if (ServiceNativeMethods.GetUrlOnlineFaq(idDiscipline, idLanguage, bufOnlineFaq, ref errCode))
            {
                urlOnlineFaq = bufOnlineFaq.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlOnlineFaq))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new Uri(urlOnlineFaq);
        }

        /// <summary>
        /// Gets the address of the online store for the given discipline and language.
        /// </summary>
        /// <param name="idDiscipline">Id of the discipline.</param>
        /// <param name="idLanguage">Id of the language.</param>
        public static Uri GetUrlOnlineStore(byte idDiscipline, byte idLanguage)
        {
            string urlOnlineStore = String.Empty;
            StringBuilder bufOnlineStore = new StringBuilder(512);
            uint errCode = 0;

            // Code 3 means not found. Any other failure code means a connection failure.
            if (ServiceNativeMethods.GetUrlOnlineStore(idDiscipline, idLanguage, bufOnlineStore, ref errCode))
            {
                urlOnlineStore = bufOnlineStore.ToString();
            }
            else
            {
                if (errCode == 3)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            if (String.IsNullOrEmpty(urlOnlineStore))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.UrlNotFound);
            }

            return new Uri(urlOnlineStore);
        }

        /// <summary>
        /// Checks the validity of a license number.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        public static bool LicenseIsValid(string licenseNumber)
        {
            return ServiceNativeMethods.LicenseIsValid(licenseNumber);
        }

        /// <summary>
        /// Checks if the license is pre-activated.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="levelCount">Levels count.</param>
        /// <param name="levels">Levels.</param>
        public static bool LicenseIsPreActivated(string licenseNumber, ref byte levelCount, ref Collection<byte> levels)
        {
            // Receives the level ids as one "|"-separated string.
            StringBuilder tabModuleId = new StringBuilder(512);

            // The native side writes levelCount directly, so it is updated whether or not levels
            // is null.
            bool retVal = ServiceNativeMethods.LicenseIsPreActivated(licenseNumber, ref levelCount, tabModuleId);

            // With a null collection, parsing is skipped and only the native result and levelCount
            // are produced.
            if (levels != null)
            {
                levels.Clear();
                // For example, "3|5|12" yields {3, 5, 12}. Entries that are empty, non-numeric or
                // above 255 are dropped without error, so the collection can hold fewer items than
                // levelCount.
                string[] tabLevel = tabModuleId.ToString().Split('|');
                byte same;
                for (int i = 0; i < tabLevel.Length; ++i)
                {
                    if (Byte.TryParse(tabLevel[i], out same))
                    {
                        levels.Add(same);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Activates the license. Once the license has been activated, it cannot be activated again.
        /// Throw a TellMeMoreEntryException in case of failure.
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="levels">Levels.</param>
        /// <param name="disciplines">Disciplines.</param>
        /// <param name="interfaceLanguage">Language of the interface.</param>
        /// <param name="emailAddress">Email of the user.</param>
        /// <param name="appName">Name of the application.</param>
        /// <returns>The activation key.</returns>
        public static string ActivateLicense(
            string licenseNumber,
            Collection<byte> levels,
            Collection<byte> disciplines,
            byte interfaceLanguage,
            string emailAddress,
            string appName)
        {
            // Both collections must be non-null and are joined with "|", for example {1, 4, 7}
            // becoming "1|4|7". An empty collection becomes "". Ids are appended in collection
            // order, and duplicates are kept.
            string stringLevels = string.Empty;
            string stringDisciplines = string.Empty;

            /* Conversion Collection<byte> to string */
            for (int i = 0; i < levels.Count; ++i)
            {
                if (i > 0)
                {
                    stringLevels += "|";
                }

                stringLevels += levels[i];
            }

            for (int i = 0; i < disciplines.Count; ++i)
            {
                if (i > 0)
                {
                    stringDisciplines += "|";
                }

                stringDisciplines += disciplines[i];
            }

            // The activation key must fit in 255 characters.
            StringBuilder bufActivationKey = new StringBuilder(256);
            uint errCode = 0;

            if (!ServiceNativeMethods.ActivateLicense(licenseNumber, stringLevels, stringDisciplines,
                interfaceLanguage, emailAddress, appName, bufActivationKey, ref errCode))
            {
                // Code 4 means the server refused activation. Any other failure is reported as a
                // connection failure.
                if (errCode == 4)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotActivateLicense);
                }
                else
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
            }

            return bufActivationKey.ToString();
        }

        /// <summary>
        /// Checks if the license number has already been activated (through activation key),
        /// on the server (to prevent serial copy).
        /// Actually, this method should not be called. Only the method IsActivationValidForLicense()
        /// should be used, because it ensures that the local activation has not been modified
        /// (eg, by copying the activation file of someone else).
        /// </summary>
        /// <param name="licenseNumber">License number.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <returns>
        /// False if the license is not registered on the specified LicenceNumber.
        /// </returns>
        public static bool IsLicenseActivatedByServer(string licenseNumber, ref string activationKey)
        {
            StringBuilder bufActivationKey = new StringBuilder(256);
            uint errCode = 0;

            // A true result means the server knows an activation for this license and has written
            // its key.
            bool bActivate = ServiceNativeMethods.IsLicenseActivatedByServer(licenseNumber, bufActivationKey, ref errCode);

            if (bActivate)
            {
                activationKey = bufActivationKey.ToString();
            }
            else
            {
                // False with code 0 is a normal "not activated" answer: it returns false and
                // clears activationKey. Any non-zero code throws instead, so callers can tell "not
                // activated" from "unreachable".
                if (errCode != 0)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotConnectServer);
                }
                else
                {
                    activationKey = String.Empty;
                }
            }

            return bActivate;
        }

        /// <summary>
        /// Checks the validity of an activation key.
        /// </summary>
        /// <param name="activationKey">The activation key.</param>
        public static bool IsActivationKeyValid(string activationKey)
        {
            return ServiceNativeMethods.IsActivationKeyValid(activationKey);
        }

        /// <summary>
        /// Checks the coherence between a license number and an activation key.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="activationKey">The activation key.</param>
        public static bool IsActivationValidForLicense(string licenseNumber, string activationKey)
        {
            return ServiceNativeMethods.IsActivationValidForLicense(licenseNumber, activationKey);
        }

        /// <summary>
        /// Gets the number of activable modules in the given license.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="levels">The tab of levels.</param>
        public static int GetNumberOfActivableLevels(string licenseNumber,
            ref Collection<byte> levels)
        {
            StringBuilder bufActivableModules = new StringBuilder(512);

            // The count comes from the native return value, not from the number of parsed ids.
            int count = ServiceNativeMethods.GetNumberOfActivableLevels(licenseNumber, bufActivableModules);

            // A zero count throws before any parsing, so a non-null levels collection keeps its
            // previous contents in that case.
            if (count == 0)
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.LicenseHasNoLevel);
            }

            if (levels != null)
            {
                levels.Clear();

                // For example, "2|6" yields {2, 6}. Unparsable entries are skipped, so
                // levels.Count can differ from the returned count.
                string[] tabModuleId = bufActivableModules.ToString().Split('|');
                int nbModuleId = tabModuleId.Length;
                byte mid = 0;
                for (int i = 0; i < nbModuleId; ++i)
                {
                    if (Byte.TryParse(tabModuleId[i], out mid))
                    {
                        levels.Add(mid);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Gets the activation key.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="levels">The levels.</param>
        /// <param name="disciplines">The available disciplines.</param>
        public static string GetActivationKeyForLicense(string licenseNumber,
            Collection<byte> levels, Collection<byte> disciplines)
        {
            // Same "|" joining as in ActivateLicense. Both collections must be non-null.
            string stringLevels = string.Empty;
            string stringDisciplines = string.Empty;

            /* Conversion Collection<byte> to string */
            for (int i = 0; i < levels.Count; ++i)
            {
                if (i > 0)
                {
                    stringLevels += "|";
                }

                stringLevels += levels[i];
            }

            for (int i = 0; i < disciplines.Count; ++i)
            {
                if (i > 0)
                {
                    stringDisciplines += "|";
                }

                stringDisciplines += disciplines[i];
            }

            StringBuilder bufActivationKey = new StringBuilder(256);

            // Failure is reported by returning an empty string rather than by throwing. Callers
            // must test for String.Empty.
            if (!ServiceNativeMethods.GetActivationKeyForLicense(licenseNumber, stringLevels, stringDisciplines, bufActivationKey))
            {
                return String.Empty;
            }
            else
            {
                return bufActivationKey.ToString();
            }
        }

        /// <summary>
        /// Gets the activation levels of the given activation key.
        /// </summary>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="activatedLevels">The activated levels array.</param>
        /// <param name="activatedDisciplines">The activated disciplines array.</param>
        public static void GetLevelsOfActivatedLicense(string activationKey,
            ref Collection<byte> activatedLevels, ref Collection<byte> activatedDisciplines)
        {
            StringBuilder bufLevels = new StringBuilder(512);
            StringBuilder bufDisciplines = new StringBuilder(512);

            // The native call reports no status, so the only outcome comes through the two
            // buffers.
            ServiceNativeMethods.GetLevelsOfActivatedLicense(activationKey, bufLevels, bufDisciplines);

            // Reused as the parse target by both loops below.
            byte same = 0;
            int count;

            // A null collection skips its half of the parsing, and its exception check is skipped
            // with it.
            if (activatedLevels != null)
            {
                activatedLevels.Clear();

                // An empty buffer splits into a single empty entry, which TryParse rejects,
                // leaving the collection empty.
                string[] tabLevel = bufLevels.ToString().Split('|');
                count = tabLevel.Length;

                if (count == 0)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.ActivationHasNoLevel);
                }

                for (int i = 0; i < count; ++i)
                {
                    if (Byte.TryParse(tabLevel[i], out same))
                    {
                        activatedLevels.Add(same);
                    }
                }
            }

            if (activatedDisciplines != null)
            {
                activatedDisciplines.Clear();

                // Parsed the same way as the levels. Entries that are not bytes are dropped.
                string[] tabDiscipline = bufDisciplines.ToString().Split('|');
                count = tabDiscipline.Length;

                if (count == 0)
                {
                    throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.ActivationHasNoDiscipline);
                }

                for (int i = 0; i < count; ++i)
                {
                    if (Byte.TryParse(tabDiscipline[i], out same))
                    {
                        activatedDisciplines.Add(same);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a tracking code.
        /// </summary>
        /// <param name="disciplineId">Id of the discipline.</param>
        /// <param name="workHours">Work hours.</param>
        /// <param name="licenseCRC">License CRC.</param>
        /// <returns>The generated code.</returns>
        public static string GetEncodeTracking(byte disciplineId, byte workHours, 
            string licenseCRC)
        {
            // The generated code must fit in 255 characters.
            StringBuilder bufGeneratedCode = new StringBuilder(256);

            // Any native failure maps to CannotEncodeTracking. No finer error detail is available
            // from this call.
            if (!ServiceNativeMethods.EncodeTracking(disciplineId, workHours, licenseCRC, bufGeneratedCode))
            {
                throw new TellMeMoreEntryException(TellMeMoreEntryErrorType.CannotEncodeTracking);
            }

            return bufGeneratedCode.ToString();
        }
    }
}
