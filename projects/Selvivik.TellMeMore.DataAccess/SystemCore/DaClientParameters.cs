using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// This class allows you to manage (C.r.u.d) ClientParameters in the database.
    /// </summary>
    internal sealed class DaClientParameters : DaTool, IDaClientParameters
    {
        /// <summary>
        /// Query to create an instance in parameters for a client
        /// </summary>
        private const string INSERT = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";

        /// <summary>
        /// Query to delete an instance of parameters for a client
        /// </summary>
        private const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";

        /// <summary>
        /// Query to get the clientParameters instance for a client
        /// </summary>
        private const string SELECT = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";

        /// <summary>
        /// The database zone ID for client parameters
        /// </summary>
        private const string _parameterZoneID = "Client";

        /// <summary>
        /// Creates the select query
        /// </summary>
        private static string SelectQuery() { return SELECT; }

        /// <summary>
        /// Creates the delete query
        /// </summary>
        private static string DeleteQuery() { return DELETE; }

        /// <summary>
        /// Creates the insert query
        /// </summary>
        private static string InsertQuery() { return INSERT; }


        /// <summary>
        /// Retrieves the client parameters
        /// </summary>
        /// <returns>A ClientParameter object</returns>
        ClientParameters IDaDataReader<ClientParameters>.LoadById(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaClientParameters.LoadById");

            //Verify that the client exists
            IDaClient daClient = DaClientFactory.CreateFactory();
            // LoadById checks that the client exists before querying, so an unknown client ID
            // raises DataAccessRecordNotFoundException rather than returning an object with every
            // module disabled.
            if (!daClient.ClientExists(clientId))
                throw new DataAccessRecordNotFoundException("Cannot get data for this client ID : " + clientId);

            // The connection starts as null so that the finally block can pass it to
            // CloseDBConnection even when opening it fails.
            DbConnection cnx = null;
            try
            {
                // Get and open the connection DB
                cnx = SelectAndOpenConnection();

                using (DbCommand myCommand = DefineQuery(cnx, SelectQuery()))
                {
                    // Parameters
                    myCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    // The zone filter limits the query to parameters whose p_parameters zone is
                    // "Client", so rows that other zones link to the same object ID are not read.
                    myCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    Log.LogDAFactory.Current.Debug("Executing the SelectQuery");

                    // Each row holds one parameterID, and ExecuteMapping turns these into flags.
                    DataView datav = this.ExecuteDataView(myCommand);

                    // Map the values with the businessObject
                    return ExecuteMapping(datav);
                }
            }
            catch (DataAccessRecordNotFoundException) { throw; }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception exception)
            {
                // The data-access exceptions above are rethrown unchanged, and any other failure
                // is wrapped here so callers only ever see DataAccessException types.
                throw new DataAccessException("Error while retreiving a ClientParameters object", exception);
            }
            finally
            {
                // Close the database connection
                this.CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending DaClientParameters.LoadById");
            }
        }


        /// <summary>
        /// Not Implemented
        /// </summary>
        Collection<ClientParameters> IDaDataReader<ClientParameters>.SelectAll()
        {
            // SelectAll is not supported, because parameters can only be read for one client at a
            // time.
            throw new DataAccessException("Method not yet implemented");
        }


        /// <summary>
        /// Not implemented. Use Add method embedding clientId.
        /// </summary>
        void IDaDataAccess<ClientParameters>.Add(ClientParameters myObject)
        {
            // A ClientParameters object does not carry the client it belongs to, so the client ID
            // must come from IDaClientParameters.Add.
            throw new DataAccessException("Method not implemented. Use Add method embedding the clientId.");
        }


        /// <summary>
        /// Not implemented. Use Add method embedding the clientId.
        /// </summary>
        void IDaDataAccess<ClientParameters>.Add(Collection<ClientParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Use Add method embedding the clientId.");
        }


        /// <summary>
        /// Not implemented. Use Add method to change the parameters.
        /// </summary>
        void IDaDataAccess<ClientParameters>.Change(ClientParameters myObject)
        {
            // There is no partial update: Add replaces the client's whole set of "Client" zone
            // rows.
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Delete the ClientParameters of the client
        /// </summary>
        void IDaDataAccess<ClientParameters>.Delete(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

            DbConnection cnx = null;

            try
            {
                // Get and open the connection DB
                cnx = SelectAndOpenConnection();

                // Call " ExecuteNonQuery" for Command, it allow to Delete an object the DB.
                using (DbCommand myCommand = DefineQuery(cnx, DeleteQuery()))
                {
                    // Parameters
                    myCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    myCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    Log.LogDAFactory.Current.Debug("Deleting the data.");
                    // Only links to "Client" zone parameters are removed, so the client's links in
                    // other zones are kept.
                    this.ExecuteNonQuery(myCommand);
                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception exception)
            {
                throw new DataAccessException("Error while deleting the ClientParameters", exception);
            }
            finally
            {
                // Close the database connection
                this.CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }


        /// <summary>
        /// This method adds the clientParameters with a provided clientId.
        /// </summary>
        void IDaClientParameters.Add(ClientParameters clientParameters, SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaClientParameters.Add embedding clientId");

            DbConnection cnx = null;

            try
            {
                // Get and open the connection DB
                cnx = SelectAndOpenConnection();

                // Add replaces the existing settings in two steps. It first deletes every "Client"
                // zone link, then inserts one row for each enabled flag, so a disabled flag simply
                // ends up with no row. If nothing is enabled, the client is left with no rows.
                using (DbCommand myCommand = DefineQuery(cnx, DeleteQuery()))
                {
                    // Parameters
                    myCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    myCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    Log.LogDAFactory.Current.Debug("Deleting the data.");
                    this.ExecuteNonQuery(myCommand);
                }

                // Insert the new ClientParameters
                if (clientParameters.EnableDetailedTrackingModuleAccess)
                    this.AddRow(ref cnx, "EnableDetailedTrackingModuleAccess", clientId.ToString());

                // The inserts reuse the connection opened for the delete, so a
                // constructor-supplied transaction covers both steps. If an insert fails partway,
                // the rows deleted and inserted before it remain on the connection.
                if (clientParameters.EnableFormationTypesModuleAccess)
                    this.AddRow(ref cnx, "EnableFormationTypesModuleAccess", clientId.ToString());

                if (clientParameters.EnableLearningLanguagesModuleAccess)
                    this.AddRow(ref cnx, "EnableLearningLanguagesModuleAccess", clientId.ToString());
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception exception)
            {
                // DataAccessException thrown by AddRow is rethrown unchanged, so its parameter and
                // client details are kept.
                throw new DataAccessException("Error while adding an object", exception);
            }
            finally
            {
                // Close the database connection
                this.CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending DaClientParameters.Add embedding clientId");
            }
        }

        /// <summary>
        /// Allows a client to have this module.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaClientParameters.AddRow");

            try
            {
                // AddRow does not open or close the connection, because the caller owns it and
                // closes it in its own finally block.
                using (DbCommand myCommand = DefineQuery(cnx, InsertQuery()))
                {
                    // Map the value with the businessObject
                    // Parameters
                    myCommand.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    myCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId));

                    Log.LogDAFactory.Current.Debug("Executing the InsertQuery");

                    // The insert must affect exactly one row, and any other count is treated as a
                    // failure.
                    int rc = ExecuteNonQuery(myCommand);

                    if (rc != 1)
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for the client " + clientId + ". Return value of ExecuteNonQuery is incorrect.");
                }
            }
            catch (Exception exception)
            {
                // The catch also wraps the row-count exception thrown above, so that exception
                // reaches the caller as the inner exception.
                throw new DataAccessException("Cannot add parameter " + parameterId + " for the client " + clientId, exception);
            }

            Log.LogDAFactory.Current.Debug("Ending DaClientParameters.AddRow");
        }


        /// <summary>
        /// Returns a ClientParameters object mapping the database
        /// </summary>
        private static ClientParameters ExecuteMapping(DataView dv)
        {
            Log.LogDAFactory.Current.Debug("Entering DaClientParameters.ExecuteMapping(DataView)");

            // Create a businessbObject
            ClientParameters clientParameters = new ClientParameters();

            // All flags start as false, so any module that has no row in the view is reported as
            // disabled.
            clientParameters.EnableDetailedTrackingModuleAccess = false;
            clientParameters.EnableFormationTypesModuleAccess = false;
            clientParameters.EnableLearningLanguagesModuleAccess = false;

            try
            {
                // A null view, table or row collection leaves every flag false and does not throw.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
                {
                    foreach (DataRow myRow in dv.Table.Rows)
                    {
                        string parameterid = myRow["parameterID"].ToString();

                        // parameterID values that match none of the cases are ignored. A duplicate
                        // row just sets the same flag to true again. The keys must match the
                        // strings written by Add exactly, since the comparison is case-sensitive.
                        switch (parameterid)
                        {
                            case "EnableDetailedTrackingModuleAccess":
                                clientParameters.EnableDetailedTrackingModuleAccess = true;
                                break;

                            case "EnableFormationTypesModuleAccess":
                                clientParameters.EnableFormationTypesModuleAccess = true;
                                break;

                            case "EnableLearningLanguagesModuleAccess":
                                clientParameters.EnableLearningLanguagesModuleAccess = true;
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException) { throw; }
            catch (Exception exception)
            {
                // Mapping errors are wrapped so that ExecuteMapping throws only
                // DataAccessException.
                throw new DataAccessException("Unable to execute mapping.", exception);
            }

            Log.LogDAFactory.Current.Debug("Ending DaClientParameters.ExecuteMapping(DataView)");

            return clientParameters;
        }


        /// <summary>
        /// Constructor with a boolean value.
        /// </summary>
        public DaClientParameters(bool needTransaction)
            : base(needTransaction)
        { }


        /// <summary>
        /// Constructor with a reusable transaction.
        /// </summary>
        public DaClientParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        { }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DaClientParameters()
        { }
    }
}
