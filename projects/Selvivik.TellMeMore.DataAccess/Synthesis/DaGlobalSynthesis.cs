/*
 * Reads one pupil's aggregated results for one discipline from the tracking tables: per-skill
 * counts of items done and correct, summed working-session durations, and the learning levels they
 * have worked on. Each interface method follows the same path: open a connection through the base
 * class, bind the user and discipline ids as string parameters to one of the SQL constants, run it
 * with ExecuteDataView or ExecuteLongScalar, map the result, and close the connection in finally.
 * Exceptions of the listed data-access types pass through unchanged, and any other exception is
 * wrapped in a DataAccessException that names the method. The implementation class is internal, so
 * outside code reaches it only through DaGlobalSynthesisFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Synthesis {
    /// <summary>
    /// Implements the synthesis reads of IDaGlobalSynthesis; the generic
    /// IDaDataReader&lt;object&gt; members it must also provide are not supported and throw.
    /// </summary>
    internal sealed class DaGlobalSynthesis : DaTool, IDaGlobalSynthesis {
        private const string SELECT_WORKED_LEVELS =
            "SELECT LLL.row_order, LLL.learning_levelID, LLL.localized_stringID, PLL.description_localized_stringID " +
            "FROM " +
            "p_levels_lists LL, " +
            "j_learning_levels_lists LLL, " +
            "p_learning_levels PLL " +
            "WHERE " +
            "LL.level_listID = @level_listID AND " +
            "LL.level_listID = LLL.level_listID AND " +
            "LLL.learning_levelID = PLL.learning_levelID AND " +
            "LLL.learning_levelID IN " +
            "( " +
            "SELECT DISTINCT SCL.learning_levelID " +
            "FROM t_tracking T, j_tracking_cells TC, j_sequence_collections_levels SCL, j_learning_projects_pupils LPP, " +
            "j_users_actors UA " +
            "WHERE T.trackingID = TC.trackingID AND " +
            "TC.learning_pathID = SCL.sequence_collectionID AND " +
            "T.navigation_modeID = 'Guided' AND " +
            "T.learning_projectID = LPP.learning_project_pupilID AND " +
            "LPP.disciplineID = @disciplineID AND " +
            "LPP.user_actorID = UA.user_actorID AND " +
            "UA.userID = @userID " +
            "UNION " +
            "SELECT WIL.learning_levelID " + 
            "FROM t_tracking T, j_tracking_activities_items TAI, j_learning_projects_pupils LPP, j_workshop_item_links WIL, " +
            "j_users_actors UA " +
            "WHERE T.navigation_modeID = 'Free' " +
            "AND T.trackingID = TAI.trackingID " +
            "AND TAI.ref_activityID = WIL.objectID " +
            "AND T.learning_projectID = LPP.learning_project_pupilID " +
            "AND LPP.disciplineID = @disciplineID " +
            "AND LPP.user_actorID = UA.user_actorID " +
            "AND UA.userID = @userID" +
            ") " +
            "ORDER BY LLL.row_order";

        private static string SelectWorkedLevelsQuery(bool emptyLevelListId) {
            string query = SELECT_WORKED_LEVELS;
            if (emptyLevelListId) {
                query = query.Replace("LL.level_listID = @level_listID", "default_list = 1");
            }
            return query;
        }

        /// <summary>
        /// Sums items correct and items done per indexed objective over Guided and Free tracking,
        /// leaving Library tracking out. Objectives are reached through the activity's type, so an
        /// item whose type maps to several objectives counts toward each of them. GROUP BY gives
        /// one row per objective, which the mapping relies on when it uses objectives as dictionary
        /// keys.
        /// </summary>
        private const string SELECT_GLOBAL_STATISTICS =
        "SELECT ATO.indexed_objectiveID, sum(TSI.items_correct) total_correct, sum(TSI.items_done) total_done " +
        "FROM t_tracking_subactivities_items TSI, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, " +
        "j_users_actors UA, t_ref_activities A, j_activity_type_objectives ATO " +
        "WHERE TSI.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND (T.navigation_modeID = 'Guided' OR T.navigation_modeID = 'Free') AND " +
        "T.learning_projectID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
        "UA.userID = @userID AND TAI.ref_activityID = A.ref_activityID AND A.activity_typeID = ATO.activity_typeID " +
        "GROUP BY ATO.indexed_objectiveID;";

        /// <summary>
        /// Sums session durations for the user and discipline over every navigation mode other than
        /// Library, as one scalar.
        /// </summary>
        private const string SELECT_WORKING_DURATION_ALL_EXCEPT_LIBRARY_MODE =
        "SELECT sum(TWS.duration) total_duration " +
        "FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, " +
        "j_users_actors UA " +
        "WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND " +
        "T.navigation_modeID <> 'Library' AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
        "UA.userID = @userID";

        private const string SELECT_WORKING_DURATION_BY_MODE =
        "SELECT sum(TWS.duration) total_duration " +
        "FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, " +
        "j_users_actors UA " +
        "WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND " +
        "T.navigation_modeID = @navigation_modeID AND " +
        "T.learning_projectID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
        "UA.userID = @userID";

        /// <summary>
        /// Same sum with no mode filter at all, so Library sessions are included.
        /// </summary>
        private const string SELECT_WORKING_DURATION_ALL_MODES =
        "SELECT sum(TWS.duration) total_duration " +
        "FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, " +
        "j_users_actors UA " +
        "WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND " +
        "T.learning_projectID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
        "UA.userID = @userID";

        private static string SelectGlobalStatisticsQuery() {
            return SELECT_GLOBAL_STATISTICS;
        }

        private static string SelectWorkingDurationAllModesQuery() {
            return SELECT_WORKING_DURATION_ALL_MODES;
        }

        private static string SelectWorkingDurationAllExceptLibraryQuery() {
            return SELECT_WORKING_DURATION_ALL_EXCEPT_LIBRARY_MODE;
        }

        private static string SelectWorkingDurationByModeQuery() {
            return SELECT_WORKING_DURATION_BY_MODE;
        }

        /// <summary>
        /// The generic reader members always throw DataAccessException; callers must use the
        /// synthesis methods below.
        /// </summary>
        object IDaDataReader<object>.LoadById(SelvivikId objectId) {
            throw new DataAccessException("Method not implemented");
        }

        Collection<object> IDaDataReader<object>.SelectAll() {
            throw new DataAccessException("Method not implemented");
        }

        #region IDaGlobalSynthesis Members

        /// <summary>
        /// Retrieves the detailed synthesis by skill levels
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="disciplineId">Discipline ID</param>
        /// <returns>Skill levels and associated results (one dictionary key per skill)</returns>
        Dictionary<Skills, ActivityItemsStatistics> IDaGlobalSynthesis.GetDetailedSynthesis(SelvivikId userId, SelvivikId disciplineId) {
            // Starts empty, so a null DataView yields an empty dictionary rather than null.
            Dictionary<Skills, ActivityItemsStatistics> caListOfSkillLevelsStatistics = new Dictionary<Skills, ActivityItemsStatistics>();
            // Declared outside the try so the finally block can pass it to CloseDBConnection even
            // when opening fails and it is still null.
            DbConnection connection = null;
            try {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, SelectGlobalStatisticsQuery())) {
                    // Ids are bound as strings; the parameter names must match the @userID and
                    // @disciplineID placeholders in the SQL.
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    DataView dvResult = ExecuteDataView(command);

                    // There might be no data to collect
                    if (dvResult != null) {
                        // We fill the results
                        caListOfSkillLevelsStatistics = ExecuteActivityStatisticsMapping(dvResult);
                    }
                }
            } catch (DataAccessRecordNotFoundException) {
                // Each listed data-access exception is rethrown as is, so only other exceptions
                // reach the wrapping catch below.
                throw;
            } catch (DataAccessTransactionException) {
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                // Any other failure, such as a mapping error, is wrapped with the method name and
                // kept as the inner exception.
                throw new DataAccessException("Error in IDaGlobalSynthesis.GetDetailedSynthesis", e);
            } finally {
                // Closes the connection
                CloseDBConnection(connection);
            }
            // Returned only after finally has closed the connection.
            return caListOfSkillLevelsStatistics;
        }


        /// <summary>
        /// Get the total duration of user sessions in all learning modes except Library mode
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="disciplineId">Discipline ID</param>
        /// <returns>Total duration of user sessions in all learning modes except Library mode</returns>
        long IDaGlobalSynthesis.GetWorkingSessionLearningDurationAllModesExceptLibrary(SelvivikId userId, SelvivikId disciplineId) {
            long totalDuration = 0;
            DbConnection connection = null;
            try {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, SelectWorkingDurationAllExceptLibraryQuery())) {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    // ExecuteLongScalar reads the single summed total_duration value.
                    totalDuration = ExecuteLongScalar(command);
                }
            } catch (DataAccessRecordNotFoundException) {
                throw;
            } catch (DataAccessTransactionException) {
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                throw new DataAccessException("Error in IDaGlobalSynthesis.GetWorkingSessionLearningDuration", e);
            } finally {
                // Closes the connection
                CloseDBConnection(connection);
            }
            return totalDuration;
        }


        /// <summary>
        /// Get the total duration of user sessions in a specific learning mode
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="disciplineId">Discipline ID</param>
        /// <param name="mode">Learning mode</param>
        /// <returns>Total duration of user sessions in specified mode</returns>
        long IDaGlobalSynthesis.GetWorkingSessionLearningDurationByMode(SelvivikId userId, SelvivikId disciplineId, NavigationMode mode) {
            long totalDuration = 0;
            DbConnection connection = null;
            try {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, SelectWorkingDurationByModeQuery())) {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    // The mode's string form must equal the stored navigation_modeID text, which
                    // the other queries compare with literals such as 'Guided', 'Free' and
                    // 'Library'.
                    command.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, mode.ToString()));

                    totalDuration = ExecuteLongScalar(command);
                }
            } catch (DataAccessRecordNotFoundException) {
                throw;
            } catch (DataAccessTransactionException) {
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                throw new DataAccessException("Error in IDaGlobalSynthesis.GetWorkingSessionLearningDurationInLibraryMode", e);
            } finally {
                // Closes the connection
                CloseDBConnection(connection);
            }
            return totalDuration;
        }


        /// <summary>
        /// Get the total duration of user sessions in all learning modes
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="disciplineId">Discipline ID</param>
        /// <returns>Total duration of user sessions in all learning modes</returns>
        long IDaGlobalSynthesis.GetWorkingSessionLearningDurationAllModes(SelvivikId userId, SelvivikId disciplineId) {
            long totalDuration = 0;
            DbConnection connection = null;
            try {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, SelectWorkingDurationAllModesQuery())) {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    // No mode filter, so this total includes Library sessions, unlike
                    // GetWorkingSessionLearningDurationAllModesExceptLibrary.
                    totalDuration = ExecuteLongScalar(command);
                }
            } catch (DataAccessRecordNotFoundException) {
                throw;
            } catch (DataAccessTransactionException) {
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                throw new DataAccessException("Error in IDaGlobalSynthesis.GetWorkingSessionLearningDurationInLibraryMode", e);
            } finally {
                // Closes the connection
                CloseDBConnection(connection);
            }
            return totalDuration;
        }

        /// <summary>
        /// Gets the levels worked on by the user by level list
        /// </summary>
        /// <param name="userId">ID of the student</param>
        /// <param name="disciplineId">Discipline of the level list and the tracking records</param>
        /// <param name="levelListId">ID of the level list</param>
        /// <param name="requiredLanguages">Required languages to get the name of the level in current available languages</param>
        /// <returns>Collection with the found levels</returns>
        Collection<LevelData> IDaGlobalSynthesis.GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelListId,
            Collection<string> requiredLanguages) {
            // Returned empty when the query finds no rows.
            Collection<LevelData> caLevels = new Collection<LevelData>();
            DbConnection connection = null;
            try {
                connection = SelectAndOpenConnection();
                // An id whose string form is null or empty selects the default-list variant. For
                // example, an empty id gives WHERE default_list = 1 AND LL.level_listID =
                // LLL.level_listID, and the check below then skips the level_listID parameter;
                // both checks must stay in step.
                string selectWorkedLevelsQuery = SelectWorkedLevelsQuery(false);
                if (string.IsNullOrEmpty(levelListId.ToString())) {
                    selectWorkedLevelsQuery = SelectWorkedLevelsQuery(true);
                }
                using (DbCommand command = DefineQuery(connection, selectWorkedLevelsQuery)) {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    if (!string.IsNullOrEmpty(levelListId.ToString())) {
                        command.Parameters.Add(BuildSqlParameter("level_listID", DbType.String, levelListId.ToString()));
                    }

                    // IsDataViewEmpty guards the loop, so an empty or missing result leaves
                    // caLevels empty.
                    DataView dataView = ExecuteDataView(command);
                    if (!IsDataViewEmpty(dataView)) {
                        // One localized-string accessor is created per call and reused for every
                        // row.
                        IDaLocalizedString iDaLocalizedString = DaLocalizedStringFactory.CreateFactory();

                        // Create LevelData instances with the found records
                        LevelData levelData = null;
                        // Rows are read from the underlying table, so the collection follows the
                        // table's row order, which the query sorts by row_order.
                        foreach (DataRow dataRow in dataView.Table.Rows) {
                            // A new LevelData is created for each row because every instance is
                            // kept in the returned collection.
                            levelData = new LevelData();
                            levelData.Id = new SelvivikId(dataRow["learning_levelID"].ToString());
                            // Name
                            levelData.Name = new LocalizedTextDictionary();
                            // Name is filled with the texts of localized_stringID for the required
                            // languages only, while Description below receives the raw
                            // description_localized_stringID value without any lookup.
                            iDaLocalizedString.FillInLocalizedString(levelData.Name, new SelvivikId(dataRow["localized_stringID"].ToString()), requiredLanguages);
                            // Number
                            levelData.Number = GetIntValue(dataRow["row_order"].ToString());
                            // Description
                            levelData.Description = dataRow["description_localized_stringID"].ToString();
                            // Because rows arrive sorted by row_order, each level's Number rises
                            // through the collection.
                            caLevels.Add(levelData);
                        }
                    }
                }
            } catch (DataAccessRecordNotFoundException) {
                throw;
            } catch (DataAccessTransactionException) {
                throw;
            } catch (DataAccessConnectionException) {
                throw;
            } catch (DataAccessException) {
                throw;
            } catch (Exception e) {
                throw new DataAccessException("Error in IDaGlobalSynthesis.GetWorkedLevels", e);
            } finally {
                // Closes the connection
                CloseDBConnection(connection);
            }
            return caLevels;
        }

        /// <summary>
        /// Transforms the DataView into a collection of objects of required data
        /// </summary>
        /// <param name="dv">DataView with the results of the query</param>
        /// <returns>A list of objects with the required data</returns>
        private static Dictionary<Skills, ActivityItemsStatistics> ExecuteActivityStatisticsMapping(DataView dv) {
            // Maps each grouped statistics row to a Skills key and its done and correct counts.
            Dictionary<Skills, ActivityItemsStatistics> caListResults = new Dictionary<Skills, ActivityItemsStatistics>();
            try {
                // A null view, table or row collection yields an empty dictionary.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null)) {
                    foreach (DataRow dr in dv.Table.Rows) {
                        // Arguments go in the order done, correct: a row with total_done 10 and
                        // total_correct 7 becomes ActivityItemsStatistics(10, 7). If two objective
                        // ids convert to the same Skills value, Dictionary.Add throws
                        // ArgumentException. That is not a DataAccessException, so it leaves this
                        // method and GetDetailedSynthesis wraps it.
                        caListResults.Add(StringToEnum<Skills>(dr["indexed_objectiveID"].ToString(), true),
                            new ActivityItemsStatistics(GetIntValue(dr["total_done"].ToString()), GetIntValue(dr["total_correct"].ToString())));
                    }
                }
            } catch (DataAccessException) {
                // Data-access exceptions pass through unchanged; any other exception propagates to
                // the caller's general catch.
                throw;
            }
            return caListResults;
        }
        #endregion

        /// <summary>
        /// Constructor with transaction control
        /// </summary>
        /// <param name="needTransaction">False in case the data access must NOT control the transaction</param>
        public DaGlobalSynthesis(bool needTransaction) : base(needTransaction) {
        }

        /// <summary>
        /// Constructor with transaction control
        /// </summary>
        /// <param name="reusableTransaction">Sets the transaction to use</param>
        public DaGlobalSynthesis(DbTransaction reusableTransaction) : base(reusableTransaction) {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DaGlobalSynthesis() : base() {
        }
    }

    /// <summary>
    /// Public entry point that hands out the internal implementation behind the IDaGlobalSynthesis
    /// interface.
    /// </summary>
    public static class DaGlobalSynthesisFactory {
        /// <summary>
        /// Factory method
        /// </summary>
        /// <returns>Data access instance</returns>
        public static IDaGlobalSynthesis CreateFactory() {
            // Uses the parameterless constructor, so transaction handling is left to the base
            // class's default.
            return new DaGlobalSynthesis();
        }

        /// <summary>
        /// Factory method with transaction control
        /// </summary>
        /// <param name="needTransaction">False in case the data access must NOT control the transaction</param>
        /// <returns>Data access instance</returns>
        public static IDaGlobalSynthesis CreateFactory(bool needTransaction) {
            // Passes the flag to the base class; false means this instance must not control the
            // transaction.
            return new DaGlobalSynthesis(needTransaction);
        }

        /// <summary>
        /// Factory method
        /// </summary>
        /// <param name="reusableTransaction">Sets the transaction to use</param>
        public static IDaGlobalSynthesis CreateFactory(DbTransaction reusableTransaction) {
            // Passes an existing transaction to the base class so that this instance uses that
            // transaction.
            return new DaGlobalSynthesis(reusableTransaction);
        }
    }
}
