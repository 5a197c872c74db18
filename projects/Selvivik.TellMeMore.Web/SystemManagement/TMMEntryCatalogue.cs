/*
 * Gives web pages one static gateway to the business layer for levels, pupils, product activation
 * and licensing, settings, accounts, learning synthesis and connection sessions, plus sign-out and
 * the post-login redirect. Most methods pass their arguments to a business-process singleton and
 * return its answer. On a BusinessException they show a fixed error text on the current page and
 * rethrow it inside a PresentationException; other exceptions pass through. Connection-session ids
 * are kept in UserContext.ConnectionSessionId: ValidateUser opens the session, and
 * RedirectAfterLogin updates it with the chosen discipline.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Web;

using Selvivik.TellMeMore.Web.Common;
using Discipline = Selvivik.Types.Discipline;
using System.Web.Security;
using System.Globalization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{

    #region TMMEntryCatalogue class
    /// <summary>
    /// TMM Entry catalogue class
    /// </summary>
    public static class TMMEntryCatalogue
    {
        #region Public Static Methods
        /// <summary>
        /// Gets the level list.
        /// </summary>
        /// <returns></returns>
        public static Collection<Level> GetLevelList()
        {
            // The catch block always throws, so this null is never returned from there; a null
            // result can only come from the business layer itself.
            Collection<Level> result = null;
            try
            {
                // The language argument is the current thread culture name as given by
                // CultureInfo.ToString, so level names follow the request's culture.
                result = BpSolution.Instance.GetLevelList(CultureInfo.CurrentCulture.ToString());
            }
            catch (BusinessException ex)
            {
                // The handler is cast with "as", so a handler that is not a Page yields null, and
                // MessageUtility.Error then receives a null page.
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                // The message is shown before the rethrow, so the user sees it even if a caller
                // catches the PresentationException.
                MessageUtility.Error(page, message);
                // The BusinessException becomes the inner exception, so its details stay available
                // to whoever handles the PresentationException.
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Get the level where the pupil is from the test result
        /// </summary>
        /// <param name="result">Test result</param>
        /// <param name="interfaceLanguage">Interface Language</param>
        /// <returns>The level where the user is</returns>
        public static Level GetPupilLevelFromTestResult(TestResult result, string interfaceLanguage)
        {
            Level level = null;
            try
            {
                // Unlike GetLevelList, the caller's interfaceLanguage is passed through instead of
                // the current culture name.
                level = BpPupils.Instance.GetPupilLevelFromTestResult(result, interfaceLanguage);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return level;
        }

        /// <summary>
        /// Gets the level list
        /// </summary>
        /// <returns>List of Levels</returns>
        public static Collection<Level> GetActivatedLevels()
        {
            Collection<Level> result = null;
            try
            {
                // Only the levels the activation layer reports as activated come back, named in
                // the current culture.
                result = BpProductActivation.Instance.GetActivatedLevels(CultureInfo.CurrentCulture.ToString());
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the initial level associated to the level where a pupil is (using the pupil label). 
        /// i.e. if pupil label is level where pupil is = level A01 
        /// and product activated levels = [A01, A01B01, A01B02] 
        /// thus this method returns A01B02.
        /// </summary>
        /// <param name="levelId">Level identifier where the user is.</param>
        /// <param name="interfaceLan">Interface language.</param>
        /// <param name="licenseNumber">License Number.</param>
        /// <returns>
        /// Returns the initial level associated to the level where 
        /// a pupil is (using the pupil label). 
        /// i.e. if pupil label is level where pupil is = level A01 
        /// and product activated levels = [A01, A01B01, A01B02] thus 
        /// this method returns A01B02.
        /// </returns>
        public static Level GetInitialLevelToActivateFromUserLevel(SelvivikId levelId,
                                                                       string interfaceLan,
                                                                       string licenseNumber)
        {
            Level result = null;
            try
            {
                // The language argument sent is the current culture name; levelId and
                // licenseNumber go through as given.
                result = BpProductActivation.Instance.GetInitialLevelToActivateFromUserLevel(
                                                levelId, CultureInfo.CurrentCulture.ToString(), licenseNumber);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Retrieves the levels to activate from a given Initial Level.
        /// </summary>
        /// <param name="levelId">Level Identifier.</param>
        /// <param name="interfaceLan">Interface Language.</param>
        /// <param name="licenseNumber">License Number.</param>
        /// <param name="ignoreAlreadyActivatedLevels">Whether or not Already activated levels should be ignored.</param>
        /// <returns>Retrieves the levels to activate from a given Initial Level.</returns>
        public static Collection<Level> GetLevelsToActivateFromInitialLevel(SelvivikId levelId,
                                                                            string interfaceLan,
                                                                            string licenseNumber,
                                                                            bool ignoreAlreadyActivatedLevels)
        {
            Collection<Level> result = null;
            try
            {
                // ignoreAlreadyActivatedLevels is forwarded unchanged, so the business layer
                // decides whether levels that are already active appear in the result.
                result = BpProductActivation.Instance.GetLevelsToActivateFromInitialLevel(
                                                            levelId, CultureInfo.CurrentCulture.ToString(), licenseNumber, ignoreAlreadyActivatedLevels);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Gets the number of levels that have to be activated.
        /// </summary>
        /// <param name="licenseNumber">License Number.</param>
        /// <returns>Number of levels that have to be activated.</returns>
        public static int GetNumberOfLevelsToActivate(string licenseNumber)
        {
            try
            {
                // The value is returned from inside the try; a failure has no value to return,
                // which is why the catch has to throw.
                return BpProductActivation.Instance.GetNumberOfLevelsToActivate(licenseNumber);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the level information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Get last test result to determine level where a user is in a specific discipline for the given test.
        /// </summary>
        /// <param name="userId">User's Identifier.</param>
        /// <param name="disciplineId">Discipline's Identifier.</param>
        /// <param name="type">Type of test in which user's result/level has to be found.</param>
        /// <returns>Test result.</returns>
        public static TestResult GetLastTestResult(SelvivikId userId, SelvivikId disciplineId, TestType type)
        {
            TestResult result = null;
            try
            {
                // The lookup is keyed by user, discipline and test type together; the result is
                // the kind of value GetPupilLevelFromTestResult takes to produce a Level.
                result = BpPupils.Instance.GetLastTestResult(userId, disciplineId, type);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get the user information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Activate a new level
        /// </summary>
        /// <param name="licenseNumber">License number</param>
        /// <param name="levels">Levels to activate</param>
        /// <param name="interfaceLanguage">Interface Language</param>
        /// <param name="emailAddress">The email address</param>
        /// <returns>Activation key returned by the web service.</returns>
        public static string ActivateLevels(string licenseNumber,
                                            Collection<SelvivikId> levels,
                                            string interfaceLanguage,
                                            string emailAddress)
        {
            try
            {
                // The license number, level ids, language and email address go out in one call,
                // and the business layer's activation key string is returned as is.
                return BpProductActivation.Instance.ActivateLevels(licenseNumber, levels, interfaceLanguage, emailAddress);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                const string message = "Fail to activate the levels ";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Reads the id of the level a pupil currently has in one discipline; RedirectAfterLogin
        /// uses a null or empty result to pick its "01" landing page.
        /// </summary>
        public static SelvivikId GetPupilCurrentLevel(SelvivikId userAccountId, SelvivikId disciplineId)
        {
            SelvivikId result = null;
            try
            {
                result = BpPupils.Instance.GetPupilCurrentLevel(userAccountId, disciplineId);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                const string message = "Fail to get pupil's level ";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Writes the pupil's current level for one discipline, which GetPupilCurrentLevel reads
        /// back; nothing is returned, so a failure shows only as the PresentationException.
        /// </summary>
        public static void SetPupilCurrentLevel(SelvivikId userAccountId, SelvivikId disciplineId, SelvivikId currentLevelId)
        {
            try
            {
                BpPupils.Instance.SetPupilCurrentLevel(userAccountId, disciplineId, currentLevelId);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                const string message = "Fail to set pupil's level ";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Check the license number and daily code
        /// </summary>
        /// <param name="licenseKey">License number</param>
        /// <returns>true/false</returns>
        public static bool CheckLicenseNumber(string licenseKey)
        {
            try
            {
                // The boolean comes straight from the business layer; a false answer is not an
                // error and shows no message.
                return BpProductActivation.Instance.CheckLicenseNumber(licenseKey);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to validate the license";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Check the activation key
        /// </summary>
        /// <param name="activationKey">Activation key</param>
        /// <returns>true/false</returns>
        public static bool CheckActivationKey(string activationKey)
        {
            try
            {
                // As with CheckLicenseNumber, only a thrown BusinessException produces the error
                // message; false is returned silently.
                return BpProductActivation.Instance.CheckActivationKey(activationKey);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to validate the activation key";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Check is the product has been alreay activated or if the user has already entered a licensing number
        /// </summary>
        /// <returns>Has the product been activated or has the user already entered a licensing number?</returns>
        public static bool HasLicenseNumberStoredOrAlreadyActivated()
        {
            bool result;
            try
            {
                // Activation state is checked first; the stored license number is read only when
                // the product is not yet activated.
                result = BpProductActivation.Instance.AlreadyActivated();

                if (!result)
                {
                    // This helper already wraps its own BusinessException into a
                    // PresentationException, so its failures skip the catch below and propagate
                    // with the helper's message.
                    string licenseNumber = RetrieveNotActivatedLicenseNumber();
                    // Null and empty both mean no stored license number, which leaves the result
                    // false.
                    if (licenseNumber != null && licenseNumber.Length > 0)
                        result = true;
                }
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to validate the activation key";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
            return result;
        }

        /// <summary>
        /// Check is the product has been alreay activated or if the user has already entered a licensing number
        /// </summary>
        /// <returns>Has the product been activated or has the user already entered a licensing number?</returns>
        public static bool AlreadyActivated()
        {
            try
            {
                // Same check as the first step of HasLicenseNumberStoredOrAlreadyActivated, but a
                // stored license number that is not yet activated does not count.
                return BpProductActivation.Instance.AlreadyActivated();
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to validate the activation key";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Save the license and activation key
        /// </summary>
        /// <param name="licenseKey">License key</param>
        /// <param name="activationKey">Activation key</param>
        public static void SetActivationKey(string licenseKey, string activationKey)
        {
            try
            {
                // Both keys are saved in a single call, so they are recorded together.
                BpProductActivation.Instance.SetActivationKey(licenseKey, activationKey);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to set the activation key";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Get count of user
        /// </summary>
        public static int GetCountOfUser()
        {
            try
            {
                // Loads the full account list just to count it, so an empty list gives zero, and
                // the cost grows with the number of accounts.
                return BpUsers.Instance.GetUserAccountList().Count;
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get user information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Gets the Product Settings
        /// </summary>
        /// <param name="interfaceLanguage">Interface language.</param>
        /// <returns>A list with the product settings.</returns>
        public static ProductSettings GetProductSettings(string interfaceLanguage)
        {
            try
            {
                // Settings are always requested for CommonUtility.DefaultDisciplineId, whatever
                // discipline the user has selected.
                return BpProduct.Instance.GetProductSettings(interfaceLanguage, CommonUtility.DefaultDisciplineId);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get user information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Gets the Product Settings
        /// </summary>
        /// <returns>A list with the product settings.</returns>
        public static ProductSettings GetProductSettings()
        {
            // Example: with the thread culture set to French (France), this passes "fr-FR" to the
            // overload above.
            string interfaceLanguage = CultureInfo.CurrentCulture.ToString();
            return GetProductSettings(interfaceLanguage);
        }

        /// <summary>
        /// Gets the disciplines  
        /// </summary>
        /// <returns>Discipline information</returns>
        public static Collection<Discipline> GetDisciplineList()
        {
            try
            {
                // No language argument is sent, unlike the level lookups.
                return BpSolution.Instance.GetDisciplineList();
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get discipline";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Gets the list of User Accounts
        /// </summary>
        /// <returns>List of User Accounts</returns>
        public static Collection<UserAccount> GetUserAccountList()
        {
            try
            {
                // The same call that GetCountOfUser counts; here the accounts themselves are
                // returned.
                return BpUsers.Instance.GetUserAccountList(); 
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get user list";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Creates a Local Pupil with the given _userName.
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <param name="interfaceLanguge">Interface Language</param>
        /// <returns>The user's identifier</returns>
        public static SelvivikId CreateLocalPupil(string userName, string interfaceLanguge)
        {
            try
            {
                return BpPupils.Instance.CreateLocalPupil(userName, interfaceLanguge);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to create user";
                MessageUtility.Error(page, message);
                // For a duplicate user name, the inner UserNameAlreadyExistsException itself is
                // rethrown, so callers can catch that type to handle the name clash; the error
                // message has already been shown in either case.
                if (ex.InnerException is UserNameAlreadyExistsException)
                    throw ex.InnerException;
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Adds a test result to the user.
        /// </summary>
        /// <param name="userAccountId">User Account Identifier</param>
        /// <param name="disciplineId">Discipline Identifier</param>
        /// <param name="score">Score</param>
        /// <param name="maxScore">Max score</param>
        /// <param name="testType">Test type</param>
        public static void AddTestResult(SelvivikId userAccountId, SelvivikId disciplineId, float score, float maxScore, TestType testType)
        {
            try
            {
                // Score and maxScore go through as floats with no range check here; the test type
                // tells the business layer which kind of test they belong to.
                BpPupils.Instance.AddTestResult(userAccountId, disciplineId, score, maxScore, testType);              
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to set the user test result";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }
        
        /// <summary>
        /// Gets the user's work with focus on skills.
        /// </summary>
        /// <param name="userId">User's identifier.</param>
        /// <param name="disciplineId">Discipline's identifier.</param>
        /// <param name="interfaceLanguage">Interface Language.</param>
        /// <returns>User's work on each skill.</returns>
        public static System.Collections.Generic.IList<SynthesisOfSkill> GetSkillsWork(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
        {
            try
            {
                // Returns one synthesis entry per skill, as an IList rather than the Collection
                // type the other list methods use.
                return BpSynthesis.Instance.GetSkillsWork(userId, disciplineId, interfaceLanguage);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get skill works";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }
 
        /// <summary>
        /// Gets the total time learning for a user
        /// </summary>
        /// <param name="userId">User Identifier.</param>
        /// <param name="disciplineId">Discipline Identifier.</param>
        /// <param name="interfaceLanguage">The interface language</param>
        /// <returns>Total Time learning.</returns>
        public static SynthesisOfConnections GetLearningTimesSynthesis(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
        {
            try
            {           
                // The user, discipline and language are passed unchanged; the business layer
                // builds the time synthesis.
                return BpSynthesis.Instance.GetLearningTimesSynthesis(userId, disciplineId, interfaceLanguage);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get time information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Retrieves the documentation url
        /// </summary>
        /// <param name="interfaceLanguage">Interface Language</param>
        /// <returns>Documentation Location</returns>
        public static ProductDocumentation GetProductDocumentation(string interfaceLanguage)
        {
            try
            {
                // The documentation description for the given language is returned as the business
                // layer builds it.
                return BpProduct.Instance.GetProductDocumentation(interfaceLanguage);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get documentation information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Store the license number in the database to control multiple registration
        /// </summary>
        /// <param name="licenseNumber">license numer</param>
        public static void StoreLicenseNumber(string licenseNumber)
        {
            try
            {
                // Stores a license number that is not yet activated;
                // RetrieveNotActivatedLicenseNumber reads it back, and
                // HasLicenseNumberStoredOrAlreadyActivated treats any non-empty value as stored.
                BpProductActivation.Instance.StoreLicenseNumber(licenseNumber);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to store license number";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Retrieve the licence number in the database
        /// </summary>
        /// <returns>license number</returns>
        public static string RetrieveNotActivatedLicenseNumber()
        {
            try
            {
                // The result may be null or empty when nothing is stored;
                // HasLicenseNumberStoredOrAlreadyActivated tests for both.
                return BpProductActivation.Instance.RetrieveNotActivatedLicenseNumber();
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get license number";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Check if a license number given matches a pattern registered already
        /// </summary>
        /// <param name="licenseNumber">license number</param>
        /// <returns></returns>
        public static bool CheckIfLicenseKeyHasAlreadyBeenActivated(string licenseNumber)
        {
            try
            {
                // The answer comes from the activation layer, which matches the number against
                // what it has registered.
                return BpProductActivation.Instance.CheckIfLicenseKeyHasAlreadyBeenActivated(licenseNumber);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to check license number";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Opens a connection session for the user and records its id in UserContext, so later
        /// calls in the same context can update it; ValidateUser calls this after setting the
        /// authentication cookie.
        /// </summary>
        public static SelvivikId StartConnectionSession(SelvivikId userId)
        {
            SelvivikId connectionSessionId;

            try
            {
                // The id is stored before returning, so on success the returned value and
                // UserContext always match.
                connectionSessionId = BpUsers.Instance.StartConnectionSession(userId);
                // Stored as a string; RedirectAfterLogin rebuilds an id from it and updates the
                // session only when that string is not empty.
                UserContext.ConnectionSessionId = connectionSessionId.ToString();
                return connectionSessionId;
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to start connection session";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Attaches a discipline to an existing connection session; the business layer returns a
        /// session id, which then replaces the one in UserContext.
        /// </summary>
        public static SelvivikId UpdateConnectionSessionWithDiscipline(SelvivikId userId, SelvivikId connectionSessionId, SelvivikId disciplineId)
        {
            // userId must not be null, since its ToString is called; an id whose string form is
            // empty is replaced by the membership provider's TemporaryAuthenticationId, the value
            // ValidateUser writes into the auth cookie.
            if (String.IsNullOrEmpty(userId.ToString()))
            {
                // The cast throws InvalidCastException if the configured membership provider is of
                // another type.
                userId = new SelvivikId(((SelvivikMembershipProvider)Membership.Provider).TemporaryAuthenticationId.Value);
            }

            SelvivikId newConnectionSessionId;
            try
            {
                newConnectionSessionId = BpPupils.Instance.UpdateConnectionSessionWithDiscipline(userId, connectionSessionId, disciplineId);
                // Overwriting the stored id means the next update works on the returned session
                // rather than on the one passed in.
                UserContext.ConnectionSessionId = newConnectionSessionId.ToString();
                return newConnectionSessionId;
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to update connection session";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Retrieves the nearest activated level from a given user level.
        /// Ex: GetNearestActivatedLevelFromUserLevel(A01C02) could return A01C01S01 if A01C02 is not activated.
        /// </summary>
        /// <param name="levelId">The User Level.</param>
        /// <param name="interfaceLanguage">The Interface Language.</param>
        /// <returns>Nearest Activated Level from a given User Level.</returns>
        public static SelvivikId GetNearestActivatedLevelFromUserLevel(SelvivikId levelId, string interfaceLanguage)
        {
            try
            {
                // The fallback to a lower activated level happens in the business layer; its id is
                // returned unchanged.
                return BpProductActivation.Instance.GetNearestActivatedLevelFromUserLevel(levelId, interfaceLanguage);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to get nearest activated level from user level";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }

        /// <summary>
        /// Escapes text for use inside a quoted JavaScript or JSON literal: backslashes, single and
        /// double quotes, carriage returns, line feeds, and the Unicode line and paragraph
        /// separators. A null str throws NullReferenceException.
        /// </summary>
        public static string EncodeStringForJson(string str)
        {
            // Backslashes are doubled first so the backslashes that later replacements add are not
            // doubled again. Example: a"b followed by a newline becomes a\"b\n, six characters.
            // U+2028 and U+2029 are escaped because JavaScript can read them as line breaks inside
            // a literal.
            str = str.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                     .Replace("\r", "\\r").Replace("\n", "\\n")
                     .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
            return str;
        }

        /// <summary>
        /// Signs the user out, clears the session data and sends the browser to the
        /// forms-authentication login page.
        /// </summary>
        public static void DirectToLoginPage()
        {
            try
            {            
                // The authentication cookie is removed before the session reset and the redirect,
                // so the login page is reached signed out.
                FormsAuthentication.SignOut();
                UserSession.ResetSessions();
                FormsAuthentication.RedirectToLoginPage();
            }
            catch (PresentationException presentationExecption)
            {
                // Only PresentationException is handled here; any other exception propagates to
                // the caller.
                ExceptionHandler.HandleException(presentationExecption);
            }
        }

        /// <summary>
        /// Convenience overload that uses the user currently held in UserContext.
        /// </summary>
        public static void RedirectAfterLogin(Page callerPage)
        {
            RedirectAfterLogin(callerPage, new SelvivikId(UserContext.UserId));
        }

        /// <summary>
        /// Chooses the landing page after login. Registration is checked first, then how many
        /// disciplines exist and which was used last, and finally whether the pupil has a current
        /// level, which sets the query value of the learning page.
        /// </summary>
        public static void RedirectAfterLogin(Page callerPage, SelvivikId userId)
        {
            bool hasApplicationRequestedRegistrationForUser = false;
            string interfaceLanguage = CultureInfo.CurrentCulture.ToString();
            try
            {
                // GetProductSettings wraps its own failures in PresentationException, so the catch
                // below only ever sees a BusinessException from RegistrationRequestedForUser.
                if (TMMEntryCatalogue.GetProductSettings(interfaceLanguage).ShowOnlineRegistration)
                {
                    // When online registration is hidden in the product settings, the flag stays
                    // false and the user layer is never asked.
                    hasApplicationRequestedRegistrationForUser = BpUsers.Instance.RegistrationRequestedForUser(userId);
                }
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to access user information";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }

            if (hasApplicationRequestedRegistrationForUser)
            {
                // Response.Redirect with a single argument ends the request, so none of the
                // discipline handling below runs for this user.
                callerPage.Response.Redirect("~/TellMeMore/SystemManagement/TMMEntry/OnlineRegistration.aspx");
            }
            else
            {
                SelvivikId levelId = null;
                SelvivikId lastWorkedDiscipline = null;

                // retreive list of user's disciplines
                Collection<Discipline> disciplines = null;
                // Called outside any try, so a PresentationException from it goes straight to the
                // caller of RedirectAfterLogin.
                disciplines = TMMEntryCatalogue.GetDisciplineList();

                // retrieve last used discipline for this user
                try
                {
                    // Any exception from this lookup is swallowed; lastWorkedDiscipline then stays
                    // null, and the discipline count alone decides the branch below.
                    lastWorkedDiscipline = BpTracking.Instance.GetLastWorkedDiscipline(userId);
                }
                catch
                {
                }

                // Example: three disciplines and no last worked discipline send the user to
                // language choice; one discipline, or a known last discipline, runs the else
                // branch.
                if (disciplines != null && disciplines.Count > 1 && SelvivikId.IsNullOrEmpty(lastWorkedDiscipline))
                {
                    // several disciplines and no last used discipline: redirect user to language choice
                    callerPage.Response.Redirect("~/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx");
                }
                else
                {
                    // only one discipline or the user has a last worked discipline
                    if (disciplines != null)
                    {
                        // With no last worked discipline, the first discipline in the list is
                        // used, which needs at least one entry; an empty list makes the index
                        // throw ArgumentOutOfRangeException.
                        if (SelvivikId.IsNullOrEmpty(lastWorkedDiscipline))
                            lastWorkedDiscipline = disciplines[0].Id;

                        // The chosen discipline is put in the session before glossary caching
                        // starts for it.
                        UserSession.SetSession(SessionType.SelectedDiscipline, lastWorkedDiscipline);
                        ActivityCatalogue.StartGlossaryCaching(lastWorkedDiscipline);
                        // Rebuilt from the string StartConnectionSession stored; when that string
                        // is empty, the session update is skipped.
                        SelvivikId connectionSessionId = new SelvivikId(UserContext.ConnectionSessionId);
                        if (!string.IsNullOrEmpty(connectionSessionId.ToString()))
                        {
                            // The id passed here comes from UserContext.UserId, not from the
                            // userId parameter; the call replaces UserContext.ConnectionSessionId
                            // with the returned id.
                            UpdateConnectionSessionWithDiscipline(
                                new SelvivikId(UserContext.UserId), connectionSessionId, lastWorkedDiscipline);
                        }
                    }

                    // The level lookup below uses CommonUtility.DefaultDisciplineId, replacing the
                    // discipline chosen above.
                    lastWorkedDiscipline = CommonUtility.DefaultDisciplineId;
                    // When the default discipline id is empty, no level is read and levelId stays
                    // null.
                    if (!lastWorkedDiscipline.Equals(SelvivikId.Empty))
                    {
                        levelId = TMMEntryCatalogue.GetPupilCurrentLevel(userId, lastWorkedDiscipline);
                    }

                    string defaultWorkUrl = "~/TellMeMore/Learning/Default.aspx?{0}={1}";
                    // A null or empty level id selects the type value "01", and any other level
                    // selects "02". Example: a pupil with no current level lands on
                    // Default.aspx?type=01.
                    if (levelId == null || SelvivikId.Empty.Equals(levelId))
                    {
                        callerPage.Response.Redirect(string.Format(defaultWorkUrl, "type", "01"));
                    }
                    else
                    {
                        callerPage.Response.Redirect(string.Format(defaultWorkUrl, "type", "02"));
                    }
                }
            }
        }

        /// <summary>
        /// Logs a user in by name: validates against the membership provider with an empty
        /// password, sets fixed context values, writes a non-persistent auth cookie and opens a
        /// connection session.
        /// </summary>
        public static void ValidateUser(string userId, string userName)
        {
            Membership.ValidateUser(userName, string.Empty);
            // Every user logged in through this method gets the fixed time zone name
            // "Europe/Paris".
            UserContext.UserTimeZone = "Europe/Paris";
            UserContext.UserName = userName;
            // The cookie carries the provider's TemporaryAuthenticationId, read after the validate
            // call, rather than userName; passing false makes it a session cookie instead of a
            // persistent one.
            FormsAuthentication.SetAuthCookie((((SelvivikMembershipProvider) Membership.Provider).TemporaryAuthenticationId).Value,
                                              false);
            // The session is opened for the userId argument, and its id lands in UserContext,
            // where RedirectAfterLogin reads it.
            StartConnectionSession(new SelvivikId(userId));
        }

        /// <summary>
        /// Registers the validate flag.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="type">The type.</param>
        /// <param name="isValidated">if set to <c>true</c> [is validated].</param>
        public static void RegisterValidateFlag(Control control, Type type, bool isValidated)
        {
            // Both branches register under the same type and the key "keyvalidateFlag";
            // ScriptManager ignores a second block with the same type and key in one request, so
            // the first registration wins.
            if (isValidated)
            {
                // The final true makes ScriptManager wrap the declaration of the global
                // isKeyValidated variable in script tags.
                ScriptManager.RegisterClientScriptBlock(control, type, "keyvalidateFlag",
                                                        "var isKeyValidated = true", true);
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(control, type, "keyvalidateFlag",
                                                        "var isKeyValidated = false", true);
            }
        }

        #endregion
    }
    #endregion
}
