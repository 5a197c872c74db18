using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using Selvivik.TellMeMore.BusinessAspect.ExceptionHandling.WrapException;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Product;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;

namespace Selvivik.TellMeMore.BusinessProcesses.Product
{
    /// <summary>
    /// The BpProductActivation Business Process handles the product activations.
    /// </summary>
    public class BpProductActivation
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static BpProductActivation Instance
        {
            // Every public operation is an instance method on this shared object, and the private
            // constructor keeps other code from creating a second one.
            get
            {
                // Lifetime and thread safety of the single instance are whatever Singleton
                // provides.
                return Singleton<BpProductActivation>.Instance;
            }
        }
        
        /// <summary>
        /// Prevents a default instance of the <see cref="BpProductActivation"/> class from being created.
        /// </summary>
        private BpProductActivation()
        {
            // empty
        }
        
        /// <summary>
        /// Activates the levels.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="levels">The levels to activate.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <param name="emailAddress">The email address.</param>
        /// <returns>The result of the activation.</returns>
        /// <exception cref="MalformedEmailAddressException">The email address is malformed.</exception>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public string ActivateLevels(string licenseNumber, Collection<SelvivikId> levels, string interfaceLanguage, string emailAddress)
        {
            // Validation runs before any settings or level lookup, so a malformed address fails
            // fast with no data access. A null or empty address skips the check and is passed on
            // as is, which keeps the contact e-mail optional.
            if (!string.IsNullOrEmpty(emailAddress) && !TypeEmailAddress.IsValid(emailAddress))
            {
                throw new MalformedEmailAddressException("emailAddress : ", emailAddress);
            }

            // Unlike the other operations, settings here are read in the caller's interface
            // language, so the product name and server URL handed to the activation are the ones
            // for that language.
            ProductSettings productSettings = BoProduct.GetProductSettings(interfaceLanguage, SelvivikId.Empty);
            string product = productSettings.ProductName;
            Uri serverUrl = productSettings.ServerUrl;
            int productContentVersion = productSettings.ContentVersion;
            
            // Level ids are resolved to full Level objects in the interface language before
            // activation; the business object receives levels, not ids.
            Collection<Level> levelsToActivate = BoLevel.GetLevelsFromIds(levels, interfaceLanguage);
            // Every available discipline is passed along with the levels, whatever levels were
            // requested.
            Collection<Discipline> disciplines = BoDiscipline.GetAllAvailableDisciplines();
			// The content version, server URL and product name all come from the single settings
			// read above, so they describe the same product configuration.
			return BoProductActivation.ActivateLevels(productContentVersion, 
                                                      serverUrl, 
                                                      licenseNumber, 
                                                      levelsToActivate,
                                                      disciplines,
                                                      interfaceLanguage,
                                                      emailAddress,
                                                      product);
        }
        
        /// <summary>
        /// Determines whether the product has already been activated.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the product has already been activated; otherwise, <c>false</c>.
        /// </returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public bool AlreadyActivated()
        {
            // Settings are read with the fixed culture "en-US" because only the content version is
            // used, and the same fixed culture appears in the other single-value operations.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
                        
            return BoProductActivation.AlreadyActivated(productContentVersion);
        }
        
        /// <summary>
        /// Cheks the license key has already been activated.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <returns>True if the licenese number has already been activated, else false.</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public bool CheckIfLicenseKeyHasAlreadyBeenActivated(string licenseNumber)
        {
            // Only this check, among the license checks, needs the server URL in addition to the
            // content version.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            Uri serverUrl = productSettings.ServerUrl;
            int productContentVersion = productSettings.ContentVersion;
            
            // Both values come from one settings read, so the URL and version always belong to the
            // same product configuration.
            return BoProductActivation.CheckIfLicenseKeyHasAlreadyBeenActivated(productContentVersion,  serverUrl, licenseNumber);
        }
        
        /// <summary>
        /// Checks the license number.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <returns>True if the license is a valid one.</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public bool CheckLicenseNumber(string licenseNumber)
        {
            // The content version selects which product version the license number is validated
            // against; the interface language plays no part in this check.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            return BoProductActivation.CheckLicenseNumber(productContentVersion, licenseNumber);
        }
        
        /// <summary>
        /// Checks the activation key.
        /// </summary>
        /// <param name="activationKey">The activation key.</param>
        /// <returns>True if the activation key is a valid one.</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public bool CheckActivationKey(string activationKey)
        {
            // As with license numbers, activation keys are checked against the current content
            // version only.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            return BoProductActivation.CheckActivationKey(productContentVersion, activationKey);
        }
        
