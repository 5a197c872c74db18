/*
 * Stores and reads a client's three extended detailed-tracking flags as rows in
 * j_parameters_objects, one row per enabled flag, with the client id as objectID and the flag name
 * as parameterID. Every query is limited to parameters whose p_parameters.parameter_zoneID is
 * "ClientDetailedTrackingExtended", so rows of other zones for the same client are neither read
 * nor removed. Add replaces the stored set by deleting the zone's rows and then calling AddRow
 * once for each true flag on a single opened connection. LoadById reads the rows back, and
 * ExecuteMapping turns them into flags, treating a missing row as false. Opening, command
 * creation, execution and closing come from the DaTool base class.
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
    /// Implementation of the IDaClientDetailedTrackingExtendedParameters interface
    /// </summary>
    internal sealed class DaClientDetailedTrackingExtendedParameters : DaTool, IDaClientDetailedTrackingExtendedParameters
    {
        #region Structured Query Language Strings
        /// <summary>
        /// Writes one enabled flag. The parameterID values that AddRow passes here must match the
        /// case labels in ExecuteMapping, or the flag will not read back as true.
        /// </summary>
        private const string INSERT
              = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
        /// <summary>
        /// The subquery limits the delete to this zone. A client's rows in other zones survive,
        /// such as those written by DaClientDetailedTrackingParameters under
        /// "ClientDetailedTracking".
        /// </summary>
        private const string DELETE
            = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
        /// <summary>
        /// The join with p_parameters does the zone filtering. A j_parameters_objects row whose
        /// parameterID has no matching p_parameters entry is therefore never returned.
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

        #region IDaClientDetailedTrackingExtendedParameters Members

        /// <summary>
        /// The client is checked first through the client data access. An unknown id raises
        /// DataAccessRecordNotFoundException before any connection is opened here. A known client
        /// with no rows in this zone yields all three flags false.
        /// </summary>
        DetailedTrackingExtendedParameters IDaDataReader<DetailedTrackingExtendedParameters>.LoadById(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingExtendedParameters.LoadById");
            //Check if the client exists in the database
            IDaClient dataAccessClient = DaClientFactory.CreateFactory();
            if (dataAccessClient.ClientExists(clientId) == false)
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this client ID : " + clientId.ToString());
            }
            // Declared outside the try so the finally block can close it. It stays null if
            // SelectAndOpenConnection throws, and the finally still passes it on.
            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, SelectQuery()))
                {
                    // objectID holds the client id as text, the same form AddRow writes, so reads
                    // match what Add stored.
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    // This zone literal must stay identical to the ones used in Delete and Add, or
                    // reads and writes would address different sets of rows.
                    dbReaderCommand.Parameters.Add(
                        BuildSqlParameter("parameter_zoneID", DbType.String, "ClientDetailedTrackingExtended"));
                    Log.LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    DataView dataView = ExecuteDataView(dbReaderCommand);

                    // The result is returned from inside the using and the try. The command is
                    // disposed and the finally closes the connection only after mapping has
                    // finished with the view.
                    return ExecuteMapping(dataView);
                }
            }
            catch (DataAccessTransactionException)
            {
                // The data-access exception types pass through unchanged. Any other exception is
                // wrapped by the last catch, which keeps the original as the inner exception.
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
                throw new DataAccessException("Error while retreiving a single DetailedTrackingExtendedParameters", ex);
            }
            finally
            {
                // Runs on success and on failure alike, so the connection opened above is not left
                // open when the query or the mapping throws.
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingExtendedParameters.LoadById");
            }
        }

        Collection<DetailedTrackingExtendedParameters> IDaDataReader<DetailedTrackingExtendedParameters>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<DetailedTrackingExtendedParameters>.Add(DetailedTrackingExtendedParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(DetailedTrackingExtendedParameters clientObject, SelvivikID clientId)");
        }

        void IDaDataAccess<DetailedTrackingExtendedParameters>.Add(Collection<DetailedTrackingExtendedParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(DetailedTrackingExtendedParameters clientObject, SelvivikID clientId)");
        }

        void IDaDataAccess<DetailedTrackingExtendedParameters>.Change(DetailedTrackingExtendedParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Removes only this zone's rows for the client. No existence check is made, and deleting
        /// zero rows is not an error because the affected count is ignored.
        /// </summary>
        void IDaDataAccess<DetailedTrackingExtendedParameters>.Delete(SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");
            DbConnection dbConnection = null;
            try
            {
                dbConnection = SelectAndOpenConnection();
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, DeleteQuery()))
                {
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, "ClientDetailedTrackingExtended"));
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
                throw new DataAccessException("Error while deleting the ClientDetailedTrackingExtendedParameters", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }

        /// <summary>
        /// Replaces rather than merges. For example, with EnableInitialLevel true,
        /// EnablePlanningEvents false and EnableServicesTracking true, the zone's old rows are
        /// deleted and two rows are inserted, EnableInitialLevel and EnableServicesTracking.
        /// LoadById maps these back to the same three values. A false flag simply has no row.
        /// </summary>
        void IDaClientDetailedTrackingExtendedParameters.Add(DetailedTrackingExtendedParameters detailedTrackingExtendedParameters, SelvivikId clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingExtendedParameters.Add");
            DbConnection dbConnection = null;
            try
            {
                // One connection is opened here and handed to AddRow for every insert, so the
                // delete and all inserts share it and it is closed once in the finally.
                dbConnection = SelectAndOpenConnection();

                //First remove all parameters for the client
                using (DbCommand dbReaderCommand = DefineQuery(dbConnection, DeleteQuery()))
                {
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, clientId.ToString()));
                    dbReaderCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, "ClientDetailedTrackingExtended"));
                    Log.LogDAFactory.Current.Debug("Deleting the data.");
                    // The delete must run before the inserts. Without it, a flag switched off
                    // would keep its old row and still read back as true.
                    ExecuteNonQuery(dbReaderCommand);
                }

                //Then add parameters
                if (detailedTrackingExtendedParameters.EnableInitialLevel)
                {
                    // Each literal passed to AddRow must equal the matching case label in
                    // ExecuteMapping.
                    AddRow(ref dbConnection, "EnableInitialLevel", clientId.ToString());
                }
                if (detailedTrackingExtendedParameters.EnablePlanningEvents)
                {
                    AddRow(ref dbConnection, "EnablePlanningEvents", clientId.ToString());
                }
                if (detailedTrackingExtendedParameters.EnableServicesTracking)
                {
                    AddRow(ref dbConnection, "EnableServicesTracking", clientId.ToString());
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
                // Only reached for exceptions that are not data-access types. A failure in AddRow
                // arrives here already wrapped and is rethrown by the catch above.
                throw new DataAccessException("Error while adding an object", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingExtendedParameters.Add");
            }
        }

        /// <summary>
        /// Inserts a single flag row on the connection supplied by Add; it neither opens nor closes
        /// that connection. Any failure, including the row-count check, is rethrown as a
        /// DataAccessException naming the parameter and the client, and Add passes that on
        /// unchanged.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterID, string clientId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingExtendedParameters.AddRow");
            try
            {
                using (DbCommand dbInsert = DefineQuery(cnx, InsertQuery()))
                {
                    dbInsert.Parameters.Add(DaTool.BuildSqlParameter("parameterID", DbType.String, parameterID));
                    dbInsert.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, clientId));
                    Log.LogDAFactory.Current.Debug("Executing the InsertQuery.");
                    // Exactly one affected row is expected, and any other count is reported. That
                    // exception is itself caught below and becomes the inner exception of the
                    // wrapper.
                    if (ExecuteNonQuery(dbInsert) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterID + " for client " + clientId + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Cannot add parameter " + parameterID + " for client " + clientId, ex);
            }
            // Logged only when the insert succeeded, since every failure leaves through the catch.
            Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingExtendedParameters.AddRow");
        }

        #endregion

        #region Methods

        /// <summary>
        /// All flags start false, and each row can only set one of them to true. The result depends
        /// only on which known parameterIDs are present: rows EnableInitialLevel and
        /// EnablePlanningEvents give true, true, false. Unknown ids are ignored, and a repeated row
        /// just sets the same flag again.
        /// </summary>
        private static DetailedTrackingExtendedParameters ExecuteMapping(DataView dv)
        {
            Log.LogDAFactory.Current.Debug("Entering DaDetailedTrackingExtendedParameters.ExecuteMapping(DataView)");
            DetailedTrackingExtendedParameters parameters = new DetailedTrackingExtendedParameters();

            parameters.EnableInitialLevel = false;
            parameters.EnablePlanningEvents = false;
            parameters.EnableServicesTracking = false;

            try
            {
                // A null view, table or row collection leaves all three flags false instead of
                // failing.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dataRow in dv.Table.Rows)
                    {
                        // A DBNull value gives an empty string here, which matches no case, so the
                        // row is ignored.
                        string parameterId = dataRow["parameterID"].ToString();
                        switch (parameterId)
                        {
                            case "EnableInitialLevel":
                                {
                                    parameters.EnableInitialLevel = true;
                                    break;
                                }
                            case "EnablePlanningEvents":
                                {
                                    parameters.EnablePlanningEvents = true;
                                    break;
                                }
                            case "EnableServicesTracking":
                                {
                                    parameters.EnableServicesTracking = true;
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
                // Catches any other error, such as a missing parameterID column in the view, and
                // wraps it with the original as the inner exception.
                throw new DataAccessException("Error while executing mapping", exp);
            }
            Log.LogDAFactory.Current.Debug("Ending DaDetailedTrackingExtendedParameters.ExecuteMapping(DataView)");
            return parameters;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// DaClientDetailedTrackingExtendedParameters constructor with or without transaction capability
        /// </summary>
        /// <param name="needTransaction">True if transaction capability is needed, false in other cases</param>
        public DaClientDetailedTrackingExtendedParameters(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// DaClientDetailedTrackingExtendedParameters constructor with a transaction capability based on an existing transaction
        /// </summary>
        /// <param name="reusableTransaction">The existing transaction to use</param>
        public DaClientDetailedTrackingExtendedParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// DaClientDetailedTrackingExtendedParameters constructor without transaction capability (by default)
        /// </summary>
        public DaClientDetailedTrackingExtendedParameters()
        {
        }
        #endregion
    }
}
