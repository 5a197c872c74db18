/*
 * Stores export processes and their items in two tables: t_export_processes holds one row per
 * process and j_export_process_items holds one row per item. Both move through the states
 * Initializing, OnProgress, Done and Canceled. Add writes the process row and then its item rows,
 * all Initializing. StartProcess marks the process OnProgress, StepInProcessItem and
 * FinalizeProcessItem advance single items, and FinalizeProcess or RequestProcessCancellation
 * close the whole process. Much of the state logic sits in the WHERE clauses of the SQL constants
 * at the end, so a refused transition shows up as an UPDATE that matches no row.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Export
{
    /// <summary>
    /// DaProcess DaProcessItem.Access class
    /// </summary>
    internal sealed class DaProcess : DaTool, IDaProcess, IDaDataAccess<Process>, IDaDataReader<Process>, IDaTransaction
    {

        #region GETS SQL QUERYS
        /// <summary>
        /// Each accessor in this region returns its SQL constant from the QUERYS region unchanged,
        /// so the parameter names a method adds must match the @ placeholders of the constant it
        /// uses.
        /// </summary>
        private static string UpdateProcessItemMaxStepQuery()
        {
            return UPDATE_PROCESS_ITEM_MAX_STEP;
        }



        private static string FinalizeAllProcessItemsQuery()
        {
            return FINALIZE_ALL_PROCESS_ITEMS;
        }

        private static string SelectProcessItemQuery()
        {
            return SELECT_PROCESS_ITEM;
        }

        private static string FinalizeProcessItemQuery()
        {
            return FINALIZE_PROCESS_ITEM;
        }

        private static string StepInProcessItemQuery()
        {
            return STEP_IN_PROCESS_ITEM;
        }

        private static string CancelItemsQuery()
        {
            return CANCEL_ITEMS;
        }

        private static string SelectProcessStatusQuery()
        {
            return SELECT_PROCESS_STATUS;
        }

        private static string UpdateProcessStatus()
        {
            return UPDATE_PROCESS_STATUS;
        }

        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }
        private static string InsertItemQuery()
        {
            return INSERT_ITEM;
        }
        #endregion

        #region IDaDataReader<Process> Membres

        /// <summary>
        /// Builds one Process from the joined SELECT, which yields one row per item. A null
        /// DataView raises DataAccessRecordNotFoundException. A view with no rows reaches the
        /// mapper, which never creates a Process in that case, so null is returned.
        /// </summary>
        Process IDaDataReader<Process>.LoadById(SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Entering IDaDataReader.LoadById");
            Process process = null;
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
                {
                    // Ids are sent as text, and every query here compares export_processID and
                    // export_process_itemID against string parameters.
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    LogDAFactory.Current.Debug("Add db execution");
                    DataView dv = ExecuteDataView(cmd);
                    if (dv != null)
                    {
                        process = ExecuteMapping(dv, processId);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get Process Date for " + processId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Data-access exceptions, including the not-found one thrown above, are rethrown
                // with their type intact. Any other exception is wrapped in a DataAccessException
                // that keeps it as the inner exception. Most methods below follow the same
                // pattern.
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
                throw new DataAccessException("Error while retreiving a Process object in IDaDataReader.LoadById", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaDataReader.LoadById");
                // Runs on success and on failure, so the connection is released even when mapping
                // throws. cnx is still null here if SelectAndOpenConnection itself threw.
                CloseDBConnection(cnx);
            }

            return process;
        }

        Collection<Process> IDaDataReader<Process>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaDataAccess<Process> Membres

        /// <summary>
        /// Writes the process row first, then one item row per key of the Process, each with
        /// current_step 0 and no file name. An empty Process is refused before any connection is
        /// opened. Each insert must affect exactly one row, and a failing item insert throws and
        /// stops the loop at that item.
        /// </summary>
        void IDaDataAccess<Process>.Add(Process process)
        {
            LogDAFactory.Current.Debug("Starting IDaDataAccess.Add");
            DbConnection cnx = null;
            try
            {
                if (process.Count == 0)
                {
                    throw new DataAccessException("Unable to add a new Process because there is no items !");
                }
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    // One timestamp fills both creation_date and end_date, so a new process starts
                    // with equal dates. No other statement in this class writes end_date, and
                    // FinalizeProcess changes only the state.
                    DateTime date = GetUtcCurrentDateTime();
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, process.ProcessId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_stateID", DbType.String, ProcessState.Initializing.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("creation_date", DbType.DateTime, date));
                    cmd.Parameters.Add(BuildSqlParameter("end_date", DbType.DateTime, date));
                    LogDAFactory.Current.Debug("Add db execution here");
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Impossible to add a new Process. Insert failed");
                    }
                }

                // The Process keys are the item ids, and process[itemKey] gives that item's
                // MaxStep.
                foreach (SelvivikId itemKey in process.Keys)
                {
                    using (DbCommand cmd = DefineQuery(cnx, InsertItemQuery()))
                    {
                        GetUtcCurrentDateTime();
                        cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, process.ProcessId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("export_process_itemID", DbType.String, itemKey.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("export_process_item_stateID", DbType.String, ProcessState.Initializing.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("current_step", DbType.Int32, 0));
                        // For example, an item with MaxStep 5 is stored with current_step 0 and
                        // max_step 5. DefineProcessItemMaxStep will then match no row for it,
                        // because that update only touches rows whose max_step is still 0.
                        cmd.Parameters.Add(BuildSqlParameter("max_step", DbType.Int32, process[itemKey].MaxStep));
                        cmd.Parameters.Add(BuildSqlParameter("file_name", DbType.String, null));
                        LogDAFactory.Current.Debug("Adding a sub item in the Process");
                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Impossible to add a new ProcessItem. Insert failed");
                        }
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
                throw new DataAccessException("Error while adding a Process", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaDataAccess.Add");
                CloseDBConnection(cnx);
            }
        }

        void IDaDataAccess<Process>.Add(Collection<Process> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Process>.Change(Process myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Process>.Delete(SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Add method entry here");
        }

        #endregion

        #region IDaProcess Members

        /// <summary>
        /// Reads the process state over the caller's already open connection and does not close it;
        /// the caller's finally block does that. The Initializing start value is never returned as
        /// such: a found row overwrites it, and a missing row throws DataAccessException.
        /// </summary>
        private ProcessState GetProcessState(SelvivikId processId, DbConnection cnx)
        {
            ProcessState state = ProcessState.Initializing;
            try
            {
                using (DbCommand cmd = DefineQuery(cnx, SelectProcessStatusQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                    {
                        // Turns the stored state text back into ProcessState, the reverse of the
                        // ToString() used when the state was written.
                        state = StringToEnum<ProcessState>(dr["export_process_stateID"].ToString(), true);
                    }
                    else
                    {
                        throw new DataAccessException("Unable to find the State of process " + processId.ToString());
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
                throw new DataAccessException("Error in GetProcessState", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting GetProcessState");
            }
            return state;
        }

        /// <summary>
        /// Sets max_step once for an item whose max_step is still 0 and puts that item back to
        /// Initializing. An unknown item, or one whose max_step is already set, updates no row, and
        /// the exactly-one-row check turns that into a DataAccessException. For example, Add stores
        /// max_step 0, a call with 8 sets it to 8, and a second call with 9 matches no row and
        /// throws.
        /// </summary>
        void IDaProcess.DefineProcessItemMaxStep(SelvivikId processId, SelvivikId processItemId, int maxStep)
        {

            LogDAFactory.Current.Debug("Starting IDaProcess.UpdateProcessItemMaxStepQuery");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, UpdateProcessItemMaxStepQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_itemID", DbType.String, processItemId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("max_step", DbType.Int16, maxStep));
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Unable to Set the MaxStep for ProcessItem " + processItemId.ToString() + " in Process " + processId.ToString());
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
                throw new DataAccessException("Error in IDaProcess.DefineProcessItemMaxStep", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.DefineProcessItemMaxStep");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Moves only the process row to OnProgress, whatever its current state. Item rows keep
        /// their state until StepInProcessItem moves each one. An unknown process id updates no row
        /// and throws.
        /// </summary>
        void IDaProcess.StartProcess(SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Starting IDaProcess.StartProcess");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, UpdateProcessStatus()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_stateID", DbType.String, ProcessState.OnProgress.ToString()));
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Unable to Start Process " + processId.ToString());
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
                throw new DataAccessException("Error in IDaProcess.StartProcess", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.StartProcess");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Finalize the process.
        /// </summary>
        /// <param name="processId"> Process Id</param>
        void IDaProcess.FinalizeProcess(SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Starting IDaProcess.FinalizeProcess");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                // Items are closed before the process. Any item not yet Done becomes Canceled, and
                // the row count is not checked because there may be no such items. For example,
                // items A Done, B OnProgress and C Initializing end as A Done, B Canceled and C
                // Canceled, and then the process becomes Done.
                using (DbCommand cmd = DefineQuery(cnx, FinalizeAllProcessItemsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    ExecuteNonQuery(cmd);
                }

                // Unlike the item update above, this one must touch exactly one row, so an unknown
                // process id throws here.
                using (DbCommand cmd = DefineQuery(cnx, UpdateProcessStatus()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_stateID", DbType.String, ProcessState.Done.ToString()));
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Unable to finalize Process " + processId.ToString());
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
                throw new DataAccessException("Error in IDaProcess.FinalizeProcess", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.FinalizeProcess");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Marks one item Done with its output file name and size and sets current_step to
        /// max_step, so its progress reads complete. Only items still Initializing or OnProgress
        /// are written; a Done or Canceled item returns false with no update. An unknown item does
        /// not return false: GetProcessItem throws DataAccessException, which passes through the
        /// catch blocks.
        /// </summary>
        bool IDaProcess.FinalizeProcessItem(SelvivikId processId, SelvivikId processItemId, string fileName, int fileSize)
        {
            bool finalized = false;

            LogDAFactory.Current.Debug("Starting IDaProcess.FinalizeProcessItem");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                // GetProcessItem opens and closes its own connection, so cnx serves only the
                // update below.
                ProcessItem item = ((IDaProcess)this).GetProcessItem(processId, processItemId);
                if (item != null)
                {
                    if (item.ProcessItemState == ProcessState.Initializing || item.ProcessItemState == ProcessState.OnProgress)
                    {
                        using (DbCommand cmd = DefineQuery(cnx, FinalizeProcessItemQuery()))
                        {
                            cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                            cmd.Parameters.Add(BuildSqlParameter("export_process_itemID", DbType.String, processItemId.ToString()));
                            cmd.Parameters.Add(BuildSqlParameter("file_name", DbType.String, fileName));
                            cmd.Parameters.Add(BuildSqlParameter("file_size", DbType.Int32, fileSize));
                            // max_step comes from the item just read because FINALIZE_PROCESS_ITEM
                            // copies it into current_step. For example, an item with max_step 10
                            // and current_step 7 ends with current_step 10 and state Done.
                            cmd.Parameters.Add(BuildSqlParameter("max_step", DbType.Int32, item.MaxStep));
                            // A row count other than 1 leaves the result false rather than
                            // throwing.
                            if (ExecuteNonQuery(cmd) == 1)
                            {
                                finalized = true;
                            }
                        }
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
                throw new DataAccessException("Error in IDaProcess.FinalizeProcessItem", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.FinalizeProcessItem");
                CloseDBConnection(cnx);
            }

            return finalized;
        }


        /// <summary>
        /// Returns false instead of throwing when no row matches. That covers an unknown process or
        /// item, a step greater than max_step, and an item already Done or Canceled, which keeps its
        /// state.
        /// </summary>
        bool IDaProcess.StepInProcessItem(SelvivikId processId, SelvivikId processItemId, int currentStep)
        {
            bool stepDone = false;

            LogDAFactory.Current.Debug("Starting IDaProcess.StepInProcessItem");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, StepInProcessItemQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_itemID", DbType.String, processItemId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("current_step", DbType.Int32, currentStep));
                    // For example, with max_step 10, step 10 on an OnProgress item matches and
                    // returns true, while step 11 matches nothing and returns false. The step is
                    // not required to grow, so a smaller value overwrites a larger one.
                    if (ExecuteNonQuery(cmd) == 1)
                    {
                        stepDone = true;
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
                throw new DataAccessException("Error in IDaProcess.StepInProcessItem", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.StepInProcessItem");
                CloseDBConnection(cnx);
            }

            return stepDone;
        }

        /// <summary>
        /// Reads one item row and maps it with the DataRow overload of ExecuteMapping. processId
        /// goes to the mapper only to build the download link. A missing row throws, and a found
        /// row always maps to an item, so this never returns null.
        /// </summary>
        ProcessItem IDaProcess.GetProcessItem(SelvivikId processId, SelvivikId processItemId)
        {
            ProcessItem item = null;
            LogDAFactory.Current.Debug("Starting IDaProcess.GetProcessItem");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, SelectProcessItemQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("export_process_itemID", DbType.String, processItemId.ToString()));
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                    {
                        item = ExecuteMapping(dr, processId);
                    }
                    else
                    {
                        throw new DataAccessException("Unable to retrieve ProcessItem " + processItemId.ToString() + " for process " + processId.ToString());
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
                throw new DataAccessException("Error in IDaProcess.GetProcessItem", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.GetProcessItem");
                CloseDBConnection(cnx);
            }

            return item;
        }

        /// <summary>
        /// Initializing and OnProgress count as alive; Done and Canceled do not. An unknown process
        /// id throws from GetProcessState instead of returning false.
        /// </summary>
        bool IDaProcess.ProcessStillAlive(SelvivikId processId)
        {
            bool stillAlive = false;
            LogDAFactory.Current.Debug("Starting IDaProcess.ProcessStillAlive");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                ProcessState state = GetProcessState(processId, cnx);
                if (state == ProcessState.Initializing || state == ProcessState.OnProgress)
                {
                    stillAlive = true;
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
                throw new DataAccessException("Error in IDaProcess.ProcessStillAlive", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.ProcessStillAlive");
                CloseDBConnection(cnx);
            }
            return stillAlive;
        }

        /// <summary>
        /// Acts only on a live process. Its Initializing and OnProgress items become Canceled
        /// first, then the process row does, while Done items keep their state. The result is true
        /// whenever the state check passed, without looking at either update's row count. A process
        /// already Done or Canceled returns false and is left unchanged.
        /// </summary>
        bool IDaProcess.RequestProcessCancellation(SelvivikId processId)
        {
            bool cancelSuccess = false;
            LogDAFactory.Current.Debug("Starting IDaProcess.RequestProcessCancelation");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();

                // GetProcessState shares cnx, so the state read and both updates run on this one
                // connection.
                ProcessState state = GetProcessState(processId, cnx);
                if (state == ProcessState.Initializing || state == ProcessState.OnProgress)
                {
                    using (DbCommand cmd = DefineQuery(cnx, CancelItemsQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                        ExecuteNonQuery(cmd);
                    }

                    using (DbCommand cmd = DefineQuery(cnx, UpdateProcessStatus()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("export_processID", DbType.String, processId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("export_process_stateID", DbType.String, ProcessState.Canceled.ToString()));
                        ExecuteNonQuery(cmd);
                    }
                    cancelSuccess = true;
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
                throw new DataAccessException("Error in IDaProcess.RequestProcessCancelation", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaProcess.RequestProcessCancelation");
                CloseDBConnection(cnx);
            }
            return cancelSuccess;
        }

        #endregion

        #region Privates methods

        /// <summary>
        /// Builds a ProcessItem from current_step, max_step, the item state text and file_size. A
        /// null row gives a null item, which the DataView overload then skips.
        /// </summary>
        private static ProcessItem ExecuteMapping(DataRow dr, SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            ProcessItem item = null;
            try
            {
                if (dr != null)
                {
                    string linkPath = string.Empty;
                    // The link stays empty until a file name is stored, which FinalizeProcessItem
                    // does. For example, processId P and file_name out.zip give
                    // ?type=export&processId=P&filename=out.zip.
                    if (!string.IsNullOrEmpty(dr["file_name"].ToString()))
                    {
                        linkPath = "?type=export" + "&processId=" + processId.ToString() + "&filename=" + dr["file_name"].ToString();
                    }
                    item = new ProcessItem(GetIntValue(dr["current_step"].ToString()), GetIntValue(dr["max_step"].ToString()), StringToEnum<ProcessState>(dr["export_process_item_stateID"].ToString(), true), linkPath, GetIntValue(dr["file_size"].ToString()));
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other errors, such as a column missing from the row, are wrapped with their own
                // message appended to the text.
                throw new DataAccessException(String.Concat("Error while mapping a DataRow to a ProcessItem. ", ex.Message), ex);
            }
            return item;
        }

        /// <summary>
        /// The joined SELECT repeats the process columns on every row, so the Process, its dates
        /// and its state come from the first row only, and each row adds at most one item. A
        /// process without items comes back as one row with null item columns. Its item id reads as
        /// an empty string, so the Process has no items. With no rows the loop never runs and null
        /// is returned. Exceptions other than DataAccessException propagate to LoadById, which
        /// wraps them.
        /// </summary>
        private static Process ExecuteMapping(DataView dv, SelvivikId processId)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Process process = null;
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // i counts rows so that only the first row creates the Process and sets its
                    // dates and state.
                    int i = 0;
                    ProcessItem item = null;
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        item = null;
                        if (i == 0)
                        {
                            // The export type is not stored, so the default type CdAudio is used.
                            process = new Process(ExportType.CdAudio, processId);
                            process.EndDate = TransformToValidDateFormat(row["end_date"]);
                            process.StartDate = TransformToValidDateFormat(row["creation_date"]);
                            process.StateOfProcess = StringToEnum<ProcessState>(row["export_process_stateID"].ToString(), true);
                        }
                        if (!string.IsNullOrEmpty(row["export_process_itemID"].ToString()))
                        {
                            item = ExecuteMapping(row, processId);
                            if (item != null)
                            {
                                // process is non-null here because the first iteration always
                                // creates it before any item is added. The item id becomes the key
                                // under which the item is stored.
                                process.Add(new SelvivikId(row["export_process_itemID"].ToString()), item);
                            }
                        }
                        i++;
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            return process;
        }


        #endregion

        #region Constructeurs
        /// <summary>
        /// Each constructor only forwards its argument, or none, to DaTool. Connection handling,
        /// including SelectAndOpenConnection and CloseDBConnection, comes from that base class.
        /// </summary>
        public DaProcess(bool needTransaction)
            : base(needTransaction)
        { }

        public DaProcess(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        { }

        public DaProcess()
            : base()
        { }
        #endregion

        #region QUERYS

        /// <summary>
        /// This insert is the only statement here that writes creation_date and end_date.
        /// </summary>
        private const string INSERT = "INSERT INTO t_export_processes (export_processID, export_process_stateID, creation_date, end_date) VALUES (@export_processID, @export_process_stateID, @creation_date, @end_date)";
        /// <summary>
        /// file_size is not part of this insert. ExecuteMapping reads it through GetIntValue, and
        /// FinalizeProcessItem fills it.
        /// </summary>
        private const string INSERT_ITEM = "INSERT INTO j_export_process_items (export_processID, export_process_itemID, export_process_item_stateID, current_step, max_step, file_name) VALUES (@export_processID, @export_process_itemID, @export_process_item_stateID, @current_step, @max_step, @file_name)";
        /// <summary>
        /// The LEFT JOIN keeps a process with no items as a single row whose EPI columns are null.
        /// A process with items yields one row per item, each repeating the EP columns.
        /// </summary>
        private const string SELECT = "select EP.*, EPI.export_process_itemID, EPI.current_step, EPI.max_step, EPI.file_name, EPI.file_size, EPI.export_process_item_stateID from t_export_processes EP LEFT JOIN j_export_process_items EPI ON EP.export_processID = EPI.export_processID WHERE EP.export_processID = @export_processID";
        private const string SELECT_PROCESS_ITEM = "SELECT * FROM j_export_process_items WHERE export_processID = @export_processID AND export_process_itemID = @export_process_itemID";
        private const string SELECT_PROCESS_STATUS = "SELECT export_process_stateID FROM t_export_processes WHERE export_processID = @export_processID";
        private const string UPDATE_PROCESS_STATUS = "UPDATE t_export_processes SET export_process_stateID = @export_process_stateID WHERE export_processID = @export_processID";
        private const string STEP_IN_PROCESS_ITEM = "UPDATE j_export_process_items SET current_step = @current_step, export_process_item_stateID = 'OnProgress' WHERE export_processID = @export_processID AND export_process_itemID = @export_process_itemID AND max_step >= @current_step AND (export_process_item_stateID = 'Initializing' OR export_process_item_stateID = 'OnProgress')";
        /// <summary>
        /// With max_step 0, StepInProcessItem can only match step 0, which still sets OnProgress.
        /// This update then sets the new max_step and puts the item back to Initializing.
        /// </summary>
        private const string UPDATE_PROCESS_ITEM_MAX_STEP = "UPDATE j_export_process_items SET max_step = @max_step, export_process_item_stateID = 'Initializing' WHERE export_processID = @export_processID AND export_process_itemID = @export_process_itemID AND max_step = 0";
        /// <summary>
        /// This statement has no state test; FinalizeProcessItem checks the item state before
        /// running it.
        /// </summary>
        private const string FINALIZE_PROCESS_ITEM = "UPDATE j_export_process_items SET current_step = @max_step, export_process_item_stateID = 'Done', file_name = @file_name, file_size = @file_size WHERE export_processID = @export_processID AND export_process_itemID = @export_process_itemID";
        /// <summary>
        /// Used by FinalizeProcess. Every item not Done becomes Canceled, including ones already
        /// Canceled, so the affected count can exceed the number of live items.
        /// </summary>
        private const string FINALIZE_ALL_PROCESS_ITEMS = "UPDATE j_export_process_items SET export_process_item_stateID = 'Canceled' WHERE export_process_item_stateID <> 'Done' AND export_processID = @export_processID";
        /// <summary>
        /// Used by RequestProcessCancellation. Only Initializing and OnProgress items change, so
        /// Done items keep their result.
        /// </summary>
        private const string CANCEL_ITEMS = "UPDATE j_export_process_items SET export_process_item_stateID = 'Canceled' WHERE (export_process_item_stateID = 'Initializing' OR export_process_item_stateID = 'OnProgress') AND export_processID = @export_processID";


        #endregion
    }
}
