/*
 * Loads and stores guided-mode cells, together with their activities, subactivity indexes,
 * localized names and behaviors. Add writes the cell row, then one row per activity and one per
 * subactivity index, and finally hands the business and presentation behaviors to their own DAOs,
 * which share CurrentTransaction when RequiresTransaction is set. LoadBySequence and LoadById ask
 * the sequence cache first and run a joined SELECT only on a miss. CellMapping then folds the
 * flat, ordered rows into Cell objects. LoadById must first find the enclosing sequence of the
 * cell, because the cache is looked up by sequence id.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Selvivik.Log;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.Types;
using Manager = Selvivik.TellMeMore.Cache.Manager;

using ActivityOfCell = Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.ActivityOfCell;
namespace Selvivik.TellMeMore.DataAccess.NavigationModes {

    internal sealed class DaCell : DaTool, IDaCell {

        #region Queries
        private const string SELECT = "SELECT c.cellID, i.title_localized_stringID, i.resourceID, " +
            "i.is_localized, c.activity_typeID, c.duration, c.is_support, a.ref_activityID, " +
            "j.activity_items_count, j.activity_name_localized_stringID, j.activity_index, " +
            "cs.ref_subactivityID subactivity_index " +
            "FROM t_course_items i, t_cells c, j_cell_activities j, t_ref_activities a, j_cell_subactivities cs " +
            "WHERE i.itemID = @item " +
            "AND c.cellID = i.itemID " +
            "AND j.ref_activityID = a.ref_activityID " +
            "AND j.cellID = c.cellID " +
            "AND cs.cellID =c.cellID " +
            "AND cs.activityID = a.ref_activityID " +
            "AND i.course_item_typeID = 4 " +
            "ORDER BY i.left_side ASC, j.activity_index ASC, cs.ref_subactivityID ASC";

        private const string SELECT_SEQUENCE = "SELECT c.cellID, i.title_localized_stringID, i.resourceID, " +
             " i.is_localized, c.activity_typeID, c.duration, c.is_support, a.ref_activityID, " +
             "j.activity_items_count, j.activity_name_localized_stringID, j.activity_index, " +
             "cs.ref_subactivityID subactivity_index " +
             "FROM t_course_items i, t_course_items i2, t_cells c, j_cell_activities j, t_ref_activities a, j_cell_subactivities cs " +
             "WHERE i2.itemID = @sequence " +
             "AND i2.course_itemID = i.parent_course_itemID " +
             "AND i.itemID = c.cellID " +
             "AND j.ref_activityID = a.ref_activityID " +
             "AND j.cellID = c.cellID " +
             "AND cs.cellID =c.cellID " +
             "AND cs.activityID = a.ref_activityID " +
             "AND i.course_item_typeID = 4 " +
             "ORDER BY i.left_side ASC, j.activity_index ASC, cs.ref_subactivityID ASC";
        
        private const string INSERT_CELL = "INSERT INTO t_cells(cellID, activity_typeID, duration, is_support) " +
            "VALUES (@cell, @type, @dur, @sup)";

        /// <summary>
        /// activity_index is the zero-based position of the activity in Cell.Activities and is also
        /// the key that CellMapping uses for ActivityInstanceNames.
        /// </summary>
        private const string INSERT_CELL_ACTIVITY = "INSERT INTO j_cell_activities(cellID, ref_activityID, activity_name_localized_stringID, activity_index, activity_items_count) " +
            "VALUES (@cell, @act, @name, @index, @activity_items_count)";

        private const string INSERT_CELL_SUBACTIVITY = "INSERT INTO j_cell_subactivities(cellID, activityID, ref_subactivityID) " +
            "VALUES (@cell,@act, @sub)";

        /// <summary>
        /// Nested-set lookup: finds the item whose left/right bounds enclose the cell's bounds. For
        /// example, a sequence item with left 3 and right 20 encloses a cell with left 5 and right
        /// 6.
        /// </summary>
        private const string SELECT_SEQUENCEID_FROM_CELL = "SELECT SEQ.itemID " +
            "FROM t_course_items SEQ, t_course_items CELL " +
            "WHERE CELL.itemID = @cellID " +
            "AND SEQ.course_item_typeID = 2 " +
            "AND SEQ.left_side < CELL.left_side " +
            "AND SEQ.right_side > CELL.right_side";

        #endregion

        #region Constructors

        /// <summary>
        /// The flag goes to DaTool. Add reads RequiresTransaction to decide whether the helper DAOs
        /// get CurrentTransaction.
        /// </summary>
        public DaCell(bool needTransaction) : base(needTransaction) {
        }

        /// <summary>
        /// Works inside a transaction the caller already owns, so the writes in Add join it.
        /// </summary>
        public DaCell(DbTransaction reusableTransaction) : base(reusableTransaction) {
        }

        public DaCell() {
        }

        #endregion

        #region Queries_methods

        private static string SelectSequenceIdFromCellQuery()
        {
            return SELECT_SEQUENCEID_FROM_CELL;
        }

        private static string SelectQuery() {
            return SELECT;
        }

        private static string SelectSequenceQuery() {
            return SELECT_SEQUENCE;
        }

        private static string InsertCellQuery()
        {
            return INSERT_CELL;
        }

        private static string InsertCellActivityQuery()
        {
            return INSERT_CELL_ACTIVITY;
        }

        private static string InsertCellSubActivityQuery()
        {
            return INSERT_CELL_SUBACTIVITY;
        }

        #endregion

        #region IDaCell Members

        /// <summary>
        /// The explicit single-argument LoadById always throws. Callers must use IDaCell.LoadById,
        /// which also takes the required languages.
        /// </summary>
        Cell IDaDataReader<Cell>.LoadById(SelvivikId cellId)
        {
            throw new DataAccessException("Do not use this method, use LoadById(SelvivikId cellId, Collection<SelvivikId> requiredLanguages) instead.");
        }

        Collection<Cell> IDaDataReader<Cell>.SelectAll() {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Insert a new Cell into the database
        /// </summary>
        void IDaDataAccess<Cell>.Add(Cell myCell) {
            LogDAFactory.Current.Debug("Enter IDaCell.Add");
            DbConnection myCon = null;
            try {
                // The connection is opened before any insert and is closed in the finally block,
                // whether the inserts succeed or fail.
                myCon = SelectAndOpenConnection();

                //New transaction is not useful we are in a transaction
                IDaLocalizedString localizedTextDao;

                // The localized-string DAO must share the transaction so that activity names it
                // writes commit or roll back together with the cell rows.
                if (RequiresTransaction) {
                    localizedTextDao = DaLocalizedStringFactory.CreateFactory(CurrentTransaction);
                } else {
                    localizedTextDao = DaLocalizedStringFactory.CreateFactory();
                }

                //Insert into t_cells
                using (DbCommand com = DefineQuery(myCon, InsertCellQuery())) {
                    com.Parameters.Add(BuildSqlParameter("cell", DbType.String, myCell.Id.ToString()));
                    com.Parameters.Add(BuildSqlParameter("type", DbType.String, myCell.ActivityType.ToString()));
                    com.Parameters.Add(BuildSqlParameter("dur", DbType.Int32, myCell.Duration));
                    // IsSupport is stored as a 0/1 Int16, and CellMapping reads it back through
                    // DaTool.TrueOrFalse.
                    int isSupport = 0;
                    if (myCell.IsSupport) {
                        isSupport = 1;
                    }
                    com.Parameters.Add(BuildSqlParameter("sup", DbType.Int16, isSupport));

                    LogDAFactory.Current.Debug("Executing SQL query adding a new cell");
                    // hard check of rowAffected (must be 1 : 1 cell inserted)
                    if (ExecuteNonQuery(com) != 1) {
                        // Exactly one affected row is expected, so any other count aborts the
                        // whole Add.
                        throw new DataAccessException("Error while adding a new cell. Query failed : " + InsertCellQuery());
                    }
                }
                //Insert into j_cell_activities
                int index = 0;
                // index starts at 0 and goes up by one after each activity's subactivities have
                // been written. For example, the third activity is written with index 2, and its
                // name is looked up as ActivityInstanceNames[2].
                foreach (ActivityOfCell activity in myCell.Activities) {
                    using (DbCommand com = DefineQuery(myCon, InsertCellActivityQuery())) {
                        com.Parameters.Add(BuildSqlParameter("cell", DbType.String, myCell.Id.ToString()));
                        com.Parameters.Add(BuildSqlParameter("act", DbType.String, activity.ActivityId.ToString()));

                        // The name text is inserted first through AddLocalizedText, and the id it
                        // returns is stored in the column. An activity with no entry gets a null
                        // name, which CellMapping reads as "no name".
                        if (myCell.ActivityInstanceNames.ContainsKey(index)) {
                            com.Parameters.Add(BuildSqlParameter("name", DbType.String, localizedTextDao.AddLocalizedText(myCell.ActivityInstanceNames[index]).ToString()));
                        } else {
                            com.Parameters.Add(BuildSqlParameter("name", DbType.String, null));
                        }

                        com.Parameters.Add(BuildSqlParameter("index", DbType.Int16, index));
                        // The item count is stored once per activity, not once per subactivity.
                        com.Parameters.Add(BuildSqlParameter("activity_items_count", DbType.Int16, activity.NumberOfItems));

                        LogDAFactory.Current.Debug("Executing SQL query adding a new cell activity");
                        // hard check of rowAffected (must be 1 : 1 cell activity inserted)
                        if (ExecuteNonQuery(com) != 1) {
                            throw new DataAccessException("Error while adding a new cell activity. Query failed : " + InsertCellActivityQuery());
                        }
                    }
                    //Insert into j_cell_subactivities
                    foreach (int subActivityIndex in activity.SubActivityIndexes) {
                        // Each subactivity index becomes its own row, written as an
                        // invariant-culture string, and each insert must affect exactly one row.
                        using (DbCommand com = DefineQuery(myCon, InsertCellSubActivityQuery())) {
                            com.Parameters.Add(BuildSqlParameter("cell", DbType.String, myCell.Id.ToString()));
                            com.Parameters.Add(BuildSqlParameter("act", DbType.String, activity.ActivityId.ToString()));
                            com.Parameters.Add(BuildSqlParameter("sub", DbType.String, subActivityIndex.ToString(NumberFormatInfo.InvariantInfo)));

                            LogDAFactory.Current.Debug("Executing SQL query adding a new cell subactivity");
                            // hard check of rowAffected (must be 1 : 1 cell subactivity inserted)
                            if (ExecuteNonQuery(com) != 1) {
                                throw new DataAccessException("Error while adding a new cell subactivity. Query failed : " + InsertCellSubActivityQuery());
                            }
                        }
                    }
                    index++;
                }

                //New transaction is not useful we are in a transaction
                IDaBusinessBehavior businessBehaviorsDao;

                if (RequiresTransaction) {
                    // Behaviors are written only after every cell, activity and subactivity row,
                    // and they are keyed by the cell id.
                    businessBehaviorsDao = DaBusinessBehaviorFactory.CreateFactory(CurrentTransaction);
                } else {
                    businessBehaviorsDao = DaBusinessBehaviorFactory.CreateFactory();
                }

                businessBehaviorsDao.Add(myCell.BusinessActivityBehavior, myCell.Id);
                //New transaction is not useful we are in a transaction
                IDaPresentationBehavior presentationBehaviorsDao;

                if (RequiresTransaction) {
                    presentationBehaviorsDao = DaPresentationBehaviorFactory.CreateFactory(CurrentTransaction);
                } else {
                    presentationBehaviorsDao = DaPresentationBehaviorFactory.CreateFactory();
                }

                presentationBehaviorsDao.Add(myCell.PresentationActivityBehavior, myCell.Id);
            } catch (DataAccessTransactionException) {
                // Exceptions already raised by the data layer pass through unchanged. Any other
                // exception is wrapped in a DataAccessException below.
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                throw new DataAccessException("Error while inserting a cell", e);
            } finally {
                LogDAFactory.Current.Debug("Exit IDaCell.Add");
                // myCon is still null here if SelectAndOpenConnection threw.
                CloseDBConnection(myCon);
            }
        }


        /// <summary>
        /// Insert new Cells into the database
        /// </summary>
        void IDaDataAccess<Cell>.Add(Collection<Cell> myCells) {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Cell>.Change(Cell myCell) {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Cell>.Delete(SelvivikId cellId) {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Runs the nested-set query and returns the itemID of the enclosing sequence item.
        /// LoadById uses it as the cache key.
        /// </summary>
        private SelvivikId GetSequenceIdOfCell(SelvivikId cellId)
        {
            SelvivikId SequenceId = null;
            DbConnection myCon = null;
            try
            {
                myCon = SelectAndOpenConnection();

                using (DbCommand com = DefineQuery(myCon, SelectSequenceIdFromCellQuery()))
                {
                    com.Parameters.Add(BuildSqlParameter("cellID", DbType.String, cellId.ToString()));

                    // Only the itemID column of the returned row is read. A null row means no
                    // enclosing sequence item exists, and that is reported as a
                    // DataAccessException.
                    DataRow dr = ExecuteDataRow(com);

                    if (dr != null)
                    {
                        SequenceId = new SelvivikId(dr["itemID"].ToString());
                    }
                    else
                    {
                        throw new DataAccessException("Unable to find the SequenceId for Cell " + cellId.ToString());
                    }
                }

                return SequenceId;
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while getting the cell " + cellId.ToString(), e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit IDaDataReader<Cell>.LoadById");
                CloseDBConnection(myCon);
            }
        }

        /// <summary>
        /// Cache-first read of every cell in a sequence. A hit is returned as it is. A miss queries
        /// the database, caches the mapped cells for the sequence, and then reads them back through
        /// the cache with requiredLanguages.
        /// </summary>
        Collection<Cell> IDaCell.LoadBySequence(SelvivikId sequenceId, Collection<string> requiredLanguages) {
            LogDAFactory.Current.Debug("Enter IDaDataReader<Cell>.LoadBySequence");
            DbConnection myCon = null;
            Collection<Cell> myCells = new Collection<Cell>();
            try
            {
                // get Cells of Sequence from cache
                myCells = Manager.Sequences.GetCellsOfSequence(sequenceId, requiredLanguages);

                // test if Cells of Sequence is in cache
                if (myCells == null)
                {
                    // The database is touched only on a cache miss, so the connection is opened
                    // and closed inside this inner block alone.
                    try
                    {
                        myCon = SelectAndOpenConnection();

                        using (DbCommand com = DefineQuery(myCon, SelectSequenceQuery()))
                        {
                            com.Parameters.Add(BuildSqlParameter("sequence", DbType.String, sequenceId.ToString()));
                            DataView dv = ExecuteDataView(com);

                            // CellMapping relies on the ORDER BY in SELECT_SEQUENCE to group the
                            // rows into cells.
                            myCells = CellMapping(dv);

                            // An empty result is raised as an error before AddSequence, so nothing
                            // is added to the cache for that sequence.
                            if (myCells == null || myCells.Count == 0) {
                                throw new DataAccessException("Unable to find Cells for Sequence " + sequenceId.ToString());
                            }

                            // Cells of Sequence from data must be add in the cache
                            Manager.Sequences.AddSequence(sequenceId, myCells);
                        }

                        // get again Cells of Sequence from cache
                        myCells = Manager.Sequences.GetCellsOfSequence(sequenceId, requiredLanguages);

                        // test if Cells of Sequence is in cache
                        if (myCells == null)
                        {
                            // The caller gets the cache's view with requiredLanguages applied, not
                            // the freshly mapped list. A null here, even right after AddSequence,
                            // is treated as an error.
                            throw new DataAccessException("Unable to find in the Cache Cells for Sequence " + sequenceId.ToString());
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
                    catch (Exception e)
                    {
                        // This handler also wraps CacheExceptions thrown by AddSequence or by the
                        // second cache read, using this generic message.
                        throw new DataAccessException("Error while getting the Cells of Sequence " + sequenceId.ToString(), e);
                    }
                    finally
                    {
                        LogDAFactory.Current.Debug("Exit IDaDataReader<Cell>.LoadBySequence");
                        CloseDBConnection(myCon);
                    }
                }

                return myCells;
            }
            catch (CacheException e)
            {
                // Only a CacheException from the first cache lookup reaches this handler. Errors
                // inside the inner block have already become DataAccessExceptions.
                throw new DataAccessException("Error while accessing to the Sequence Cache for sequence " + sequenceId.ToString(), e);
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves the cell's sequence, looks the cell up in the sequence cache, and queries the
        /// database only if both cache attempts return null. A cell read from the database is
        /// returned without being added to the cache.
        /// </summary>
        Cell IDaCell.LoadById(SelvivikId cellId, Collection<string> requiredLanguages) {
            LogDAFactory.Current.Debug("Enter IDaDataReader<Cell>.LoadById");
            DbConnection myCon = null;
            Cell myCell = new Cell();
            SelvivikId sequenceId;
            try {
                // get the Sequence of the Cell
                sequenceId = null;
                // This must run first because the cache is organized by sequence. It throws when
                // no enclosing sequence exists, so such a cell never reaches the query.
                sequenceId = GetSequenceIdOfCell(cellId);

                // try to get the Cell inside the Cache
                myCell = Manager.Sequences.GetCellOfSequence(sequenceId, cellId, requiredLanguages);

                // test if Cell is in cache
                if (myCell == null)
                {
                    // try again to get the Cell inside the Cache
                    myCell = Manager.Sequences.GetCellOfSequence(sequenceId, cellId, requiredLanguages);

                    // if Cell is not in cache, get the Cell inside the DataBase
                    if (myCell == null)
                    {
                        // Reached only after both cache lookups return null for the cell.
                        LogDAFactory.Current.Warning("-IDaCell.LoadById- Could not get information of Cell from the Cache !!!! Need to execute Query.");
                        try
                        {
                            myCon = SelectAndOpenConnection();

                            using (DbCommand com = DefineQuery(myCon, SelectQuery()))
                            {
                                // SELECT filters on i.itemID = @item, so the rows can belong to at
                                // most one cellID.
                                com.Parameters.Add(BuildSqlParameter("item", DbType.String, cellId.ToString()));
                                DataView dv = ExecuteDataView(com);
                                Collection<Cell> cells = CellMapping(dv);

                                if (cells != null) {
                                    // Exactly one mapped cell is required. For example, no
                                    // matching rows give an empty collection, Count is 0, and the
                                    // error message reports 0 rows.
                                    if (cells.Count == 1) {
                                        myCell = cells[0];
                                    } else {
                                        throw new DataAccessException("LoadById returns " + cells.Count + " rows instead of one for cellId " + cellId.ToString());
                                    }
                                } else {
                                    throw new DataAccessException("LoadById returns no row  for cellId " + cellId.ToString());
                                }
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
                        catch (Exception e)
                        {
                            throw new DataAccessException("Error while getting the cell " + cellId.ToString(), e);
                        }
                        finally
                        {
                            LogDAFactory.Current.Debug("Exit IDaDataReader<Cell>.LoadById");
                            CloseDBConnection(myCon);
                        }
                    }
                }

                // Return Cell
                return myCell;

            } catch (DataAccessException) {
                // DataAccessExceptions from GetSequenceIdOfCell or the query pass through.
                // CacheExceptions are wrapped with a cache message, and anything else is wrapped
                // as unhandled.
                throw;

            } catch (CacheException e) {
                throw new DataAccessException("Error while accessing the Sequence Cache to get the Cell for Sequence. ", e);
            } catch (Exception e) {
                throw new DataAccessException("Unhandled Exception in IDaCell.LoadById. ", e);
            }
        }
        #endregion

        #region Mapping

        /// <summary>
        /// Walks the rows in order and relies on the query's ORDER BY. A change of cellID starts a
        /// new Cell, a change of ref_activityID starts a new ActivityOfCell, and every row adds one
        /// subactivity index. For example, the rows (C1,A1,0), (C1,A1,1), (C1,A2,0), (C2,A1,0)
        /// produce C1 with A1[0,1] and A2[0], and C2 with A1[0].
        /// </summary>
        public static Collection<Cell> CellMapping(DataView dv) {
            Collection<Cell> cells = new Collection<Cell>();
            string currentCellId = string.Empty;
            string currentRefActivityId = string.Empty;
            
            try {
                if (dv != null && dv.Table != null && dv.Table.Rows != null) {
                    int i = 0;
                    Cell cell = null;
                    ActivityOfCell activity = null;
                    // One string DAO, created without a transaction, serves every row.
                    IDaLocalizedString stringDao = DaLocalizedStringFactory.CreateFactory();

                    foreach (DataRow row in dv.Table.Rows) {

                        // i is a 1-based row counter. When i > 1, a previous cell is already being
                        // built and must be flushed before a new one starts.
                        i = i + 1;

                        //first row of Cell parts (cellID, title..)
                        if (currentCellId != row["cellID"].ToString()) {

                            if (i > 1)
                            {
                                // Flushes the previous cell together with its last, still-pending
                                // activity.
                                cell.Activities.Add(activity);
                                cells.Add(cell);
                            }
                            // The reset makes the activity check below fire on the new cell's
                            // first row, even when that row repeats the previous cell's last
                            // ref_activityID.
                            activity = null;
                            currentRefActivityId = string.Empty;

                            cell = new Cell();

                            currentCellId = row["cellID"].ToString();
                            cell.Id = new SelvivikId(currentCellId);
                            cell.Duration = DaTool.GetLongValue(row["duration"].ToString());
                            cell.ActivityType = DaTool.StringToEnum<ActivityType>(row["activity_typeID"].ToString(), false);
                            cell.IsLocalized = DaTool.TrueOrFalse(row["is_localized"].ToString());
                            cell.IsSupport = DaTool.TrueOrFalse(row["is_support"].ToString());
                            cell.ResourceStringId = row["resourceID"].ToString();
                            // Title is filled in place from the localized string id on the cell's
                            // first row.
                            stringDao.FillInLocalizedString(cell.Title, new SelvivikId(row["title_localized_stringID"].ToString()));

                            // Behaviors are loaded once per cell through a fresh DAO without a
                            // transaction. The container returns both business and presentation
                            // behaviors.
                            IDaPresentationBehavior presentationBehaviorsDao = DaPresentationBehaviorFactory.CreateFactory();
                            DaCellBehaviorsContainer cellbehaviors = presentationBehaviorsDao.SelectAll(cell.Id);
                            cell.BusinessActivityBehavior = cellbehaviors.BusinessBehaviors;
                            cell.PresentationActivityBehavior = cellbehaviors.PresentationBehaviors;
                        }

                        //ActivityOfCell
                        if (row["ref_activityID"].ToString() != currentRefActivityId) {
                            
                            // After a cell change, activity is null, so the previous activity is
                            // not added twice. It was already flushed along with its cell.
                            if ((i > 1) && (activity != null))
                            {
                                cell.Activities.Add(activity);
                            }

                            currentRefActivityId = row["ref_activityID"].ToString();
                            activity = new ActivityOfCell();

                            activity.ActivityId = new SelvivikId(row["ref_activityID"].ToString());

                            // The count is taken only from the first row of each activity. Later
                            // rows for its other subactivities leave it unchanged.
                            activity.NumberOfItems += Int32.Parse(row["activity_items_count"].ToString(), CultureInfo.InvariantCulture);

                            // A NULL name column converts to an empty string and is skipped. A
                            // non-empty id is stored under activity_index, mirroring the key that
                            // Add uses.
                            if (!string.IsNullOrEmpty(row["activity_name_localized_stringID"].ToString())) {
                                LocalizedTextDictionary activityInstanceName = new LocalizedTextDictionary();
                                stringDao.FillInLocalizedString(activityInstanceName, new SelvivikId(row["activity_name_localized_stringID"].ToString()));

                                cell.ActivityInstanceNames.Add(Int32.Parse(row["activity_index"].ToString(), CultureInfo.InvariantCulture), activityInstanceName);
                            }
                        }

                        //SubActivity index 
                        if (activity != null)
                        {
                            // Each row contributes one subactivity index, in ascending order
                            // because of the query's ORDER BY.
                            activity.SubActivityIndexes.Add(Int32.Parse(row["subactivity_index"].ToString(), CultureInfo.InvariantCulture));
                        }
                    }

                    // After the loop, the pending activity and cell are flushed. For an empty view
                    // both are null, so the result is an empty collection.
                    if (activity != null)
                    {
                        cell.Activities.Add(activity); // last one
                    }
                    if (cell != null)
                    {
                        cells.Add(cell); // last one
                    }
                }
            } catch (Exception e) {
                // Any parse, lookup or behavior-loading error is wrapped, with the inner message
                // copied into the text.
                throw new DataAccessException("Error while parsing the DataView in CellMapping. " + e.Message, e);
            }

            // The collection is never null. It may be empty when the view has no rows.
            return cells;
        }

        #endregion
    }
}
