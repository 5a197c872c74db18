/*
 * Stores and reads a host's administrator-portal access flags as rows in a join table that links
 * parameter IDs to the host ID, limited to parameters whose zone is "PortalAdmin". Saving deletes
 * every row in that zone for the host and then inserts one row per flag that is true, so after a
 * successful save the rows match the object. Loading starts with every flag false and sets a flag
 * to true for each matching parameter ID returned. Load and save first require the host to exist,
 * checked through the host data-access object. Each public operation opens its own connection
 * through base-class helpers, closes it in finally, and wraps unexpected exceptions in
 * DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Every operation is an explicit interface implementation, so callers reach it only through
    /// IDaAdministratorPortalParameters or its base interfaces, as returned by the public factory
    /// at the end of this file.
    /// </summary>
    internal sealed class DaAdministratorPortalParameters : DaTool, IDaAdministratorPortalParameters
    {
        #region Constants

        /// <summary>
        /// Scopes both DELETE and SELECT through p_parameters, so links between the same object and
        /// parameters of other zones are neither removed nor read.
        /// </summary>
        private const string _parameterZoneID = "PortalAdmin";
        /// <summary>
        /// The insert itself carries no zone filter; the parameter IDs it receives are the fixed
        /// flag names passed in by Add.
        /// </summary>
        private const string INSERT = "INSERT INTO j_parameters_objects( " +
                                                                        "parameterID," +
                                                                        " objectID" +
                                                                        ")" +
                                      " VALUES(" +
                                        "@parameterID, @objectID" +
                                        ")";
        /// <summary>
        /// The subquery limits removal to this zone: if a host is also linked to a parameter whose
        /// zone is something other than "PortalAdmin", that link stays.
        /// </summary>
        private const string DELETE = "DELETE FROM j_parameters_objects" +
                                      " WHERE objectID = @objectID" +
                                      " AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
        #endregion

        #region Queries

        /// <summary>
        /// The join to p_parameters applies the zone filter; only the parameterID column is
        /// returned, and ExecuteMapping reads it by that name.
        /// </summary>
        private const string SELECT = "SELECT J.parameterID" +
                                      " FROM j_parameters_objects AS J, p_parameters AS P" +
                                      " WHERE J.parameterID = P.parameterID" +
                                      " AND J.objectID = @objectID" +
                                      " AND P.parameter_zoneID = @parameter_zoneID";

        #endregion

        #region Construction

        /// <summary>
        /// Query definition
        /// </summary>
        /// <returns>query definition</returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// These accessors return the constant SQL text unchanged; values are always supplied
        /// separately as command parameters through BuildSqlParameter.
        /// </summary>
        private static string DeleteQuery()
        {
            return DELETE;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion

        #region IDaAdministratorPortalParameters Members

        /// <summary>
        /// Checks the host first, then runs SELECT with the host ID string and the zone, and turns
        /// the resulting view into a flags object through ExecuteMapping.
        /// </summary>
        AdministratorPortalParameters IDaDataReader<AdministratorPortalParameters>.LoadById(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaAdministratorPortalParameters.LoadById");

            IDaHost daHost = DaHostFactory.CreateFactory();
            // This check sits before the try, so the not-found exception reaches the caller
            // unwrapped and no connection is opened for an unknown host.
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            }

            DbConnection connection = null;
            try
            {

                //select and open connection
                connection = SelectAndOpenConnection();

                // The using block disposes only the command; the connection is closed separately
                // in the finally block.
                using (DbCommand cmd = DefineQuery(connection, SelectQuery()))
                {
                    // The host ID is matched as its string form, the same form Add and Delete
                    // write and remove with, so all three must keep using hostId.ToString().
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    //select the data view
                    DataView dv = ExecuteDataView(cmd);
                    // Returning from inside the using and try still disposes the command and runs
                    // the finally block before the caller gets the object.
                    return ExecuteMapping(dv);
                }

            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // Any exception that is not already a data-access exception, such as one from the
                // database provider, is wrapped here with the original kept as inner exception.
                throw new DataAccessException("Error while retreiving a single object", ex);
            }
            finally
            {
                // Runs on success and on failure; connection is still null here if
                // SelectAndOpenConnection threw.
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaAdministratorPortalParameters.LoadById");
            }
        }

        Collection<AdministratorPortalParameters> IDaDataReader<AdministratorPortalParameters>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }


        void IDaDataAccess<AdministratorPortalParameters>.Add(AdministratorPortalParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(AdministratorPortalParameters clientObject, SelvivikID hostId)");
        }

        void IDaDataAccess<AdministratorPortalParameters>.Add(Collection<AdministratorPortalParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(AdministratorPortalParameters clientObject, SelvivikID hostId)");
        }

        void IDaDataAccess<AdministratorPortalParameters>.Change(AdministratorPortalParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Removes this zone's links for the host. Unlike LoadById and Add, it does not check that
        /// the host exists, and the row count returned by ExecuteNonQuery is not inspected.
        /// </summary>
        void IDaDataAccess<AdministratorPortalParameters>.Delete(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

            DbConnection connection = null;
            try
            {

                //select and open connection
                connection = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(connection, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(cmd);
                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while deleting the " + typeof(AdministratorPortalParameters).Name, ex);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }

        /// <summary>
        /// Replaces the host's whole flag set rather than merging. For example, if the host has
        /// rows for EnableTutorAccess and EnableClientAccess and the object has only
        /// EnablePedagogicGroupAccess true, both rows are deleted, one row is inserted, and a later
        /// LoadById returns only that flag as true.
        /// </summary>
        void IDaAdministratorPortalParameters.Add(AdministratorPortalParameters parameters, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaAdministratorPortalParameters.Add embedding hostId");

            IDaHost daHost = DaHostFactory.CreateFactory();
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            }

            DbConnection connection = null;
            try
            {
                //select and open connection
                connection = SelectAndOpenConnection();

                // Deleting first removes rows for flags that became false and keeps the inserts
                // below from repeating links that already exist.
                using (DbCommand cmd = DefineQuery(connection, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data");
                    ExecuteNonQuery(cmd);
                }

                // Each true flag becomes one row whose parameterID is the flag name; these strings
                // must match the case labels in ExecuteMapping exactly, or the flag reads back as
                // false.
                if (parameters.EnableClientAccess)
                {
                    // Passes the connection already opened for the delete, so every insert of this
                    // save uses the same connection.
                    AddRow(ref connection, "EnableClientAccess", hostId.ToString());
                }
                if (parameters.EnableELearningProjectManagerAccess)
                {
                    AddRow(ref connection, "EnableELearningProjectManagerAccess", hostId.ToString());
                }
                if (parameters.EnablePedagogicGroupAccess)
                {
                    AddRow(ref connection, "EnablePedagogicGroupAccess", hostId.ToString());
                }
                if (parameters.EnableServiceProviderAccess)
                {
                    AddRow(ref connection, "EnableServiceProviderAccess", hostId.ToString());
                }
                if (parameters.EnableSupportTechnicianAccess)
                {
                    AddRow(ref connection, "EnableSupportTechnicianAccess", hostId.ToString());
                }
                if (parameters.EnableTrackingServiceAccess)
                {
                    AddRow(ref connection, "EnableTrackingServiceAccess", hostId.ToString());
                }
                if (parameters.EnableTutorAccess)
                {
                    AddRow(ref connection, "EnableTutorAccess", hostId.ToString());
                }
                if (parameters.EnableTutorPoolAccess)
                {
                    AddRow(ref connection, "EnableTutorPoolAccess", hostId.ToString());
                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // An exception thrown by AddRow is already a DataAccessException and passes
                // through the catch above unchanged; only other exceptions are wrapped here.
                throw new DataAccessException("Error while adding an object", ex);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaAdministratorPortalParameters.Add embedding hostId");
            }
        }

        /// <summary>
        /// Inserts one parameter-to-host link on the caller's open connection and requires the
        /// insert to report exactly one affected row.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string hostId)
        {
            LogDAFactory.Current.Debug("Entering DaAdministratorPortalParameters.AddRow");
            try
            {
                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    //Is the query succeeded?
                    if ((ExecuteNonQuery(cmd) != 1))
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId + ". Return value of ExecuteNonQuery is incorrect.");
                }
            }
            catch (Exception ex)
            {
                // This catch takes every exception, including the count-check exception thrown
                // inside the try, so that one reaches the caller as the inner exception of this
                // wrapper.
                throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId, ex);
            }
            // Reached only when the insert reported exactly one row.
            LogDAFactory.Current.Debug("Ending DaAdministratorPortalParameters.AddRow");
        }

        /// <summary>
        /// Every flag starts false, so a parameter with no row means disabled. For example, rows
        /// "EnableTutorAccess" and "EnableTutorPoolAccess" give those two flags true and the other
        /// six false. IDs matching no case label are ignored, and a repeated ID just sets the same
        /// flag true again.
        /// </summary>
        private static AdministratorPortalParameters ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaAdministratorPortalParameters.ExecuteMapping(DataView)");
            AdministratorPortalParameters parameters = new AdministratorPortalParameters();
            
            parameters.EnableClientAccess = false;
            parameters.EnableELearningProjectManagerAccess = false;
            parameters.EnablePedagogicGroupAccess = false;
            parameters.EnableServiceProviderAccess = false;
            parameters.EnableSupportTechnicianAccess = false;
            parameters.EnableTrackingServiceAccess = false;
            parameters.EnableTutorAccess = false;
            parameters.EnableTutorPoolAccess = false;

            try
            {
                // A null view, table or row collection yields the all-false object instead of an
                // exception.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
                {
                    String parameter;
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // The switch compares strings exactly and case-sensitively, so a stored ID
                        // in different casing leaves its flag false.
                        parameter = dr["parameterID"].ToString();
                        switch (parameter)
                        {
                            case "EnableClientAccess":
                                parameters.EnableClientAccess = true;
                                break;
                            case "EnableELearningProjectManagerAccess":
                                parameters.EnableELearningProjectManagerAccess = true;
                                break;
                            case "EnablePedagogicGroupAccess":
                                parameters.EnablePedagogicGroupAccess = true;
                                break;
                            case "EnableServiceProviderAccess":
                                parameters.EnableServiceProviderAccess = true;
                                break;
                            case "EnableSupportTechnicianAccess":
                                parameters.EnableSupportTechnicianAccess = true;
                                break;
                            case "EnableTrackingServiceAccess":
                                parameters.EnableTrackingServiceAccess = true;
                                break;
                            case "EnableTutorAccess":
                                parameters.EnableTutorAccess = true;
                                break;
                            case "EnableTutorPoolAccess":
                                parameters.EnableTutorPoolAccess = true;
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                // Keeps data-access exceptions unchanged so they are not wrapped twice; anything
                // else is wrapped below.
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unable to execute mapping.", ex);
            }
            LogDAFactory.Current.Debug("Ending DaAdministratorPortalParameters.ExecuteMapping(DataView)");

            return parameters;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Transaction setup is handed to DaTool: a flag asking for a new transaction, or an
        /// existing transaction to join; the parameterless form relies on DaTool's own
        /// parameterless constructor.
        /// </summary>
        public DaAdministratorPortalParameters(bool needTransaction) : base(needTransaction){ }
        public DaAdministratorPortalParameters(DbTransaction reusableTransaction) : base(reusableTransaction) { }
        public DaAdministratorPortalParameters() { }

        #endregion
    }

    /// <summary>
    /// Factory of objects
    /// </summary>
    public static class DaAdministratorPortalParametersFactory
    {
        #region Creation

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <returns></returns>
        public static IDaAdministratorPortalParameters CreateFactory()
        {
            // Returns the interface type, since the class is internal and its members are
            // reachable only through the interface.
            return new DaAdministratorPortalParameters();
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="needTransaction"></param>
        /// <returns></returns>
        public static IDaAdministratorPortalParameters CreateFactory(bool needTransaction)
        {
            // The flag is passed unchanged to the matching constructor, which hands it to DaTool.
            return new DaAdministratorPortalParameters(needTransaction);
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="reusableTransaction">The reusable transaction.</param>
        /// <returns></returns>
        public static IDaAdministratorPortalParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // Lets this object's commands take part in a transaction already started elsewhere,
            // through the DaTool constructor that accepts it.
            return new DaAdministratorPortalParameters(reusableTransaction);
        }
        #endregion
    }
}
