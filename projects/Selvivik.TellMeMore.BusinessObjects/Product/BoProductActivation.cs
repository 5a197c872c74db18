using System;
using System.Collections.ObjectModel;

using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Entry;

namespace Selvivik.TellMeMore.BusinessObjects.Product
{
    /// <summary>
    /// Contains all the methods to activate the application, with the target BaseProduct
    /// </summary>
    public static class BoProductActivation
    {
        #region Activation

        /// <summary>
        /// Activates the levels and free mode discipline of a license, according to the list of levels indicated
        /// </summary>
        /// <param name="contentVersion">The version of the content to load/save</param>
        /// <param name="serverUrl">The activation server url</param>
        /// <param name="licenseNumber">The license number corresponding to the activation</param>
        /// <param name="levelList">The list of levels that will be activated</param>
        /// <param name="interfaceLanguage">Copy the user interface in this language</param>
        /// <param name="disciplineList">The list of disciplines that will be activated</param>
        /// <param name="emailAddress">The e-mail address to send the activation key</param>
        /// <param name="productName">The xtm name of the product</param>
        /// <returns>The activation key</returns>
        public static string ActivateLevels(int contentVersion, Uri serverUrl, string licenseNumber, Collection<Level> levelList, Collection<Discipline> disciplineList, string interfaceLanguage,
            string emailAddress, string productName)
        {
            try
            {
                // The content version is set first on every public entry, because the checks and
                // data access below use it to pick the content to work with.
                ServiceMethods.SetContentVersion(contentVersion);

                // The license number is checked locally before the server is called, so a badly
                // formed number never causes a network request.
                if (!ServiceMethods.LicenseIsValid(licenseNumber))
                {
                    throw new BusinessException("Wrong licence number");
                }

                // The server URL is only set once validation has passed. The finally block always
                // frees it, even when validation fails.
                ServiceMethods.SetServicesUrl(serverUrl);

                Collection<byte> levelNumberList = new Collection<byte>();

                // we create the list of number of levels to activate
                foreach (Level level in levelList)
                {
                    // Level numbers are cast to byte, so a number above 255 would wrap around.
                    // Only the first language of each discipline gives its id.
                    levelNumberList.Add((byte)level.Number);
                }

                Collection<byte> disciplineIdList = new Collection<byte>();

                // we create the list of the package of disciplines to activate
                foreach (Discipline discipline in disciplineList)
                {
                    disciplineIdList.Add((byte)Languages.GetDisciplineIdFromCulture(discipline.Languages[0]));
                }

                byte languageId = (byte)Languages.GetLanguageIdFromCulture(interfaceLanguage);
            
                string activationKey = ServiceMethods.ActivateLicense(licenseNumber, levelNumberList, disciplineIdList, languageId, emailAddress, productName);

                // A null or empty key from the server counts as a failed activation, and nothing
                // is stored locally.
                if (string.IsNullOrEmpty(activationKey))
                {
                    throw new BusinessException("BoProductActivation : ActivateLevels. Activation failed for licenseNumber : " + licenseNumber);
                }

                // The returned key goes through the full local import, which checks it again
                // against the license and assigns levels to pupils. An error there is thrown even
                // though the server has already activated the license.
                BoProductActivation.SetActivationKey(contentVersion, licenseNumber, activationKey);
    
                return activationKey;
            }
            catch (BusinessException)
            {
                // Business exceptions pass through unchanged; any other exception is wrapped, so
                // callers only ever see BusinessException. All the methods below follow the same
                // pattern.
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
            finally
            {
                ServiceMethods.FreeServicesUrl();
            }
        }

        #endregion Activation

        #region Verification

        /// <summary>
        /// Checks if a LicenseKey exists in the Database. This confirms that the Application HAS already been activated previously.
        /// </summary>
        /// <param name="contentVersion">The version of the content to load</param>
        /// <returns>True if an activation key is stored, else false</returns>
        public static bool AlreadyActivated(int contentVersion)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                Collection<ProductActivation> activationList = DaActivationFactory.CreateFactory().SelectAll();

                // The base product is not associated with a single license
                foreach (ProductActivation activation in activationList)
                {
                    if (!string.IsNullOrEmpty(activation.ActivationKey))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Checks if the license number is valid and already activated
        /// </summary>
        /// <param name="contentVersion">The version of the content we need to update</param>
        /// <param name="serverUrl">The activation server url</param>
        /// <param name="licenseNumber">The license number</param>
        /// <returns>True if the license number is valid, else false</returns>
        public static bool CheckIfLicenseKeyHasAlreadyBeenActivated(int contentVersion, Uri serverUrl, string licenseNumber)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);
                ServiceMethods.SetServicesUrl(serverUrl);

                // Check if key has been already activated
                string activationKey = "";
                // Only the result is used; the key returned by reference is thrown away, so
                // nothing is stored by this check.
                bool retVal = ServiceMethods.IsLicenseActivatedByServer(licenseNumber, ref activationKey);

                return retVal;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
            finally
            {
                ServiceMethods.FreeServicesUrl();
            }
        }

