using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

using Selvivik.Log;
using Selvivik.Types;

using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

using Selvivik.TellMeMore.DataAccess.Users;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Management implementation of DaModulesAccessOptions.
    /// </summary>
    internal sealed class DaModulesAccessOptions : DaTool, IDaModulesAccessOptions
    {
        #region Variables declaration
        /// <summary>
        /// ParameterZoneId required to distinguish the DaModulesAccessOptions of other parameters.
        /// </summary>
        private const string _parameterZoneID = "ModulesAccessOptions";

        /// <summary>
        /// Insert query of DaModulesAccessOptions.
        /// </summary>
        private const string INSERT = "INSERT INTO j_parameters_objects" +
         "(parameterID, objectID) VALUES(@parameterID, @objectID)";

        /// <summary>
        /// Delete query of DaModulesAccessOptions.
        /// </summary>
        private const string DELETE = "DELETE FROM j_parameters_objects" +
            " WHERE objectID = @objectID" +
            " AND parameterID IN" +
            " (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";


        /// <summary>
        /// Select query of DaModulesAccessOptions.
        /// </summary>
        private const string SELECT = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P" +
           " WHERE J.parameterID = P.parameterID AND J.objectID = @objectID" +
           " AND P.parameter_zoneID = '" + _parameterZoneID + "'";

        #endregion

        #region Query
        /// <summary>
        /// Select method.
        /// </summary>
        /// <returns>A string.</returns>
        private static string SelectQuery()
        {
            return DaModulesAccessOptions.SELECT;
        }

        /// <summary>
        /// Delete method.
        /// </summary>
        /// <returns>A string.</returns>
        private static string DeleteQuery()
        {
            return DaModulesAccessOptions.DELETE;
        }

        /// <summary>
        /// Insert method.
        /// </summary>
        /// <returns>A string.</returns>
        private static string InsertQuery()
        {
            return DaModulesAccessOptions.INSERT;
        }
        #endregion

        #region IDaDataReader

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <param name="objectId">SelvivikId</param>
        /// <returns>ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error." />
        ModulesAccessOptions IDaDataReader<ModulesAccessOptions>.LoadById(SelvivikId objectId)
        {
            // Options are tied to a host or tutor, so loading by a bare id is refused; use
            // LoadByHostId or LoadByTutorId.
            throw new DataAccessException("Method not implemented");
        }
        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <returns>A collection of ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error." />
        Collection<ModulesAccessOptions> IDaDataReader<ModulesAccessOptions>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion
        #region IDaDataAccess
        #region Add

        /// <summary>
        /// This method is forbidden because of the particular zone of ModulesAccessOptions.
        /// </summary>
        /// <param name="myObject">ModulesAccessOptions.</param>
        /// <exception cref="DataAccessException for error." />
        void IDaDataAccess<ModulesAccessOptions>.Add(ModulesAccessOptions myObject)
        {
            // Adding without an owning host or tutor is refused; use AddToHost or AddToTutor.
            throw new DataAccessException("Method not implemented. Please use method Add(ModulesAccessOptions parameter, SelvivikID hostId)");
        }

        /// <summary>
        /// This method is forbidden because of the particular zone of ModulesAccessOptions.
        /// </summary>
        /// <param name="myObjects">A collection of ModulesAccessOptions.</param>
        /// <exception cref="DataAccessException for error." />
        void IDaDataAccess<ModulesAccessOptions>.Add(Collection<ModulesAccessOptions> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(ModulesAccessOptions parameter, SelvivikID hostId)");
        }
        #endregion

        #region Change

        /// <summary>
        /// This method is forbidden because of the particular zone of ModulesAccessOptions.
        /// </summary>
        /// <param name="myObject">ModulesAccessOptions.</param>
        /// <exception cref="DataAccessException for error." />
        void IDaDataAccess<ModulesAccessOptions>.Change(ModulesAccessOptions myObject)
        {
            // Add already replaces the whole stored state, so a separate change operation is not
            // needed.
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
        }
        #endregion

        #region Delete

        /// <summary>
        /// This method is forbidden because of the particular zone of ModulesAccessOptions.
        /// </summary>
        /// <param name="objectId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        void IDaDataAccess<ModulesAccessOptions>.Delete(SelvivikId objectId)
        {
            // Deleting without saying whether the id is a host or a tutor is refused.
            throw new DataAccessException("Method not implemented. Use DeleteFromHost or DeleteFromTutor.");

        }
        #endregion
        #endregion

        #region IDaModulesAccessOptions

        /// <summary>
        /// Add a ModulesAccessOptions.
        /// </summary>
        /// <param name="modulesAccessOptions">ModulesAccessOptions.</param>
        /// <param name="hostId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if hostId is not found." />
        void IDaModulesAccessOptions.AddToHost(ModulesAccessOptions modulesAccessOptions, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.Add");

            IDaHost daHost = DaHostFactory.CreateFactory();

            // The existence check runs before any change, so an unknown host raises
            // DataAccessRecordNotFoundException and leaves the existing rows untouched.
            if (!daHost.HostExists(hostId))
            {
                // HostId not found.
                throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId);
            }
            Add(modulesAccessOptions, hostId);

            LogDAFactory.Current.Debug("Ending ModulesAccessOptions.Add");
        }

        /// <summary>
        /// Add a ModulesAccessOptions.
        /// </summary>
        /// <param name="modulesAccessOptions">ModulesAccessOptions.</param>
        /// <param name="tutorId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if tutorId is not found." />
        void IDaModulesAccessOptions.AddToTutor(ModulesAccessOptions modulesAccessOptions, SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.Add");

            IDaTutor daTutor = DaTutorFactory.CreateFactory();

            // An unknown tutor raises DataAccessRecordNotFoundException before any row is deleted
            // or inserted.
            if (!daTutor.TutorExists(tutorId))
            {
                //TutorId not found.
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId);
            }
            Add(modulesAccessOptions, tutorId);

            LogDAFactory.Current.Debug("Ending ModulesAccessOptions.Add");
        }
        /// <summary>
        /// Load a ModulesAccessOptions by an hostId.
        /// </summary>
        /// <param name="hostId">SelvivikId.</param>
        /// <returns>ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if hostId is not found." />
        ModulesAccessOptions IDaModulesAccessOptions.LoadByHostId(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.LoadByHostId");

            IDaHost daHost = DaHostFactory.CreateFactory();

            // Without this check an unknown host would load as the default disabled options
            // instead of raising an error, since the select simply returns no rows.
            if (!daHost.HostExists(hostId))
            {
                // HostId not found.
                throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId);
            }
            ModulesAccessOptions moaso = LoadByObjectId(hostId);

            LogDAFactory.Current.Debug("Ending DaModulesAccessOptions.LoadByHostId");
            return moaso;
        }

        /// <summary>
        /// Load a ModulesAccessOptions by a tutorId.
        /// </summary>
        /// <param name="tutorId">SelvivikId.</param>
        /// <returns>ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if tutorId is not found." />
        ModulesAccessOptions IDaModulesAccessOptions.LoadByTutorId(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.LoadByTutorId");
            IDaTutor daTutor = DaTutorFactory.CreateFactory();

            // Without this check an unknown tutor would load as disabled options rather than being
            // reported as not found.
            if (!daTutor.TutorExists(tutorId))
            {
                //TutorId not found.
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId);
            }
            ModulesAccessOptions moaso = LoadByObjectId(tutorId);

            LogDAFactory.Current.Debug("Ending DaModulesAccessOptions.LoadByTutorId");
            return moaso;
        }
        /// <summary>
        /// Delete a ModulesAccessOptions from a hostId.
        /// </summary>
        /// <param name="hostId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if hostId is not found." />
        void IDaModulesAccessOptions.DeleteFromHost(SelvivikId hostId)
        {
            IDaHost daHost = DaHostFactory.CreateFactory();

            // The delete itself succeeds on zero rows, so this check is what reports an unknown
            // host.
            if (!daHost.HostExists(hostId))
            {
                // HostId not found.
                throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId);
            }
            Delete(hostId);
        }

        /// <summary>
        /// Delete a ModulesAccessOptions from a tutorId.
        /// </summary>
        /// <param name="tutorId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        /// <exception cref="DataAccessRecordNotFoundException if tutorId is not found." />
        void IDaModulesAccessOptions.DeleteFromTutor(SelvivikId tutorId)
        {
            IDaTutor daTutor = DaTutorFactory.CreateFactory();

            // The delete itself succeeds on zero rows, so this check is what reports an unknown
            // tutor.
            if (!daTutor.TutorExists(tutorId))
            {
                //TutorId not found.
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId);
            }
            Delete(tutorId);
        }
        #endregion

        #region private methods.
        /// <summary>
        /// Load a ModulesAccessOptions by an objectId.
        /// </summary>
        /// <param name="objectId">An object Id.</param>
        /// <returns>A ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error" />
        private ModulesAccessOptions LoadByObjectId(SelvivikId objectId)
        {
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, DaModulesAccessOptions.SelectQuery()))
                {
                    // The id is bound as a string, matching how Add and Delete write and remove
                    // the objectID column.
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    DataView dv = ExecuteDataView(cmd);
                    return ExecuteMapping(dv);
                }
            }
            // propagate TransactionException
            catch (DataAccessTransactionException)
            {
                // Data-access exceptions are rethrown as they are so that callers can still tell
                // transaction and connection failures apart; only other exceptions are wrapped.
                throw;
            }
            // propagate ConnectionException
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
                // Any non data-access failure, including mapping and conversion errors, is wrapped
                // into a DataAccessException with the original as inner exception.
                throw new DataAccessException("Error while retreiving a single LearningPathManagementOptions", e);
            }
            finally
            {
                // Runs on success and on every failure path, so the connection opened above is
                // always handed back to CloseDBConnection, even when it is still null because
                // opening failed.
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Add a ModulesAccessOptions from an objectId.
        /// </summary>
        /// <param name="modulesAccessOptions">ModulesAccessOptions</param>
        /// <param name="objectId">objectId.</param>
        /// <exception cref="DataAccessException for error" />
        private void Add(ModulesAccessOptions modulesAccessOptions, SelvivikId objectId)
        {
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                // A - Delete all objectId's parameters from j_parameters_objects .
                using (DbCommand cmd = DefineQuery(cnx, DaModulesAccessOptions.DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
                    // The zone restricts the delete to this class's parameters, so rows of other
                    // parameter zones linked to the same object are kept.
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));
                    LogDAFactory.Current.Debug("Deleting the data.");
                    ExecuteNonQuery(cmd);
                }
                // B - Update all authorized progressParameters.
                if (modulesAccessOptions.EnableCommunicationModuleAccess == true)
                {
                    // The parameterID inserted here must match the case label in ExecuteMapping,
                    // otherwise a stored true would load back as false.
                    AddRow(ref cnx, "EnableCommunicationModuleAccess", objectId.ToString());
                }
            }
            // propagate TransactionException
            catch (DataAccessTransactionException)
            {
                throw;
            }
            // propagate ConnectionException
            catch (DataAccessConnectionException)
            {
                throw;
            }
            // propagate DataAccessException
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding a ModulesAccessOptions", e);
            }
            finally
            {
                // Closing happens only after both the delete and the optional insert, since AddRow
                // relies on this connection staying open.
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending ModulesAccessOptions.Add");
            }
        }

        /// <summary>
        /// AddRow.
        /// </summary>
        /// <param name="cnx">DbConnection.</param>
        /// <param name="parameterId">parameter Id.</param>
        /// <param name="objectId">An objectId.</param>
        /// <exception cref="DataAccessException for error." />
        private void AddRow(ref DbConnection cnx, string parameterId, string objectId)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.AddRow");
            try
            {
                using (DbCommand cmd = DefineQuery(cnx, DaModulesAccessOptions.InsertQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId));
                    LogDAFactory.Current.Debug("Executing the InsertQuery.");
                    Int32 iResult = ExecuteNonQuery(cmd);
                    // Exactly one inserted row is expected; any other count is turned into a
                    // DataAccessException.
                    if (iResult != 1)
                    {
                        throw new DataAccessException("Cannot add parameter "
                           + parameterId + " for object " + objectId.ToString() + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException("Cannot add parameter "
                    + parameterId + " for object " + objectId.ToString(), e);
            }
            LogDAFactory.Current.Debug("Ending DaModulesAccessOptions.AddRow");
        }

        /// <summary>
        /// Delete.
        /// </summary>
        /// <param name="objectId">SelvivikId.</param>
        /// <exception cref="DataAccessException for error." />
        private void Delete(SelvivikId objectId)
        {
            LogDAFactory.Current.Debug("Entering IDaModulesAccessOptions.Delete");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                // Delete  linked parameters.
                using (DbCommand cmd = DefineQuery(cnx, DaModulesAccessOptions.DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));
                    LogDAFactory.Current.Debug("Deleting the data.");
                    // The number of affected rows is not checked: having no stored setting to
                    // delete is not an error.
                    ExecuteNonQuery(cmd);
                }
            }
            // propagate TransactionException
            catch (DataAccessTransactionException)
            {
                throw;
            }
            // propagate ConnectionException
            catch (DataAccessConnectionException)
            {
                throw;
            }
            // propagate DataAccessException
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while deleting the ModulesAccessOptions", e);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending IDaModulesAccessOptions.Delete");
            }
        }
        /// <summary>
        /// ExecuteMapping.
        /// </summary>
        /// <param name="dv">Dataview.</param>
        /// <returns>A ModulesAccessOptions.</returns>
        /// <exception cref="DataAccessException for error." />
        private static ModulesAccessOptions ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaModulesAccessOptions.ExecuteMapping(DataView)");
            ModulesAccessOptions moao = new ModulesAccessOptions();
            // Starts from false so that an object with no rows in this zone, or an empty view,
            // loads as disabled rather than failing.
            moao.EnableCommunicationModuleAccess = false;

            try
            {
                // A null view, table or row collection is treated like an empty result and yields
                // the default options.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    string columnValue;
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // The SELECT already filters on the zone, so only parameter IDs of
                        // ModulesAccessOptions reach this switch.
                        columnValue = dr["parameterID"].ToString();
                        switch (columnValue)
                        {
                            case "EnableCommunicationModuleAccess":
                                moao.EnableCommunicationModuleAccess = true;
                                break;
                            // Rows with other parameter IDs are ignored, so the mapping keeps
                            // working if more parameters are added to this zone.
                            default: break;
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
            LogDAFactory.Current.Debug("Ending DaModulesAccessOptions.ExecuteMapping(DataView)");
            return moao;
        }
        #endregion
        #region constructor

        /// <summary>
        /// ModulesAccessOptions constructor.
        /// </summary>
        /// <param name="needTransaction">need a transaction ?</param> 
        public DaModulesAccessOptions(bool needTransaction)
            : base(needTransaction)
        { }
        /// <summary>
        /// ModulesAccessOptions constructor.
        /// </summary>
        /// <param name="reusableTransaction">Transaction</param> 
        public DaModulesAccessOptions(DbTransaction reusableTransaction) : base(reusableTransaction)
        { }

        /// <summary>
        /// DaModulesAccessOptions constructor.
        /// </summary>
        public DaModulesAccessOptions()
        { }

        #endregion
    }

    /// <summary>
    /// DaModulesAccessOptions Factory.
    /// </summary>
    public static class DaModulesAccessOptionsFactory
    {
        /// <summary>
        /// Instantiates the DaModulesAccessOptions factory.
        /// </summary>
        /// <returns>A DaModulesAccessOptions object.</returns>
        public static IDaModulesAccessOptions CreateFactory()
        {
            // The parameterless constructor leaves transaction handling to the DaTool defaults.
            return new DaModulesAccessOptions();
        }
        /// <summary>
        /// Used when we need to get a new transaction.
        /// </summary>
        /// <returns></returns>
        public static IDaModulesAccessOptions CreateFactory(bool needTransaction)
        {
            // Passing true asks DaTool for a new transaction for this instance.
            return new DaModulesAccessOptions(needTransaction);
        }

        /// <summary>
        /// Used when we have a current transaction in progress.
        /// </summary>
        /// <param name="reusableTransaction">Transaction</param>
        /// <returns></returns>
        public static IDaModulesAccessOptions CreateFactory(DbTransaction reusableTransaction)
        {
            // Reusing a transaction lets this delete and insert take part in a wider unit of work
            // started by the caller.
            return new DaModulesAccessOptions(reusableTransaction);
        }
    }

}
