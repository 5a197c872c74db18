/*
 * Stores and reads product activation records, each an activation key plus a license number, in
 * the j_products_activation table. Each operation opens its own connection through the DaTool
 * base, builds a parameterized command from one of the constant SQL strings, runs it, and closes
 * the connection in a finally block. Reads come back as a DataView, which the two ExecuteMapping
 * overloads turn row by row into ProductActivation objects. DataAccess exception types pass
 * through unchanged, and any other exception is wrapped in a DataAccessException.
 * DaActivationFactory builds instances that callers use through the IDaActivation interface.
 */
using System;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    public sealed class DaActivation : DaTool, IDaActivation
    {
        #region Query
        // >>Query scope
        private const string INSERT = @"INSERT INTO j_products_activation(product_activationID, productID, activation_keys, license_numbers, creation_date) VALUES(@product_activationID, @productID, @activation_keys, @license_numbers, @creation_date)";
        /// <summary>
        /// Rows are matched by license_numbers, so the license number works as the lookup key here,
        /// and only activation_keys is rewritten.
        /// </summary>
        private const string UPDATE = @"UPDATE j_products_activation SET activation_keys = @activation_key WHERE license_numbers = @license_number";
        /// <summary>
        /// Rows come back oldest first by creation_date; mapping reads only the key and license
        /// columns from the full row set.
        /// </summary>
        private const string SELECTALL = @"SELECT * from j_products_activation order by creation_date";
        // <<Query scope
        #endregion

        #region Query Function

        private static string UpdateQuery()
        {
            return UPDATE;
        }

        private static string SelectAllQuery()
        {
            return SELECTALL;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }


        #endregion //Query

        #region IDaDataReader<ProductActivation> Membres

        ProductActivation IDaDataReader<ProductActivation>.LoadById(Selvivik.Types.SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        System.Collections.ObjectModel.Collection<ProductActivation> IDaDataReader<ProductActivation>.SelectAll()
        {
            LogDAFactory.Current.Debug("Staring IDaDataReader<BusinessData.Product.ProductActivations>.SelectAll");
            // Declared outside the try so the finally block can close whatever was opened, even
            // when the command fails.
            DbConnection dbRead = null;
            try
            {
                dbRead = base.SelectAndOpenConnection();
                using (DbCommand cmd = DaTool.DefineQuery(dbRead, SelectAllQuery()))
                {
                    LogDAFactory.Current.Debug("Add db execution of IDaDataReader<BusinessData.Product.ProductActivation>.SelectAll");
                    DataView dv = base.ExecuteDataView(cmd);

                    // A null view yields an empty collection rather than null, so callers can
                    // always iterate the result.
                    if (dv != null)
                    {
                        // Row order follows the query's creation_date ordering, because the mapper
                        // walks the underlying table rows.
                        return (System.Collections.ObjectModel.Collection<ProductActivation>)ExecuteMapping(dv);
                    }
                    else
                    {
                        System.Collections.ObjectModel.Collection<ProductActivation> licences = new System.Collections.ObjectModel.Collection<ProductActivation>();
                        return licences;
                    }

                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // Only unexpected exceptions are wrapped here; the DataAccess types caught above
                // keep their original type for callers.
                throw new DataAccessException("Error while retreiving a list of licences in the Database", ex);
            }
            finally
            {

                LogDAFactory.Current.Debug("Ending IDaDataReader<BusinessData.Product.ProductActivation>.SelectAll");
                base.CloseDBConnection(dbRead);
            }

        }
        #endregion

        #region IDaDataAccess<ProductActivation> Membres

        void IDaDataAccess<ProductActivation>.Add(ProductActivation activation)
        {
            LogDAFactory.Current.Debug("Starting IDaDataAccess<BusinessData.Product.ProductActivation>.Add");
            // A fresh Guid per call becomes the row's product_activationID, so the caller never
            // supplies or receives the primary key.
            Guid g = Guid.NewGuid();
            DbConnection dbAdd = null;
            try
            {
                // The productID always comes from the default product, not from the activation
                // passed in. It is resolved before this method opens its own connection.
                Selvivik.Types.SelvivikId tempProductId = DaProductFactory.CreateFactory().GetDefaultProductId();

              dbAdd = base.SelectAndOpenConnection();

                using (DbCommand cmd = DaTool.DefineQuery(dbAdd, InsertQuery()))
                {
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("product_activationID", DbType.String, g.ToString()));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("productID", DbType.String, tempProductId.ToString()));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("activation_keys", DbType.String, activation.ActivationKey));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("license_numbers", DbType.String, activation.LicenseNumber));
                    // Stored in UTC, which keeps the SELECTALL ordering consistent across time
                    // zones.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("creation_date", DbType.DateTime, DaTool.GetUtcCurrentDateTime()));

                    LogDAFactory.Current.Debug("Add db execution of IDaDataAccess<BusinessData.Product.ProductActivation>.Add");
                    // Exactly one inserted row counts as success; any other count is reported as a
                    // record-not-found failure.
                    if (base.ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to add the activation");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException) { throw; }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing IDaDataAccess<BusinessData.Product.ProductActivation>.Add", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaDataAccess<BusinessData.Product.ProductActivation>.Add");
                base.CloseDBConnection(dbAdd);
            }
        }

        void IDaDataAccess<ProductActivation>.Add(System.Collections.ObjectModel.Collection<ProductActivation> activations)
        {
            LogDAFactory.Current.Debug("Starting IDaDataAccess<BusinessData.Product.ProductActivation>.Add");
            // Each item goes through the single-item Add, so every insert opens and closes its own
            // connection. A failure stops the loop, and items already inserted are not removed
            // here. An empty collection inserts nothing.
            foreach (ProductActivation activation in activations)
            {
                ((IDaDataAccess<ProductActivation>)this).Add(activation);
            }
            LogDAFactory.Current.Debug("Ending IDaDataAccess<BusinessData.Product.ProductActivation>.Add");
        }

        void IDaDataAccess<ProductActivation>.Change(ProductActivation product)
        {
            LogDAFactory.Current.Debug("Starting IDaDataAccess<BusinessData.Product.ProductActivation>.Change");
            DbConnection dbChange = null;
            try
            {

                 // The activation's own id is not used; the row is located only by its
                 // LicenseNumber.
                 dbChange = base.SelectAndOpenConnection();

                using (DbCommand cmd = DaTool.DefineQuery(dbChange, UpdateQuery()))
                {
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("activation_key", DbType.String, product.ActivationKey)); 
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("license_number", DbType.String, product.LicenseNumber)); 

                    LogDAFactory.Current.Debug("Add db execution of IDaDataAccess<BusinessData.Product.ProductActivation>.Change");
                    // Zero matching rows throws. So does a license number shared by several rows,
                    // and in that case the UPDATE has already run before the exception is thrown.
                    if (base.ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to Update the the activation key for license " + product.LicenseNumber);
                    }
                }
            }
            catch (DataAccessRecordNotFoundException) { throw; }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing IDaDataAccess<BusinessData.Product.ProductActivation>.Change", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaDataAccess<BusinessData.Product.ProductActivation>.Change");
                base.CloseDBConnection(dbChange);
            }
        }

        void IDaDataAccess<ProductActivation>.Delete(Selvivik.Types.SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Maps one DataRow to ProductActivation object
        /// </summary>
        private static ProductActivation ExecuteMapping(DataRow dr)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            ProductActivation bo = new ProductActivation();

            // A null row maps to null, and the DataView overload adds that null to its collection
            // as is.
            if (dr != null)
            {
                try
                {
                    // A DBNull column becomes an empty string through ToString. A missing column
                    // raises an exception that is rewrapped as a DataAccessException.
                    bo.ActivationKey = dr["activation_keys"].ToString();
                    bo.LicenseNumber = dr["license_numbers"].ToString();

                    return bo;
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Maps a data view to a collection of ProductActivations
        /// </summary>
        private static System.Collections.ObjectModel.Collection<ProductActivation> ExecuteMapping(DataView dv)
        {

            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            System.Collections.ObjectModel.Collection<ProductActivation> bos = new System.Collections.ObjectModel.Collection<ProductActivation>();

            try
            {

                // Guards each level, so a view without a table or rows gives an empty collection.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // The loop walks dv.Table.Rows rather than the view itself, so any RowFilter
                    // or Sort set on the view is not applied.
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        bos.Add(ExecuteMapping(row));
                    }
                }
            }
            catch (DataAccessException) { throw; }

            return bos;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the flag to DaTool, which decides how connections and transactions are handled
        /// for the commands above.
        /// </summary>
        public DaActivation(bool needTransaction) : base(needTransaction) { }

        /// <summary>
        /// Hands an existing transaction to DaTool so these commands can run inside a caller's unit
        /// of work.
        /// </summary>
        public DaActivation(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        public DaActivation() : base() { }

    #endregion
    }

    /// <summary>
    /// Each overload mirrors one constructor and returns a new instance typed as IDaActivation,
    /// hiding the concrete class.
    /// </summary>
    public static class DaActivationFactory
    {
        public static IDaActivation CreateFactory()
        {
            return new DaActivation();
        }

        public static IDaActivation CreateFactory(bool needTransaction)
        {
            return new DaActivation(needTransaction);
        }

        /// <summary>
        /// Use this overload to share a transaction with other data-access objects created the same
        /// way.
        /// </summary>
        public static IDaActivation CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaActivation(reusableTransaction);
        }
    }
}
