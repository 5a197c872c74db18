/*
 * Stores and loads a tutor's specific content management options as link rows in
 * j_parameters_objects, where each row ties a parameter ID to the tutor's object ID and that
 * parameter belongs to the SpecificContentManagementOptions zone in p_parameters. The only option
 * mapped here is EnableSpecificContentCreation, represented by whether a row with that parameterID
 * exists. Saving replaces the tutor's whole set: Add deletes the zone's rows for the tutor and
 * then inserts a row for the enabled flag through AddRow on the same connection. Loading selects
 * the zone's parameter IDs for the tutor, and ExecuteMapping turns them back into the flag. Both
 * loading and saving first confirm the tutor exists through a separate tutor data access object.
 */
namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;

    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.DataAccess.Resources;
    using Selvivik.Log;
    using Selvivik.Types;

    using Selvivik.TellMeMore.DataAccess.Users;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

    /// <summary>
    /// Data access for "Specific Content Management Options" object.
    /// </summary>
    internal sealed class DaSpecificContentManagementOptions : DaTool, IDaSpecificContentManagementOptions
    {
        /// <summary>
        /// ParameterZoneID that corresponds with Specific Content Management Options.
        /// </summary>
        private const string _parameterZoneID = "SpecificContentManagementOptions";

        /// <summary>
        /// Insert query for Specific Content Management Options object.
        /// </summary>
        private const string INSERT = "INSERT INTO j_parameters_objects" +
                                      "(parameterID, objectID) " +
                                      "VALUES(@parameterID, @objectID)";

        /// <summary>
        /// Delete query for Specific Content Management Options object.
        /// The Delete cannot be done by using the parameter_zoneID directly,
        /// as a tutor can have other parameter_zoneIDs registered in the j_parameters_objects.
        /// </summary>
        private const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID " +
            "AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";

        /// <summary>
        /// Select query for Specific Content Management Options object.
        /// </summary>
        private const string SELECT =
            "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";

        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string DeleteQuery()
        {
            return DELETE;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }
        #region IDaDataReader<SpecificContentManagementOptions>

        /// <summary>
        /// The tutor existence check runs before any connection is opened and outside the try
        /// block, so its not-found exception goes straight to the caller. An existing tutor with no
        /// rows in the zone is not an error: the mapping then returns options with
        /// EnableSpecificContentCreation false.
        /// </summary>
        SpecificContentManagementOptions
            IDaDataReader<SpecificContentManagementOptions>.LoadById(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaSpecificContentManagementOptions.LoadById");

            IDaTutor tutorDa = DaTutorFactory.CreateFactory();
            if (!tutorDa.TutorExists(tutorId))
            {
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());
            }

            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                // Both the tutor ID and the zone name are bound. The zone filter keeps parameter
                // IDs from other zones that are linked to the same tutor out of the result.
                using (DbCommand selectCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, SelectQuery()))
                {
                    selectCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("objectID",
                        System.Data.DbType.String, tutorId.ToString()));

                    selectCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("parameter_zoneID",
                        System.Data.DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    System.Data.DataView dataView = ExecuteDataView(selectCommand);

                    // The whole view is passed to the mapping, because the tutor can have several
                    // link rows in the zone, one per parameter.
                    return ExecuteMapping(dataView);
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The specific data access exceptions pass through unchanged, so a caller can tell
                // a missing tutor or a connection or transaction failure apart from a general
                // error. Only other exception types are wrapped below.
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
                throw new DataAccessException("Error while retreiving a " + "SpecificContentManagementOptions object", ex);
            }
            finally
            {
                // Runs on every exit, including the return inside the using block, so each load
                // closes the connection it opened.
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending DaSpecificContentManagementOptions.LoadById");
            }
        }

        Collection<SpecificContentManagementOptions>
            IDaDataReader<SpecificContentManagementOptions>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region IDaDataAccess<SpecificContentManagementOptions>
        void IDaDataAccess<SpecificContentManagementOptions>.Add(SpecificContentManagementOptions specificContentManagementOptions)
        {
            throw new DataAccessException("Method not implemented. Please use Add(SpecificContentManagementOptions specificContentManagementOptions, SelvivikId tutorID)");
        }

        void IDaDataAccess<SpecificContentManagementOptions>.Add(Collection<SpecificContentManagementOptions> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use Add(SpecificContentManagementOptions specificContentManagementOptions, SelvivikId tutorID)");
        }

        void IDaDataAccess<SpecificContentManagementOptions>.Change(SpecificContentManagementOptions specificContentManagementOptions)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Removes only this zone's link rows for the tutor, through the subquery on p_parameters,
        /// and leaves the tutor's links to other zones in place. There is no tutor existence check
        /// and no row count check, so deleting for a tutor with no rows finishes without error.
        /// </summary>
        void IDaDataAccess<SpecificContentManagementOptions>.Delete(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");
            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();
                using (DbCommand deleteCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, DeleteQuery()))
                {
                    deleteCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("objectID",
                        System.Data.DbType.String, tutorId.ToString()));

                    deleteCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("parameter_zoneID",
                        System.Data.DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(deleteCommand);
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
                throw new DataAccessException("Error while deleting the SpecificContentManagementOptions", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }
        #endregion

        #region IDaSpecificContentManagementOptions
        /// <summary>
        /// Works as a full replace and is also the way to change the options, since Change throws:
        /// the tutor's existing zone rows are deleted first, then a row is inserted if the flag is
        /// enabled. Example: with EnableSpecificContentCreation true, the tutor ends with the
        /// single row (EnableSpecificContentCreation, tutorId); with it false, only the delete
        /// runs, no zone rows remain, and a later load reads false.
        /// </summary>
        void IDaSpecificContentManagementOptions.Add(SpecificContentManagementOptions specificContentManagementOptions, SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaSpecificContentManagementOptions.Add embedding tutorId");

            IDaTutor tutorDa = DaTutorFactory.CreateFactory();
            if (!tutorDa.TutorExists(tutorId))
            {
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());
            }

            DbConnection dbConnection = null;
            try
            {
                // Open new connection and delete rows to assure integrity
                dbConnection = SelectAndOpenConnection();
                // The delete must run before the insert, on the same open connection, so that
                // calling Add again with the flag true does not leave a second identical link row
                // for the tutor.
                using (DbCommand deleteCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, DeleteQuery()))
                {
                    deleteCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("objectID",
                        System.Data.DbType.String, tutorId.ToString()));

                    deleteCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("parameter_zoneID",
                        System.Data.DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(deleteCommand);
                }

                if (specificContentManagementOptions.EnableSpecificContentCreation)
                {
                    // The inserted parameterID is the literal option name, the same string
                    // ExecuteMapping matches when loading. The connection opened above is handed
                    // on so the insert reuses it.
                    AddRow(ref dbConnection, "EnableSpecificContentCreation", tutorId.ToString());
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

                LogDAFactory.Current.Debug("Ending DaSpecificContentManagementOptions.Add embedding tutorId");
            }
        }

        /// <summary>
        /// Inserts one link row on the caller's already open connection and does not close it,
        /// because Add's finally block closes that connection. Exactly one affected row is
        /// required. Every failure, including that count check, is rethrown as a
        /// DataAccessException naming the parameter and the tutor, with the original as inner
        /// exception.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaSpecificContentManagementOptions.AddRow");
            try
            {
                using (DbCommand insertCommand = DefineQuery(cnx, InsertQuery()))
                {
                    insertCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("parameterID",
                        System.Data.DbType.String, parameterId));

                    insertCommand.Parameters.Add(
                        DataAccess.Core.DaTool.BuildSqlParameter("objectID",
                        System.Data.DbType.String, tutorId));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    if (ExecuteNonQuery(insertCommand) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for the Tutor " + tutorId + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException("Cannot add parameter " + parameterId + " for the Tutor " + tutorId, e);
            }
            LogDAFactory.Current.Debug("Ending DaSpecificContentManagementOptions.AddRow");
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Starts with the flag false and sets it true when any row has the
        /// EnableSpecificContentCreation parameterID. The switch ignores rows with other IDs, and a
        /// duplicate row only sets true again. A null view, table or row collection gives this
        /// default object rather than null.
        /// </summary>
        private static SpecificContentManagementOptions
            ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaSpecificContentManagementOptions.ExecuteMapping(DataView)");

            SpecificContentManagementOptions result =
                new SpecificContentManagementOptions();

            result.EnableSpecificContentCreation = false;

            try
            {
                if(dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    string parameterid;
                    foreach (DataRow item in dv.Table.Rows)
                    {
                        parameterid = item["parameterID"].ToString();
                        switch (parameterid)
                        {
                            case "EnableSpecificContentCreation":
                                result.EnableSpecificContentCreation = true;
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                // A DataAccessException raised inside the loop passes through unchanged. Other
                // exceptions, such as a missing parameterID column, are wrapped as a mapping
                // failure.
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Unable to execute mapping.", e);
            }

            LogDAFactory.Current.Debug("Ending DaSpecificContentManagementOptions.ExecuteMapping(DataView)");

            return result;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of the <see cref="DaSpecificContentManagementOptions"/> class.
        /// </summary>
        /// <param name="needTransaction">Indicates if a transaction is needed. </param>
        public DaSpecificContentManagementOptions(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="DaSpecificContentManagementOptions"/> class.
        /// </summary>
        /// <param name="reusableTransaction"> Indicates if the transaction must be reused.</param>
        public DaSpecificContentManagementOptions(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="DaSpecificContentManagementOptions"/> class.
        /// </summary>
        public DaSpecificContentManagementOptions()
        {
        }
        #endregion
    }
}
