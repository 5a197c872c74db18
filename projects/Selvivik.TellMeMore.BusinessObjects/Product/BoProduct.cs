/*
 * Builds the product's settings and its online service URLs by reading the default product record
 * through the product data factory and calling the remote service helpers. GetProductSettings
 * copies the stored record into a ProductSettings object and, when a real discipline is given,
 * resolves the per-discipline flags and checks whether maps and cultural content exist.
 * IsPreActivated, GetUrlOfTest and GetUrl all call it first. The two URL methods point
 * ServiceMethods at the settings' server URL, request a URL keyed by byte discipline and language
 * ids, and release the service URL in a finally block, so every service call sits between a set
 * and a free. Exceptions other than BusinessException are wrapped in a BusinessException whose
 * inner exception is the original.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.Entry;
using Selvivik.Types;
using Selvivik.TellMeMore.Internationalization;

namespace Selvivik.TellMeMore.BusinessObjects.Product
{
    /// <summary>
    /// Product business object.
    /// </summary>
    public static class BoProduct
    {
        /// <summary>
        /// Gets whether the product is pre activated or not (True if not activation requirement, False otherwise).
        /// </summary>
        /// <returns>Pre activated state</returns>
        public static bool IsPreActivated()
        {
            // Settings are read in fixed "en-US" with the generic Empty discipline, so only the
            // global MustActivate flag matters here. The result is its negation: MustActivate true
            // gives false, meaning activation is still required.
            return !GetProductSettings("en-US", SelvivikId.Empty).MustActivate;
        }

        /// <summary>
        /// Gets the Product settings.
        /// </summary>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <param name="disciplineId">The discipline Id. The Selvivik.Types.SelvivikId.Empty is value by default and mean ìgenericî.</param>
        /// <returns>The product settings information.</returns>
        /// <exception cref="BusinessException">wraps other exceptions in case of a conceivable exception.</exception>
        public static ProductSettings GetProductSettings(string interfaceLanguage, SelvivikId disciplineId)
        {
            // A BusinessException raised inside passes through unchanged; any other failure, such
            // as from data access or a bad URL, is wrapped with a null message.
            try
            {
                // Properties not assigned below keep whatever defaults ProductSettings gives them.
                ProductSettings productSettings = new ProductSettings();

                //Get product settings.
                Collection<string> languages =
                    FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(
                        interfaceLanguage);

                // The default product is loaded with the ordered fallback list built above rather
                // than the single interface language, so localized values such as the names can
                // fall back to default languages.
                ProductSettingsData productSettingsData = DaProductFactory.CreateFactory().LoadDefaultProduct(languages);

                productSettings.ContentVersion = productSettingsData.ContentVersion;
                productSettings.CourseName = productSettingsData.CourseName;
                productSettings.EnableDiscoveryMode = productSettingsData.EnableDiscoveryMode;
                productSettings.FreeModeIsAvailable = productSettingsData.FreeModeIsAvailable;
                productSettings.GuidedModeIsAvailable = productSettingsData.GuidedModeIsAvailable;
                // URL strings become Uri objects only when they are non-empty; null or empty
                // leaves the property unset. A non-empty but malformed string makes the Uri
                // constructor throw, and the catch below turns that into a BusinessException.
                if (!string.IsNullOrEmpty(productSettingsData.InternetSiteUrl))
                {
                    productSettings.InternetSiteUrl = new Uri(productSettingsData.InternetSiteUrl);
                }
                productSettings.MaximumProficiencyTestAttempt = productSettingsData.MaximumProficiencyTestAttempt;
                productSettings.MustActivate = productSettingsData.MustActivate;
                if (!string.IsNullOrEmpty(productSettingsData.OnlineFaqsUrl))
                {
                    productSettings.OnlineFaqsUrl = new Uri(productSettingsData.OnlineFaqsUrl);
                }
                productSettings.ProductName = productSettingsData.ProductName;
                productSettings.ServerUrl = productSettingsData.ServerUrl;
                productSettings.ShowOnlineRegistration = productSettingsData.ShowOnlineRegistration;
                productSettings.ShowSynthesis = productSettingsData.ShowSynthesis;

                productSettings.ShowAudioExport = productSettingsData.ShowAudioExport;
                productSettings.ShowInternetSite = productSettingsData.ShowInternetSite;
                productSettings.ShowLibraryConjugatedVerbs = productSettingsData.ShowLibraryConjugatedVerbs;
                productSettings.ShowLibraryCulture = productSettingsData.ShowLibraryCulture;
                productSettings.ShowLibraryGlossary = productSettingsData.ShowLibraryGlossary;
                productSettings.ShowLibraryGrammar = productSettingsData.ShowLibraryGrammar;
                productSettings.ShowLibraryMaps = productSettingsData.ShowLibraryMaps;
                productSettings.ShowLiveSupport = productSettingsData.ShowLiveSupport;
                productSettings.ShowOnlineFaqs = productSettingsData.ShowOnlineFaqs;
                productSettings.ShowOnlineRegistration = productSettingsData.ShowOnlineRegistration;
                productSettings.ShowOnlineStore = productSettingsData.ShowOnlineStore;
                productSettings.ShowOptions = productSettingsData.ShowOptions;
                productSettings.ShowPdaExport = productSettingsData.ShowPdaExport;
                productSettings.ShowSynthesis = productSettingsData.ShowSynthesis;
                productSettings.ShowUpdateSite = productSettingsData.ShowUpdateSite;
                if (!string.IsNullOrEmpty(productSettingsData.UpdateUrl))
                {
                    productSettings.UpdateUrl = new Uri(productSettingsData.UpdateUrl);
                }

                // The test and news flags are stored in dictionaries keyed by discipline id and
                // are read only when a specific discipline is asked for. A discipline missing from
                // a dictionary leaves that flag at its default instead of raising
                // KeyNotFoundException.
                if (!disciplineId.Equals(SelvivikId.Empty))
                {
                    if (productSettingsData.ShowEuroNews.ContainsKey(disciplineId))
                    {
                        productSettings.ShowEuroNews = productSettingsData.ShowEuroNews[disciplineId];
                    }
                    if (productSettingsData.ShowLevelTest.ContainsKey(disciplineId))
                    {
                        productSettings.ShowLevelTest = productSettingsData.ShowLevelTest[disciplineId];
                    }
                    if (productSettingsData.ShowProficiencyTest.ContainsKey(disciplineId))
                    {
                        productSettings.ShowProficiencyTest = productSettingsData.ShowProficiencyTest[disciplineId];
                    }
                    if (productSettingsData.ShowProgressionTest.ContainsKey(disciplineId))
                    {
                        productSettings.ShowProgressionTest = productSettingsData.ShowProgressionTest[disciplineId];
                    }
                }

                // These checks can only turn the maps and culture flags off. They run after the
                // stored values were copied above: when a flag is true and a discipline is given,
                // the content reader decides by the discipline's language whether that content
                // exists, and a false flag stays false without any lookup.
                if (!disciplineId.Equals(SelvivikId.Empty) && productSettings.ShowLibraryMaps == true)
                {
                    productSettings.ShowLibraryMaps = ContentReaderFactory.AreMapsAvailable(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                }
                if (!disciplineId.Equals(SelvivikId.Empty) && productSettings.ShowLibraryCulture == true)
                {
                    productSettings.ShowLibraryCulture = ContentReaderFactory.AreCulturalCardsAvailable(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                }

                //Return Product.
                return productSettings;
            }
            catch (BusinessException)
            {
                // A bare throw keeps the original stack trace of the business exception.
                throw;
            }
            catch (Exception ex)
            {
                // Only non-business exceptions reach here, so a business error is never wrapped
                // twice.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Returns the product documentation
        /// </summary>
        /// <param name="interfaceLanguage">The interface language</param>
        /// <returns>The Product Documentation</returns>
        /// <exception cref="BusinessException">wraps other exceptions in case of a conceivable exception.</exception>
        public static ProductDocumentation GetProductDocumentation(string interfaceLanguage)
        {
            try
            {
                // Unlike GetProductSettings, the raw interface language is passed on with no
                // fallback list built here.
                return DaProductFactory.CreateFactory().GetProductDocumentation(interfaceLanguage);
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
        /// Returns the URLs of a test
        /// </summary>
        /// <param name="serviceType"> The service type</param>
        /// <param name="disciplineId">
        /// The discipline Id.
        /// The Selvivik.Types.SelvivikId.Empty is value by default and mean ìgenericî.
        /// </param>
        /// <param name="interfaceLanguage">The interface language</param>
        /// <returns>The Url of test</returns>
        /// <exception cref="BusinessException">wraps other exceptions in case of a conceivable exception.</exception>
        public static UrlOfTest GetUrlOfTest(ServiceType serviceType, SelvivikId disciplineId, string interfaceLanguage)
        {
            try
            {
                UrlOfTest url = new UrlOfTest();
                //Get parameters needed to get an URL
                ProductSettings ProductSettings = GetProductSettings(interfaceLanguage, SelvivikId.Empty);
                // The settings are loaded with the generic discipline only to get ServerUrl. The
                // services URL must be set before any ServiceMethods URL request, and the finally
                // block clears it again even when an exception is thrown.
                ServiceMethods.SetServicesUrl(ProductSettings.ServerUrl);

                // The discipline id is turned into its language culture, then into a numeric
                // discipline id cast to byte. Unlike GetUrl, an Empty discipline is not given
                // special treatment here.
                byte discipline = (byte)Languages.GetDisciplineIdFromCulture(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                byte language = (byte)Languages.GetLanguageIdFromCulture(interfaceLanguage);

                UriTestWithMark resultUri;
                // Only the three test service types produce a URL. The five other named types
                // throw with a hint to use GetUrl, and any other value throws a generic message.
                // Both are BusinessException, so the catch below rethrows them as they are.
                switch (serviceType)
                {
                    case ServiceType.LevelTest:
                        resultUri = ServiceMethods.GetUrlTestPositionning(discipline, language);
                        break;

                    case ServiceType.ProgressionTest:
                        resultUri = ServiceMethods.GetUrlTestProgression(discipline, language);
                        break;

                    case ServiceType.ProficiencyTest:
                        resultUri = ServiceMethods.GetUrlTestCertification(discipline, language);
                        break;

                    case ServiceType.LiveSupport:
                    case ServiceType.EuroNews:
                    case ServiceType.OnlineRegistration:
                    case ServiceType.OnlineFaqs:
                    case ServiceType.OnlineStore:
                        throw new BusinessException("BoProduct.GetUrl : Invalid serviceType : " + serviceType + " (use GetUrl instead)");

                    default:
                        throw new BusinessException("BoProduct.GetUrl : Invalid serviceType : " + serviceType);
                }
                // The service returns the test address and the mark address together; UriTest
                // becomes TestUrl and UriMark becomes ResultUrl.
                url.TestUrl = resultUri.UriTest;
                url.ResultUrl = resultUri.UriMark;
                return url;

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
                // Runs on every path, after the result is built or after either catch has thrown,
                // so the services URL is never left set between calls.
                ServiceMethods.FreeServicesUrl();
            }
        }

        /// <summary>
        /// Returns an URL
        /// </summary>
        /// <param name="serviceType"> The service type</param>
        /// <param name="disciplineId">
        /// The discipline Id.
        /// The Selvivik.Types.SelvivikId.Empty is value by default and mean ìgenericî.
        /// </param>
        /// <param name="interfaceLanguage">The interface language</param>
        /// <returns>The Url</returns>
        /// <exception cref="BusinessException">wraps other exceptions in case of a conceivable exception.</exception>
        public static Uri GetUrl(ServiceType serviceType, SelvivikId disciplineId, string interfaceLanguage)
        {
            try
            {
                //Get parameters needed to get an URL
                ProductSettings ProductSettings = GetProductSettings(interfaceLanguage, SelvivikId.Empty);
                ServiceMethods.SetServicesUrl(ProductSettings.ServerUrl);

                // The discipline byte stays 0 when the generic Empty discipline is passed, so no
                // discipline lookup is made in that case.
                byte discipline = 0;
                if (!disciplineId.Equals(SelvivikId.Empty))
                {
                    discipline = (byte)Languages.GetDisciplineIdFromCulture(BoDiscipline.GetLanguageForDiscipline(disciplineId));
                }

                byte language = (byte)Languages.GetLanguageIdFromCulture(interfaceLanguage);

                // This mirrors GetUrlOfTest: the test types are rejected with a hint to use the
                // other method, and each remaining type maps to exactly one ServiceMethods call
                // whose Uri is returned directly.
                switch (serviceType)
                {
                    case ServiceType.LevelTest:
                    case ServiceType.ProgressionTest:
                    case ServiceType.ProficiencyTest:
                        throw new BusinessException("BoProduct.GetUrl : Invalid serviceType : " + serviceType + "(Use GetUrlOfTest instead)");

                    case ServiceType.LiveSupport:
                        return ServiceMethods.GetUrlLiveSupport(discipline, language);

                    case ServiceType.EuroNews:
                        return ServiceMethods.GetUrlWeeklyLesson(discipline, language);

                    case ServiceType.OnlineRegistration:
                        return ServiceMethods.GetUrlOnlineRecord(discipline, language);

                    case ServiceType.OnlineFaqs:
                        return ServiceMethods.GetUrlOnlineFaq(discipline, language);

                    case ServiceType.OnlineStore:
                        return ServiceMethods.GetUrlOnlineStore(discipline, language);

                    default:
                        throw new BusinessException("BoProduct.GetUrl : Invalid serviceType : " + serviceType);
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
            finally
            {
                // Returning from inside the switch still runs this block, so the services URL is
                // released after each successful lookup as well as after failures.
                ServiceMethods.FreeServicesUrl();
            }
        }
    }
}
