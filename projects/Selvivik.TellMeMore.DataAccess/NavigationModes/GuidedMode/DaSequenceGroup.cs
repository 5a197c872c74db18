/*
 * Reads and writes learning paths, stored as sequence collections whose t_sequence_collections row
 * shares its id with a t_course_items row. Add first stores the description as a localized string,
 * then inserts the collection row with that string's id, then links levels through
 * AssignLevelsToLearningPath. Reads run a query and map each DataRow to a LearningPathView through
 * the ExecuteMapping overloads, which fill title and description through a localized-string
 * accessor. Each implemented interface method opens a connection with SelectAndOpenConnection and
 * closes it in finally. The DataAccess exception types pass through unchanged, while any other
 * exception is wrapped in DataAccessException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    /// <summary>
    /// Implements the sequence group interfaces on top of DaTool, whose connection, command,
    /// parameter and transaction helpers every query method here calls; the constructor that was
    /// used sets the transaction mode.
    /// </summary>
    internal sealed class DaSequenceGroup: DaTool, IDaSequenceGroup
    {
        #region Queries

        /// <summary>
        /// Creates one t_sequence_collections row. The ids are bound as text, and desc is bound as
        /// null when the group has no description.
        /// </summary>
        private const string INSERT =
            "INSERT INTO t_sequence_collections" +
            "(sequence_collectionID, author, description_localized_stringID, disciplineID, european_levelID, creation_date) " +
            "VALUES (@col, @auth, @desc, @disc, @euro, @creation_date)";

        /// <summary>
        /// Loads one learning path. The column names here must match the ones
        /// ExecuteMapping(DataRow) reads, and the join needs the collection id to equal a course
        /// item id.
        /// </summary>
        private const string SELECT =
            @"SELECT s.description_localized_stringID, " +
             @"s.disciplineID, " +
             @"s.european_levelID, " +
             @"c.is_localized, " +
             @"c.title_localized_stringID, " +
             @"c.itemID " +
             "FROM t_sequence_collections s, t_course_items c " +
             "WHERE s.sequence_collectionID = c.itemID " +
             "AND c.itemID = @item " +
             "ORDER BY c.left_side";

        /// <summary>
        /// Same columns as SELECT, but limited to the collections linked to one learning project
        /// through j_learning_paths_learning_projects, ordered by the course item's left_side.
        /// </summary>
        private const string SELECT_BY_LEARNING_PROJECT =
            @"SELECT s.description_localized_stringID, " +
             @"s.disciplineID, " +
             @"s.european_levelID, " +
             @"c.is_localized, " +
             @"c.title_localized_stringID, " +
             @"c.itemID " +
             "FROM t_sequence_collections s, t_course_items c " +
             "WHERE s.sequence_collectionID = c.itemID " +
             "AND c.itemID IN " +
             "(SELECT J.sequence_collectionID " +
             "FROM j_learning_paths_learning_projects J " +
             "WHERE J.learning_project_pupilID = @learningProjectId) " +
             "ORDER BY c.left_side";

        /// <summary>
        /// Has no column list, so values bind by the table's column order: the learning path id
        /// first, then the level id.
        /// </summary>
        private const string INSERT_LEVEL_LEARNING_PATH =
            "INSERT INTO j_sequence_collections_levels " +
            @"VALUES (@learningPathID, @levelID)";

        /// <summary>
        /// Returns one (collection, level) pair per link for the discipline, ordered by the level's
        /// row_order. The join with j_learning_levels_lists can return the same pair more than once
        /// when a level has several rows there, and GetLearningPathsByLevel filters those repeats
        /// out.
        /// </summary>
        private const string SELECT_LEVEL_LEARNING_PATHS =
            @"SELECT col.sequence_collectionID, " +
            "lev.learning_levelID " +
            "FROM t_sequence_collections col INNER JOIN j_sequence_collections_levels lev ON " +
            "col.sequence_collectionID = lev.sequence_collectionID INNER JOIN " +
            "j_learning_levels_lists lll ON lev.learning_levelID = lll.learning_levelID " +
            "WHERE col.disciplineID = @disciplineID " +
            "ORDER BY lll.row_order";

        #endregion // Queries

        #region Query Methods

        /// <summary>
        /// Like the four methods below, returns its query constant unchanged, so command building
        /// reads the SQL from one place.
        /// </summary>
        private static string InsertLevelToLearningPath()
        {
            return INSERT_LEVEL_LEARNING_PATH;
        }

        private static string SelectLearningPathsOfLevelQuery()
        {
            return SELECT_LEVEL_LEARNING_PATHS;
        }

        private static string SelectByLearningProjectQuery()
        {
            return SELECT_BY_LEARNING_PROJECT;
        }

        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion // Query Methods

        #region IDaDataReader<SequenceGroup> Members

        SequenceGroup IDaDataReader<SequenceGroup>.LoadById(SelvivikId sequenceGroupId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<SequenceGroup> IDaDataReader<SequenceGroup>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion // IDaDataReader<SequenceGroup> Members

        #region IDaDataAccess<SequenceGroup> Members

        /// <summary>
        /// Stores one group in three steps: its description text, then the collection row that
        /// points to it, then its level links. A row count other than 1 is reported as a
        /// DataAccessException.
        /// </summary>
        void IDaDataAccess<SequenceGroup>.Add(SequenceGroup mySequenceGroup)
        {
            LogDAFactory.Current.Debug("Enter IDaDataAccess<SequenceGroup>.Add");

            DbConnection currentDbConnection = null;

            try
            {
                currentDbConnection = SelectAndOpenConnection();
                IDaLocalizedString localizedStringDataAccess;

                // When this accessor works inside a transaction, the localized-string accessor is
                // given CurrentTransaction so the description insert can run in that same
                // transaction.
                if (RequiresTransaction)
                {
                    localizedStringDataAccess = DaLocalizedStringFactory.CreateFactory(CurrentTransaction);
                }
                else
                {
                    localizedStringDataAccess = DaLocalizedStringFactory.CreateFactory();
                }

                using (DbCommand insertCommand = DefineQuery(currentDbConnection, InsertQuery()))
                {
                    insertCommand.Parameters.Add(BuildSqlParameter("col", DbType.String, mySequenceGroup.Id.ToString()));
                    insertCommand.Parameters.Add(BuildSqlParameter("auth", DbType.String, mySequenceGroup.Author));

                    // The description must be stored before the insert because the desc column
                    // holds the id that AddLocalizedText returns. A null or empty description
                    // leaves desc null instead.
                    if (mySequenceGroup.Description != null && mySequenceGroup.Description.Count > 0)
                    {
                        string description = localizedStringDataAccess.AddLocalizedText(mySequenceGroup.Description).ToString();
                        insertCommand.Parameters.Add(BuildSqlParameter("desc", DbType.String, description));
                    }
                    else
                    {
                        insertCommand.Parameters.Add(BuildSqlParameter("desc", DbType.String, null));
                    }

                    insertCommand.Parameters.Add(BuildSqlParameter("disc", DbType.String, mySequenceGroup.DisciplineId.ToString()));
                    // EuropeanLevel is stored in its ToString form, which ExecuteMapping later
                    // turns back into the enum with Enum.Parse.
                    insertCommand.Parameters.Add(BuildSqlParameter("euro", DbType.String, mySequenceGroup.EuropeanLevel.ToString()));
                    insertCommand.Parameters.Add(BuildSqlParameter("creation_date", DbType.DateTime, mySequenceGroup.CreationDate));

                    LogDAFactory.Current.Debug("Add db execution here");

                    // The insert must affect exactly one row; zero rows, or more than one, both
                    // abort the add.
                    int Rows = ExecuteNonQuery(insertCommand);

                    if (Rows != 1)
                    {
                        throw new DataAccessException("Impossible to add a new sequence collection");
                    }

                    // Guarded because AssignLevelsToLearningPath throws on a null or empty list.
                    // The call goes through the interface because that method is implemented
                    // explicitly.
                    if (mySequenceGroup.SequenceGroupLevels != null && mySequenceGroup.SequenceGroupLevels.Count > 0)
                    {
                        ((IDaSequenceGroup)this).AssignLevelsToLearningPath(mySequenceGroup.Id, mySequenceGroup.SequenceGroupLevels);
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                // The DataAccess exception types are rethrown unchanged so callers keep the
                // specific type; only other exceptions reach the wrapping catch below.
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
                // Any other failure, such as a parameter or provider error, is wrapped here with
                // the original kept as the inner exception.
                throw new DataAccessException("Error while adding a sequence collection", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit IDaDataAccess<SequenceGroup>.Add");
                // Runs on success and on failure alike; currentDbConnection is still null if
                // SelectAndOpenConnection itself failed.
                this.CloseDBConnection(currentDbConnection);
            }
        }

        /// <summary>
        /// Adds the groups one at a time, each with its own connection. A failure stops the loop,
        /// and this method does not remove the groups already added. A null collection fails at the
        /// foreach.
        /// </summary>
        void IDaDataAccess<SequenceGroup>.Add(Collection<SequenceGroup> mySequenceGroups)
        {
            LogDAFactory.Current.Debug("Enter IDaDataAccess<SequenceGroup>.Add");
            foreach (SequenceGroup sequenceGroup in mySequenceGroups)
            {
                ((IDaDataAccess<SequenceGroup>)this).Add(sequenceGroup);
            }
            LogDAFactory.Current.Debug("Exit IDaDataAccess<SequenceGroup>.Add");
        }

        void IDaDataAccess<SequenceGroup>.Change(SequenceGroup mySequenceGroup)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<SequenceGroup>.Delete(SelvivikId sequenceGroupId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion // IDaDataAccess<SequenceGroup> Members

        #region IDaSequenceGroup Members

        /// <summary>
        /// Returns every learning path linked to the project. An empty result gives an empty
        /// collection; only a null DataView is reported as not found.
        /// </summary>
        Collection<LearningPathView> IDaSequenceGroup.GetLearningPathsInformationFromLearningProject(SelvivikId learningProjectId,
                                                                                                     Collection<string> requiredLanguages)
        {
            DbConnection currentDbConnection = null;

            try
            {
                LogDAFactory.Current.Debug("Entering IDaSequenceGroup.GetLearningPathsInformationFromLearningProject for learning project " +
                                           learningProjectId.ToString());
                currentDbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(currentDbConnection, SelectByLearningProjectQuery()))
                {
                    // Ids are bound as strings through ToString, as they are everywhere in this
                    // class.
                    selectCommand.Parameters.Add(BuildSqlParameter("learningProjectId", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("select db execution");

                    DataView dataView = ExecuteDataView(selectCommand);

                    if (dataView != null)
                    {
                        return ExecuteMapping(dataView, requiredLanguages);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get the collection of LearningPathView for Learning project " +
                                                                    learningProjectId.ToString());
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
            catch (Exception ex)
            {
                // Any other failure is wrapped, and the project id is kept in the message.
                throw new DataAccessException("Error in IDaSequenceGroup.GetLearningPathsInformationFromLearningProject for learning project " +
                                              learningProjectId.ToString(), ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaSequenceGroup.GetLearningPathsInformationFromLearningProject for learning path " +
                                           learningProjectId.ToString());

                this.CloseDBConnection(currentDbConnection);
            }
        }

        /// <summary>
        /// Loads one learning path by its item id; a null result from ExecuteDataRow becomes
        /// DataAccessRecordNotFoundException.
        /// </summary>
        LearningPathView IDaSequenceGroup.LoadById(SelvivikId learningPathId, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Enter IDaSequenceGroup.LoadById");

            DbConnection currentDbConnection = null;

            try
            {
                currentDbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(currentDbConnection, SelectQuery()))
                {
                    selectCommand.Parameters.Add(BuildSqlParameter("item", DbType.String, learningPathId.ToString()));

                    LogDAFactory.Current.Debug("select db execution");

                    DataRow row = ExecuteDataRow(selectCommand);

                    if (row != null)
                    {
                        // requiredLanguages is passed on unchanged; when it is null, Title and
                        // Description are not filled.
                        return ExecuteMapping(row, requiredLanguages);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get data for this id.");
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while retreiving a single object", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit IDaSequenceGroup.LoadById");

                this.CloseDBConnection(currentDbConnection);
            }
        }

        /// <summary>
        /// Inserts one link row per level, each with a new command on the same connection. A null
        /// or empty list is rejected with DataAccessException, and rows inserted before a failing
        /// one are not removed here.
        /// </summary>
        void IDaSequenceGroup.AssignLevelsToLearningPath(SelvivikId learningPath, Collection<SelvivikId> levels)
        {
            DbConnection currentDbConnection = null;

            try
            {
                if (levels != null && levels.Count > 0)
                {
                    LogDAFactory.Current.Debug("Starting of IDaSequenceGroup.AssignLevelsToLearningPath");

                    currentDbConnection = SelectAndOpenConnection();

                    // Example: two levels give two inserts; both bind the same learningPathID, and
                    // each binds its own levelID.
                    for (int i = 0; i < levels.Count; ++i)
                    {
                        using (DbCommand insertCommand = DefineQuery(currentDbConnection, InsertLevelToLearningPath()))
                        {
                            insertCommand.Parameters.Add(BuildSqlParameter("learningPathID", DbType.String, learningPath.ToString()));
                            insertCommand.Parameters.Add(BuildSqlParameter("levelID", DbType.String, levels[i].ToString()));

                            LogDAFactory.Current.Debug("Execution InsertLevelToLearningPath Query ");

                            int Rows = ExecuteNonQuery(insertCommand);

                            // Any row count other than 1 stops the loop through the exception
                            // below.
                            if (Rows != 1)
                            {
                                i = levels.Count;
                                throw new DataAccessException("Cannot Add a level to a learning path");
                            }
                        }
                    }
                }
                else
                {
                    // Null and empty lists are treated the same way.
                    throw new DataAccessException("The list of levels cannot be null or empty");
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Not-found and the other DataAccess types, including the empty-list error above,
                // pass through unchanged.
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
                throw new DataAccessException("Error in IDaSequenceGroup.AssignLevelsToLearningPath", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequenceGroup.AssignLevelsToLearningPath");

                this.CloseDBConnection(currentDbConnection);
            }
        }

        /// <summary>
        /// Groups the discipline's learning paths by level id. Each path is listed at most once per
        /// level, in the order the query returns the rows.
        /// </summary>
        Dictionary<SelvivikId, Collection<SelvivikId>> IDaSequenceGroup.GetLearningPathsByLevel(SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Enter IDaSequenceGroup.GetLearningPathsByLevel");

            DbConnection currentDbConnection = null;
            // Created before the try so the loop can fill it; it is returned only when the query
            // result is usable.
            Dictionary<SelvivikId, Collection<SelvivikId>> elements = new Dictionary<SelvivikId, Collection<SelvivikId>>();

            try
            {
                currentDbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(currentDbConnection, SelectLearningPathsOfLevelQuery()))
                {
                    selectCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("select db execution of IDaSequenceGroup.GetLearningPathsByLevel");

                    DataView dataView = ExecuteDataView(selectCommand);

                    // Only a missing DataView, table or row collection counts as not found; zero
                    // rows return an empty dictionary.
                    if (dataView != null && dataView.Table != null && dataView.Table.Rows != null)
                    {
                        SelvivikId levelId;
                        SelvivikId learningPathId;
                        Collection<SelvivikId> learningPaths;

                        foreach (DataRow dataRow in dataView.Table.Rows)
                        {
                            levelId = new SelvivikId(dataRow["learning_levelID"].ToString());
                            learningPathId = new SelvivikId(dataRow["sequence_collectionID"].ToString());

                            // TryGetValue sets learningPaths to null on a miss, so one test covers
                            // both a new level and a path not yet seen for a known level. Example:
                            // rows (P1,L1), (P2,L1), (P1,L1) give L1 -> [P1, P2]; the third row is
                            // skipped because P1 is already there.
                            if (!elements.TryGetValue(levelId, out learningPaths) || !learningPaths.Contains(learningPathId))
                            {
                                // Null here means the level is not yet a key, so its collection is
                                // created and registered before the add.
                                if (learningPaths == null)
                                {
                                    learningPaths = new Collection<SelvivikId>();
                                    elements.Add(levelId, learningPaths);
                                }
                                learningPaths.Add(learningPathId);
                            }
                        }

                        return elements;
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get learning paths for this discipline id " +
                                                                    disciplineId.ToString() + ".");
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while retreiving learning paths for this discipline id " +
                                              disciplineId.ToString() + ".", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit IDaSequenceGroup.GetLearningPathsByLevel");

                this.CloseDBConnection(currentDbConnection);
            }
        }

        #endregion //IDaSequenceGroup Members

        #region ExecuteMapping Methods

        /// <summary>
        /// Maps every row of the view's table in order and skips rows that map to null. It returns
        /// null when the view, table or rows are missing, and an empty collection when there are no
        /// rows.
        /// </summary>
        private Collection<LearningPathView> ExecuteMapping(DataView dv, Collection<string> requiredLanguages)
        {
            Collection<LearningPathView> learningPathViews = null;

            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    learningPathViews = new Collection<LearningPathView>();
                    LearningPathView learningPathView = null;

                    // Rows are read from the view's underlying table, in the order the query
                    // returned them.
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        learningPathView = ExecuteMapping(row, requiredLanguages);
                        if (learningPathView != null)
                        {
                            learningPathViews.Add(learningPathView);
                        }
                    }

                    return learningPathViews;
                }
                else
                {
                    return null;
                }
            }
            catch (DataAccessException)
            {
                // Errors from the row mapping already arrive as DataAccessException and are
                // rethrown as they are.
                throw;
            }
        }

        /// <summary>
        /// Builds one LearningPathView from a row with SELECT's columns. A null row yields null,
        /// and any error while reading or converting columns is wrapped in DataAccessException.
        /// </summary>
        private LearningPathView ExecuteMapping(DataRow dr, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            LearningPathView learningPathView = new LearningPathView();
            LearningPathView errorView = null;

            if (dr != null)
            {
                try
                {
                    IDaLocalizedString localizedStringDataAccess;

                    // Uses the same transaction choice as Add, so localized text is read through
                    // CurrentTransaction when one is required.
                    if (RequiresTransaction)
                    {
                        localizedStringDataAccess = DaLocalizedStringFactory.CreateFactory(CurrentTransaction);
                    }
                    else
                    {
                        localizedStringDataAccess = DaLocalizedStringFactory.CreateFactory();
                    }

                    learningPathView.DisciplineId = new SelvivikId(dr["disciplineID"].ToString());
                    // Enum.Parse accepts the stored member name or its numeric value; an unknown
                    // value throws, and that error is wrapped below.
                    learningPathView.EuropeanLevel =
                        (EuropeanLevel)Enum.Parse(typeof(EuropeanLevel),
                                                  dr["european_levelID"].ToString());
                    learningPathView.Id = new SelvivikId(dr["itemID"].ToString());
                    // Only the exact text "0" means not localized; any other value, such as "1",
                    // counts as localized.
                    if (dr["is_localized"].ToString() == "0")
                    {
                        learningPathView.IsLocalized = false;
                    }
                    else
                    {
                        learningPathView.IsLocalized = true;
                    }

                    // When requiredLanguages is null, Title and Description stay as the new
                    // LearningPathView created them.
                    if (requiredLanguages != null)
                    {
                        if (learningPathView.IsLocalized)
                        {
                            // Localized paths request their text in the required languages; the
                            // ids of the title and description strings come from the row.
                            localizedStringDataAccess.FillInLocalizedString(learningPathView.Title,
                                                                            new SelvivikId(dr["title_localized_stringID"].ToString()),
                                                                            requiredLanguages);
                            localizedStringDataAccess.FillInLocalizedString(learningPathView.Description,
                                                                            new SelvivikId(dr["description_localized_stringID"].ToString()),
                                                                            requiredLanguages);
                        }
                        else
                        {
                            // Paths that are not localized pass null instead of requiredLanguages
                            // to FillInLocalizedString.
                            localizedStringDataAccess.FillInLocalizedString(learningPathView.Title,
                                                                            new SelvivikId(dr["title_localized_stringID"].ToString()), null);
                            localizedStringDataAccess.FillInLocalizedString(learningPathView.Description,
                                                                            new SelvivikId(dr["description_localized_stringID"].ToString()), null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                return learningPathView;
            }
            else
            {
                // errorView is never assigned, so a null row maps to null, which the DataView
                // overload skips.
                return errorView;
            }
        }

        #endregion // ExecuteMapping Methods

        #region Constructors

        /// <summary>
        /// Passes needTransaction to the DaTool base; RequiresTransaction and CurrentTransaction,
        /// used in Add and in the mapping, come from there.
        /// </summary>
        public DaSequenceGroup(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Gives an existing transaction to the base so this accessor's commands can share it with
        /// the caller's other work.
        /// </summary>
        public DaSequenceGroup(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Leaves the transaction settings to the DaTool base class defaults.
        /// </summary>
        public DaSequenceGroup()
        {
            //Default constructor
        }

        #endregion // Constructors
    }
}
