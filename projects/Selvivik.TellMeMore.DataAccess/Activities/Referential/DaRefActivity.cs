using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Activities.Referential
{
    /// <summary>
    /// Referential Activity DA factory
    /// <para>Creation date : 04/04/2008</para>
    /// </summary>
    public static class DaRefActivityFactory
    {
        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <returns>an initialized factory</returns>
        public static IDaRefActivity CreateFactory()
        {
            return new DaRefActivity();
        }

        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <param name="needTransaction">bool, true if the transaction has to be managed, false otherwise</param>
        /// <returns>an initialized factory</returns>
        public static IDaRefActivity CreateFactory(bool needTransaction)
        {
            return new DaRefActivity(needTransaction);
        }

        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <param name="reusableTransaction">DbTransaction, the transaction to use in input</param>
        /// <returns>an initialized factory</returns>
        public static IDaRefActivity CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaRefActivity(reusableTransaction);
        }

    }

    /// <summary>
    /// Referential Activity DA
    /// </summary>
    public sealed class DaRefActivity : DaTool, IDaRefActivity
    {
        /// <summary>
        /// Select an activity on ID: SELECT ...
        /// </summary>
        private const string SELECT = "SELECT ref_activityID " +
                                        "FROM t_ref_activities " +
                                        "WHERE ref_activityID = @actID";

        /// <summary>
        /// Insert an activity: INSERT ...
        /// </summary>
        private const string INSERT = "INSERT INTO t_ref_activities(ref_activityID, activity_typeID, activity_items_count) " +
                                        "VALUES (@actID, @typeID, @nbItems)";
        
        /// <summary>
        /// Select an activity's items count's on ID: SELECT ...
        /// </summary>
        private const string SELECT_ITEMS_COUNT =  "SELECT activity_items_count " +
                                                    "FROM t_ref_activities " +
                                                    "WHERE ref_activityID = @activityID";


        #region Query definition

        /// <summary>
        /// Same pattern as SelectQuery and InsertQuery below: it returns the fixed SQL constant,
        /// and values are always bound as parameters, never concatenated into the query.
        /// </summary>
        private static string SelectItemsCountQuery()
        {
            return SELECT_ITEMS_COUNT;
        }

        /// <summary>
        /// Define the request (select) of SQL Query
        /// </summary>
        /// <returns>query to executed</returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// Define the request (insert) of SQL Query
        /// </summary>
        /// <returns>query to executed</returns>
        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion

        #region IDaDataReader Members

        object IDaDataReader<object>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<object> IDaDataReader<object>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaDataAccess Members

        void IDaDataAccess<object>.Add(object myObject)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        void IDaDataAccess<object>.Add(Collection<object> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<object>.Change(object myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<object>.Delete(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        /// <summary>
        /// Adds a referential activity
        /// </summary>
        /// <param name="activityId">SelvivikId, the activity's ID</param>
        /// <param name="typeOfActivity">the activity's type</param>
        /// <param name="numberOfItems">the number of items the activity includes</param>
        void IDaRefActivity.Add(SelvivikId activityId, ActivityType typeOfActivity, Int32 numberOfItems)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.Add activity " + activityId.ToString());
            DbConnection connexion = null;

            try
            {
                connexion = base.SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connexion, InsertQuery()))
                {
                    // The name must match @actID in INSERT; the ID is stored in its ToString form,
                    // the same form that ActivityExists and GetActivityItemsCount look it up by.
                    command.Parameters.Add(BuildSqlParameter("actID", DbType.String, activityId.ToString()));
                    // The type is stored as the enum name from ToString, for example "Quiz" rather
                    // than its numeric value, so renaming an ActivityType member changes what gets
                    // written.
                    command.Parameters.Add(BuildSqlParameter("typeID", DbType.String, typeOfActivity.ToString()));
                    // The value is sent as DbType.Int16 although the parameter is Int32, so counts
                    // above 32767 or below -32768 cannot be stored as given.
                    command.Parameters.Add(BuildSqlParameter("nbItems", DbType.Int16, numberOfItems));
                    LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new ref activity");

                    // Exactly one inserted row counts as success; any other count is turned into a
                    // DataAccessException inside the try, so the finally block still closes the
                    // connection.
                    if (base.ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Error while adding parameters for a new ref activity. Query failed");
                    }
                }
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while adding parameters for a new ref activity.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.Add");
                // Runs on success, on the false return and on every throw; the connection stays
                // null if SelectAndOpenConnection failed.
                base.CloseDBConnection(connexion);
            }
        }



        /// <summary>
        /// Check if an activity exists in the Database, if exists returns true, false otherwise
        /// </summary>
        /// <param name="activityId">SelvivikId, the activity's ID</param>
        bool IDaRefActivity.ActivityExists(SelvivikId activityId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.ActivityExists for Activity " + activityId.ToString());
            DbConnection connexion = null;

            try
            {
                connexion = base.SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connexion, SelectQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("actID", DbType.String, activityId.ToString()));
                    DataRow myActivity = base.ExecuteDataRow(command);

                    // A missing row means the activity does not exist; the ID column is the only
                    // one selected, so existence is all this query can tell.
                    if (myActivity == null)
                    {
                        return false;
                    }
                }

                // Reached only when ExecuteDataRow returned a row.
                return true;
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while checking if an activity exists.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.ActivityExists");
                base.CloseDBConnection(connexion);
            }
        }

        /// <summary>
        /// Returns the items count for a given activity
        /// </summary>
        /// <param name="activityId">SelvivikId, the id of the activity to test</param>
        Int32 IDaRefActivity.GetActivityItemsCount(SelvivikId activityId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.GetActivityItemsCount");
            DbConnection connexion = null;
            Int32 nbOfItems = 0;

            try
            {
                connexion = base.SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connexion, SelectItemsCountQuery()))
                {
                    // The name must match @activityID in SELECT_ITEMS_COUNT, which differs from
                    // the @actID used by the other two queries.
                    command.Parameters.Add(BuildSqlParameter("activityID", DbType.String, activityId.ToString()));
                    // The result comes straight from ExecuteScalar; the initial 0 is returned only
                    // if nothing is assigned here before the try ends normally.
                    nbOfItems = base.ExecuteScalar(command);
                }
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while calculating the number of items of an activity.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.GetActivityItemsCount");
                base.CloseDBConnection(connexion);
            }

            // The return sits after the finally block, so the connection is already closed when
            // the count is handed back.
            return nbOfItems;
        }

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="needTransaction">bool, true if the transaction has to be managed, false otherwise</param>
        public DaRefActivity(bool needTransaction)
            : base(needTransaction)
        {
            
        }

        /// <summary>
        /// Constructor
        /// <param name="reusableTransaction">DBTransaction, the transaction to use in input</param>
        /// </summary>
        public DaRefActivity(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
            
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DaRefActivity()
            : base()
        {
        }

        #endregion
    }
}
