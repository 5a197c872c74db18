/*
 * Reads and saves a tutor's content-and-printing setting as rows in j_parameters_objects, each
 * linking a parameter ID to the tutor's ID, limited to parameters of one zone in p_parameters.
 * Loading and the tutor-specific save first confirm the tutor exists, then open a connection from
 * the DaTool base, run their commands and close the connection in finally. Saving replaces the
 * stored set: it deletes the zone's rows for the tutor, then inserts one row per enabled flag
 * through AddRow on the same connection. Reading maps the returned parameter IDs onto a new object
 * whose flag starts false, and any exception that is not a data-access type is wrapped in
 * DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;
using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface members are implemented explicitly, so callers reach them only through an
    /// interface reference, which is what the factory returns.
    /// </summary>
    internal sealed class DaContentAndPrintingParameters : DaTool, IDaContentAndPrintingParameters
    {
        /// <summary>
        /// Bound into DELETE so a save or delete removes only this zone's parameters, leaving the
        /// tutor's rows for other zones in place.
        /// </summary>
        private const string _parameterZoneID = "ContentAndPrintingParameters";

        #region SQL
        private const string INSERT = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
        private const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
        private const string SELECT = @"SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = 'ContentAndPrintingParameters'";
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
        #endregion
 
        #region IDaDataReader<ContentAndPrintingParameters> Members
        /// <summary>
        /// The existence check runs before the try block, so a missing tutor raises
        /// DataAccessRecordNotFoundException as is, with no connection opened.
        /// </summary>
        ContentAndPrintingParameters IDaDataReader<ContentAndPrintingParameters>.LoadById(SelvivikId tutorId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaContentAndPrintingParameters.LoadById");
            IDaTutor objDaTutor = DaTutorFactory.CreateFactory();
            if (!(objDaTutor.TutorExists(tutorId)))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this Tutor ID : " + tutorId.ToString());
            }

            // Declared outside try so finally can reach it; it is still null if opening the
            // connection throws.
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(cnx, SelectQuery()))
                {
                    // The tutor ID is bound in its ToString form, the same form Add and Delete use
                    // for objectID.
                    selectCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
 

                    Log.LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    DataView dataView = ExecuteDataView(selectCommand);
                    // Returning inside using and try still disposes the command and closes the
                    // connection, after the mapped object is built.
                    return ExecuteMapping(dataView);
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
                throw new DataAccessException("Error while retreiving a single ContentAndPrintingParameters", e);
            }
            finally
            {
                CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending DaContentAndPrintingParameters.LoadById");
            }
        }
        Collection<ContentAndPrintingParameters> IDaDataReader<ContentAndPrintingParameters>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region IDaDataAccess<ContentAndPrintingParameters> Members
        void IDaDataAccess<ContentAndPrintingParameters>.Add(ContentAndPrintingParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(ContentAndPrintingParameters parameter, SelvivikID tutorId)");
        }

        void IDaDataAccess<ContentAndPrintingParameters>.Add(Collection<ContentAndPrintingParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(AdditionalTasksParameters parameter, SelvivikID tutorId)");
        }

        void IDaDataAccess<ContentAndPrintingParameters>.Change(ContentAndPrintingParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Unlike LoadById and Add, this does not check that the tutor exists; if no rows match,
        /// the affected count is not checked and nothing is raised.
        /// </summary>
        void IDaDataAccess<ContentAndPrintingParameters>.Delete(SelvivikId tutorId)
        {
            Log.LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(cnx, DeleteQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    Log.LogDAFactory.Current.Debug("Deleting the data.");

                    ExecuteNonQuery(command);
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
                throw new DataAccessException("Error while deleting the ContentAndPrintingParameters", e);
            }
            finally
            {
                CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }
        #endregion

        #region IDaContentAndPrintingParameters
        /// <summary>
        /// For example, with the flag true the zone's rows are deleted and one
        /// "EnableContentDesignAndPrinting" row is inserted; with it false only the delete runs, so
        /// LoadById then returns false.
        /// </summary>
        void IDaContentAndPrintingParameters.Add(ContentAndPrintingParameters contentAndPrintingParameters, SelvivikId tutorId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaContentAndPrintingParameters.Add");

            IDaTutor objDaTutor = DaTutorFactory.CreateFactory();
            if (!(objDaTutor.TutorExists(tutorId)))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this Tutor ID : " + tutorId.ToString());
            }

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                // Deleting first means saving twice cannot leave duplicate rows, and a flag turned
                // off leaves no stale row behind.
                using (DbCommand command = DefineQuery(cnx, DeleteQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    Log.LogDAFactory.Current.Debug("Deleting the data.");

                    ExecuteNonQuery(command);
                }

                // The flag is read after the delete has run, so a null argument fails here after
                // the rows are removed, and the error is wrapped as "Error while adding an
                // object".
                if (contentAndPrintingParameters.EnableContentDesignAndPrinting)
                {
                    // The open connection is passed in, so the insert runs on the same connection
                    // as the preceding delete.
                    AddRow(ref cnx, "EnableContentDesignAndPrinting", tutorId.ToString());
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
                throw new DataAccessException("Error while adding an object", e);
            }
            finally
            {
                CloseDBConnection(cnx);
                Log.LogDAFactory.Current.Debug("Ending DaContentAndPrintingParameters.Add");
            }
        }
        #endregion

        /// <summary>
        /// Needs an already opened connection from the caller; it opens and closes nothing itself.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string tutorId)
        {
            Log.LogDAFactory.Current.Debug("Entering DaContentAndPrintingParameters.AddRow");

            try
            {
                using (DbCommand command = DefineQuery(cnx, InsertQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId));
                    
                    Log.LogDAFactory.Current.Debug("Executing the InsertQuery.");

                    // Exactly one affected row counts as success; any other count is an error.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for Tutor " + tutorId.ToString() + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure is wrapped here, including the count error just thrown, so callers
                // get this message with the first error as InnerException.
                throw new DataAccessException("Cannot add parameter " + parameterId + " for Tutor " + tutorId.ToString(), e);
            }

            Log.LogDAFactory.Current.Debug("Ending DaContentAndPrintingParameters.AddRow");
        }

        /// <summary>
        /// Starts from false and sets the flag only when a row carries its parameter ID; unknown
        /// IDs are ignored and duplicate rows change nothing. An empty view returns false.
        /// </summary>
        private static ContentAndPrintingParameters ExecuteMapping(DataView dv)
        {
            Log.LogDAFactory.Current.Debug("Entering DaContentAndPrintingParameters.ExecuteMapping(DataView)");

            ContentAndPrintingParameters contentAndPrintingParameters = new ContentAndPrintingParameters();
            contentAndPrintingParameters.EnableContentDesignAndPrinting = false;

            try
            {
                // A null view, table or row collection skips mapping and returns the default
                // object instead of failing.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        var parameterID = dr["parameterID"].ToString();
                        switch (parameterID)
                        {
                            case "EnableContentDesignAndPrinting":
                                contentAndPrintingParameters.EnableContentDesignAndPrinting = true;                                
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while executing mapping", e);
            }

            Log.LogDAFactory.Current.Debug("Ending DaContentAndPrintingParameters.ExecuteMapping(DataView)");
            return contentAndPrintingParameters;
        }

        /// <summary>
        /// Passes the transaction choice to DaTool; the factory's overloads map to these
        /// constructors one for one.
        /// </summary>
        public DaContentAndPrintingParameters(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Lets this object join a transaction already opened by other data-access code.
        /// </summary>
        public DaContentAndPrintingParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        public DaContentAndPrintingParameters()
        {
        }               
    }
}
