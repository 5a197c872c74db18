/*
 * Stores and reads four on/off pupil tracking switches for one tutor as rows in the
 * j_parameters_objects link table, keyed by the tutor id as objectID. Only parameters whose
 * p_parameters zone is "PupilTrackingParameters" are read or removed. LoadById selects the linked
 * parameter ids, and ExecuteMapping turns each known id into a true flag, so any id with no row
 * stays false. The tutor-aware Add replaces the stored set: on one connection it deletes the
 * tutor's rows in the zone, then AddRow inserts one row per true flag. The other interface members
 * throw, and a static factory builds instances with no transaction argument, a transaction flag or
 * a reused transaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// DA of PupilTrackingParameters
    /// </summary>
    internal sealed class DaPupilTrackingParameters : DaTool, IDaPupilTrackingParameters
    {
        #region SQL queries
        #region DELETE

        /// <summary>
        /// Zone id that scopes SELECT and DELETE through p_parameters. INSERT does not use it, so
        /// an inserted parameter id is read back or removed only if p_parameters lists it under
        /// this zone.
        /// </summary>
        private const string _parameterZoneID = "PupilTrackingParameters";

        /// <summary>
        /// Adds one link row. parameterID receives the flag name as text, for example
        /// "EnableDistanceTutoring".
        /// </summary>
        private const string INSERT =
            "INSERT INTO j_parameters_objects(parameterID, objectID) " +
            "VALUES(@parameterID, @objectID)";

        /// <summary>
        /// The subquery limits the delete to parameters of this zone, so the same objectID's links
        /// to parameters in other zones are kept.
        /// </summary>
        private const string DELETE =
            "DELETE FROM j_parameters_objects " +
            "WHERE objectID = @objectID AND parameterID IN " +
                "(SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";

        /// <summary>
        /// The join to p_parameters filters by zone and returns only the parameterID column, which
        /// is the column ExecuteMapping reads.
        /// </summary>
        private const string SELECT =
            "SELECT J.parameterID " +
            "FROM j_parameters_objects AS J, p_parameters AS P " +
            "WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";
        #endregion

        private static String SelectQuery()
        {
            return SELECT;
        }

        private static String DeleteQuery()
        {
            return DELETE;
        }

        private static String InsertQuery()
        {
            return INSERT;
        }

        #endregion

        #region IDaDataReader<PupilTrackingParameters> Members

        /// <summary>
        /// Gets all the pupil tracking parameters associated to a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor id</param>
        /// <returns></returns>
        PupilTrackingParameters IDaDataReader<PupilTrackingParameters>.LoadById(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaPupilTrackingParameters.LoadById");
            // Starts as null so the finally block has a value to hand to CloseDBConnection even
            // when SelectAndOpenConnection throws.
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
                {
                    // The tutor id is sent as its string form, matching how AddRow and Delete
                    // write and match objectID.
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    DataView dv = ExecuteDataView(cmd);
                    // Example: if the view holds rows "EnableDistanceTutoring" and
                    // "EnableSequenceAndTestWorking", the result has those two flags true and the
                    // other two false. No rows gives all four false, not an exception.
                    return ExecuteMapping(dv);
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The DataAccess exception types are rethrown unchanged, so a caller sees the
                // original type and stack. Only exceptions outside that family are wrapped below.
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
                // Wraps any other failure, such as a driver or mapping error, so callers only need
                // to catch DataAccessException.
                throw new DataAccessException("Error while retreiving a PupilTrackingParameters object", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaPupilTrackingParameters.LoadById");
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns></returns>
        Collection<PupilTrackingParameters> IDaDataReader<PupilTrackingParameters>.SelectAll()
        {
            // Not supported: rows are only meaningful per tutor, so there is no list of all
            // objects to return.
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaDataAccess<PupilTrackingParameters> Members

        /// <summary>
        /// Not implemented. Use Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId tutorId).
        /// </summary>
        /// <param name="pupilTrackingParameters"></param>
        void IDaDataAccess<PupilTrackingParameters>.Add(PupilTrackingParameters pupilTrackingParameters)
        {
            // Throws because a row cannot be written without the tutor id that becomes objectID.
            // The tutor-aware overload must be used.
            throw new DataAccessException("Method not implemented. Please use Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId pupilId)");
        }

        /// <summary>
        /// Not implemented. Use Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId tutorId).
        /// </summary>
        /// <param name="pupilTrackingParameters"></param>
        void IDaDataAccess<PupilTrackingParameters>.Add(Collection<PupilTrackingParameters> pupilTrackingParameters)
        {
            throw new DataAccessException("Method not implemented. Please use Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId pupilId)");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="pupilTrackingParameters"></param>
        void IDaDataAccess<PupilTrackingParameters>.Change(PupilTrackingParameters pupilTrackingParameters)
        {
            // Throws. Calling the tutor-aware Add with the full new state does the same job,
            // because Add replaces every row in the zone.
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }

        /// <summary>
        /// Removes all the pupil tracking parameters associated to a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor id</param>
        void IDaDataAccess<PupilTrackingParameters>.Delete(SelvivikId tutorId)
        {
            // Removes only this tutor's links in the PupilTrackingParameters zone. A tutor with no
            // rows leaves the table unchanged and raises no error.
            LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data.");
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while deleting the PupilTrackingParameters", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }
        }

        #endregion

        #region IDaPupilTrackingParameters Members

        /// <summary>
        /// Adds a pupil tracking parameters.
        /// </summary>
        /// <param name="pupilTrackingParameters"></param>
        /// <param name="tutorId">The tutor id</param>
        void IDaPupilTrackingParameters.Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId tutorId)
        {

            LogDAFactory.Current.Debug("Entering IDaPupilTrackingParameters.Add embedding tutorId");
            // Set on this instance before any connection is opened. The delete and all later
            // inserts run on the same cnx, which is passed into AddRow.
            this.RequiresTransaction = true;            
            DbConnection cnx = null;

            try
            {

                cnx = SelectAndOpenConnection();
                // Deleting first makes Add a full replacement. Example: stored rows are
                // CompetenceWorking and DistanceTutoring, and the new object has only
                // ProductionActivities true, so afterwards only the ProductionActivities row
                // exists. A false flag writes no row, because a missing row already means false.
                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

                    LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(cmd);
                }

                // Each string must match a case label in ExecuteMapping exactly. A mismatch would
                // store a row that reads back as false.
                if (pupilTrackingParameters.EnableCompetenceWorking)
                {
                    AddRow(ref cnx, "EnableCompetenceWorking", tutorId.ToString());
                }

                if (pupilTrackingParameters.EnableDistanceTutoring)
                {
                    AddRow(ref cnx, "EnableDistanceTutoring", tutorId.ToString());
                }

                if (pupilTrackingParameters.EnableProductionActivities)
                {
                    AddRow(ref cnx, "EnableProductionActivities", tutorId.ToString());
                }

                if (pupilTrackingParameters.EnableSequenceAndTestWorking)
                {
                    AddRow(ref cnx, "EnableSequenceAndTestWorking", tutorId.ToString());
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
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending IDaPupilTrackingParameters.Add embedding tutorId");
            }
        }
        #endregion

        #region AddTools
        /// <summary>
        /// Inserts one link row on the caller's open connection and requires exactly one affected
        /// row. The count-check exception is raised inside the try, so it is caught below and
        /// becomes the inner exception of the wrapping DataAccessException.
        /// </summary>
        private void AddRow(ref DbConnection cnx, String parameterId, String tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaPupilTrackingParameters.AddRow");
            try
            {
                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");

                    // Any count other than 1, including 0, is treated as a failed insert for this
                    // parameter.
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for the tutor " + tutorId + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure, whatever its type, leaves this method as a DataAccessException
                // naming the parameter and tutor. The caller's catch chain then rethrows it
                // unchanged.
                throw new DataAccessException("Cannot add parameter " + parameterId + " for the tutor " + tutorId, ex);
            }
            // Logged only on success, because every failure path throws before reaching here.
            LogDAFactory.Current.Debug("Ending DaPupilTrackingParameters.AddRow");
        }
        #endregion

        #region CreateTools
        #region ExecuteMapping
        /// <summary>
        /// Maps the rows of a <see cref="DataView"/> to a <see cref="PupilTrackingParameters"/> object.
        /// </summary>
        /// <param name="dv"></param>
        /// <returns><see cref="PupilTrackingParameters"/> object after filling.</returns>
        private static PupilTrackingParameters ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaPupilTrackingParameters.ExecuteMapping(DataView)");
            // All four flags are set false explicitly, so only the rows found below can turn a
            // flag on.
            PupilTrackingParameters p = new PupilTrackingParameters();

            // all parameters are set to false by default
            p.EnableCompetenceWorking = false;
            p.EnableDistanceTutoring = false;
            p.EnableProductionActivities = false;
            p.EnableSequenceAndTestWorking = false;

            try
            {
                // A null view, table or row collection skips the loop and returns the all-false
                // object.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Unknown parameter ids fall through the switch and are ignored. A
                        // repeated id just sets the same flag true again.
                        switch (dr["parameterID"].ToString())
                        {
                            case "EnableCompetenceWorking":
                                p.EnableCompetenceWorking = true;
                                break;
                            case "EnableDistanceTutoring":
                                p.EnableDistanceTutoring = true;
                                break;
                            case "EnableProductionActivities":
                                p.EnableProductionActivities = true;
                                break;
                            case "EnableSequenceAndTestWorking":
                                p.EnableSequenceAndTestWorking = true;
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any error while reading rows, for example a missing parameterID column, is
                // wrapped here. LoadById then rethrows it unchanged through its
                // DataAccessException catch.
                throw new DataAccessException("Unable to execute mapping.", ex);
            }

            LogDAFactory.Current.Debug("Ending DaPupilTrackingParameters.ExecuteMapping(DataView)");
            return p;
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DaPupilTrackingParameters"/> class with params.
        /// </summary>
        /// <param name="needTransaction">True if needs transaction, else false</param>
        public DaPupilTrackingParameters(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaPupilTrackingParameters"/> class with params.
        /// </summary>
        /// <param name="reusableTransaction">A reusable transaction</param>
        public DaPupilTrackingParameters(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaPupilTrackingParameters"/> class.
        /// </summary>
        public DaPupilTrackingParameters()
            : base()
        {
        }

        #endregion
    }

    /// <summary>
    /// Factory class for <see cref="DaPupilTrackingParameters"/>.
    /// </summary>
    public static class DaPupilTrackingParametersFactory
    {
        /// <summary>
        /// Creates factory interface of <see cref="DaPupilTrackingParametersFactory"/>.
        /// </summary>
        /// <returns>Interface object of <see cref="IDaPupilTrackingParameters"/></returns>
        public static IDaPupilTrackingParameters CreateFactory()
        {
            // The instance is created with the parameterless base constructor and is returned only
            // through the IDaPupilTrackingParameters interface.
            return new DaPupilTrackingParameters();
        }

        /// <summary>
        /// Creates factory interface of <see cref="DaPupilTrackingParametersFactory"/>.
        /// </summary>
        /// <param name="needTransaction">Whether require transaction or not.</param>
        /// <returns>Interface object of <see cref="IDaPupilTrackingParameters"/></returns>
        public static IDaPupilTrackingParameters CreateFactory(bool needTransaction)
        {
            // needTransaction is passed unchanged to the DaTool constructor.
            return new DaPupilTrackingParameters(needTransaction);
        }

        /// <summary>
        /// Creates factory interface of <see cref="DaPupilTrackingParametersFactory"/>.
        /// </summary>
        /// <param name="reusableTransaction">Tansaction to use.</param>
        /// <returns>Interface object of <see cref="IDaPupilTrackingParameters"/></returns>
        public static IDaPupilTrackingParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // The given transaction is handed to the DaTool constructor, so this instance's work
            // can join a transaction the caller already holds.
            return new DaPupilTrackingParameters(reusableTransaction);
        }
    }
}
