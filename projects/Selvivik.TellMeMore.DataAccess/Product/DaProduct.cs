/*
 * Reads and writes product settings kept in t_products, in the per-type table
 * j_products_parameters and in the per-discipline table j_products_parameters_localized, and lists
 * the documentation files of the default product. Loads run one joined query, fold its rows into
 * ProductSettingsData through ExecuteMapping, then fill the four per-discipline dictionaries with
 * a second query in GetProductLocalizedParameters. Add and Change write the product row first, may
 * move the default flag and reset the default-product caches, then write one parameter row per
 * ProductParameter value computed by GetParameterValue. Every method that queries opens its own
 * connection through the inherited DaTool helpers and closes it in finally. The default product
 * and its documentation are asked from Cache.Manager.DefaultProduct first and are only queried or
 * scanned on a miss.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Collections.ObjectModel;
using System.IO;

using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    /// <summary>
    /// Provides methods for dealing with product settings
    /// </summary>
    public sealed class DaProduct : DaTool, IDaProduct
    {
        #region -- Constants --
        //Insert product queries

        private const string INSERT = "INSERT INTO t_products(" +
            "productID, " +
            "product_code, " +
            "course_name, " +
            "level_listID, " +
            "default_product, " +
            "activation_url, " +
            "content_version, " +
            "online_faqs_url, " +
            "internet_site_url, " +
            "update_url) VALUES(@productID, @product_code, @course_name, @level_listID, @default_product, @activation_url, @content_version, @online_faqs_url, @internet_site_url, @update_url);";

        /// <summary>
        /// One row per product and parameter type. Add writes a row here for every ProductParameter
        /// value, including the four per-discipline types as a single 0/1 summary, and
        /// UPDATE_PARAMETERS later expects each of those rows to exist.
        /// </summary>
        private const string INSERT_PARAMETERS = "INSERT INTO j_products_parameters(productID, " +
            "product_parameter_typeID, " +
            "parameter_value) VALUES(@productID, @product_parameter_typeID, @parameter_value);";

        /// <summary>
        /// Like INSERT_PARAMETERS but also keyed by disciplineID, so one product can hold several
        /// rows of the same type, one for each discipline entry of ShowEuroNews, ShowLevelTest,
        /// ShowProficiencyTest or ShowProgressionTest.
        /// </summary>
        private const string INSERT_PARAMETERS_LOCALIZED = "INSERT INTO j_products_parameters_localized(productID, " +
            "product_parameter_typeID, " +
            "disciplineID, " +
            "parameter_value) VALUES(@productID, @product_parameter_typeID, @disciplineID, @parameter_value);";

        //Change product queries
        private const string CLEAR_DEFAULT = "UPDATE t_products SET default_product=0 WHERE default_product=1 AND productID<>@productID;";
        /// <summary>
        /// Paired with CLEAR_DEFAULT just above: DefineDefaultProduct runs the clear first, which
        /// resets the flag on every other product, then this statement sets it on the chosen one,
        /// leaving at most one product flagged when both succeed.
        /// </summary>
        private const string UPDATE_DEFAULT = "UPDATE t_products SET default_product=1 WHERE productID=@productID;";
        /// <summary>
        /// Touches only product code, level list and default flag; course name, the four URLs and
        /// content version keep the values written by INSERT, since Change has no statement that
        /// rewrites them.
        /// </summary>
        private const string UPDATE = "UPDATE t_products " +
            "SET " +
            "product_code = @product_code, " +
            "level_listID = @level_listID, " +
            "default_product = @default_product " +
            "WHERE productID = @productID";

        /// <summary>
        /// Updates an existing row only and never inserts; when the product has no row for the type
        /// the statement affects zero rows, which UpdateProductParameters turns into
        /// DataAccessRecordNotFoundException.
        /// </summary>
        private const string UPDATE_PARAMETERS = "UPDATE j_products_parameters SET parameter_value = @parameter_value " +
            "WHERE productID = @productID AND product_parameter_typeID = @product_parameter_typeID";

        //Selects
        private const string SELECT_ALL = "SELECT " +
            "P.online_faqs_url, " +
            "P.update_url, " +
            "P.internet_site_url, " +
            "P.activation_url, " +
            "P.content_version, " +
            "P.productID, " +
            "p.product_code, " +
            "P.course_name, " +
            "PP.product_parameter_typeID, " +
            "PP.parameter_value " +
            "FROM t_products P, j_products_parameters PP " +
            "WHERE P.productID = PP.productID ORDER BY P.productID";

        /// <summary>
        /// Like SELECT_ALL, an inner join on productID: a product with no row in
        /// j_products_parameters produces no rows at all, and every returned row repeats the
        /// product columns next to one parameter type and value, which is the shape ExecuteMapping
        /// expects.
        /// </summary>
        private const string SELECT = "SELECT " +
            "P.online_faqs_url, " +
            "P.update_url, " +
            "P.internet_site_url, " +
            "P.activation_url, " +
            "P.content_version, " +
            "P.productID, " +
            "p.product_code, " +
            "P.course_name, " +
            " " +
            "PP.product_parameter_typeID, " +
            "PP.parameter_value " +
            "FROM t_products P, j_products_parameters PP " +
            "WHERE P.productID = PP.productID AND P.productID = @productID";

        /// <summary>
        /// Returns the joined rows of every product whose default_product is 1, with no ORDER BY;
        /// LoadDefaultProduct keeps only the first product that ExecuteMapping builds from them.
        /// </summary>
        private const string SELECT_DEFAULT = "SELECT P.online_faqs_url, P.update_url, P.internet_site_url, P.activation_url, P.content_version, P.productID, p.product_code, P.course_name, PP.product_parameter_typeID, PP.parameter_value " +
            "FROM t_products P, j_products_parameters PP " +
            "WHERE P.productID = PP.productID AND P.default_product = 1";

        /// <summary>
        /// Read through ExecuteDataRow in GetDefaultProductId, which uses only the productID column
        /// of the row it gets back.
        /// </summary>
        private const string SELECT_DEFAULT_ID = "SELECT P.productID FROM t_products P WHERE P.default_product = 1";

        /// <summary>
        /// The per-discipline rows of one product sorted by type and then discipline;
        /// GetProductLocalizedParameters files each row by its type and discipline key, so its
        /// result does not depend on this order.
        /// </summary>
        private const string SELECT_LOCALIZED_PARAMETERS = "SELECT * FROM j_products_parameters_localized WHERE productID = @productID ORDER BY product_parameter_typeID, disciplineID";
        #endregion

        #region -- Constructors --
        /// <summary>
        /// The three constructors only forward to the matching DaTool base constructor; the
        /// connection helpers used by every query below (SelectAndOpenConnection, ExecuteDataView,
        /// ExecuteNonQuery, CloseDBConnection) come from that base.
        /// </summary>
        public DaProduct(bool needTransaction)
            : base(needTransaction)
        {
        }

        public DaProduct(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        public DaProduct()
        {
        }
        #endregion

        #region -- SQL Statements --
        /// <summary>
        /// Query the localized parameters of a product
        /// </summary>
        /// <returns>a query string</returns>
        private static string SelectLocalizedParametersQuery()
        {
            return SELECT_LOCALIZED_PARAMETERS;
        }
        /// <summary>
		/// Query data for all products
		/// </summary>
		/// <returns>a query string</returns>
		private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        /// <summary>
        /// Query by id
        /// </summary>
        /// <returns>a query string</returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// Query the default product
        /// </summary>
        /// <returns>a query string</returns>
        private static string SelectDefaultQuery()
        {
            return (SELECT_DEFAULT);
        }

        /// <summary>
        /// Query the Id of the default product
        /// </summary>
        /// <returns>a query string</returns>
        private static string SelectDefaultIdQuery()
        {
            return (SELECT_DEFAULT_ID);
        }
        /// <summary>
        /// Query to update a product
        /// </summary>
        /// <returns>a query string</returns>
        private static string UpdateQuery()
        {
            return UPDATE;
        }

        /// <summary>
        /// query to update a product parameter of the product
        /// </summary>
        /// <returns>the query</returns>
        private static string UpdateParametersQuery()
        {
            return UPDATE_PARAMETERS;
        }

        /// <summary>
        /// Query to insert a product
        /// </summary>
        /// <returns>a query string</returns>
        private static string InsertQuery()
        {
            return INSERT;
        }

        /// <summary>
        /// Query to insert a product parameter
        /// </summary>
        /// <returns>a query string</returns>
        private static string InsertParametersQuery()
        {
            return INSERT_PARAMETERS;
        }

        /// <summary>
        /// Query to insert a localized product parameter
        /// </summary>
        /// <returns>a query string</returns>
        private static string InsertParametersLanguageQuery()
        {
            return INSERT_PARAMETERS_LOCALIZED;
        }

        /// <summary>
        /// Query to clear the flag for defaut product
        /// </summary>
        /// <returns>a query string</returns>
        private static string ClearDefaultQuery()
        {
            return CLEAR_DEFAULT;
        }

        /// <summary>
        /// Query to set the flag for defaut product
        /// </summary>
        /// <returns>a query string</returns>
        private static string UpdateDefaultQuery()
        {
            return UPDATE_DEFAULT;
        }
        #endregion

        #region -- Data reader interface methods --

        /// <summary>
        /// Unimplemented inherited method
        /// </summary>
        /// <param name="objectId">the object's Id</param>
        /// <returns>Does not return anything</returns>
        ProductSettingsData IDaDataReader<ProductSettingsData>.LoadById(SelvivikId objectId)
        {
            // Throws DataAccessException on every call; products are loaded through
            // IDaProduct.LoadById, which also takes the list of required languages.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Unimplemented inherited method
        /// </summary>
        /// <returns>Does not return anything.</returns>
        Collection<ProductSettingsData> IDaDataReader<ProductSettingsData>.SelectAll()
        {
            // Throws DataAccessException on every call; IDaProduct.SelectAll returns the products
            // instead.
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region -- Data access interface methods --
        /// <summary>
        /// All four IDaDataAccess members throw DataAccessException on every call; writes go
        /// through IDaProduct.Add and IDaProduct.Change, which take the product id, code, level
        /// list and default flag as separate arguments next to the settings object.
        /// </summary>
        void IDaDataAccess<ProductSettingsData>.Add(ProductSettingsData myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<ProductSettingsData>.Add(Collection<ProductSettingsData> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<ProductSettingsData>.Change(ProductSettingsData product)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<ProductSettingsData>.Delete(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region -- Private local methods --
        /// <summary>Executes the Mapping of the dataView results into product settings objects</summary>
        /// <param name="dv">Select's DataView</param>
        /// <returns> a collection of ProductSettingsData</returns>
        private static Collection<ProductSettingsData> ExecuteMapping(DataView dv)
        {
            // Folds joined rows into one ProductSettingsData per run of equal productID values:
            // product columns come from the first row of a run, and every row sets the single
            // property named by its parameter type. Example: rows (P1, ShowOptions), (P1,
            // MustActivate), (P2, ShowOptions) give two products, P1 with two flags set and P2
            // with one; an id that reappears after a different id starts a separate third
            // instance.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<ProductSettingsData> result = new Collection<ProductSettingsData>();
            try
            {
                // A null view, table or row collection returns an empty collection instead of
                // throwing, and a table with zero rows does the same because toMap stays null.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
                {
                    // lastProductId stays null until the first row is read, which is what routes
                    // that row into the branch creating the first instance.
                    string lastProductId = null;
                    ProductSettingsData toMap = null;
                    foreach (DataRow dataRow in dv.Table.Rows)
                    {
                        // Check if we should add a new instance of ProductSettingsData.
                        string currentProductID = dataRow["productID"].ToString();
                        // The first row starts the first product; products started later are
                        // created in the else branch below with the same product fields.
                        if (string.IsNullOrEmpty(lastProductId))
                        {
                            toMap = new ProductSettingsData();
                            toMap.ProductName = dataRow["product_code"].ToString();

                            // The Uri constructor throws when activation_url is empty or not an
                            // absolute URI, so every mapped product needs a valid activation
                            // URL.
                            toMap.ServerUrl = new Uri(dataRow["activation_url"].ToString());
                            // Content version arrives as text and is converted with
                            // DaTool.GetIntValue, the same conversion used for
                            // MaximumProficiencyTestAttempt further down.
                            toMap.ContentVersion = DaTool.GetIntValue(dataRow["content_version"].ToString());
                            toMap.CourseName = dataRow["course_name"].ToString();
                            toMap.InternetSiteUrl = dataRow["internet_site_url"].ToString();
                            // ShowInternetSite is only seeded from whether the URL is present; a
                            // ShowInternetSite parameter row in the same run overwrites it in the
                            // switch below, so the stored parameter wins whenever it exists.
                            if (string.IsNullOrEmpty(toMap.InternetSiteUrl))
                            {
                                toMap.ShowInternetSite = false;
                            }
                            else
                            {
                                toMap.ShowInternetSite = true;
                            }
                            toMap.OnlineFaqsUrl = dataRow["online_faqs_url"].ToString();
                            toMap.UpdateUrl = dataRow["update_url"].ToString();
                            lastProductId = currentProductID;
                        }
                        else
                        {
                            // Rows arrive grouped by productID (SELECT_ALL orders them by it), so
                            // a new id starts the next product.
                            if (lastProductId != currentProductID)
                            {
                                // The finished product is added only when the id changes; the
                                // product of the last run is never followed by a change and is
                                // added after the loop instead.
                                result.Add(toMap);
                                toMap = new ProductSettingsData();
                                toMap.ProductName = dataRow["product_code"].ToString();
                                toMap.CourseName = dataRow["course_name"].ToString();
                                toMap.ServerUrl = new Uri(dataRow["activation_url"].ToString());
                                toMap.ContentVersion = DaTool.GetIntValue(dataRow["content_version"].ToString());
                                toMap.InternetSiteUrl = dataRow["internet_site_url"].ToString();
                                // Same rule as for the first product: ShowInternetSite starts true
                                // only for a non-empty internet_site_url, until a parameter row
                                // overrides it.
                                toMap.ShowInternetSite = !string.IsNullOrEmpty(toMap.InternetSiteUrl);
                                toMap.OnlineFaqsUrl = dataRow["online_faqs_url"].ToString();
                                toMap.UpdateUrl = dataRow["update_url"].ToString();
                                lastProductId = currentProductID;
                            }
                        }

                        // Runs for every row, including the one that just started a product, so
                        // each row contributes exactly one parameter to the current instance.
                        string product_parameter_typeID = dataRow["product_parameter_typeID"].ToString();
                        string parameter_value = dataRow["parameter_value"].ToString();
                        ProductParameter typeEnum = DaTool.StringToEnum<ProductParameter>(product_parameter_typeID, true);
                        // There is no default branch: types not listed here, such as the four
                        // per-discipline summaries that Add also writes into
                        // j_products_parameters, leave the product untouched; their full values
                        // are read by GetProductLocalizedParameters.
                        switch (typeEnum)
                        {
                            case ProductParameter.EnableDiscoveryMode:
                                toMap.EnableDiscoveryMode = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLiveSupport:
                                toMap.ShowLiveSupport = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowOnlineFaqs:
                                toMap.ShowOnlineFaqs = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowInternetSite:
                                toMap.ShowInternetSite = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowUpdateUrl:
                                toMap.ShowUpdateSite = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowAudioExport:
                                toMap.ShowAudioExport = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowPdaExport:
                                toMap.ShowPdaExport = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLibraryGrammar:
                                toMap.ShowLibraryGrammar = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLibraryGlossary:
                                toMap.ShowLibraryGlossary = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLibraryConjugatedVerbs:
                                toMap.ShowLibraryConjugatedVerbs = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLibraryCulture:
                                toMap.ShowLibraryCulture = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowLibraryMaps:
                                toMap.ShowLibraryMaps = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowOptions:
                                toMap.ShowOptions = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.FreeModeAvailable:
                                toMap.FreeModeIsAvailable = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.GuidedModeAvailable:
                                toMap.GuidedModeIsAvailable = DaTool.TrueOrFalse(parameter_value);
                                break;
                            // The only numeric parameter: its stored value is read with
                            // GetIntValue, while every other case converts the stored value to a
                            // flag with DaTool.TrueOrFalse.
                            case ProductParameter.MaximumProficiencyTestAttempt:
                                toMap.MaximumProficiencyTestAttempt = DaTool.GetIntValue(parameter_value);
                                break;
                            case ProductParameter.MustActivate:
                                toMap.MustActivate = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowOnlineRegistration:
                                toMap.ShowOnlineRegistration = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowSynthesis:
                                toMap.ShowSynthesis = DaTool.TrueOrFalse(parameter_value);
                                break;
                            case ProductParameter.ShowOnlineStore:
                                toMap.ShowOnlineStore = DaTool.TrueOrFalse(parameter_value);
                                break;
                        }
                    }
                    // toMap is null only when no row was read; otherwise this adds the product of
                    // the last run, which the in-loop add never reaches.
                    if (toMap != null)
                    {
                        result.Add(toMap);
                    }
                }
            }
            catch (DataAccessException)
            {
                // Data-access exceptions leave unchanged and other exceptions, for example from
                // the Uri constructor, also leave unwrapped; the calling method's own catch
                // clauses turn them into DataAccessException.
                throw;
            }
            return result;
        }

        private void GetProductLocalizedParameters(ProductSettingsData product, SelvivikId productId)
        {
            // Fills the per-discipline dictionaries of an already mapped product from its
            // localized rows. Each dictionary is created only when the first row of its type
            // arrives, so a type with no rows leaves that property as it was, and rows of any
            // other type are ignored.
            LogDAFactory.Current.Debug("Starting GetProductLocalizedParameters");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, SelectLocalizedParametersQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));

                    DataView dataView = ExecuteDataView(command);

                    // An empty result is normal here: the product keeps its dictionaries untouched
                    // and no exception is raised, so a product without localized rows still loads.
                    if (!DaTool.IsDataViewEmpty(dataView))
                    {
                        foreach (DataRow dataRow in dataView.Table.Rows)
                        {
                            ProductParameter typeEnum = DaTool.StringToEnum<ProductParameter>(dataRow["product_parameter_typeID"].ToString(), true);
                            switch (typeEnum)
                            {
                                case ProductParameter.ShowEuroNews:
                                    if (product.ShowEuroNews == null)
                                    {
                                        product.ShowEuroNews = new SerializableDictionary<SelvivikId, bool>();
                                    }
                                    // The key is a SelvivikId built from disciplineID and the
                                    // value is the stored flag as converted by DaTool.TrueOrFalse;
                                    // the same three steps repeat for the other three types below,
                                    // each filling its own dictionary.
                                    product.ShowEuroNews.Add(new SelvivikId(dataRow["disciplineID"].ToString()), DaTool.TrueOrFalse(dataRow["parameter_value"].ToString()));
                                    break;
                                case ProductParameter.ShowLevelTest:
                                    if (product.ShowLevelTest == null)
                                    {
                                        product.ShowLevelTest = new SerializableDictionary<SelvivikId, bool>();
                                    }
                                    product.ShowLevelTest.Add(new SelvivikId(dataRow["disciplineID"].ToString()), DaTool.TrueOrFalse(dataRow["parameter_value"].ToString()));
                                    break;
                                case ProductParameter.ShowProficiencyTest:
                                    if (product.ShowProficiencyTest == null)
                                    {
                                        product.ShowProficiencyTest = new SerializableDictionary<SelvivikId, bool>();
                                    }
                                    product.ShowProficiencyTest.Add(new SelvivikId(dataRow["disciplineID"].ToString()), DaTool.TrueOrFalse(dataRow["parameter_value"].ToString()));
                                    break;
                                case ProductParameter.ShowProgressionTest:
                                    if (product.ShowProgressionTest == null)
                                    {
                                        product.ShowProgressionTest = new SerializableDictionary<SelvivikId, bool>();
                                    }
                                    product.ShowProgressionTest.Add(new SelvivikId(dataRow["disciplineID"].ToString()), DaTool.TrueOrFalse(dataRow["parameter_value"].ToString()));
                                    break;
                            }
                        }
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The typed data-access exceptions are rethrown as they are, while anything else
                // is wrapped in a DataAccessException naming the method with the original as inner
                // exception; every database method below uses the same chain.
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing GetProductLocalizedParameters", exception);
            }
            finally
            {
                // Runs on success and on failure alike; connection is still null here when
                // SelectAndOpenConnection itself threw.
                LogDAFactory.Current.Debug("Ending GetProductLocalizedParameters");
                CloseDBConnection(connection);
            }
        }

        private void AddProductParameters(SelvivikId productId, string parameterName, int parameterValue)
        {
            // Inserts one row into j_products_parameters for a parameter given by its enum name;
            // the statement must affect exactly one row, and any other count raises
            // DataAccessRecordNotFoundException, which the catch chain passes on unchanged.
            LogDAFactory.Current.Debug("Starting AddProductParameters, parameterName " + parameterName);
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, InsertParametersQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));
                    command.Parameters.Add(DaTool.BuildSqlParameter("product_parameter_typeID", DbType.String, parameterName));
                    command.Parameters.Add(DaTool.BuildSqlParameter("parameter_value", DbType.Int32, parameterValue));
                    // ExecuteNonQuery returns the affected row count; exactly one inserted row is
                    // the only accepted result.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to add parameter " + parameterName + " of product " + productId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing AddProductParameters", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending AddProductParameters");
                CloseDBConnection(connection);
            }
        }
        private void AddProductParameters(SelvivikId productId, string parameterName, string disciplineId, int parameterValue)
        {
            // Per-discipline overload used by Add: inserts one localized row for one discipline
            // entry, with the same single-row check and the same exception handling as the
            // overload above.
            LogDAFactory.Current.Debug("Starting AddProductParameters, parameterName " + parameterName + " for discipline "+disciplineId);
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, InsertParametersLanguageQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));
                    command.Parameters.Add(DaTool.BuildSqlParameter("product_parameter_typeID", DbType.String, parameterName));
                    command.Parameters.Add(DaTool.BuildSqlParameter("parameter_value", DbType.Int32, parameterValue));
                    command.Parameters.Add(DaTool.BuildSqlParameter("disciplineID", DbType.String, disciplineId));
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to add parameter " + parameterName + " with discipline " + disciplineId + " of product " + productId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing AddProductParameters", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending AddProductParameters");
                CloseDBConnection(connection);
            }
        }
        private void UpdateProductParameters(SelvivikId productId, string parameterName, int parameterValue)
        {
            // Rewrites the value of one existing parameter row. Zero affected rows, as for a type
            // that was never inserted, raise DataAccessRecordNotFoundException; because Change
            // calls this once per enum value, each on its own connection, the updates for values
            // handled earlier in the loop have already been executed when that happens.
            LogDAFactory.Current.Debug("Starting UpdateProductParameters, parameterName " + parameterName);
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, UpdateParametersQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));
                    command.Parameters.Add(DaTool.BuildSqlParameter("product_parameter_typeID", DbType.String, parameterName));
                    command.Parameters.Add(DaTool.BuildSqlParameter("parameter_value", DbType.Int32, parameterValue));
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to update parameter " + parameterName + " of product " + productId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing UpdateProductParameters", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending UpdateProductParameters");
                CloseDBConnection(connection);
            }
        }
        private void DefineDefaultProduct(SelvivikId productId)
        {
            // Runs two statements on one connection in a fixed order, clearing the flag on the
            // other products and then setting it on this one. The clear's count is ignored, since
            // zero rows is normal when no other product is default; the set must touch exactly one
            // row. Example: A is default, B is not; DefineDefaultProduct(B) clears A (one row) and
            // sets B (one row). An unknown id throws after the clear has already been executed.
            LogDAFactory.Current.Debug("Starting DefineDefaultProduct");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, ClearDefaultQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));
                    ExecuteNonQuery(command);
                }
                using (DbCommand command = DaTool.DefineQuery(connection, UpdateDefaultQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productId", DbType.String, productId.ToString()));
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to set product " + productId + " as  default.");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing DefineDefaultProduct", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DefineDefaultProduct");
                CloseDBConnection(connection);
            }
        }
        private int GetParameterValue(ProductSettingsData product, ProductParameter parameter)
        {
            // Gives the integer written to parameter_value: flags go through DaTool.TrueOrFalse,
            // MaximumProficiencyTestAttempt is stored as is, and each per-discipline type
            // collapses to 1 when any discipline entry is true, else 0. Any enum value without a
            // case stays 0.
            int result = 0;
            switch (parameter)
            {
                case ProductParameter.FreeModeAvailable:
                    result = DaTool.TrueOrFalse(product.FreeModeIsAvailable);
                    break;
                case ProductParameter.GuidedModeAvailable:
                    result = DaTool.TrueOrFalse(product.GuidedModeIsAvailable);
                    break;
                case ProductParameter.MaximumProficiencyTestAttempt:
                    result = product.MaximumProficiencyTestAttempt;
                    break;
                case ProductParameter.MustActivate:
                    result = DaTool.TrueOrFalse(product.MustActivate);
                    break;
                case ProductParameter.ShowOnlineRegistration:
                    result = DaTool.TrueOrFalse(product.ShowOnlineRegistration);
                    break;
                case ProductParameter.ShowSynthesis:
                    result = DaTool.TrueOrFalse(product.ShowSynthesis);
                    break;
                case ProductParameter.EnableDiscoveryMode:
                    result = DaTool.TrueOrFalse(product.EnableDiscoveryMode);
                    break;
                case ProductParameter.ShowLiveSupport:
                    result = DaTool.TrueOrFalse(product.ShowLiveSupport);
                    break;
                case ProductParameter.ShowOnlineFaqs:
                    result = DaTool.TrueOrFalse(product.ShowOnlineFaqs);
                    break;
                case ProductParameter.ShowInternetSite:
                    result = DaTool.TrueOrFalse(product.ShowInternetSite);
                    break;
                case ProductParameter.ShowAudioExport:
                    result = DaTool.TrueOrFalse(product.ShowAudioExport);
                    break;
                case ProductParameter.ShowPdaExport:
                    result = DaTool.TrueOrFalse(product.ShowPdaExport);
                    break;
                case ProductParameter.ShowLibraryGrammar:
                    result = DaTool.TrueOrFalse(product.ShowLibraryGrammar);
                    break;
                case ProductParameter.ShowLibraryGlossary:
                    result = DaTool.TrueOrFalse(product.ShowLibraryGlossary);
                    break;
                case ProductParameter.ShowLibraryConjugatedVerbs:
                    result = DaTool.TrueOrFalse(product.ShowLibraryConjugatedVerbs);
                    break;
                case ProductParameter.ShowLibraryCulture:
                    result = DaTool.TrueOrFalse(product.ShowLibraryCulture);
                    break;
                case ProductParameter.ShowLibraryMaps:
                    result = DaTool.TrueOrFalse(product.ShowLibraryMaps);
                    break;
                case ProductParameter.ShowOptions:
                    result = DaTool.TrueOrFalse(product.ShowOptions);
                    break;
                case ProductParameter.ShowUpdateUrl:
                    result = DaTool.TrueOrFalse(product.ShowUpdateSite);
                    break;
                case ProductParameter.ShowEuroNews:
                    // Example: ShowEuroNews {X: false, Y: true} reaches Y, sets 1 and the inner
                    // break leaves the foreach, while the outer break leaves the switch; a null or
                    // all-false dictionary keeps 0.
                    if (product.ShowEuroNews != null)
                    {
                        foreach (KeyValuePair<SelvivikId, bool> value in product.ShowEuroNews)
                        {
                            if (value.Value)
                            {
                                result = 1;
                                break;
                            }
                        }
                    }
                    break;
                case ProductParameter.ShowLevelTest:
                    if (product.ShowLevelTest != null)
                    {
                        foreach (KeyValuePair<SelvivikId, bool> value in product.ShowLevelTest)
                        {
                            if (value.Value)
                            {
                                result = 1;
                                break;
                            }
                        }
                    }
                    break;
                case ProductParameter.ShowProficiencyTest:
                    if (product.ShowProficiencyTest != null)
                    {
                        foreach (KeyValuePair<SelvivikId, bool> value in product.ShowProficiencyTest)
                        {
                            if (value.Value)
                            {
                                result = 1;
                                break;
                            }
                        }
                    }
                    break;
                case ProductParameter.ShowProgressionTest:
                    if (product.ShowProgressionTest != null)
                    {
                        foreach (KeyValuePair<SelvivikId, bool> value in product.ShowProgressionTest)
                        {
                            if (value.Value)
                            {
                                result = 1;
                                break;
                            }
                        }
                    }
                    break;
                case ProductParameter.ShowOnlineStore:
                    result = DaTool.TrueOrFalse(product.ShowOnlineStore);
                    break;
            }

            return result;
        }
        /// <summary>
        /// Use the fileName to retreive the Document type and culture name if necessary
        /// </summary>
        /// <param name="fileInfo">the fileInfo to process</param>
        /// <param name="cultureName">the cultureName</param>
        /// <returns>the documentation type of the file. "-1" if the file is not from a known type</returns>
        private DocumentationType GetDocumentationType(FileInfo fileInfo, out string cultureName)
        {
            // Classifies a documentation file by its name prefix, compared case-insensitively, and
            // reads the three characters right after the prefix as the language code. Example:
            // "QSG_abc.pdf" gives QuickStartGuide with code "abc", which is then converted to
            // cultureName.
            cultureName = null;
            // (DocumentationType)(-1) marks an unrecognised file; GetProductDocumentation skips
            // any result whose integer value is negative.
            DocumentationType documentTypeResult = (DocumentationType)(-1);
            int cultureNameStart = -1;
            // The code length is fixed at three characters, both after a prefix and at the start
            // of a guided-tour file name.
            int cultureNameLength = 3;
            string cultureCode = null;

            string fileName = fileInfo.Name;

            if (fileName.StartsWith("EQ_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "EQ_".Length;
                documentTypeResult = DocumentationType.CouncilOfEuropeEquivalences;
            }
            else if (fileName.StartsWith("CRED_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "CRED_".Length;
                documentTypeResult = DocumentationType.Credits;
            }
            else if (fileName.StartsWith("WR_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "WR_".Length;
                documentTypeResult = DocumentationType.Guarantee;
            }
            else if (fileName.StartsWith("PDA_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "PDA_".Length;
                documentTypeResult = DocumentationType.HelpOnPdaExport;
            }
            else if (fileName.StartsWith("RECO_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "RECO_".Length;
                documentTypeResult = DocumentationType.HelpOnSpeechRecognition;
            }
            else if (fileName.StartsWith("KEY_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "KEY_".Length;
                documentTypeResult = DocumentationType.HowToGetMyActivationKey;
            }
            else if (fileName.StartsWith("ML_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "ML_".Length;
                documentTypeResult = DocumentationType.LegalInformation;
            }
            else if (fileName.StartsWith("QSG_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "QSG_".Length;
                documentTypeResult = DocumentationType.QuickStartGuide;
            }
            else if (fileName.StartsWith("LC_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "LC_".Length;
                documentTypeResult = DocumentationType.EndUserLicenseAgreement;
            }
            else if (fileName.StartsWith("LCG_", StringComparison.OrdinalIgnoreCase))
            {
                // "LCG_" names do not start with "LC_" because their third character differs, so
                // they reach this branch; both prefixes map to EndUserLicenseAgreement.
                cultureNameStart = "LCG_".Length;
                documentTypeResult = DocumentationType.EndUserLicenseAgreement;
            }
            else if (fileName.StartsWith("QM_", StringComparison.OrdinalIgnoreCase))
            {
                cultureNameStart = "QM_".Length;
                documentTypeResult = DocumentationType.RegistrationForm;
            }

            if (cultureNameStart >= 0)
            {
                // A name shorter than its prefix plus three characters makes Substring throw
                // ArgumentOutOfRangeException, which is none of the IO or cache exceptions that
                // GetProductDocumentation catches.
                cultureCode = fileInfo.Name.Substring(cultureNameStart, cultureNameLength);
            }
            else
            {
                // Only names with none of the prefixes get here: .SWF and .EXE in any letter case
                // become GuidedTour with the first three characters as code; any other extension
                // keeps -1 and leaves cultureName null.
                switch (fileInfo.Extension.ToUpper(CultureInfo.InvariantCulture))
                {
                    case ".SWF":
                    case ".EXE":
                        documentTypeResult = DocumentationType.GuidedTour;
                        cultureCode = fileInfo.Name.Substring(0, cultureNameLength);
                        break;
                }
            }
            if (cultureCode != null)
            {
                // The three-letter code goes through Languages.GetCultureFromLanguageCode, and the
                // caller checks the returned name for null or empty before using it as a
                // dictionary key.
                cultureName = Languages.GetCultureFromLanguageCode(cultureCode);
            }
            return documentTypeResult;
        }

        #endregion

        #region -- IDaProduct --
        SelvivikId IDaProduct.GetDefaultProductId()
        {
            // Returns the productID of the row ExecuteDataRow gives back for the default-flag
            // query, or throws DataAccessRecordNotFoundException; no path returns null.
            LogDAFactory.Current.Debug("Starting GetDefaultProductId");
            SelvivikId result = null;
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, SelectDefaultIdQuery()))
                {
                    LogDAFactory.Current.Debug("Add db execution of GetDefaultProductId");
                    DataRow fields = ExecuteDataRow(command);
                    // A null row or a row with no columns means no default product is recorded,
                    // which is reported as not found rather than returned as null.
                    if ((fields != null) && (fields.ItemArray.Length > 0))
                    {
                        result = new SelvivikId(fields["productID"].ToString());
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get the id of default product");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing GetDefaultProductId", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending GetDefaultProductId");
                CloseDBConnection(connection);
            }
            return result;
        }

        ProductSettingsData IDaProduct.LoadById(SelvivikId productId, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Starting IDaProduct.LoadById for product "+productId.ToString());
            // The fresh instance is only a starting value: it is replaced by the mapped product on
            // success, and the not-found path throws, so it is never handed back empty.
            ProductSettingsData result = new ProductSettingsData();
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DaTool.DefineQuery(connection, SelectQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productID", DbType.String, productId.ToString()));
                    LogDAFactory.Current.Debug("Add db execution of the Load by Id");
                    DataView dataView = ExecuteDataView(command);
                    if (!DaTool.IsDataViewEmpty(dataView))
                    {
                        // The query filters on one productID, so every row shares that id and
                        // ExecuteMapping builds one product; the non-empty check guarantees index
                        // 0 exists. Localized values are then loaded through a second connection.
                        result = ExecuteMapping(dataView)[0];
                        GetProductLocalizedParameters(result, productId);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get the product information for product " + productId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaProduct.LoadById for product " + productId.ToString(), exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaProduct.LoadById");
                CloseDBConnection(connection);
            }
            return result;
        }
        /// <summary>
        /// Loads the default product from DB or cache.
        /// </summary>
        /// <param name="requiredLanguages">The required languages.</param>
        /// <returns><see cref="ProductSettingsData" /> instance of the default product</returns>
        ProductSettingsData IDaProduct.LoadDefaultProduct(Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Starting IDaProduct.LoadDefaultProduct");
            // Cache first: only when the cache returns null is the database queried, and an
            // existing cache entry is returned without any connection being opened.
            ProductSettingsData result = new ProductSettingsData();
            DbConnection connection = null;
            try
            {
                result = Cache.Manager.DefaultProduct.GetDefaultProduct(requiredLanguages);

                // On a miss the product is mapped, given its localized values, stored in the cache
                // and then read back through the cache with requiredLanguages, so both paths
                // return what the cache gives; if that second read returns null, null is returned.
                if (result == null)
                {
                    SelvivikId productId = null;
                    connection = SelectAndOpenConnection();
                    using (DbCommand command = DaTool.DefineQuery(connection, SelectDefaultQuery()))
                    {
                        LogDAFactory.Current.Debug("Add db execution of IDaProduct.LoadDefaultProduct");
                        DataView dataView = ExecuteDataView(command);
                        if (!DaTool.IsDataViewEmpty(dataView))
                        {
                            // The id comes from the first row, which is also the first row of the
                            // first mapped product, so the localized values are loaded for the
                            // same product taken from index 0.
                            productId = new SelvivikId(dataView.Table.Rows[0]["productID"].ToString());
                            result = ExecuteMapping(dataView)[0];
                            GetProductLocalizedParameters(result, productId);
                            Cache.Manager.DefaultProduct.AddDefaultProduct(result);
                            result = Cache.Manager.DefaultProduct.GetDefaultProduct(requiredLanguages);
                        }
                        else
                        {
                            throw new DataAccessRecordNotFoundException("Unable to get the default product");
                        }
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (CacheException ex)
            {
                throw new DataAccessException("Error while accessing to the Cache of the Default Product.", ex);
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaProduct.LoadDefaultProduct", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaProduct.LoadDefaultProduct");
                CloseDBConnection(connection);
            }
            return result;
        }

        Collection<ProductSettingsData> IDaProduct.SelectAll(Collection<string> requiredLanguages)
        {
            // Returns every product that has at least one parameter row; a null view is reported
            // as not found, while a view with no rows yields an empty collection through
            // ExecuteMapping.
            LogDAFactory.Current.Debug("Starting IDaProduct.LoadDefaultProduct");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, SelectAllQuery()))
                {
                    LogDAFactory.Current.Debug("Add db execution of IDaProduct.LoadDefaultProduct");
                    DataView dataView = ExecuteDataView(command);
                    if (dataView != null)
                    {
                        // Returning from inside the using and try blocks still disposes the
                        // command and runs the finally block, so the connection is closed here as
                        // well.
                        return ExecuteMapping(dataView);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get all the products.");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaProduct.LoadDefaultProduct", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaProduct.LoadDefaultProduct");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Writes a new product in order: the product row, then the default flag and cache resets
        /// when asked for, then one summary parameter row for every ProductParameter value, then
        /// one localized row per discipline entry. Each step runs on its own connection, so a
        /// failure part way leaves the rows written before it in place.
        /// </summary>
        void IDaProduct.Add(SelvivikId productId, string productCode, SelvivikId levelListId, bool isDefault, ProductSettingsData product, bool resetCache)
        {
            LogDAFactory.Current.Debug("Starting IDaProduct.Add");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, InsertQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productID", DbType.String, productId.ToString()));
                    command.Parameters.Add(DaTool.BuildSqlParameter("product_code", DbType.String, productCode));
                    command.Parameters.Add(DaTool.BuildSqlParameter("course_name", DbType.String, product.CourseName));
                    command.Parameters.Add(DaTool.BuildSqlParameter("level_listID", DbType.String, levelListId.ToString()));
                    // The bool is converted by DaTool.TrueOrFalse and sent as UInt16, so the
                    // inserted row carries the requested flag even when resetCache is false.
                    command.Parameters.Add(DaTool.BuildSqlParameter("default_product", DbType.UInt16, DaTool.TrueOrFalse(isDefault)));
                    // ServerUrl must be set: a null Uri makes this line throw, and the exception
                    // is wrapped in DataAccessException by the last catch clause.
                    command.Parameters.Add(DaTool.BuildSqlParameter("activation_url", DbType.String, product.ServerUrl.AbsoluteUri));
                    command.Parameters.Add(DaTool.BuildSqlParameter("content_version", DbType.Int32, product.ContentVersion));
                    command.Parameters.Add(DaTool.BuildSqlParameter("online_faqs_url", DbType.String, product.OnlineFaqsUrl));
                    command.Parameters.Add(DaTool.BuildSqlParameter("internet_site_url", DbType.String, product.InternetSiteUrl));
                    command.Parameters.Add(DaTool.BuildSqlParameter("update_url", DbType.String, product.UpdateUrl));
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to add product " + productId.ToString());
                    }
                }
                // Only resetCache and isDefault together clear the other products' flags and reset
                // both default-product caches; with resetCache false a default product is inserted
                // flagged while any earlier default keeps its flag as well.
                if (resetCache)
                {
                    if (isDefault)
                    {
                        DefineDefaultProduct(productId);
                        Cache.Manager.DefaultProduct.ResetDefaultProductCache();
                        Cache.Manager.DefaultProduct.ResetDefaultProductDocumentationCache();
                    }
                }

                // Every enum value gets a row, the four per-discipline types included as their 0/1
                // summary, so later calls to Change find a row to update for each value.
                foreach (ProductParameter parameter in Enum.GetValues(typeof(ProductParameter)))
                {
                    int value = GetParameterValue(product, parameter);
                    AddProductParameters(productId, parameter.ToString(), value);
                }
                // Each discipline entry becomes its own localized row with 1 for true and 0 for
                // false; example: ShowLevelTest {D1: true, D2: false} inserts two rows, valued 1
                // and 0. Null or empty dictionaries insert nothing.
                int localizedValue = 0;
                if ((product.ShowEuroNews != null) && (product.ShowEuroNews.Count > 0))
                {
                    foreach (var value in product.ShowEuroNews)
                    {
                        localizedValue = 0;
                        if (value.Value)
                        {
                            localizedValue = 1;
                        }

                        AddProductParameters(productId, ProductParameter.ShowEuroNews.ToString(), value.Key.ToString(), localizedValue);
                    }
                }
                if ((product.ShowLevelTest != null) && (product.ShowLevelTest.Count > 0))
                {
                    foreach (var value in product.ShowLevelTest)
                    {
                        localizedValue = 0;
                        if (value.Value)
                        {
                            localizedValue = 1;
                        }
                        AddProductParameters(productId, ProductParameter.ShowLevelTest.ToString(), value.Key.ToString(), localizedValue);
                    }
                }
                if ((product.ShowProficiencyTest != null) && (product.ShowProficiencyTest.Count > 0))
                {
                    foreach (var value in product.ShowProficiencyTest)
                    {
                        localizedValue = 0;
                        if (value.Value)
                        {
                            localizedValue = 1;
                        }
                        AddProductParameters(productId, ProductParameter.ShowProficiencyTest.ToString(), value.Key.ToString(), localizedValue);
                    }
                }
                if ((product.ShowProgressionTest != null) && (product.ShowProgressionTest.Count > 0))
                {
                    foreach (var value in product.ShowProgressionTest)
                    {
                        localizedValue = 0;
                        if (value.Value)
                        {
                            localizedValue = 1;
                        }

                        AddProductParameters(productId, ProductParameter.ShowProgressionTest.ToString(), value.Key.ToString(), localizedValue);
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (CacheException ex)
            {
                throw new DataAccessException("Exception while accessing to the Default Product Cache.", ex);
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaProduct.Add", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaProduct.Add");
                CloseDBConnection(connection);
            }
        }

        void IDaProduct.Change(SelvivikId productId, string productCode, SelvivikId levelListId, bool isDefault, ProductSettingsData product)
        {
            // Updates the product row, moves the default flag when isDefault is true, then
            // rewrites every summary parameter row; course name, URLs, content version and the
            // localized rows are not written here.
            LogDAFactory.Current.Debug("Starting IDaProduct.Change");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DaTool.DefineQuery(connection, UpdateQuery()))
                {
                    command.Parameters.Add(DaTool.BuildSqlParameter("productID", DbType.String, productId.ToString()));
                    command.Parameters.Add(DaTool.BuildSqlParameter("product_code", DbType.String, productCode));
                    command.Parameters.Add(DaTool.BuildSqlParameter("level_listID", DbType.String, levelListId));
                    command.Parameters.Add(DaTool.BuildSqlParameter("default_product", DbType.UInt16, DaTool.TrueOrFalse(isDefault)));
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to change product " + productId.ToString());
                    }
                }
                // With isDefault false only this product's flag is written as 0, and neither the
                // other products nor the caches are touched.
                if(isDefault)
                {
                    DefineDefaultProduct(productId);
                    Cache.Manager.DefaultProduct.ResetDefaultProductCache();
                    Cache.Manager.DefaultProduct.ResetDefaultProductDocumentationCache();
                }
                // Each enum value must already have a row, as written by Add; the first missing
                // one stops the loop with DataAccessRecordNotFoundException.
                foreach (ProductParameter parameter in Enum.GetValues(typeof(ProductParameter)))
                {
                    int value = GetParameterValue(product, parameter);
                    UpdateProductParameters(productId, parameter.ToString(), value);
                }

            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (CacheException ex)
            {
                throw new DataAccessException("Exception while accessing to the Default Product Cache.", ex);
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaProduct.Change", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaProduct.Change");
                CloseDBConnection(connection);
            }
        }

        ProductDocumentation IDaProduct.GetProductDocumentation(string culture)
        {

            // Builds the type-to-location map for the requested culture. The full per-type,
            // per-culture table comes from the cache or, on a miss, from a scan of the default
            // product's folder, which is then cached; exact culture matches are taken first and
            // en-US fills the types still missing.
            ProductDocumentation result = new ProductDocumentation();
            try
            {
                string url;                 //the url of the document

                string cultureCode; //the culture name read from the filename

                //The cached product documentation dic. DocType <cultureCode,path>
                ProductDocumentationDictionary productDocumentation = Cache.Manager.DefaultProduct.GetDefaultProductDocumentation();
                // On a miss, GetDefaultProductId can throw a data-access exception; it is not
                // among the exceptions caught below and leaves this method unchanged.
                if (productDocumentation == null)
                {
                    productDocumentation = new ProductDocumentationDictionary();
                    SelvivikId productId = ((IDaProduct)this).GetDefaultProductId();
                    // The scanned folder is the local product-information path followed by a
                    // backslash and the product id; a trailing backslash already present is not
                    // doubled.
                    string path = Paths.ProductInformation(true);

                    if (!path.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                    {
                        path += "\\";
                    }

                    path += productId.ToString();

                    LogDAFactory.Current.Debug("Try to get the product documentation in " + path + " with culture " + culture);
                    DirectoryInfo di = new DirectoryInfo(path);
                    // GetFiles with no arguments lists only the top level of the folder; a missing
                    // folder raises DirectoryNotFoundException, which is wrapped below.
                    foreach (var fileInfo in di.GetFiles())
                    {
                        //Get the culture from the filename
                        DocumentationType currentDocType = GetDocumentationType(fileInfo, out cultureCode);
                        // Files with no recognised type or with no culture name are skipped and do
                        // not appear in the map.
                        if ((int)currentDocType >= 0 && !string.IsNullOrEmpty(cultureCode))
                        {
                            //Check if important files already exist in the cache. Only the first value of the File type is selected
                            Dictionary<string, string> dicByCulture;
                            // For each type and culture the first matching file kept wins, so with
                            // two candidate files the one GetFiles lists first is stored and the
                            // other is ignored.
                            if (!productDocumentation.TryGetValue(currentDocType, out dicByCulture) || !dicByCulture.ContainsKey(cultureCode))
                            {
                                if (dicByCulture == null)
                                {
                                    dicByCulture = new Dictionary<string, string>();
                                    productDocumentation.Add(currentDocType, dicByCulture);
                                }
                                switch (currentDocType)
                                {
                                    //Some product documentation must use the full local path, the others the url.
                                    case DocumentationType.Credits:
                                    case DocumentationType.Guarantee:
                                    case DocumentationType.LegalInformation:
                                    case DocumentationType.EndUserLicenseAgreement:
                                        // Stored as a local file path built from the same base,
                                        // product id and file name as the scanned folder.
                                        dicByCulture.Add(cultureCode, Paths.ProductInformation(true) + "\\" + productId.ToString() + "\\" + fileInfo.Name);
                                        break;
                                    default:
                                        // Stored under the other ProductInformation form, with no
                                        // separator added between that base and the product id,
                                        // then a forward slash before the file name.
                                        dicByCulture.Add(cultureCode, Paths.ProductInformation(false) + productId.ToString() + "/" + fileInfo.Name);
                                        break;
                                }
                            }
                        }
                    }
                    LogDAFactory.Current.Debug("Adding the product Documentation to the cache with " + productDocumentation.Count + " elements");

                    // The full table for all cultures is cached, not only the requested one, so
                    // later calls with any culture skip the folder scan.
                    Cache.Manager.DefaultProduct.AddDefaultProductDocumentation(productDocumentation);
                }
                // Makes sure Url holds a dictionary before the lookups below add to it.
                if (result.Url == null)
                {
                    result.Url = new Dictionary<DocumentationType, string>();
                }

                //Find the Url and culture of each file the new dic.
                foreach (var dictionnaryEnum in productDocumentation)
                {
                    // Exact culture match per type; types without an entry for this culture are
                    // left for the fallback below.
                    if (dictionnaryEnum.Value.TryGetValue(culture, out url))
                    {

                        result.Url.Add(dictionnaryEnum.Key, url);
                    }
                }
                //If some file are not found, use default culture en-US.
                if (!culture.Equals("en-US", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (DocumentationType key in Enum.GetValues(typeof(DocumentationType)))
                    {
                        if (!result.Url.ContainsKey(key))
                        {
                            Dictionary<string, string> dicByCulture;
                            if (productDocumentation.TryGetValue(key, out dicByCulture))
                            {
                                if (dicByCulture.TryGetValue("en-US", out url))
                                {
                                    result.Url.Add(key, url);
                                }
                            }
                        }

                    }
                }

            }
            catch (System.IO.FileNotFoundException ex)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // they must be caught before it to get their own message; each becomes a
                // DataAccessException with the original as inner exception.
                throw new DataAccessException("The file doesn't exist.", ex);
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                throw new DataAccessException("The directory of  file doesn't exist.", ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new DataAccessException("There is an IO error while reading file.", ex);
            }
            catch (CacheException ex)
            {
                throw new DataAccessException("Exception while accessing to the Cache for the Documentation.", ex);
            }
            return result;
        }
        #endregion
    }
}