        /// <summary>
        /// Checks if the license number is valid
        /// </summary>
        /// <param name="contentVersion">The version of the content we need to update</param>
        /// <param name="licenseNumber">The license number to check</param>
        /// <returns>True if the license number is valid, else false</returns>
        public static bool CheckLicenseNumber(int contentVersion, string licenseNumber)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                return ServiceMethods.LicenseIsValid(licenseNumber);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Checks if the activation key is valid
        /// </summary>
        /// <param name="contentVersion">The version of the content we need to update</param>
        /// <param name="activationKey">The activation key to check</param>
        /// <returns>True if the activation key is valid, else false</returns>
        public static bool CheckActivationKey(int contentVersion, string activationKey)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                return ServiceMethods.IsActivationKeyValid(activationKey);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        #endregion Verification
        
        #region Activated Levels

        /// <summary>
        /// Get all the activated levels from the activation key
        /// </summary>
        /// <param name="contentVersion">The version of the content to load/activate</param>
        /// <param name="interfaceLanguage">Provide the translations in this language</param>
        /// <returns>The levels from the activation key</returns>
        public static Collection<Level> GetActivatedLevels(int contentVersion, string interfaceLanguage)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                Collection<ProductActivation> productActivationList = DaActivationFactory.CreateFactory().SelectAll();
                Collection<byte> levelNumberList = new Collection<byte>();

                foreach (ProductActivation activation in productActivationList)
                {
                    // Stored keys that fail validation are skipped and not reported as errors. A
                    // database holding only such keys gives an empty level list.
                    if (ServiceMethods.IsActivationKeyValid(activation.ActivationKey))
                    {
                        Collection<byte> newLevelList = new Collection<byte>();
                        Collection<byte> disciplineIdList = new Collection<byte>();

                        ServiceMethods.GetLevelsOfActivatedLicense(activation.ActivationKey, ref newLevelList, ref disciplineIdList);

                        foreach (byte number in newLevelList)
                        {
                            // Several keys can activate the same level; each level number is kept
                            // once, in the order it is first found.
                            if (!levelNumberList.Contains(number))
                            {
                                levelNumberList.Add(number);
                            }
                        }
                    }
                }

                return BoLevel.GetLevelsFromNumbers(levelNumberList, interfaceLanguage);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Get the total number of levels which can be activated with an activation key
        /// </summary>
        /// <param name="contentVersion">The version of the content to load/activate</param>
        /// <param name="licenseNumber">The license number to analyse</param>
        /// <returns>The number of levels corresponding to the activation key</returns>
        public static int GetNumberOfLevelsToActivate(int contentVersion, string licenseNumber)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                Collection<byte> activatedLevels = new Collection<byte>();

