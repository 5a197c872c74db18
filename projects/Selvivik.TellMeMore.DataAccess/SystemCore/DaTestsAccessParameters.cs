/*
 * Stores and reads test access parameter records in table t_test_access_parameters, where each
 * record is keyed by a pair: a parameter id and a pedagogic group id. The single-key members of
 * the generic reader and writer interfaces all throw, so callers must use the pair-keyed methods
 * of IDaTestsAccessParameters. Each of those methods opens a connection through the DaTool base,
 * binds named parameters to a constant SQL text, runs the command and closes the connection in a
 * finally block. Loads turn rows into TestsAccessParameters through two ExecuteMapping overloads.
 * A static factory picks one of three constructors, which differ only in the transaction argument
 * passed to the base.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Keeps no fields of its own, so every call opens and closes its own connection through the
    /// base helpers.
    /// </summary>
    internal sealed class DaTestsAccessParameters : DaTool, IDaTestsAccessParameters
    {
        #region SQL query
        /// <summary>
        /// The INSERT has no column list, so the values are matched to the table's columns by
        /// position: the table must have exactly these five columns in this order.
        /// </summary>
        private const string INSERT =
            "INSERT INTO t_test_access_parameters VALUES(@test_access_parameterID, @pedagogic_groupID, @delay_before_end_formation, @delay_after_start_formation, @minimal_working_time)";

        /// <summary>
        /// Removes only the row that matches both keys; a pair that does not exist affects zero
        /// rows.
        /// </summary>
        private const string DELETE =
            "DELETE FROM t_test_access_parameters WHERE test_access_parameterID = @test_access_parameterID AND pedagogic_groupID = @pedagogic_groupID";

        /// <summary>
        /// Both keys are in the WHERE clause, so one parameter id can hold different values per
        /// pedagogic group; Change relies on this matching exactly one row.
        /// </summary>
        private const string UPDATE =
            "UPDATE t_test_access_parameters SET delay_before_end_formation = @delay_before_end_formation, delay_after_start_formation = @delay_after_start_formation, minimal_working_time = @minimal_working_time WHERE test_access_parameterID = @test_access_parameterID AND pedagogic_groupID = @pedagogic_groupID";

        /// <summary>
        /// Selects every column; ExecuteMapping then reads the columns it needs by name, so
        /// renaming a column breaks the mapping.
        /// </summary>
        private const string SELECT =
            "SELECT * FROM t_test_access_parameters WHERE test_access_parameterID = @test_access_parameterID AND pedagogic_groupID = @pedagogic_groupID";

        /// <summary>
        /// Returns the rows of one pedagogic group, whatever their parameter id.
        /// </summary>
        private const string SELECTALL_FROM_PEDAGOGIC_GROUP =
            "SELECT * FROM t_test_access_parameters WHERE pedagogic_groupID = @pedagogic_groupID";

        #endregion SQL query

        #region Method building the SQL queries

        /// <summary>
        /// Each of these builder methods returns its constant unchanged, so editing a constant is
        /// enough to change the query.
        /// </summary>
        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string SelectPedagogicGroupQuery()
        {
            return SELECTALL_FROM_PEDAGOGIC_GROUP;
        }


        private static string UpdateQuery()
        {
            return UPDATE;
        }

        private static string DeleteQuery()
        {
            return DELETE;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }
        #endregion Method building the SQL queries

        #region Interface realization

        /// <summary>
        /// A record needs both its id and its group id to be found, so the single-id lookup always
        /// throws and names the pair-keyed overload to call instead.
        /// </summary>
        TestsAccessParameters IDaDataReader<TestsAccessParameters>.LoadById(SelvivikId testsAccessParameterId)
        {
            throw new DataAccessException("Method not yet implemented. Use method IDaTestsAccessParameters.LoadById(SelvivikId testsParameterId, SelvivikId pedagogicGroupId);");
        }

        /// <summary>
        /// Always throws, so no caller can read the whole table through this class.
        /// </summary>
        Collection<TestsAccessParameters> IDaDataReader<TestsAccessParameters>.SelectAll()
        {
            throw new DataAccessException("Method not yet implemented");
        }

        /// <summary>
        /// Always throws, because an insert needs the pedagogic group id, which this signature
        /// cannot carry.
        /// </summary>
        void IDaDataAccess<TestsAccessParameters>.Add(TestsAccessParameters testAccessParameters)
        {
            throw new DataAccessException("Method not yet implemented. Use method IDaTestsAccessParameters.Add(SelvivikId testsParameterId, SelvivikId pedagogicGroupId);");
        }

        /// <summary>
        /// Always throws; to add several records, call the pair-keyed Add once per item.
        /// </summary>
        void IDaDataAccess<TestsAccessParameters>.Add(Collection<TestsAccessParameters> testsAccessParameters)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Always throws, because the UPDATE needs the group id as part of its key.
        /// </summary>
        void IDaDataAccess<TestsAccessParameters>.Change(TestsAccessParameters testAccessParameters)
        {
            throw new DataAccessException("Method not implemented. Use method IDaTestsAccessParameters.Change(business.TestsAccessParameters parameters, SelvivikId pedagogicGroupId);");
        }

        /// <summary>
        /// Always throws, because the DELETE needs both ids.
        /// </summary>
        void IDaDataAccess<TestsAccessParameters>.Delete(SelvivikId testAccessParameters)
        {
            throw new DataAccessException("Method not implemented. Use method IDaTestsAccessParameters.Delete(SelvivikId testsParameterId, SelvivikId pedagogicGroupId);");
        }

        #endregion Interface realization

        #region Specific method of IDaTestAccessParameters

        /// <summary>
        /// Inserts one record for the given group and writes a newly made id back onto the passed
        /// object, so the caller can use it later with Change, Delete or LoadById.
        /// </summary>
        void IDaTestsAccessParameters.Add(TestsAccessParameters parameters, SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTestsAccessParameters.Add");
            DbConnection cnx = null;

            try
            {
                // The connection is assigned inside the try, so the finally block closes whatever
                // was opened; if opening throws, cnx is still null when it is passed to
                // CloseDBConnection.
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    // The id is replaced before the query runs, so the passed object keeps the new
                    // id even when the insert then fails; any id the caller had set is
                    // overwritten.
                    parameters.Id = new SelvivikId(Guid.NewGuid().ToString());
                    cmd.Parameters.Add(BuildSqlParameter("test_access_parameterID", DbType.String, parameters.Id.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
                    // TimeSpan values are stored as their tick count (100 ns units) sent as
                    // Decimal; for example, 15 minutes is sent as 9,000,000,000.
                    cmd.Parameters.Add(BuildSqlParameter("delay_after_start_formation", DbType.Decimal, parameters.DelayAfterStartFormation.Ticks));
                    cmd.Parameters.Add(BuildSqlParameter("delay_before_end_formation", DbType.Decimal, parameters.DelayBeforeEndFormation.Ticks));
                    cmd.Parameters.Add(BuildSqlParameter("minimal_working_time", DbType.Decimal, parameters.MinimalWorkingTime.Ticks));
                    LogDAFactory.Current.Debug("Save the new TestsAccessParameters");
                    // The affected-row count is ignored here, unlike in Change.
                    ExecuteNonQuery(cmd);
                }
            }
            catch (DataAccessTransactionException)
            {
                // Exceptions of the three data-access types are rethrown with their stack intact;
                // any other exception is wrapped in a DataAccessException with this operation's
                // message, so callers never see raw provider exceptions.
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding a new TestsAccessParameters. Query failed.", e);
            }
            finally
            {
                // Runs after success and after every throw, so the connection is released on each
                // path.
                LogDAFactory.Current.Debug("Ending IDaTestsAccessParameters.Add");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Deletes the record matching both ids; because the row count is ignored, deleting a pair
        /// that does not exist completes without error.
        /// </summary>
        void IDaTestsAccessParameters.Delete(SelvivikId testsParameterId, SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTestsAccessParameters.Delete");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("test_access_parameterID", DbType.String, testsParameterId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
                    LogDAFactory.Current.Debug("deleting the TestsAccessParameters");
                    // No check of the result follows, so zero affected rows and one affected row
                    // are treated the same.
                    ExecuteNonQuery(cmd);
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while Delete a TestsAccessParameters. Query failed.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTestsAccessParameters.Delete");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Updates the three time values of an existing record; parameters.Id must be the id that
        /// Add assigned, and the record must belong to the given group.
        /// </summary>
        void IDaTestsAccessParameters.Change(TestsAccessParameters parameters, SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTestsAccessParameters.Change");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, UpdateQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("test_access_parameterID", DbType.String, parameters.Id.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("delay_after_start_formation", DbType.Decimal, parameters.DelayAfterStartFormation.Ticks));
                    cmd.Parameters.Add(BuildSqlParameter("delay_before_end_formation", DbType.Decimal, parameters.DelayBeforeEndFormation.Ticks));
                    cmd.Parameters.Add(BuildSqlParameter("minimal_working_time", DbType.Decimal, parameters.MinimalWorkingTime.Ticks));
                    LogDAFactory.Current.Debug("Change the TestsAccessParameters");
                    // Any count other than one throws; for example, 0 when the id and group pair
                    // is not in the table. This exception is raised inside the try and passes
                    // through the DataAccessException catch unwrapped.
                    if (ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Could not update a single row in t_tests_access_parameters table.");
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while updating a TestsAccessParameters. Query failed.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTestsAccessParameters.Change");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Never returns null: a missing pair throws a DataAccessException that names both ids.
        /// </summary>
        TestsAccessParameters IDaTestsAccessParameters.LoadById(SelvivikId testsParameterId, SelvivikId pedagogicGroupId)
        {
            TestsAccessParameters result = null;
            LogDAFactory.Current.Debug("Entering IDaTestsAccessParameters.LoadById");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("test_access_parameterID", DbType.String, testsParameterId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
                    LogDAFactory.Current.Debug("Try to load the TestsAccessParameters");
                    // A null row means the query found nothing, which the else branch turns into
                    // an exception.
                    DataRow dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        result = ExecuteMapping(dr);
                    }
                    else
                        throw new DataAccessException("Impossible to get the testsAccessParameters with ID " + testsParameterId.ToString() + " and pedagogicGroup " + pedagogicGroupId.ToString());
                }
                // The return is inside the try, so the finally block still logs and closes the
                // connection before the caller receives the result.
                return result;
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while loading a TestsAccessParameters. Query failed.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTestsAccessParameters.LoadById");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Returns every record of one group; when nothing is found, the result is an empty
        /// collection, never null.
        /// </summary>
        Collection<TestsAccessParameters> IDaTestsAccessParameters.LoadByPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            Collection<TestsAccessParameters> allParameters = new Collection<TestsAccessParameters>();
            LogDAFactory.Current.Debug("Entering IDaTestsAccessParameters.LoadByPedagogicGroup");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectPedagogicGroupQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
                    LogDAFactory.Current.Debug("Try to load the TestsAccessParameters for a pedagogic group");
                    DataView dv = ExecuteDataView(cmd);

                    // When the view or its table is null, the empty collection created above is
                    // returned unchanged.
                    if (dv != null && dv.Table != null)
                    {
                        // Replaces the empty collection with the mapped one, which keeps the
                        // table's row order.
                        allParameters = ExecuteMapping(dv);
                    }
                }
                return allParameters;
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while loading TestsAccessParameters for a pedagogic group. Query failed.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTestsAccessParameters.LoadByPedagogicGroup");
                CloseDBConnection(cnx);
            }
        }
        #endregion Specific method of IDaTestAccessParameters

        /// <summary>transform datarow data into an object TestsAccessParameters</summary>
        /// <param name="dr">the line which contains the data to transform</param>
        /// <returns>An object built from data in dr datarow argument</returns>
        private static TestsAccessParameters ExecuteMapping(DataRow dr)
        {
            // Returns null for a null row; the pair-keyed LoadById checks for null first, so it
            // never gets that null back.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            if (dr != null)
            {
                TestsAccessParameters robject;

                try
                {
                    // Any failure while converting a column, such as a missing column or
                    // unreadable text, is wrapped in a DataAccessException.
                    robject = new TestsAccessParameters();
                    // Only the record's own id is mapped; the pedagogic group id column is not
                    // kept on the object, so callers must track the group themselves.
                    robject.Id = new SelvivikId(dr["test_access_parameterID"].ToString());
                    // The stored tick value is read back as its string text and converted by
                    // DaTool.TransformTimeSpanToBusiness; Add and Change write it with
                    // TimeSpan.Ticks.
                    robject.MinimalWorkingTime = DaTool.TransformTimeSpanToBusiness(dr["minimal_working_time"].ToString());
                    robject.DelayBeforeEndFormation = DaTool.TransformTimeSpanToBusiness(dr["delay_before_end_formation"].ToString());
                    robject.DelayAfterStartFormation = DaTool.TransformTimeSpanToBusiness(dr["delay_after_start_formation"].ToString());
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and TestsAccessParameters.", ex);
                }
                return robject;
            }
            return null;
        }

        /// <summary>
        /// transform data from a DataView view into an Collection of TestsAccessParameters.
        /// </summary>
        /// <param name="dv">the DataView to transform</param>
        /// <returns>an Collection of TestsAccessParameters created upon data from the view</returns>
        private static Collection<TestsAccessParameters> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<TestsAccessParameters> allParameters = new Collection<TestsAccessParameters>();
            try
            {
                // Null guards let a missing view, table or row collection produce an empty result
                // instead of an exception.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        // Each non-null row gives a non-null object; if one row fails to map, the
                        // loop stops and the exception discards the rows collected so far.
                        allParameters.Add(ExecuteMapping(row));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            return allParameters;
        }


        #region constructors
        /// <summary>
        /// Passes needTransaction unchanged to the DaTool base constructor, whose connection
        /// helpers run every query in this class.
        /// </summary>
        public DaTestsAccessParameters(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Passes the caller's transaction to the base, so this class's queries can take part in
        /// work done by other data-access objects on the same transaction.
        /// </summary>
        public DaTestsAccessParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaTestsAccessParameters"/> class.
        /// </summary>
        public DaTestsAccessParameters()
            : base()
        {
        }
        #endregion constructors
    }

    /// <summary>
    /// Used to create a IDaTestsAccessParameters
    /// </summary>
    public static class DaTestsAccessParametersFactory
    {
        /// <summary>
        /// Create IDaTestsAccessParameters without transaction
        /// </summary>
        /// <returns>The instance of IDaTestsAccessParameters without transaction</returns>
        public static IDaTestsAccessParameters CreateFactory()
        {
            // The factories return the interface type, so callers reach only the pair-keyed
            // methods and the throwing single-key ones, never the class itself.
            return new DaTestsAccessParameters();
        }

        /// <summary>
        /// Create IDaTestsAccessParameters with or without transaction
        /// </summary>
        /// <param name="needTransaction">True to create a transaction, false instead.</param>
        /// <returns>The instance of IDaTestsAccessParameters with or without transaction</returns>
        public static IDaTestsAccessParameters CreateFactory(bool needTransaction)
        {
            // The flag is forwarded to the matching constructor; the DaTool base then applies it
            // to this instance's queries.
            return new DaTestsAccessParameters(needTransaction);
        }

        /// <summary>
        /// Create IDaTestsAccessParameters, using the transaction
        /// </summary>
        /// <param name="reusableTransaction">The transaction to use with IDaTestsAccessParameters</param>
        /// <returns>The instance of IDaTestsAccessParameters with transaction</returns>
        public static IDaTestsAccessParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // Used when several data-access objects must share one transaction that the caller
            // already holds.
            return new DaTestsAccessParameters(reusableTransaction);
        }
    }
}
