/*
 * Stores and reads a client's four detailed-tracking flags as rows in j_parameters_objects, one
 * row per enabled flag, with the client id as objectID and a flag key as parameterID. Every query
 * is limited by the zone constant "ClientDetailedTracking" through p_parameters, so the client's
 * rows in other zones, such as the extended-tracking zone, are left alone. Add deletes the zone's
 * rows and then calls AddRow for each true flag on one opened connection. LoadById checks the
 * client, reads the zone's rows and has ExecuteMapping convert them to flags, with absent rows
 * meaning false. Opening, command creation, execution and closing come from the DaTool base class.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using System.Data.Common;
using Selvivik.Types;
using System.Data;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Implementation of the interface IDaClientDetailedTrackingParameters
    /// </summary>
    internal sealed class DaClientDetailedTrackingParameters : DaTool, IDaClientDetailedTrackingParameters
    {

        #region Constants
        /// <summary>
        /// The zone used by every query in this class. It must equal the parameter_zoneID of these
        /// flag keys in p_parameters. Otherwise LoadById returns none of them, and Add's delete
        /// step removes none, so older rows would remain.
        /// </summary>
        private const string _parameterZoneID = "ClientDetailedTracking";
        #endregion
        #region Structured Query Language Strings
        /// <summary>
        /// Writes one enabled flag. The keys AddRow passes here must match the case labels in
        /// ExecuteMapping, or the flag will not read back as true.
        /// </summary>
        private const string INSERT
              = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
        /// <summary>
        /// The subquery keeps the delete inside this zone, so only this class's flags for the
        /// client are removed.
        /// </summary>
        private const string DELETE
            = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
        /// <summary>
        /// The join with p_parameters does the zone filtering. Rows whose parameterID has no
        /// matching p_parameters entry are never returned.
        /// </summary>
        private const string SELECT
             = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";
        #endregion

        /// <summary>
        /// Returns the SelectQuery string
        /// </summary>
        /// <returns>string</returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// Returns the DeleteQuery string
        /// </summary>
        /// <returns>string</returns>
        private static string DeleteQuery()
        {
            return DELETE;
        }

        /// <summary>
        /// Returns the InsertQuery string
        /// </summary>
        /// <returns>string</returns>
        private static string InsertQuery()
        {
            return INSERT;
        }

        #region IDaClientDetailedTrackingParameters Members
        /// <summary>
        /// The client is checked before any connection is opened here. An unknown id raises
        /// DataAccessRecordNotFoundException. A known client without rows in this zone gets all
        /// four flags false.
        /// </summary>
        DetailedTrackingParameters IDaDataReader<DetailedTrackingParameters>.LoadById(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingParameters.LoadById");
            //Check if the client exists in the database
            IDaClient dataAccessClient = DaClientFactory.CreateFactory();
            if (dataAccessClient.ClientExists(clientId) == false)
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this client ID : " + clientId.ToString());
            }
            // Declared outside the try so the finally can close it. It is still null there if
            // opening the connection failed.
            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, SelectQuery()))
                {
                    // The client id is stored as text in objectID, the same form AddRow writes, so
                    // a read finds the rows Add created.
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    dbReaderCommand.Parameters.Add(
                        BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));
                    Log.LogDAFactory.Current.Debug("Executing the SelectQuery");
                    // The view holds one parameterID column with one row per enabled flag of this
                    // zone.
                    DataView dataView = ExecuteDataView(dbReaderCommand);

                    // Returned from inside the using and the try. The command is disposed and the
                    // finally closes the connection only after mapping has completed.
                    return ExecuteMapping(dataView);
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while retreiving a DetailedTrackingParameters object", ex);
            }
            finally
            {
                // Runs whether the query succeeded or threw, so the connection is closed in both
                // cases.
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingParameters.LoadById");
            }
        }

        Collection<DetailedTrackingParameters> IDaDataReader<DetailedTrackingParameters>.SelectAll()
        {
            throw new DataAccessException("Method not yet implemented");
        }

        void IDaDataAccess<DetailedTrackingParameters>.Add(DetailedTrackingParameters myObject)
        {
            throw new DataAccessException("Method not yet implemented. Please use Add(DetailedTrackingParameters detailedTrackingParameters, SelvivikId clientId)");
        }

        void IDaDataAccess<DetailedTrackingParameters>.Add(Collection<DetailedTrackingParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use Add(DetailedTrackingParameters detailedTrackingParameters, SelvivikId clientId)");
        }

        void IDaDataAccess<DetailedTrackingParameters>.Change(DetailedTrackingParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Removes only this zone's rows for the client. There is no check that the client exists,
        /// and removing zero rows is accepted because the affected count is ignored.
        /// </summary>
        void IDaDataAccess<DetailedTrackingParameters>.Delete(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");
            DbConnection dbConnection = null;
            try
            {
                dbConnection = SelectAndOpenConnection();
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, DeleteQuery()))
                {
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));
                    Log.LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(dbReaderCommand);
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
                throw new DataAccessException("Error while deleting the DetailedTrackingParameters", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }

        /// <summary>
        /// Replaces the stored set rather than merging into it. For example, with
        /// EnableGlobalInformation and EnableWorkingSessions true and the other two false, the
        /// zone's rows are deleted and rows EnableGlobalInformations and EnableWorkingSessions are
        /// inserted, which LoadById maps back to true, false, false, true.
        /// </summary>
        void IDaClientDetailedTrackingParameters.Add(DetailedTrackingParameters detailedTrackingParameters, SelvivikId clientId)
        {

            Log.LogDAFactory.Current.Debug("Entering DaClientDetailedTrackingParameters.Add embedding clientId");
            DbConnection dbConnection = null;
            try
            {
                // One connection serves the delete and every AddRow call, and it is closed once in
                // the finally.
                dbConnection = SelectAndOpenConnection();

                //First remove all parameters for the client
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, DeleteQuery()))
                {
                    dbReaderCommand.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    dbReaderCommand.Parameters.Add(DaTool.BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));
                    Log.LogDAFactory.Current.Debug("Deleting the data.");
                    // Must precede the inserts. Otherwise a flag switched off would keep its old
                    // row and still load as true.
                    ExecuteNonQuery(dbReaderCommand);
                }

                //Then add parameters if needed
                if (detailedTrackingParameters.EnableGlobalInformation)
                {
                    // The stored key is EnableGlobalInformations, with a final s, unlike the
                    // property name. ExecuteMapping matches this same spelling, so the two must
                    // change together.
                    AddRow(ref dbConnection, "EnableGlobalInformations", clientId.ToString());
                }
                if (detailedTrackingParameters.EnableTestResults)
                {
                    // Each key passed to AddRow must equal the matching case label in
                    // ExecuteMapping.
                    AddRow(ref dbConnection, "EnableTestResults", clientId.ToString());
                }
                if (detailedTrackingParameters.EnableWorkingAdvancement)
                {
                    AddRow(ref dbConnection, "EnableWorkingAdvancement", clientId.ToString());
                }
                if (detailedTrackingParameters.EnableWorkingSessions)
                {
                    AddRow(ref dbConnection, "EnableWorkingSessions", clientId.ToString());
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
                throw new DataAccessException("Error while adding an object", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending DaClientDetailedTrackingParameters.Add embedding clientId");
            }
        }


        /// <summary>
        /// Inserts one flag row on the connection opened by Add, without opening or closing it. Any
        /// failure is rethrown as a DataAccessException naming the parameter and the client, and
        /// Add lets that pass unchanged.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaClientDetailedTrackingParameters.AddRow");
            try
            {
                using (DbCommand dbInsert = DefineQuery(cnx, InsertQuery()))
                {
                    dbInsert.Parameters.Add(DaTool.BuildSqlParameter("parameterID", DbType.String, parameterId));
                    dbInsert.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, clientId));
                    Log.LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // Exactly one affected row is expected. The exception for any other count is
                    // caught below and ends up as the inner exception of the wrapper.
                    if (ExecuteNonQuery(dbInsert) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for the client " + clientId + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Cannot add parameter " + parameterId + " for the client " + clientId, ex);
            }
            // Logged only after a successful insert, since every failure leaves through the catch.
            Log.LogDAFactory.Current.Debug("Ending DaClientDetailedTrackingParameters.AddRow");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts from four false flags and sets one to true for each recognised key. Rows
        /// EnableTestResults and EnableWorkingAdvancement give false, true, true, false.
        /// Unrecognised keys are ignored, and duplicate rows just set the same flag again.
        /// </summary>
        private static DetailedTrackingParameters ExecuteMapping(DataView dv)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingParameters.ExecuteMapping(DataView)");
            DetailedTrackingParameters parameters = new DetailedTrackingParameters();
            parameters.EnableGlobalInformation = false;
            parameters.EnableTestResults = false;
            parameters.EnableWorkingAdvancement = false;
            parameters.EnableWorkingSessions = false;

            try
            {
                // A null view, table or row collection yields all flags false instead of an error.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dataRow in dv.Table.Rows)
                    {
                        // A DBNull value becomes an empty string here and matches no case, so the
                        // row is ignored.
                        string parameterId = dataRow["parameterID"].ToString();
                        switch (parameterId)
                        {
                            case "EnableGlobalInformations":
                                {
                                    parameters.EnableGlobalInformation = true;
                                    break;
                                }
                            case "EnableTestResults":
                                {
                                    parameters.EnableTestResults = true;
                                    break;
                                }
                            case "EnableWorkingAdvancement":
                                {
                                    parameters.EnableWorkingAdvancement = true;
                                    break;
                                }
                            case "EnableWorkingSessions":
                                {
                                    parameters.EnableWorkingSessions = true;
                                    break;
                                }
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exp)
            {
                // Wraps any other failure, such as the view lacking a parameterID column, keeping
                // the original as the inner exception.
                throw new DataAccessException("Unable to execute mapping.", exp);
            }
            Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingParameters.ExecuteMapping(DataView)");
            return parameters;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for DaClientDetailedTrackingParameters with or without transaction capability
        /// </summary>
        /// <param name="needTransaction">True if a transaction capability is needed, false in other cases</param>
        public DaClientDetailedTrackingParameters(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Constructor for DaClientDetailedTrackingParameters with a transaction capability based on an existing transaction
        /// </summary>
        /// <param name="reusableTransaction">The existing transaction to use</param>
        public DaClientDetailedTrackingParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Constructor for DaClientDetailedTrackingParameters without transaction capability (by default)
        /// </summary>
        public DaClientDetailedTrackingParameters()
        {
        }
        #endregion
    }
}
