/*
 * Runs business-process checks inside one AppDomain that ProductDomain builds for the whole test
 * class. Its constructor writes a configuration with MySQL settings, cache sections and the
 * connection string, puts the schema text into the domain's data, and creates and seeds the
 * product tables by a callback run in that domain. Each test hands a static method to Run, which
 * executes it in the domain and returns whatever that method passed to DataAccessDomain.Result.
 * Each assertion then compares a single string built inside the domain.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.Types;
using TellMeMore.Tests.DataAccess;
using TellMeMore.Tests.DataAccessCore;
using Xunit;

namespace TellMeMore.Tests.BusinessProcesses
{
    /// <summary>
    /// One AppDomain configured as the site is for the product settings (database, default product cache),
    /// with the product and activation tables taken from database/schema.sql.
    /// </summary>
    public sealed class ProductDomain : IDisposable
    {
        /// <summary>
        /// The product and activation tables, passed to LoadTables in this order before the seed
        /// rows go in.
        /// </summary>
        private static readonly string[] Tables =
        {
            "p_languages_alternatives", "t_products", "j_products_parameters", "j_products_parameters_localized", "j_products_activation",
        };

        /// <summary>
        /// The domain every job of this fixture runs in; only Dispose unloads it.
        /// </summary>
        public readonly AppDomain Domain;

        public ProductDomain()
        {
            // Both section handlers are named by assembly-qualified type, so the new domain's
            // configuration system loads them from the base directory that Domains.Create gives
            // it.
            const string settingsType = "Selvivik.TellMeMore.Cache.CacheSettingsSection, Selvivik.TellMeMore.Cache";
            const string providersType = "Selvivik.TellMeMore.Cache.Provider.Configuration.ProviderSection, Selvivik.TellMeMore.Cache";
            // A non-empty TMM_TEST_MYSQL wins; an unset or empty variable falls back to the local
            // default connection string.
            string cs = Environment.GetEnvironmentVariable(Domains.MySqlVariable);
            Domain = Domains.Create("businessprocesses",
                "<add key=\"DatabaseType\" value=\"MySql\"/><add key=\"ApplicationExecution\" value=\"DevMode\"/>",
                string.IsNullOrEmpty(cs) ? Domains.MySqlDefault : cs,
                "<section name=\"defaultProductCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"resourceCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"CacheProviderBase\" type=\"" + providersType + "\"/>",
                "<resourceCache cacheName=\"resourceCache\" cacheLocation=\"Local\" lifecycleMode=\"NoExpiration\" expirationTime=\"30\" checkCleanUpInterval=\"20\"/>" +
                "<defaultProductCache cacheName=\"defaultProductCache\" cacheLocation=\"Local\" lifecycleMode=\"NoExpiration\" expirationTime=\"30\" checkCleanUpInterval=\"20\"/>" +
                "<CacheProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.Cache.Access.Local, Selvivik.TellMeMore.Cache\"/></providers></CacheProviderBase>");
            // The schema text is stored in the new domain's data before the callback, so that code
            // running inside that domain can read it.
            Domain.SetData("schema", File.ReadAllText(DataAccessDomain.FindSchema()));
            // Tables are created and seeded once, when the fixture is built, not before each test.
            Domain.DoCallBack(CreateTables);
        }

        /// <summary>
        /// Runs inside the product domain: loads the tables, then seeds one default product, P1,
        /// whose MustActivate parameter is 1.
        /// </summary>
        private static void CreateTables()
        {
            DaSql sql = new DaSql();
            DataAccessDomain.LoadTables(sql, Tables);
            sql.Execute("INSERT INTO t_products (productID, product_code, course_name, default_product, content_version, activation_url, online_faqs_url, internet_site_url, update_url) " +
                        "VALUES ('P1', 'TMM', 'TellMeMore', 1, 1, 'http://127.0.0.1/activation', 'http://127.0.0.1/faq', 'http://127.0.0.1/', 'http://127.0.0.1/update')");
            sql.Execute("INSERT INTO j_products_parameters (productID, product_parameter_typeID, parameter_value) VALUES ('P1', 'MustActivate', 1)");
        }

        /// <summary>
        /// The job must leave a value of type T through DataAccessDomain.Result, or the cast in
        /// Domains.Run throws.
        /// </summary>
        public T Run<T>(CrossAppDomainDelegate job)
        {
            return Domains.Run<T>(Domain, job);
        }

        public void Dispose()
        {
            // Read before Unload, because an unloaded domain's setup can no longer be read.
            string config = Domain.SetupInformation.ConfigurationFile;
            AppDomain.Unload(Domain);
            File.Delete(config);
        }
    }

    /// <summary>
    /// Shares one ProductDomain among its tests through the xUnit class fixture, so the schema load
    /// and seeding happen once per class.
    /// </summary>
    public class BusinessProcessesTests : IClassFixture<ProductDomain>
    {
        private readonly ProductDomain _fixture;

        public BusinessProcessesTests(ProductDomain fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Tries to store a bad key; it keeps the exception message on refusal, or "stored" if no
        /// exception comes. It then reports four values joined by '|': whether the key checks, the
        /// refusal, whether the product counts as activated, and how many license numbers exist.
        /// </summary>
        private static void ActivateWithAWrongKey()
        {
            BpProductActivation activation = BpProductActivation.Instance;
            string refused;
            try
            {
                activation.SetActivationKey("ABCDE-12345", "WRONG-KEY");
                refused = "stored";
            }
            catch (BusinessException exception)
            {
                refused = exception.Message;
            }
            DataAccessDomain.Result(activation.CheckActivationKey("WRONG-KEY") + "|" + refused + "|" +
                                    activation.AlreadyActivated() + "|" + activation.GetLicenseNumbers().Count);
        }

        [Fact]
        public void AWrongActivationKeyIsRefusedAndNothingIsStored()
        {
            // Expected trace: CheckActivationKey gives False, SetActivationKey throws with "Wrong
            // licence number", AlreadyActivated stays False and no license number was stored, so
            // the count is 0.
            Assert.Equal("False|Wrong licence number|False|0", _fixture.Run<string>(ActivateWithAWrongKey));
        }

        /// <summary>
        /// Loads the tutor tables and makes tutors T1 (user U1) and T2 (user U2). It grants both
        /// the communication module option, then calls the BpTutors reads as U1.
        /// </summary>
        private static void ReadTutorOptions()
        {
            DaSql sql = new DaSql();
            DataAccessDomain.LoadTables(sql, new[] { "j_users_actors", "j_parameters_objects", "p_parameters" });
            sql.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES ('T1', 'U1', 'Tutor', 1), ('T2', 'U2', 'Tutor', 1)");
            sql.Execute("INSERT INTO p_parameters (parameter_zoneID, parameterID) VALUES ('ModulesAccessOptions', 'EnableCommunicationModuleAccess')");
            sql.Execute("INSERT INTO j_parameters_objects (parameterID, objectID) VALUES ('EnableCommunicationModuleAccess', 'T1'), ('EnableCommunicationModuleAccess', 'T2')");
            // The reads below run under this principal: user U1 in the Tutor role.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("U1"), new[] { "Tutor" });
            BpTutors tutors = BpTutors.Instance;
            SelvivikId own = new SelvivikId("U1"), other = new SelvivikId("U2");
            // The first read is U1's own option; each of the five others asks for U2's settings
            // and is expected to be refused.
            Func<object>[] reads =
            {
                () => tutors.GetModulesAccessOptions(own).EnableCommunicationModuleAccess,
                () => tutors.GetModulesAccessOptions(other), () => tutors.GetLearningPathManagementOptions(other),
                () => tutors.GetSpecificContentManagementOptions(other), () => tutors.GetContentAndPrintingParameters(other),
                () => tutors.GetTutorPupilTrackingParameters(other),
            };
            string result = string.Empty;
            // Each read is tried on its own, so a refusal adds its exception type's name and the
            // loop goes on. A success adds the value's text. Every entry ends with a comma.
            foreach (Func<object> read in reads)
            {
                try
                {
                    result += read() + ",";
                }
                catch (BusinessException exception)
                {
                    result += exception.GetType().Name + ",";
                }
            }
            DataAccessDomain.Result(result);
        }

        [Fact]
        public void ATutorReadsHisOwnOptionsButNotThoseOfAnotherTutor()
        {
            // Expected: "True," for U1's own communication option, then five
            // "EntityAccessDeniedException," entries, each with its own trailing comma.
            Assert.Equal("True," + string.Concat(System.Linq.Enumerable.Repeat("EntityAccessDeniedException,", 5)), _fixture.Run<string>(ReadTutorOptions));
        }
    }
}
