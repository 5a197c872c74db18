/*
 * Reads guided-mode progress for one user and discipline from the tracking tables and turns it
 * into a list of worked levels, per-sequence syntheses (for one level or page by page), a count of
 * worked sequences, and single-row summaries for one level or for all levels. Every public
 * operation takes the same path: it opens a connection, takes a SQL text from the query methods,
 * binds the user, the discipline and sometimes the level as string parameters, runs the command
 * into a DataView or DataRow, and passes the result to a mapping method. The paging text depends
 * on the static DatabaseType. For MySQL and SQL Server the row range is written into the SQL
 * itself. Each operation closes its connection in a finally block, lets data-access exceptions
 * through unchanged and wraps any other exception in DataAccessException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.NavigationModes;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
	/// <summary>
	/// Provides methods to access the tables and views that manage the synthesis for "Guided Mode" 
	/// </summary>
	internal sealed class DaGuidedSynthesis : DaTool,
		IDaGuidedSynthesis,
		IDaDataReader<DetailedSynthesisOfSequence>,
		IDaTransaction
	{
		#region Query Methods

		/// <summary>
		/// Lists the levels the user has guided tracking on. Tracking cells lead through their
		/// learning path to the sequence-collection levels. Each level is then joined to its entry
		/// in the level list flagged default_list = 1, which supplies the label string, the
		/// description string and row_order. DISTINCT reduces the many tracking rows per level to
		/// one row per level and list entry, and the rows come back sorted by row_order. The tables
		/// are joined with commas, so every link lives in the WHERE clause; dropping one condition
		/// turns that join into a cross product.
		/// </summary>
		private const string SELECT_WORKED_LEVELS = "SELECT DISTINCT LL.learning_levelID, LLL.localized_stringID, LL.description_localized_stringID, LLL.row_order " +
            "FROM t_tracking T, j_tracking_cells TC, j_sequence_collections_levels SCL, p_learning_levels LL, j_learning_levels_lists LLL, j_learning_projects_pupils LPP, p_levels_lists PLL, j_users_actors UA WHERE " +
            "T.navigation_modeID = 'Guided' " +
            "AND T.trackingID = TC.trackingID " +
            "AND TC.learning_pathID = SCL.sequence_collectionID " +
            "AND SCL.learning_levelID = LL.learning_levelID " +
            "AND LL.learning_levelID = LLL.learning_levelID " +

            "AND LLL.level_listID = PLL.level_listID " +
            "AND PLL.default_list = 1 " +

            "AND T.learning_projectID = LPP.learning_project_pupilID " +
            "AND LPP.user_actorID = UA.user_actorID " +
            "AND UA.userID = @userID " +
            "AND LPP.disciplineID = @disciplineID " +
            "ORDER BY row_order";

        private const string SELECT_SYNTHESIS_FOR_LEVEL = "SELECT SEQ.sequenceID, SQ.mediumID, SEQUENCES.title_localized_stringID, "+
                           "sum(activity_items_count) total_items, SEQ.last_access, SEQ.total_duration, SOMME.sum_done, "+
                           "SOMME.sum_correct "+
                           "FROM (SELECT DISTINCT TC.learning_pathID, TC.sequenceID, max(TWS.heartbeat_end) last_access, "+
                           "sum(TWS.duration) total_duration "+
                           "FROM j_tracking_cells TC, t_tracking T, "+
                           "j_learning_projects_pupils LPP, j_users_actors UA, "+
                           "t_tracking_working_sessions TWS, "+
                           "j_tracking_activities_items TAI "+
                           "WHERE TC.trackingID = T.trackingID "+
                           "AND T.learning_projectID = LPP.learning_project_pupilID "+
                           "AND LPP.user_actorID = UA.user_actorID "+
                           "AND UA.userID = @userID "+
                           "AND T.trackingID = TAI.trackingID "+
                           "AND LPP.disciplineID = @disciplineID "+
                           "AND T.navigation_modeID = 'Guided' "+
                           "AND TAI.tracking_activity_itemID = TWS.tracking_activity_itemID "+
                           "GROUP BY TC.learning_pathID, TC.sequenceID) SEQ, "+
                           "(SELECT DISTINCT TC.sequenceID, sum(TSI.items_done) sum_done, sum(TSI.items_correct) sum_correct "+
                           "FROM j_tracking_cells TC, t_tracking T, "+
                           "j_learning_projects_pupils LPP, j_users_actors UA, "+
                           "j_tracking_activities_items TAI, "+
                           "t_tracking_subactivities_items TSI "+
                           "WHERE TC.trackingID = T.trackingID "+
                           "AND T.learning_projectID = LPP.learning_project_pupilID "+
                           "AND LPP.user_actorID = UA.user_actorID "+
                           "AND UA.userID = @userID "+
                           "AND T.trackingID = TAI.trackingID "+
                           "AND LPP.disciplineID = @disciplineID "+
                           "AND T.navigation_modeID = 'Guided' "+
                           "AND TSI.tracking_activity_itemID = TAI.tracking_activity_itemID "+
                           "GROUP BY TC.sequenceID) SOMME, "+
                           "t_course_items SEQUENCES, t_course_items CELLS, "+
                           "j_cell_activities CA, j_sequence_collections_levels SCL, "+
                           "t_sequences SQ "+
                           "WHERE SEQ.sequenceID = SEQUENCES.itemID "+
                           "AND CELLS.course_item_typeID = 4 "+
                           "AND SEQ.sequenceID = SQ.sequenceID "+
                           "AND SEQ.total_duration > 0 "+
                           "AND CELLS.left_side > SEQUENCES.left_side "+
                           "AND CELLS.right_side < SEQUENCES.right_side "+
                           "AND CELLS.itemID = CA.cellID "+
                           "AND SEQ.learning_pathID = SCL.sequence_collectionID "+
                           "AND SEQUENCES.course_item_typeID = 2 "+
                           "AND SCL.learning_levelID = @learning_levelID  "+
                           "AND SOMME.sequenceID = SEQ.sequenceID "+
                           "GROUP BY SEQ.sequenceID, SQ.mediumID, SEQUENCES.title_localized_stringID, SEQ.last_access, SEQ.total_duration, SOMME.sum_done, SOMME.sum_correct "+
                           "ORDER BY SEQ.last_access DESC";

        /// <summary>
        /// Counting text for paging. It returns one row per sequence whose summed duration is above
        /// zero, and the caller uses the number of rows as the result. Sub-activity items are
        /// joined in as well, so a sequence with working sessions but no sub-activity item row
        /// gives no row and is not counted. That join can repeat duration rows, but only the test
        /// dur &gt; 0 reads the sum, and the per-sequence values themselves are never returned.
        /// </summary>
        private const string SELECT_SYNTHESIS_COUNT = "SELECT sequenceID "+
                                        "FROM (SELECT TC.sequenceID, sum(TWS.duration) dur "+
                                        "FROM j_tracking_cells TC, t_tracking T, j_learning_projects_pupils LPP, "+
                                        "j_users_actors UA, t_tracking_working_sessions TWS, "+
                                        "j_tracking_activities_items TAI, t_tracking_subactivities_items TSI "+
                                        "WHERE TC.trackingID = T.trackingID "+
                                        "AND T.learning_projectID = LPP.learning_project_pupilID "+
                                        "AND LPP.user_actorID = UA.user_actorID "+
                                        "AND UA.userID = @userID "+
                                        "AND LPP.disciplineID = @disciplineID "+
                                        "AND T.trackingID = TAI.trackingID "+
                                        "AND T.navigation_modeID = 'Guided' "+
                                        "AND TSI.tracking_activity_itemID = TAI.tracking_activity_itemID "+
                                        "AND TAI.tracking_activity_itemID = TWS.tracking_activity_itemID "+
                                        "GROUP BY TC.sequenceID) TOT WHERE dur > 0";

        /// <summary>
        /// Paging text for SqlCE, with no row range in the SQL, so every qualifying sequence comes
        /// back newest access first. SUB sums correct and done per sequence together with its
        /// medium, SESS sums duration and takes the latest heartbeat per sequence, and the outer
        /// part counts the activity items of the cells nested in each sequence. Nesting uses strict
        /// bounds: a sequence with left_side 10 and right_side 30 takes a cell spanning 12 to 13
        /// but not one spanning 31 to 32.
        /// </summary>
        private const string SELECT_SYNTHESIS_PAGING_SQLCE = "SELECT SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, sum(CA.activity_items_count) total_items, SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done FROM " +
                                        "(SELECT TC.sequenceID, SQ.mediumID, sum(TSI.items_correct) sum_correct, sum(TSI.items_done) sum_done " +
                                        "FROM j_tracking_cells TC, t_tracking T, j_learning_projects_pupils LPP, t_sequences SQ, j_users_actors UA, " +
                                        "j_tracking_activities_items TAI, t_tracking_subactivities_items TSI WHERE TC.trackingID = T.trackingID " +
                                        "AND T.learning_projectID = LPP.learning_project_pupilID " +
                                        "AND LPP.user_actorID = UA.user_actorID " +
                                        "AND UA.userID = @userID " +
                                        "AND LPP.disciplineID = @disciplineID " +
                                        "AND T.trackingID = TAI.trackingID " +
                                        "AND T.navigation_modeID = 'Guided' " +
                                        "AND TAI.tracking_activity_itemID = TSI.tracking_activity_itemID " +
                                        "AND TC.sequenceID = SQ.sequenceID " +
                                        "GROUP BY TC.sequenceID, SQ.mediumID) SUB, " +
                                        "(SELECT TC.sequenceID, sum(TWS.duration) total_duration, max(TWS.heartbeat_end) last_access FROM j_tracking_cells TC, t_tracking T, " +
                                        "j_learning_projects_pupils LPP, j_users_actors UA, j_tracking_activities_items TAI, t_tracking_working_sessions TWS WHERE " +
                                        "TC.trackingID = T.trackingID AND " +
                                        "T.learning_projectID = LPP.learning_project_pupilID AND " +
                                        "LPP.user_actorID = UA.user_actorID AND " +
                                        "UA.userID = @userID AND " +
                                        "LPP.disciplineID = @disciplineID AND " +
                                        "T.trackingID = TAI.trackingID AND " +
                                        "T.navigation_modeID = 'Guided' AND " +
                                        "TAI.tracking_activity_itemID = TWS.tracking_activity_itemID " +
                                        "GROUP BY TC.sequenceID) SESS, t_course_items SEQ, " +
                                        "t_course_items CELL, j_cell_activities CA WHERE " +
                                        "SUB.sequenceID = SESS.sequenceID AND " +
                                        "SEQ.course_item_typeID = 2 AND " +
                                        "SESS.total_duration > 0 AND " +
                                        "SEQ.itemID = SUB.sequenceID AND " +
                                        "CELL.course_item_typeID = 4 AND " +
                                        "CELL.left_side > SEQ.left_side AND " +
                                        "CELL.right_side < SEQ.right_side AND " +
                                        "CELL.itemID = CA.cellID " +
                                        "GROUP BY SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done " +
                                        "ORDER BY SESS.last_access  DESC";

        /// <summary>
        /// The same query as the SqlCE text, plus a LIMIT clause whose [Start] and [End] tokens
        /// SelectSynthesisPaging replaces with Paging values before the command is built. MySQL
        /// reads LIMIT a, b as skipping a rows and then returning at most b. The column list and
        /// GROUP BY have to stay in step with the other two paging texts, because the row mapping
        /// reads the same column names from all three.
        /// </summary>
        private const string SELECT_SYNTHESIS_PAGING_MYSQL = "SELECT SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, sum(CA.activity_items_count) total_items, SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done FROM " +
                                        "(SELECT TC.sequenceID, SQ.mediumID, sum(TSI.items_correct) sum_correct, sum(TSI.items_done) sum_done " +
                                        "FROM j_tracking_cells TC, t_tracking T, j_learning_projects_pupils LPP, t_sequences SQ, j_users_actors UA, " +
                                        "j_tracking_activities_items TAI, t_tracking_subactivities_items TSI WHERE TC.trackingID = T.trackingID " +
                                        "AND T.learning_projectID = LPP.learning_project_pupilID " +
                                        "AND LPP.user_actorID = UA.user_actorID " +
                                        "AND UA.userID = @userID " +
                                        "AND LPP.disciplineID = @disciplineID " +
                                        "AND T.trackingID = TAI.trackingID " +
                                        "AND T.navigation_modeID = 'Guided' " +
                                        "AND TAI.tracking_activity_itemID = TSI.tracking_activity_itemID " +
                                        "AND TC.sequenceID = SQ.sequenceID " +
                                        "GROUP BY TC.sequenceID, SQ.mediumID) SUB, " +
                                        "(SELECT TC.sequenceID, sum(TWS.duration) total_duration, max(TWS.heartbeat_end) last_access FROM j_tracking_cells TC, t_tracking T, " +
                                        "j_learning_projects_pupils LPP, j_users_actors UA, j_tracking_activities_items TAI, t_tracking_working_sessions TWS WHERE " +
                                        "TC.trackingID = T.trackingID AND " +
                                        "T.learning_projectID = LPP.learning_project_pupilID AND " +
                                        "LPP.user_actorID = UA.user_actorID AND " +
                                        "UA.userID = @userID AND " +
                                        "LPP.disciplineID = @disciplineID AND " +
                                        "T.trackingID = TAI.trackingID AND " +
                                        "T.navigation_modeID = 'Guided' AND " +
                                        "TAI.tracking_activity_itemID = TWS.tracking_activity_itemID " +
                                        "GROUP BY TC.sequenceID) SESS, t_course_items SEQ, " +
                                        "t_course_items CELL, j_cell_activities CA WHERE " +
                                        "SUB.sequenceID = SESS.sequenceID AND " +
                                        "SEQ.course_item_typeID = 2 AND " +
                                        "SESS.total_duration > 0 AND " +
                                        "SEQ.itemID = SUB.sequenceID AND " +
                                        "CELL.course_item_typeID = 4 AND " +
                                        "CELL.left_side > SEQ.left_side AND " +
                                        "CELL.right_side < SEQ.right_side AND " +
                                        "CELL.itemID = CA.cellID " +
                                        "GROUP BY SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done " +
                                        "ORDER BY SESS.last_access  DESC " +
                                        "LIMIT [Start], [End]";

        /// <summary>
        /// SQL Server variant. The inner query numbers the grouped rows with ROW_NUMBER in
        /// newest-access order, starting at 1, and the outer query keeps the rows whose number lies
        /// between [Start] and [End], both ends included. For example, if the tokens become 11 and
        /// 20, rows 11 through 20 come back, ten rows in all. The outer select has no ORDER BY of
        /// its own. Its column list names sum_done before sum_correct, but the mapping reads
        /// columns by name, so the position does not matter.
        /// </summary>
        private const string SELECT_SYNTHESIS_PAGING_SQL_SERVER = "SELECT sequenceID, mediumID, title_localized_stringID, total_items, last_access, total_duration, sum_done, sum_correct FROM " +
                                        "(SELECT SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, sum(CA.activity_items_count) total_items, " +
                                        "SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done, " +
                                        "ROW_NUMBER() OVER(ORDER BY SESS.last_access DESC) AS RowNumber FROM " +
                                        "(SELECT TC.sequenceID, SQ.mediumID, sum(TSI.items_correct) sum_correct, sum(TSI.items_done) sum_done " +
                                        "FROM j_tracking_cells TC, t_tracking T, j_learning_projects_pupils LPP, t_sequences SQ, j_users_actors UA, " +
                                        "j_tracking_activities_items TAI, t_tracking_subactivities_items TSI WHERE TC.trackingID = T.trackingID " +
                                        "AND T.learning_projectID = LPP.learning_project_pupilID " +
                                        "AND LPP.user_actorID = UA.user_actorID " +
                                        "AND UA.userID = @userID " +
                                        "AND LPP.disciplineID = @disciplineID " +
                                        "AND T.trackingID = TAI.trackingID " +
                                        "AND T.navigation_modeID = 'Guided' " +
                                        "AND TAI.tracking_activity_itemID = TSI.tracking_activity_itemID " +
                                        "AND TC.sequenceID = SQ.sequenceID " +
                                        "GROUP BY TC.sequenceID, SQ.mediumID) SUB, " +
                                        "(SELECT TC.sequenceID, sum(TWS.duration) total_duration, max(TWS.heartbeat_end) last_access FROM j_tracking_cells TC, t_tracking T, " +
                                        "j_learning_projects_pupils LPP, j_users_actors UA, j_tracking_activities_items TAI, t_tracking_working_sessions TWS WHERE " +
                                        "TC.trackingID = T.trackingID AND " +
                                        "T.learning_projectID = LPP.learning_project_pupilID AND " +
                                        "LPP.user_actorID = UA.user_actorID AND " +
                                        "UA.userID = @userID AND " +
                                        "LPP.disciplineID = @disciplineID AND " +
                                        "T.trackingID = TAI.trackingID AND " +
                                        "T.navigation_modeID = 'Guided' AND " +
                                        "TAI.tracking_activity_itemID = TWS.tracking_activity_itemID " +
                                        "GROUP BY TC.sequenceID) SESS, t_course_items SEQ, " +
                                        "t_course_items CELL, j_cell_activities CA WHERE " +
                                        "SUB.sequenceID = SESS.sequenceID AND " +
                                        "SEQ.course_item_typeID = 2 AND " +
                                        "SESS.total_duration > 0 AND " +
                                        "SEQ.itemID = SUB.sequenceID AND " +
                                        "CELL.course_item_typeID = 4 AND " +
                                        "CELL.left_side > SEQ.left_side AND " +
                                        "CELL.right_side < SEQ.right_side AND " +
                                        "CELL.itemID = CA.cellID " +
                                        "GROUP BY SUB.sequenceID, SUB.mediumID, SEQ.title_localized_stringID, SESS.last_access, SESS.total_duration, SUB.sum_correct, SUB.sum_done) ORDERED " +
                                        "WHERE RowNumber >= [Start] AND RowNumber <= [End]";

        /// <summary>
        /// Summary for one level, returned as a single row. SEQ counts the distinct tracked
        /// sequences in the level's collections across the user's projects in the discipline.
        /// TRACKING sums items done and correct, and DURATION sums session time, both limited to
        /// guided tracking in that level. Each of these aggregates without GROUP BY, so each yields
        /// exactly one row, and joining them only carries their values into every row of the outer
        /// query. The outer sum then adds the activity items of the cells nested in the level's
        /// collections. If the total duration is not above zero, the WHERE clause removes every row
        /// and the query returns nothing.
        /// </summary>
        private const string SELECT_SYNTHESIS_ALL_SEQUENCES_LEVEL = "SELECT sum(AC.activity_items_count) total_items, SEQ.number_of_sequences, TRACKING.total_done, TRACKING.total_correct, DURATION.total_duration " +
                        "FROM (select count(nb) number_of_sequences FROM (select DISTINCT TC.sequenceID nb FROM j_sequence_collections_levels SCL, j_learning_paths_learning_projects LPLP, j_learning_projects_pupils LPP, j_users_actors UA, " +
                        "t_tracking T, j_tracking_cells TC WHERE SCL.sequence_collectionID = LPLP.sequence_collectionID AND " +
                        "LPLP.learning_project_pupilID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
                        "UA.userID = @userID AND SCL.learning_levelID = @learning_levelID AND T.trackingID = TC.trackingID AND " +
                        "T.learning_projectID = LPP.learning_project_pupilID AND TC.learning_pathID = SCL.sequence_collectionID) T) SEQ, j_users_actors UA, " +
                        "j_learning_projects_pupils LPP, j_learning_paths_learning_projects LPLP, j_sequence_collections_levels LEVELS, " +
                        "t_course_items LEARNING, t_course_items CELLS, j_cell_activities AC, " +
                        "(SELECT sum(TSI.items_done) total_done, sum(TSI.items_correct) total_correct FROM t_tracking_subactivities_items TSI, " +
                        "j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA, j_sequence_collections_levels LEVELS, " +
                        "j_tracking_cells TC WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID " +
                        "AND LPP.learning_project_pupilID = T.learning_projectID AND T.trackingID = TC.trackingID AND " +
                        "T.navigation_modeID = 'Guided' AND TC.learning_pathID = LEVELS.sequence_collectionID AND LEVELS.learning_levelID = @learning_levelID AND " +
                        "T.trackingID = TAI.trackingID AND TAI.tracking_activity_itemID = TSI.tracking_activity_itemID) TRACKING, " +
                        "(SELECT sum(TWS.duration) total_duration FROM t_tracking_working_sessions TWS, " +
                        "j_tracking_activities_items TAI, t_tracking T, j_tracking_cells TC, j_learning_projects_pupils LPP, j_users_actors UA, j_sequence_collections_levels LEVELS WHERE " +
                        "TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.navigation_modeID = 'Guided' " +
                        "AND T.trackingID = TC.trackingID AND UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND TC.learning_pathID = LEVELS.sequence_collectionID AND " +
                        "LEVELS.learning_levelID = @learning_levelID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = T.learning_projectID) DURATION " +
                        "WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND DURATION.total_duration > 0 AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = LPLP.learning_project_pupilID " +
                        "AND LPLP.sequence_collectionID = LEVELS.sequence_collectionID AND LEVELS.learning_levelID = @learning_levelID AND CELLS.course_item_typeID = 4 " +
                        "AND LEVELS.sequence_collectionID = LEARNING.itemID AND LEARNING.course_item_typeID = 1 AND " +
                        "CELLS.left_side > LEARNING.left_side AND CELLS.right_side < LEARNING.right_side AND CELLS.itemID = AC.cellID " +
                        "GROUP BY SEQ.number_of_sequences, TRACKING.total_done, TRACKING.total_correct, DURATION.total_duration";

        /// <summary>
        /// Same shape as the level summary, with no level condition. The counts, done and correct
        /// sums and duration cover every guided tracking of the user in the discipline. The item
        /// total adds the cells nested in every collection linked to the user's projects through
        /// j_learning_paths_learning_projects. As in the level summary, a total duration that is
        /// not above zero removes every row, so no row comes back.
        /// </summary>
        private const string SELECT_SYNTHESIS_ALL_SEQUENCES_ALL_LEVELS = "SELECT sum(AC.activity_items_count) total_items, SEQ.number_of_sequences, TRACKING.total_done, TRACKING.total_correct, DURATION.total_duration " +
                        "FROM (select count(nb) number_of_sequences FROM (select DISTINCT TC.sequenceID nb FROM j_learning_paths_learning_projects LPLP, j_learning_projects_pupils LPP, j_users_actors UA, " +
                        "t_tracking T, j_tracking_cells TC WHERE LPLP.learning_project_pupilID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
                        "UA.userID = @userID AND T.trackingID = TC.trackingID AND " +
                        "T.learning_projectID = LPP.learning_project_pupilID) T) SEQ, j_users_actors UA, " +
                        "j_learning_projects_pupils LPP, j_learning_paths_learning_projects LPLP, " +
                        "t_course_items LEARNING, t_course_items CELLS, j_cell_activities AC, " +
                        "(SELECT sum(TSI.items_done) total_done, sum(TSI.items_correct) total_correct FROM t_tracking_subactivities_items TSI, " +
                        "j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA, j_tracking_cells TC WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID " +
                        "AND LPP.learning_project_pupilID = T.learning_projectID AND T.trackingID = TC.trackingID AND " +
                        "T.navigation_modeID = 'Guided' AND T.trackingID = TAI.trackingID AND TAI.tracking_activity_itemID = TSI.tracking_activity_itemID) TRACKING, " +
                        "(SELECT sum(TWS.duration) total_duration FROM t_tracking_working_sessions TWS, " +
                        "j_tracking_activities_items TAI, t_tracking T, j_tracking_cells TC, j_learning_projects_pupils LPP, j_users_actors UA WHERE " +
                        "TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.navigation_modeID = 'Guided' " +
                        "AND T.trackingID = TC.trackingID AND UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = T.learning_projectID) DURATION " +
                        "WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND DURATION.total_duration > 0 AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = LPLP.learning_project_pupilID " +
                         "AND CELLS.course_item_typeID = 4  " +
                        "AND LEARNING.course_item_typeID = 1 AND " +
                        "CELLS.left_side > LEARNING.left_side AND CELLS.right_side < LEARNING.right_side AND LEARNING.itemID = LPLP.sequence_collectionID AND CELLS.itemID = AC.cellID " +
                        "GROUP BY SEQ.number_of_sequences, TRACKING.total_done, TRACKING.total_correct, DURATION.total_duration";

        /// <summary>
        /// SQL Script to select the levels of the spread
        /// </summary>
        /// <returns>The query</returns>
        private static string SelectWorkedLevelsQuery()
		{
			// Returned unchanged. The text needs @userID and @disciplineID bound before it runs.
			return SELECT_WORKED_LEVELS;
		}

        /// <summary>
        /// SQL Script to select the synthesis for the level of the user
        /// </summary>
        /// <returns>The query</returns>
        private static string SelectSynthesisForLevelQuery()
        {
            // The text needs @userID, @disciplineID and @learning_levelID. The first two each
            // occur in both derived tables, and one bound value serves every occurrence.
            return SELECT_SYNTHESIS_FOR_LEVEL;
        }

        /// <summary>
        /// SQL Script to select the paginated synthesis of the user, or to count its sequences
        /// </summary>
        /// <returns>The query</returns>
        private static string SelectSynthesisPaging(bool requestPageSize, int page, int size)
        {
            // When requestPageSize is set, the page and size are ignored and the counting text is
            // returned, so the count is the same whichever page is being shown.
            if (requestPageSize)
                return SELECT_SYNTHESIS_COUNT;

            // Paging derives the StartSqlItem and EndSqlItem text from the page number, the size
            // and the database type. These are the values that replace the range tokens below.
            Paging pagingData = new Paging(DatabaseType, page, size);

            // This method is static, so it reads the static DatabaseType. That value decides which
            // of the three paging texts is used and whether a range is written into the SQL.
            switch (DatabaseType)
            {
                case Core.DataType.SelvivikDatabaseType.SqlCE:
                    // The SqlCE text holds no range tokens, so it is returned as it is, without
                    // substitution.
                    return SELECT_SYNTHESIS_PAGING_SQLCE;

                case Core.DataType.SelvivikDatabaseType.MySql:
                    // This is plain text substitution, so the constant must contain the tokens
                    // exactly as [Start] and [End]. Any other spelling would stay in the SQL
                    // unchanged.
                    return SELECT_SYNTHESIS_PAGING_MYSQL.Replace("[Start]", pagingData.StartSqlItem).Replace("[End]", pagingData.EndSqlItem);

                case Core.DataType.SelvivikDatabaseType.SqlServer:
                    // Both tokens are replaced in the outer WHERE clause, so the inclusive test
                    // against RowNumber receives the Paging values directly.
                    return SELECT_SYNTHESIS_PAGING_SQL_SERVER.Replace("[Start]", pagingData.StartSqlItem).Replace("[End]", pagingData.EndSqlItem);
                default:
                    return null;
            }
        }

        /// <summary>
        /// SQL Script to select all the sequences of a level
        /// </summary>
        /// <returns>The query</returns>
        private static string SelectSynthesisAllSequencesLevelQuery()
        {
            // The text needs @userID, @disciplineID and @learning_levelID. Each occurs in several
            // derived tables and in the outer WHERE, and one bound value per name serves all of
            // them.
            return SELECT_SYNTHESIS_ALL_SEQUENCES_LEVEL;
        }

        /// <summary>
        /// SQL Script to select all the sequences of a user
        /// </summary>
        /// <returns>The query</returns>
        private static string SelectSynthesisAllSequencesAllLevelsQuery()
        {
            // Only @userID and @disciplineID appear in this text. No level value is needed.
            return SELECT_SYNTHESIS_ALL_SEQUENCES_ALL_LEVELS;
        }

		#endregion Query Methods 

		#region IDaDataReader<DetailedSynthesisOfSequence> Members

		DetailedSynthesisOfSequence IDaDataReader<DetailedSynthesisOfSequence>.LoadById(SelvivikId objectId)
		{
			throw new Core.Exceptions.DataAccessException("Method not implemented");
		}

		Collection<DetailedSynthesisOfSequence> IDaDataReader<DetailedSynthesisOfSequence>.SelectAll()
		{
			throw new Core.Exceptions.DataAccessException("Method not implemented");
		}

		#endregion

		#region IDaGuidedSynthesis Members

        /// <summary>
        /// Gets the worked levels
        /// </summary>
        /// <param name="userId">
        /// The user Id.
        /// </param>
        /// <param name="disciplineId">
        /// The discipline Id.
        /// </param>
        /// <param name="requiredLanguages">
        /// The required Languages.
        /// </param>
        /// <returns>
        /// The levels worked by the user
        /// </returns>
        Collection<LevelData> IDaGuidedSynthesis.GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering GetWorkedLevels in Guided Mode Synthesis");

            // The collection starts empty, so the caller gets an empty collection rather than null
            // when the query returns no view.
            Collection<LevelData> levelDataCollection = new Collection<LevelData>();

            // Declared outside the try so that the finally block can close it. It is still null if
            // SelectAndOpenConnection throws, and CloseDBConnection then receives null.
            DbConnection dbConnection = null;
            try
            {
                dbConnection = SelectAndOpenConnection();

                // The command is disposed when the using block ends, which comes before the
                // finally block closes the connection.
                using (DbCommand query = DefineQuery(dbConnection, SelectWorkedLevelsQuery()))
                {
                    // Both identifiers are sent as strings built with ToString. The names
                    // correspond to the @userID and @disciplineID placeholders in
                    // SELECT_WORKED_LEVELS.
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                 
                    LogDAFactory.Current.Debug("Add db execution");
                                        
                    // Retrieves the specified Data View
                    DataView dv = ExecuteDataView(query);
                   
                    // A null view leaves the empty collection from above as the result.
                    if (dv != null)
                    {
                        // A new localized-string accessor is created for this call and passed,
                        // together with requiredLanguages, to
                        // DaLearningContent.ExecuteLevelMapping. That method builds the returned
                        // collection from the view, whose rows are in row_order.
                        IDaLocalizedString loc = DaLocalizedStringFactory.CreateFactory();
            
                        // Executes mapping
                        levelDataCollection = DaLearningContent.ExecuteLevelMapping(dv, loc, requiredLanguages);
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Let to upper layer
                throw;
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
                throw;
            }
            catch (DataAccessConnectionException)
            {
                // The four data-access exception types pass through unchanged, so callers see
                // their own type. Only other exceptions reach the wrapping clause below.
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as an error raised inside the mapping, is wrapped in
                // DataAccessException with the original kept as the inner exception.
                throw new DataAccessException("Error while executing GetWorkedLevels", e);
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is released even when
                // the query or the mapping throws.
                LogDAFactory.Current.Debug("Exiting GetWorkedLevels");
              
                // Closes db connection
                CloseDBConnection(dbConnection);
            }

            return levelDataCollection;
        }

        /// <summary>
        /// Gets the sequences for the level
        /// </summary>
        /// <param name="userId">
        /// The user Id.
        /// </param>
        /// <param name="disciplineId">
        /// The discipline Id.
        /// </param>
        /// <param name="levelId">
        /// The level Id.
        /// </param>
        /// <param name="requiredLanguages">
        /// The required Languages.
        /// </param>
        /// <returns>
        /// The synthesis of each sequence of the level
        /// </returns>
        Collection<DetailedSynthesisOfSequence> IDaGuidedSynthesis.GetSynthesisOfSequencesForLevel(SelvivikId userId, SelvivikId disciplineId, 
            SelvivikId levelId, Collection<string> requiredLanguages)
        {
           
            // Stays empty when ExecuteDataView returns null.
            Collection<DetailedSynthesisOfSequence> synthesisOfSequenceCollection = new Collection<DetailedSynthesisOfSequence>();

            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                // The text is bound to the connection opened above, and the command is disposed
                // before the finally block closes that connection.
                using (DbCommand query = DefineQuery(dbConnection, SelectSynthesisForLevelQuery()))
                {
                    // Three values fill the placeholders of SELECT_SYNTHESIS_FOR_LEVEL. @userID
                    // and @disciplineID each occur in both derived tables but are bound once by
                    // name.
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    DataView dv = ExecuteDataView(query);
                    if (dv != null)
                    {
                        IDaLocalizedString loc = DaLocalizedStringFactory.CreateFactory();
                        // Uses the DataView overload of ExecuteMapping, which produces one
                        // DetailedSynthesisOfSequence per row in the order the query returns them,
                        // newest access first.
                        synthesisOfSequenceCollection = ExecuteMapping(dv, loc, requiredLanguages);
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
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
                // Other exceptions are wrapped in DataAccessException with the original kept as
                // the inner exception.
                throw new DataAccessException("Error while retreiving a list of objects", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit here");
                // The connection is closed whether the query succeeded or not.
                CloseDBConnection(dbConnection);
            }

            return synthesisOfSequenceCollection;
        }

        /// <summary>
        /// Provides a paginated list of sequences
        /// </summary>
        Collection<DetailedSynthesisOfSequence> IDaGuidedSynthesis.GetPaginatedSynthesisOfSequences(SelvivikId userId, SelvivikId disciplineId,
            int pageSize, int pageNumber, Collection<string> requiredLanguages)
        {
            // Stays empty when the view holds no data.
            Collection<DetailedSynthesisOfSequence> synthesisOfSequenceCollection = new Collection<DetailedSynthesisOfSequence>();

            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                // Passing false selects a paging text rather than the counting text. pageNumber
                // and pageSize are passed in the order SelectSynthesisPaging declares them, page
                // first.
                using (DbCommand query = DefineQuery(dbConnection, SelectSynthesisPaging(false, pageNumber, pageSize)))
                {
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    // The page number and size also reach ExecuteDataView. This matters for SqlCE,
                    // whose SQL text has no row range of its own.
                    DataView dv = ExecuteDataView(query, pageNumber, pageSize);

                    // Mapping runs only when DaTool.IsDataViewEmpty reports that the view has
                    // data. Otherwise the empty collection from above is returned.
                    if (!DaTool.IsDataViewEmpty(dv))
                    {
                        IDaLocalizedString loc = DaLocalizedStringFactory.CreateFactory();
                        synthesisOfSequenceCollection = ExecuteMapping(dv, loc, requiredLanguages);
                    }

                    // Returning from inside the using block and the try still disposes the command
                    // and runs the finally block that closes the connection.
                    return synthesisOfSequenceCollection;
                }
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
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
                // Other exceptions are wrapped in DataAccessException with the original kept as
                // the inner exception.
                throw new DataAccessException("Error GetSynthesisOfSequenceSize", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit GetSynthesisOfSequenceSize");
                // Closes the connection on every path, including the early return inside the using
                // block.
                CloseDBConnection(dbConnection);
            }

        }

        /// <summary>
        /// Gets the number of worked sequences
        /// </summary>
        int IDaGuidedSynthesis.GetSynthesisOfSequenceSize(SelvivikId userId, SelvivikId disciplineId)
        {
            // Stays 0 when no view, table or row collection comes back.
            int count = 0;

            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                // Passing true makes SelectSynthesisPaging return the counting text. The zero page
                // and size are not read on that path.
                using (DbCommand query = DefineQuery(dbConnection, SelectSynthesisPaging(true,0,0)))
                {
                    // Only the two placeholders of the counting text are bound. It has no level
                    // condition.
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    DataView dv = ExecuteDataView(query);

                    // Each row of the counting query is one sequence with a positive summed
                    // duration, so the row count is the result. For example, three such sequences
                    // give three rows and a return value of 3.
                    if (dv != null && dv.Table != null && dv.Table.Rows != null)
                    {
                        count = dv.Table.Rows.Count;
                    }

                    // The finally block below still runs after this return and closes the
                    // connection.
                    return count;
                }
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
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
                throw new DataAccessException("Error GetSynthesisOfSequenceSize", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit GetSynthesisOfSequenceSize");
                CloseDBConnection(dbConnection);
            }

        }

        /// <summary>
        /// Gets the summary for all the sequences of a level
        /// </summary>
        DetailedSynthesisOfAllSequences IDaGuidedSynthesis.GetSynthesisOfAllSequencesForLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId)
        {
            DbConnection dbConnection = null;

            // Preset to a new, empty summary, so the method returns an object rather than null
            // when no row comes back.
            DetailedSynthesisOfAllSequences summary = new DetailedSynthesisOfAllSequences();

            try
            {
                dbConnection = SelectAndOpenConnection();

                using (DbCommand query = DefineQuery(dbConnection, SelectSynthesisAllSequencesLevelQuery()))
                {
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    // @learning_levelID restricts the count, the sums and the item total to the
                    // collections of this level.
                    query.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    // The summary text groups only by values taken from one-row derived tables, so
                    // it yields at most one row. This is the row the mapping reads.
                    DataRow dr = ExecuteDataRow(query);

                    if (dr != null)
                    {
                        // The mapping returns null only for a null row, and this check excludes
                        // that case, so summary is never set to null here.
                        summary = ExecuteDetailedSynthesisOfAllSequencesMapping(dr);
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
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
                // Other exceptions are wrapped in DataAccessException with the original kept as
                // the inner exception.
                throw new DataAccessException("Error GetSynthesisOfAllSequencesForLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit GetSynthesisOfAllSequencesForLevel");
                // The connection is closed on both success and failure.
                CloseDBConnection(dbConnection);
            }

            return summary;
        }

        /// <summary>
        /// Gets the summary for all the sequences of all the levels for a user
        /// </summary>
        DetailedSynthesisOfAllSequences IDaGuidedSynthesis.GetSynthesisOfAllSequencesAndLevels(SelvivikId userId, SelvivikId disciplineId)
        {
            DbConnection dbConnection = null;

            // Preset to an empty summary, so a query that yields no row still returns an object.
            DetailedSynthesisOfAllSequences summary = new DetailedSynthesisOfAllSequences();

            try
            {
                dbConnection = SelectAndOpenConnection();

                // Uses the all-levels text, which has no @learning_levelID, so only two parameters
                // are bound.
                using (DbCommand query = DefineQuery(dbConnection, SelectSynthesisAllSequencesAllLevelsQuery()))
                {
                    query.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    query.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    DataRow dr = ExecuteDataRow(query);

                    if (dr != null)
                    {
                        // The same row mapping as the level summary. Both queries use the same
                        // column aliases.
                        summary = ExecuteDetailedSynthesisOfAllSequencesMapping(dr);
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                // Let to upper layer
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
                // Other exceptions are wrapped in DataAccessException with the original kept as
                // the inner exception.
                throw new DataAccessException("Error GetSynthesisOfAllSequencesForLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit GetSynthesisOfAllSequencesForLevel");
                // The connection is closed on both success and failure.
                CloseDBConnection(dbConnection);
            }

            return summary;
        }

		#endregion IDaGuidedSynthesis

		#region Data Mapping

		/// <summary>
        /// Mapping
		/// </summary>
		/// <param name="dr">the row to map</param>
		/// <returns>the corresponding summary</returns>
		static private DetailedSynthesisOfAllSequences ExecuteDetailedSynthesisOfAllSequencesMapping(DataRow dr)
		{
			// Maps one summary row: total_duration becomes ElapsedTime, number_of_sequences
			// becomes SequencesCount, and the item total with the done and correct counts forms an
			// ActivityItemsStatistics. Each column is first turned into its string form and then
			// parsed by DaTool.GetLongValue or DaTool.GetIntValue.
			LogDAFactory.Current.Debug("Entering ExecuteDetailedSynthesisOfAllSequencesMapping for a DataRow");
			DetailedSynthesisOfAllSequences summary = new DetailedSynthesisOfAllSequences();

			if (dr != null)
			{
				// retrieves the data of the current DataRow 
				try
				{
                    // The column names must match the aliases in both summary queries. A missing
                    // alias makes the indexer throw, and the catch turns that into
                    // DataAccessException.
                    summary.ElapsedTime = DaTool.GetLongValue(dr["total_duration"].ToString());
                    summary.SequencesCount = DaTool.GetIntValue(dr["number_of_sequences"].ToString());

                    // The constructor receives total, done and correct in that order, read from
                    // total_items, total_done and total_correct.
                    summary.Items = new ActivityItemsStatistics(DaTool.GetIntValue(dr["total_items"].ToString()),
                        DaTool.GetIntValue(dr["total_done"].ToString()),
                        DaTool.GetIntValue(dr["total_correct"].ToString()));
				}
				catch (Exception e)
				{
					// Any failure while reading or converting a column is rethrown as
					// DataAccessException with the original inside.
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
				}

				return summary;
			}

			// A null row gives null. Both callers check for a null row before calling, so they
			// never receive this.
			return null;
		
		}

		/// <summary>
		/// Mapping
		/// </summary>
		/// <param name="dr">the row to map</param>
		/// <param name="loc">the localization object</param>
		/// <returns>the corresponding synthesis</returns>
		static private DetailedSynthesisOfSequence ExecuteMapping(DataRow dr, IDaLocalizedString loc, Collection<string> requiredLanguages)
		{
			// Maps one synthesis row into a new DetailedSynthesisOfSequence: the duration, an
			// optional thumbnail, the item statistics and a localized title. All three paging
			// texts and the level text supply the columns read here, so a column renamed in any of
			// them fails at this point.
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
			DetailedSynthesisOfSequence ret = null;

			if (dr != null)
			{
				
				// retrieves the data of the current DataRow 
				try
				{
					 ret = new DetailedSynthesisOfSequence();


                     // total_duration comes from the session sums, which the queries keep only
                     // when they are above zero.
                     ret.ElapsedTime = DaTool.GetLongValue(dr["total_duration"].ToString());

                    // A row without a mediumID leaves Thumbnail unset. Otherwise the medium
                    // reference becomes a thumbnail of type Image.
                    if (!(string.IsNullOrEmpty(dr["mediumID"].ToString())))
					{
						ret.Thumbnail = new Medium();
						ret.Thumbnail.MediumType = MediumType.Image;
						ret.Thumbnail.Reference = dr["mediumID"].ToString();
					}

                    // Done and correct come from sum_done and sum_correct, and total_items is the
                    // summed activity count of the cells nested in the sequence. The title is then
                    // filled through loc: the call is given ret.Title and its result is not
                    // assigned, so the title object on the new synthesis is filled where it is.
                    ret.Items = new ActivityItemsStatistics(DaTool.GetIntValue(dr["total_items"].ToString()),
                        DaTool.GetIntValue(dr["sum_done"].ToString()),
                        DaTool.GetIntValue(dr["sum_correct"].ToString()));

                    //Load title                    
                    loc.FillInLocalizedString(ret.Title,
                        new SelvivikId(dr["title_localized_stringID"].ToString()), requiredLanguages);
				}
				catch (Exception e)
				{
					// Any failure, including a missing column or a failed title lookup, is
					// rethrown as DataAccessException with the original inside.
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
				}

				return ret;
			}

			// A null row gives null rather than an empty synthesis.
			return null;
		
		}

		/// <summary>
		/// Mapping
		/// </summary>
		/// <param name="dv">the view to map</param>
		/// <param name="loc">the localization object</param>
		/// <returns>the corresponding synthesis list</returns>
		static private Collection<DetailedSynthesisOfSequence> ExecuteMapping(DataView dv, IDaLocalizedString loc, Collection<string> requiredLanguages)
		{
			// Builds one synthesis per row by iterating dv.Table.Rows, the underlying table rather
			// than the view. Any sort or filter set on the view is therefore not applied, and the
			// rows keep the order of the query result. A null view, table or row collection gives
			// an empty collection.
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");  
			Collection<DetailedSynthesisOfSequence> ret = new Collection<DetailedSynthesisOfSequence>();
			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						// Each row goes through the single-row overload, which can only return
						// null for a null row. The rows of a table are never null, so every added
						// item is a mapped synthesis.
						ret.Add(ExecuteMapping(dr, loc, requiredLanguages));
					}
				}
			}
			catch (DataAccessException)
			{
				// DataAccessException from the row mapping passes through unchanged, and no other
				// exception type is caught here.
				throw;
			}

			return ret;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor, set autocommit
		/// </summary>
		/// <param name="needTransaction">True if
		/// this instance requires its own transaction</param>
		public DaGuidedSynthesis(bool needTransaction)
			: base(needTransaction)
		{
            
		}

        /// <summary>
        /// Constructor, set reusable transaction
        /// </summary>
        /// <param name="reusableTransaction">
        /// Transaction
        /// </param>
        public DaGuidedSynthesis(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {

        }

		/// <summary>
		/// Constructor
		/// </summary>
		public DaGuidedSynthesis()
		{
		}

		#endregion
	}
}