        /// <summary>
        /// Gets the levels already activated.
        /// </summary>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>List of activated levels</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public Collection<Level> GetActivatedLevels(string interfaceLanguage)
        {
            // The interface language is not used to read settings here; it is only passed on for
            // the returned levels.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            // The levels come back for the current content version, in the caller's interface
            // language.
            return BoProductActivation.GetActivatedLevels(productContentVersion, interfaceLanguage);
        }

        /// <summary>
        /// Gets the number of levels to activate.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <returns>Number of levels to be activated for the given license number</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public int GetNumberOfLevelsToActivate(string licenseNumber)
        {
            // The count is scoped to both the license number and the current content version.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            return BoProductActivation.GetNumberOfLevelsToActivate(productContentVersion, licenseNumber);
        }

        /// <summary>
        /// Sets the activation key.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="activationKey">The activation key.</param>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public void SetActivationKey(string licenseNumber, string activationKey)
        {
            // The key is stored against the license number under the current content version.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            BoProductActivation.SetActivationKey(productContentVersion, licenseNumber, activationKey);
        }

        /// <summary>
        /// Gets levels to activate from initial level.
        /// </summary>
        /// <param name="levelId">The level id.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <param name="licenseNumber">The license number.</param>
        /// <param name="ignoreAlreadyActivatedLevels">True to ignore already activated levels in the sequence.</param>
        /// <returns>A sequence of levels to activate for a given license number and initial level</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public Collection<Level> GetLevelsToActivateFromInitialLevel(SelvivikId levelId, string interfaceLanguage, string licenseNumber, bool ignoreAlreadyActivatedLevels)
        {
            // The settings lookup always uses "en-US"; the caller's interface language is only
            // forwarded for the returned levels.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            // When ignoreAlreadyActivatedLevels is true, levels already activated are left out of
            // the returned sequence.
            return BoProductActivation.GetLevelsToActivateFromInitialLevel(levelId, interfaceLanguage, productContentVersion, licenseNumber, ignoreAlreadyActivatedLevels);
        }
        
        /// <summary>
        /// Gets the initial level to activate from user level.
        /// </summary>
        /// <param name="levelId">The level id.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <param name="licenseNumber">The license number.</param>
        /// <returns>The initial level to activate for a given license number and user level</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public Level GetInitialLevelToActivateFromUserLevel(SelvivikId levelId, string interfaceLanguage, string licenseNumber)
        {
            // Only the content version is taken from settings; the interface language and license
            // number are forwarded unchanged.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            return BoProductActivation.GetInitialLevelToActivateFromUserLevel(levelId, interfaceLanguage, productContentVersion, licenseNumber);
        }

        /// <summary>
        /// Stores the license number.
        /// </summary>
        /// <param name="licenseNumber">The license number.</param>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public void StoreLicenseNumber(string licenseNumber)
        {
            // The license number is stored under the current content version, which the later
            // checks and activations also use.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            BoProductActivation.StoreLicenseNumber(productContentVersion, licenseNumber);
        }

        /// <summary>
        /// Retrieves the not activated license number.
        /// </summary>
        /// <returns>The license number that has not been activated yet.</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public string RetrieveNotActivatedLicenseNumber()
        {
            // Unlike most operations here, this call reads no product settings and passes no
            // content version.
            return BoProductActivation.RetrieveNotActivatedLicenseNumber();
        }

        /// <summary>
        /// Retrieves the already activated license numbers.
        /// </summary>
        /// <returns>The license numbers.</returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public Collection<string> GetLicenseNumbers()
        {
            // Like the call above, this passes no content version.
            return BoProductActivation.GetLicenseNumbers();
        }

        /// <summary>
        /// Gets the nearest activated level from user level.
        /// </summary>
        /// <param name="levelId">The level id.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>
        /// The nearest level that has been activated
        /// </returns>
        [WrapException(typeof(DataAccess.Core.Exceptions.DataAccessException), typeof(BusinessException))]
        public SelvivikId GetNearestActivatedLevelFromUserLevel(SelvivikId levelId, string interfaceLanguage)
        {
            // Settings are read only for the content version, which scopes the nearest-level
            // search.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            int productContentVersion = productSettings.ContentVersion;
            
            // The result is an id, not a Level object, even though an interface language is passed
            // in.
            return BoProductActivation.GetNearestActivatedLevelFromUserLevel(levelId, interfaceLanguage, productContentVersion);
        }
    }
}