                // The list of activated levels given back by this call is not used; only the count
                // is returned.
                return (ServiceMethods.GetNumberOfActivableLevels(licenseNumber, ref activatedLevels));
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Store the activation key in the ActivationTable of the database
        /// </summary>
        /// <param name="contentVersion">The version of the content to load/activate</param>
        /// <param name="licenseNumber">The license number corresponding to the activation key</param>
        /// <param name="activationKey">The activation key return by the function ActivateLevels</param>
        public static void SetActivationKey(int contentVersion, string licenseNumber, string activationKey)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                // An empty license number skips both license checks, so a key can be stored on its
                // own. The activation row is then saved with that empty license number.
                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    if (!ServiceMethods.LicenseIsValid(licenseNumber))
                    {
                        throw new BusinessException("Wrong licence number");
                    }

                    if (!ServiceMethods.IsActivationValidForLicense(licenseNumber, activationKey))
                    {
                        throw new BusinessException("The activation key does not correspond to the licence number");
                    }
                }

                // The whole import is skipped when this exact key is already stored. Calling again
                // with the same key does not add a new row and does not reassign levels to pupils.
                if (!FindActivationKey(activationKey))
                {
                    // Get the disciplines of the licence
                    Collection<byte> levelNumberList = new Collection<byte>();
                    Collection<byte> disciplineIdList = new Collection<byte>();

                    ServiceMethods.GetLevelsOfActivatedLicense(activationKey, ref levelNumberList, ref disciplineIdList);

                    // If any of the activated disciplines are not in our editions, throw an exception
                    Collection<Discipline> disciplineList = BoDiscipline.GetAllAvailableDisciplines();
                    // Every discipline the editions make available must be covered by the key, not
                    // only some of them. One missing discipline rejects the whole key before
                    // anything is written.
                    foreach (Discipline discipline in disciplineList)
                    {
                        if (!disciplineIdList.Contains((byte)Languages.GetDisciplineIdFromCulture(discipline.Languages[0])))
                        {
                            throw new ActivationKeyDoesNotContainDisciplineException("Activation key does not contain discipline : " + discipline.Languages[0]);
                        }
                    }
                 
                    // get all level corresponding to the license server's response
                    Collection<Level> levelList = BoLevel.GetLevelsFromNumbers(levelNumberList, "en-US");
                    // A key that decodes to no known level is rejected here, before any database
                    // row is written.
                    if (levelList.Count == 0)
                    {
                        throw new BusinessException("Wrong activation key");
                    }
                 
                    // we save the new definition in database with the proper license number
                    ProductActivation productActivation = new ProductActivation();
                    productActivation.LicenseNumber = licenseNumber;
                    productActivation.ActivationKey = activationKey;

                    // One row is kept per license number. A license first stored without a key by
                    // StoreLicenseNumber is updated with the key here, not added a second time.
                    if (!FindLicenseNumber(licenseNumber))
                    {
                        DaActivationFactory.CreateFactory().Add(productActivation);
                    }
                    else
                    {
                        DaActivationFactory.CreateFactory().Change(productActivation);
                    }
               
                    // Get the local pupil id
                    Collection<Host> hostList = BoHost.GetHostList();

                    if (hostList.Count < 1)
                    {
                        throw new BusinessException("BpPupil.CreateLocalPupil : The solution does not contain any host");
                    }

                    // The local pupils are taken from the first client of the first host only.
                    // Without a host or client the key row has already been saved, yet no pupil
                    // gets the levels.
                    Collection<Client> clientList = new BoHostClients(hostList[0].Id).ListOfData;

                    if (clientList.Count < 1)
                    {
                        throw new BusinessException("BpPupil.CreateLocalPupil : The host does not contain any client. hostId=" + hostList[0].Id);
                    }

                    Collection<Pupil> localPupilCollection = DaPupilFactory.CreateFactory().SelectAllByFilter(null, clientList[0].Id, null, null, null);
               
                    // Each local pupil gets the levels and learning paths of this key; if a pupil
                    // fails part way, the earlier pupils keep what they were given.
                    foreach (Pupil pupil in localPupilCollection)
                    {
                        SelvivikId localPupilId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(pupil.Id, Selvivik.TellMeMore.Types.ActorType.Pupil);

                        // We recreate the pupil chooser status
                        // Create the levels
                        BoLevel.AssignLevelsToPupil(disciplineList, levelList, localPupilId);
                   
                        // Create the learning path
                        BoLearningPath.AssignLearningPathOfLevelToPupil(levelList, disciplineList, localPupilId);
                    }
                }
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Store the license number in the ActivationTable of the database
        /// </summary>
        /// <param name="contentVersion">The version of the content to load/activate</param>
        /// <param name="licenseNumber">The license number corresponding to the activation key</param>
        public static void StoreLicenseNumber(int contentVersion, string licenseNumber)
        {
            try
            {
                ServiceMethods.SetContentVersion(contentVersion);

                if (!ServiceMethods.LicenseIsValid(licenseNumber))
                {
                    throw new BusinessException("Wrong licence number");
                }

                // If the license number is already stored, nothing changes, so an existing key is
                // never overwritten with an empty one.
                if (!FindLicenseNumber(licenseNumber))
                {
                    // we save the new definition in database with the proper license number
                    ProductActivation productActivation = new ProductActivation();
                    productActivation.LicenseNumber = licenseNumber;
                    // An empty key marks the license as stored but not yet activated.
                    // RetrieveNotActivatedLicenseNumber and AlreadyActivated depend on this
                    // marker.
                    productActivation.ActivationKey = String.Empty;
                    DaActivationFactory.CreateFactory().Add(productActivation);
                }
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Check if the activationKey is already stored in the db
        /// </summary>
        /// <param name="activationKey">activation key</param>
        /// <returns>true if already stored</returns>
        static private bool FindActivationKey(string activationKey)
        {
            try
            {
                Collection<ProductActivation> productActivationList = DaActivationFactory.CreateFactory().SelectAll();

                foreach (ProductActivation productActivation in productActivationList)
                {
                    // This is an exact, case-sensitive comparison, and an empty key matches rows
                    // that hold only a license number.
                    if (productActivation.ActivationKey == activationKey)
                        return true;
                }
                return false;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Check if the licenseNumber is already stored in the db
        /// </summary>
        /// <param name="licenseNumber">license number</param>
        /// <returns>true if already stored</returns>
        static private bool FindLicenseNumber(string licenseNumber)
        {
            try
            {
                Collection<ProductActivation> productActivationList = DaActivationFactory.CreateFactory().SelectAll();

                foreach (ProductActivation productActivation in productActivationList)
                {
                    if (productActivation.LicenseNumber == licenseNumber)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// From the level id of the user, find the initial level of activation
        /// </summary>
        /// <param name="levelId">The id of the current level of the user</param>
        /// <param name="interfaceLanguage">The user interface language</param>
        /// <param name="contentVersion">The content version</param>
        /// <param name="licenseNumber">The license number</param>
        /// <returns>The level to activate first</returns>
        public static Level GetInitialLevelToActivateFromUserLevel(SelvivikId levelId, string interfaceLanguage, int contentVersion, string licenseNumber)
        {
            // get the number of levels to activate
            int numberOfPremiumLevels = BoProductActivation.GetNumberOfLevelsToActivate(contentVersion, licenseNumber);

            // get all the available levels in descending order
            Collection<Level> systemLevelList = BoLevel.GetAllAvailableLevels(interfaceLanguage);

            // search the index of the current level in the list and store it
            int levelIndex = -1;
            // A level is matched by Id, not by reference, and the index found is a position in the
            // system list ordered as that call returns it.
            for (int i = 0; i < systemLevelList.Count; i++)
            {
                if (systemLevelList[i].Id.Equals(levelId))
                {
                    levelIndex = i;
                    break;
                }
            }

            if (levelIndex == -1)
            {
                // A level id that is not in the available list is an error, so callers never get
                // an index of -1.
                throw new BusinessException("GetInitialLevelToActivateFromUserLevel : Invalid level id : " + levelId.ToString());
            }

            // if the license allows less than 5 levels, or the current level is level1, we activate the current level
            if (numberOfPremiumLevels < 5 || levelIndex == 0)
            {
                return systemLevelList[levelIndex];
            }
            else // else we activate the current level and the previous one
            {
                // With five or more activable levels the start moves one step toward index 0, so
                // the level before the current one in list order is activated along with it.
                // Example: current index 3 and a license allowing 6 levels gives the level at
                // index 2.
                return systemLevelList[levelIndex - 1];
            }
        }

        /// <summary>
        /// From the level id, return the first levels to activate by replacing the unactivated levels with activated ones
        /// </summary>
        /// <param name="levelId">the level id </param>
        /// <param name="interfaceLanguage">The user interface language</param>
        /// <param name="contentVersion">The content version</param>
        /// <param name="licenseNumber">The license number</param>
        /// <param name="ignoreAlreadyActivatedLevels">If true, we do not treat 'already activated' levels</param>
        /// <returns>the list levels</returns>
        public static Collection<Level> GetLevelsToActivateFromInitialLevel(SelvivikId levelId, string interfaceLanguage, int contentVersion, string licenseNumber, bool ignoreAlreadyActivatedLevels)
        {
            Collection<Level> levelList = new Collection<Level>();

            // get all the available levels in descending order
            Collection<Level> systemLevelList = BoLevel.GetAllAvailableLevels(interfaceLanguage);

            // get the number of levels to activate
            int numberOfLevelsToActivate = BoProductActivation.GetNumberOfLevelsToActivate(contentVersion, licenseNumber);

            // get all levels already activated
            Collection<Level> alreadyActivatedLevels;
            // When true, every level counts as not activated, so the result is the plain window of
            // levels around the current one, up to the license limit.
            if (ignoreAlreadyActivatedLevels)
            {
                alreadyActivatedLevels = new Collection<Level>();
            }
            else
            {
                alreadyActivatedLevels = BoProductActivation.GetActivatedLevels(contentVersion, interfaceLanguage);
            }

            // find the index of the current level in the list
            int levelIndex = -1;
            for (int i = 0; i < systemLevelList.Count; i++)
            {
                if (systemLevelList[i].Id.Equals(levelId))
                {
                    levelIndex = i;
                    break;
                }
            }

            if (levelIndex == -1)
            {
                throw new BusinessException("GetLevelsToActivateFromInitialLevel : Invalid level id : " + levelId.ToString());
            }

            // for all levels after the current one
            for (int i = levelIndex; i < systemLevelList.Count; i++)
            {
                // if the level is not activated, add it to the list, and decrease the limit number of levels to activate
                if (!ListContainsLevel(systemLevelList[i], alreadyActivatedLevels))
                {
                    levelList.Add(systemLevelList[i]);
                    // Only levels that are not activated yet use up the license count, so
                    // activated levels are skipped without cost.
                    --numberOfLevelsToActivate;

                    // if all levels are activated, we get out of the loop
                    if (numberOfLevelsToActivate == 0)
                    {
                        break;
                    }
                }
            }

            // if there should be other levels and the current one is not the first one
            if (numberOfLevelsToActivate > 0 && levelIndex > 0)
            {
                // for all levels before the current one (in reverse order)
                for (int i = levelIndex - 1; i >= 0; i--)
                {
                    // if the level is not activated, add it to the list, and decrease the limit number of levels to activate
                    if (!ListContainsLevel(systemLevelList[i], alreadyActivatedLevels))
                    {
                        // Levels found before the current one are inserted at the front, so the
                        // returned list keeps the same order as the system list. Example: current
                        // index 4, limit 3, index 4 already activated, indexes 5 and 6 missing:
                        // index 5 is taken, then the search goes back and takes index 3, and the
                        // result is [3, 5].
                        levelList.Insert(0, systemLevelList[i]);
                        --numberOfLevelsToActivate;

                        // if all levels are activated, we get out of the loop
                        if (numberOfLevelsToActivate == 0)
                        {
                            break;
                        }
                    }
                }
            }

            return levelList;
        }

        /// <summary>
        /// Check if a level is in the list of level 
        /// </summary>
        /// <param name="levelToFind">the level to find</param>
        /// <param name="levelList">the list of level</param>
        /// <returns>true if the level is in the list</returns>
        private static bool ListContainsLevel(Level levelToFind, Collection<Level> levelList)
        {
            foreach (Level levelOfList in levelList)
            {
                // Levels are compared by Id because the two lists come from separate loads and may
                // hold different instances of the same level.
                if (levelOfList.Id.Equals(levelToFind.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the license number which is not activated
        /// </summary>
        public static string RetrieveNotActivatedLicenseNumber()
        {
            try
            {
                Collection<ProductActivation> productActivationList = DaActivationFactory.CreateFactory().SelectAll();

                foreach (ProductActivation productActivation in productActivationList)
                {
                    // Returns the first row without a key in table order; an empty string means
                    // every stored license has a key.
                    if (string.IsNullOrEmpty(productActivation.ActivationKey))
                    {
                        return productActivation.LicenseNumber;
                    }
                }

                return string.Empty;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Get all the license numbers contained in the activation table
        /// </summary>
        /// <returns>A collection of license number</returns>
        public static Collection<string> GetLicenseNumbers()
        {
            try
            {
                Collection<string> licenseNumberList = new Collection<string>();
                Collection<ProductActivation> productActivationList = DaActivationFactory.CreateFactory().SelectAll();

                foreach (ProductActivation productActivation in productActivationList)
                {
                    licenseNumberList.Add(productActivation.LicenseNumber);
                }

                return licenseNumberList;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Set the level to a level already activated, from the level ID given.
        /// Precisely, the closest after it, or if not possible, the closest before it.
        /// </summary>
        /// <param name="levelId">The initial level ID</param>
        /// <param name="interfaceLanguage">The interface language</param>
        /// <param name="contentVersion">The content version</param>
        /// <returns>The id of the nearest activated level</returns>
        public static SelvivikId GetNearestActivatedLevelFromUserLevel(SelvivikId levelId, string interfaceLanguage, int contentVersion)
        {
            // get all the available levels in descending order
            Collection<Level> systemLevelList = BoLevel.GetAllAvailableLevels(interfaceLanguage);

            // get all levels already activated
            Collection<Level> alreadyActivatedLevels = BoProductActivation.GetActivatedLevels(contentVersion, interfaceLanguage);

            // find the index of the current level in the list
            int levelIndex = -1;
            for (int i = 0; i < systemLevelList.Count; i++)
            {
                if (systemLevelList[i].Id.Equals(levelId))
                {
                    levelIndex = i;
                    break;
                }
            }

            if (levelIndex == -1)
            {
                throw new BusinessException("GetLevelsToActivateFromInitialLevel : Invalid level id : " + levelId.ToString());
            }

            //for all levels after including the current one            
            for (int i = levelIndex; i < systemLevelList.Count; i++)
            {
                // if the level is activated, return it
                if (ListContainsLevel(systemLevelList[i], alreadyActivatedLevels))
                {
                    return systemLevelList[i].Id;
                }
            }
                         
            // for all levels before the current one (in reverse order)
            for (int i = levelIndex - 1; i >= 0; i--)
            {
                // if the level is activated, return it
                if (ListContainsLevel(systemLevelList[i], alreadyActivatedLevels))
                {
                    return systemLevelList[i].Id;
                }
            }

            // If no levels are activated... should not happen
            return SelvivikId.Empty;
        }
        #endregion Activated Levels
    }
}
