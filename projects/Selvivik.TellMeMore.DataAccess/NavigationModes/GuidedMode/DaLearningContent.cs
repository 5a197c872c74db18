/*
 * Reads and writes guided-mode course content and pupil progress through parameterized SQL that is
 * held in constants and handed out by small static getters. Course items form a nested-set tree
 * under a fixed root id. Read queries find descendants by comparing left_side and right_side.
 * Imports insert groups, sequences and cells depth-first with provisional left values, then
 * RebuildTree renumbers the whole tree from the root. Sequence, cell and learning path views are
 * loaded by other factories, while path assignment, level lists and the pupil's current position
 * are queried directly here. Most methods open a connection, let data-access exceptions through
 * unchanged, wrap any other exception in DataAccessException and close the connection in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.Activities.Referential;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

using ActivityOfCell = Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.ActivityOfCell;
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    /// <summary>
    /// Data Access for guided mode content.
    /// </summary>
    internal sealed class DaLearningContent : DaTool, IDaLearningContent
    {
        #region ROOT ELEMENT ID

        /// <summary>
        /// ROOT_COURSE_ELEMENT_ID.
        /// </summary>
        private const string ROOT_COURSE_ELEMENT_ID = "ROOT_OF_COURSE_ITEMS";

        #endregion ROOT ELEMENT ID

        #region SQL Strings

        /// <summary>
        /// Reads the right_side of one course item. GetRootRightCount binds the root id here, and
        /// the result tells the import where existing numbering ends so that new items can be
        /// placed after it.
        /// </summary>
        private const string SELECT_ROOT_COUNTER = "SELECT right_side FROM t_course_items WHERE course_itemID = @id";

        /// <summary>
        /// Selects items whose interval lies strictly inside the learning path's interval and whose
        /// type is 2, in tree order. The path is matched on its itemID, not on its course_itemID.
        /// </summary>
        private const string SELECT_SEQUENCEIDS = "select t2.itemID from t_course_items t, t_course_items t2 WHERE t.itemID = @learningPathId AND t2.left_side > t.left_side AND t2.right_side < t.right_side AND t2.course_item_typeID = 2 ORDER BY t2.left_side;";

        /// <summary>
        /// Lists the direct children of a course item ordered by their current left_side.
        /// RebuildTreeWorker walks the tree with this query, so the order it returns becomes the
        /// new numbering order.
        /// </summary>
        private const string SELECT_SONS_OF_PARENT = "SELECT course_itemID FROM t_course_items WHERE parent_course_itemID = @parent_course_itemID ORDER BY left_side";

        /// <summary>
        /// Overwrites both nested-set bounds of one course item. ChangeItemSituation requires it to
        /// affect exactly one row.
        /// </summary>
        private const string UPDATE_COURSE_ITEM = "UPDATE t_course_items SET left_side = @left_side, right_side = @right_side WHERE course_itemID = @course_itemID";

        /// <summary>
        /// Inserts one node of the course tree. The parameter names are short aliases that
        /// AddCourseItem binds one by one, so renaming one here means renaming its
        /// BuildSqlParameter call too.
        /// </summary>
        private const string INSERT_COURSE_ITEM = "INSERT INTO t_course_items(course_itemID, parent_course_itemID, course_item_typeID, is_localized, itemID, left_side, right_side, title_localized_stringID, tag) VALUES (@course, @parent, @type, @loca, @item, @left, @right, @title, @tag)";

        /// <summary>
        /// Inserts through a join rather than from literal values. A row is produced only when the
        /// pupil project and the learning path both exist and share a discipline; otherwise nothing
        /// is inserted.
        /// </summary>
        private const string INSERT_LEARNING_PATH_TO_LEARNING_PROJECT = "INSERT INTO j_learning_paths_learning_projects(sequence_collectionID, learning_project_pupilID) SELECT S.sequence_collectionID, P.learning_project_pupilID FROM j_learning_projects_pupils P, t_sequence_collections S WHERE S.sequence_collectionID = @sequence_collectionID AND p.learning_project_pupilID = @learning_project_pupilID AND P.disciplineID = S.disciplineID";

        /// <summary>
        /// MySQL form of the assignment insert. It selects the two parameters from DUAL and is
        /// guarded by NOT EXISTS, so an existing pair inserts zero rows. It does not compare
        /// disciplines.
        /// </summary>
        private const string INSERT_LEARNING_PATH_TO_LEARNING_PROJECT_MYSQL = "INSERT INTO j_learning_paths_learning_projects (sequence_collectionID, learning_project_pupilID) SELECT @sequence_collectionID, @learning_project_pupilID FROM DUAL WHERE NOT EXISTS (SELECT * FROM j_learning_paths_learning_projects WHERE sequence_collectionID = @sequence_collectionID AND learning_project_pupilID = @learning_project_pupilID)";

        /// <summary>
        /// Returns the learning paths assigned to one pupil project, ordered by the paths' position
        /// in the course tree.
        /// </summary>
        private const string SELECT_LEARNING_PATH_IDS_FROM_LEARNING_PROJECT = "SELECT J.sequence_collectionID FROM j_learning_paths_learning_projects J, t_course_items T WHERE J.sequence_collectionID = T.itemID AND J.learning_project_pupilID = @learning_project_pupilID ORDER BY T.left_side";

        /// <summary>
        /// Returns every learning path that has a course item, in tree order.
        /// </summary>
        private const string SELECT_ALL_LEARNING_PATH_IDS = "SELECT S.sequence_collectionID FROM t_sequence_collections S, t_course_items C WHERE s.sequence_collectionID = C.itemID ORDER BY left_side";

        /// <summary>
        /// Finds the pupil project ids of a user acting as 'Pupil' whose discipline matches the
        /// learning path's. It can return several rows, one per such project.
        /// </summary>
        private const string SELECT_LEARNING_PROJECT_PUPILID_FOR_USER_AND_LEARNING_PATH = "SELECT P.learning_project_pupilID FROM j_users_actors A, j_learning_projects_pupils P WHERE A.actorID = 'Pupil' AND A.userID = @userID AND A.user_actorID = P.user_actorID AND P.disciplineID IN (SELECT disciplineID FROM t_sequence_collections S WHERE S.sequence_collectionID = @learningPathID);";

        /// <summary>
        /// The DELETE_ALL statements are run in the order DeleteAllQuery appends them. Junction and
        /// detail tables come first, and course items are removed by type 4, then 2, then 1.
        /// </summary>
        private const string DELETE_ALL00 = "delete from j_learning_paths_learning_projects";
        private const string DELETE_ALL01 = "delete from j_sequence_objectives";
        private const string DELETE_ALL02 = "delete from j_cell_activity_behaviours";
        private const string DELETE_ALL03 = "delete from j_cell_subactivities";
        private const string DELETE_ALL04 = "delete from j_cell_activities";
        private const string DELETE_ALL05 = "delete from t_cells;";
        private const string DELETE_ALL06 = "delete from t_tracking_sequences;";
        private const string DELETE_ALL07 = "delete from t_sequences";
        private const string DELETE_ALL08 = "delete from j_sequence_collections_levels";
        private const string DELETE_ALL09 = "delete from t_sequence_collections";
        private const string DELETE_ALL10 = "delete from t_course_items where course_item_typeID = 4";
        private const string DELETE_ALL11 = "delete from t_course_items where course_item_typeID = 2";
        private const string DELETE_ALL12 = "delete from t_course_items where course_item_typeID = 1";
        private const string DELETE_ALL13 = "delete from j_activities_of_sequence";
        private const string DELETE_ALL14 = "delete from j_workshop_item_links";
        private const string DELETE_ALL15 = "delete from t_workshop_details";
        private const string DELETE_ALL16 = "delete from t_workshops_items";
        private const string DELETE_ALL17 = "delete from t_ref_activities";
        /// <summary>
        /// Removes localized strings except those still referenced by level lists, learning levels
        /// or workshop details, so level names and descriptions survive a full content wipe.
        /// </summary>
        private const string DELETE_ALL18 = "delete from p_localized_strings WHERE localized_stringID NOT IN (SELECT localized_stringID FROM j_learning_levels_lists WHERE localized_stringID IS NOT NULL UNION SELECT title_localized_stringID AS localized_stringID FROM t_workshop_details WHERE title_localized_stringID IS NOT NULL UNION SELECT description_localized_stringID AS localized_stringID FROM t_workshop_details WHERE description_localized_stringID IS NOT NULL UNION SELECT localized_stringID FROM p_levels_lists WHERE localized_stringID IS NOT NULL UNION SELECT description_localized_stringID AS localized_stringID FROM p_learning_levels WHERE description_localized_stringID IS NOT NULL UNION SELECT localized_stringID FROM p_learning_levels WHERE localized_stringID IS NOT NULL)";
        private const string DELETE_ALL19 = "delete from t_workshop_details";
        private const string DELETE_ALL20 = "delete from j_workshop_item_links";
        private const string DELETE_ALL21 = "delete from t_workshops_items";

        /// <summary>
        /// Returns the ids of the learning paths of one discipline in tree order. An unknown
        /// discipline simply yields no rows.
        /// </summary>
        private const string SELECT_LEARNING_PATH_BY_DISCIPLINE = "SELECT S.sequence_collectionID FROM t_sequence_collections S, t_course_items T WHERE S.sequence_collectionID = T.itemID AND S.disciplineID = @disciplineID ORDER BY T.left_side";

        /// <summary>
        /// The derived table CA sums activity item counts per cell for the level and discipline.
        /// The outer query joins it to cells nested inside each sequence of a learning path linked
        /// to that level, then sums cell durations and item counts per sequence. Only cells that
        /// have a CA row count.
        /// </summary>
        private const string SELECT_RETAILSEQUENCES_FOR_LEVEL = "SELECT SC.sequence_collectionID, SEQS.itemID, SEQS.title_localized_stringID, SEQS.tag, SUM(CELL.duration) AS duration, SUM(CA.activity_items_count) AS activity_items_count, S.languageID, SEQS.left_side, S.mediumID, S.audio_export, S.pda_export FROM j_sequence_collections_levels AS SCL, t_sequence_collections SC, t_sequences S, t_course_items LPATH, t_course_items SEQS, t_course_items CELLS, t_cells CELL, (SELECT CACT.cellID, sum(CACT.activity_items_count) AS activity_items_count FROM j_sequence_collections_levels AS SCL, t_sequence_collections SC, t_course_items LPATH, t_course_items SEQS, t_course_items CELLS, j_cell_activities CACT WHERE SCL.sequence_collectionID = SC.sequence_collectionID AND LPATH.itemID = SCL.sequence_collectionID AND SEQS.parent_course_itemID = LPATH.course_itemID AND CELLS.course_item_typeID = 4 AND CELLS.left_side > SEQS.left_side AND CELLS.right_side < SEQS.right_side AND CELLS.itemID = CACT.cellID AND SCL.learning_levelID = @learning_levelID AND SC.disciplineID = @disciplineID GROUP BY CACT.cellID) CA WHERE SCL.sequence_collectionID = SC.sequence_collectionID AND LPATH.itemID = SCL.sequence_collectionID AND SEQS.parent_course_itemID = LPATH.course_itemID AND CELLS.course_item_typeID = 4 AND CELLS.left_side > SEQS.left_side AND CELLS.right_side < SEQS.right_side AND SEQS.itemID = S.sequenceID AND CELLS.itemID = CELL.cellID AND CELL.cellID = CA.cellID AND SCL.learning_levelID = @learning_levelID AND SC.disciplineID = @disciplineID GROUP BY SC.sequence_collectionID, SEQS.itemID, SEQS.title_localized_stringID, SEQS.tag, S.languageID, SEQS.left_side, S.mediumID, S.audio_export, S.pda_export ORDER BY SEQS.left_side;";

        /// <summary>
        /// Reads the list flagged default_list = 1.
        /// </summary>
        private const string SELECT_DEFAULT_LEVEL_LIST = "SELECT level_listID FROM p_levels_lists WHERE default_list = 1";

        /// <summary>
        /// Returns the row_order of a level inside a given level list. It is used as the level's
        /// position number.
        /// </summary>
        private const string SELECT_LEVEL_ORDER_ITEM = "SELECT LLL.row_order level_order FROM j_learning_levels_lists LLL, p_learning_levels LL WHERE LL.learning_levelID = LLL.learning_levelID AND LLL.level_listID = @level_listID AND LLL.learning_levelID = @learning_levelID";

        /// <summary>
        /// Aliases activity_of_sequenceID as itemID so that the shared ExecuteMapping(DataView) can
        /// read it, and keeps the stored row_order.
        /// </summary>
        private const string SELECT_ACTIVITY_OF_SEQUENCE = "SELECT activity_of_sequenceID itemID from j_activities_of_sequence WHERE ref_activityID = @activityId order by row_order";

        /// <summary>
        /// One junction row per linked item. row_order preserves the position in the caller's
        /// collection.
        /// </summary>
        private const string ADD_ACTIVITY_OF_SEQUENCE = "INSERT INTO j_activities_of_sequence(ref_activityID, activity_of_sequenceID, row_order) VALUES (@ref_activityID, @activity_of_sequenceID, @row_order)";

        /// <summary>
        /// [*] is a placeholder that UpdateCurrentStepInLevelQuery replaces with the SET
        /// assignments. The subquery limits the update to current-level rows of the user's pupil
        /// projects in the discipline.
        /// </summary>
        private const string UPDATE_LEARNING_PROJECT_LEVEL = "UPDATE j_learning_projects_pupils_levels SET [*]  WHERE (current_level = 1) AND learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP INNER JOIN j_users_actors UA ON LPP.user_actorID = UA.user_actorID AND UA.userID = @userId AND disciplineID = @disciplineId) ";

        /// <summary>
        /// Finds the language of a sequence (type 2) whose tree interval strictly encloses a cell
        /// that uses the given ref activity.
        /// </summary>
        private const string SELECT_LANGUAGE_ID_FOR_ACTIVITY_OF_SEQUENCE = "SELECT t_sequences.languageID FROM t_sequences INNER JOIN t_course_items on t_sequences.sequenceID = t_course_items.itemID INNER JOIN t_course_items ci on ci.left_side > t_course_items.left_side and ci.right_side < t_course_items.right_side INNER JOIN j_cell_activities on ci.itemID = j_cell_activities.cellID Where t_course_items.course_item_typeID = 2 AND j_cell_activities.ref_activityID = @activityId";

        /// <summary>
        /// Returns the current-level row (current_level = 1) of the user's Pupil project in the
        /// discipline. The row carries the last sequence, the last cell and the activity index
        /// reached.
        /// </summary>
        private const string SELECT_PUPIL_CURRENTLEVEL_DATA = "SELECT LPL.learning_levelID, LPL.last_sequenceID, LPL.last_cellID, LPL.last_activity_index, LPL.learning_levelID FROM j_learning_projects_pupils_levels AS LPL INNER JOIN j_learning_projects_pupils AS LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID INNER JOIN j_users_actors AS UA ON UA.user_actorID = LPP.user_actorID WHERE LPL.current_level = 1 AND UA.actorID = 'Pupil' AND UA.userID = @userID AND LPP.disciplineID = @disciplineID";

        /// <summary>
        /// Finds learning paths linked to a level whose interval contains the given sequence item.
        /// The bounds are inclusive here, unlike the strict comparisons in the other tree queries.
        /// </summary>
        private const string SELECT_LEARNING_PATH_FROM_LEVEL_AND_SEQUENCE = "SELECT SCL.sequence_collectionID FROM j_sequence_collections_levels SCL, t_course_items LPATH, t_course_items SEQ WHERE SCL.sequence_collectionID = LPATH.itemID AND SEQ.left_side >= LPATH.left_side AND SEQ.right_side <= LPATH.right_side AND SEQ.course_item_typeID = 2 AND SEQ.itemID = @sequenceID AND SCL.learning_levelID = @learning_levelID";

        /// <summary>
        /// Lists the levels of the default list in row_order, with the string ids of their names
        /// and descriptions.
        /// </summary>
        private const string SELECT_LEVELS = "SELECT a.learning_levelID, a.row_order, a.localized_stringID, b.description_localized_stringID FROM j_learning_levels_lists a, p_learning_levels b, p_levels_lists c WHERE a.learning_levelID = b.learning_levelID AND a.level_listID = c.level_listID AND c.default_list = 1 ORDER BY a.row_order";

        /// <summary>
        /// Any returned row means the path is already assigned to the pupil project.
        /// </summary>
        private const string SELECT_LEARNINGPATH_ALREADY_ASSIGNED = "SELECT sequence_collectionID FROM j_learning_paths_learning_projects WHERE sequence_collectionID = @sequence_collectionID AND learning_project_pupilID = @learning_project_pupilID";

        #endregion SQL Strings

        #region SQL Queries

        #region Select

        /// <summary>
        /// Gets a SelectRootRightSideQuery.
        /// </summary>
        /// <returns> A SelectRootRightSideQuery. </returns>
        private static string SelectRootRightSideQuery()
        {
            return SELECT_ROOT_COUNTER;
        }

        /// <summary>
        /// Gets a UpdateCurrentStepInLevelQuery.
        /// </summary>
        /// <param name="sequence">Is there a sequence to update.</param>
        /// <param name="cell">Is there a cell to update.</param>
        /// <param name="activity">Is there an activity index to update.</param>
        /// <returns> A Query. </returns>
        private static string UpdateCurrentStepInLevelQuery(bool sequence, bool cell, bool activity)
        {
            // Starts from the UPDATE template and builds the SET clause only from the flags that
            // are true.
            string query = UPDATE_LEARNING_PROJECT_LEVEL;
            string setClause = string.Empty;

            if (sequence)
            {
                // A sequence assignment, when present, always comes first, so it never needs a
                // leading comma.
                setClause += "last_sequenceID = @sequenceId";
            }

            if (cell)
            {
                // A comma is added only when something precedes this part, which keeps the clause
                // free of a leading or doubled comma.
                if (sequence)
                {
                    setClause += ", ";
                }

                setClause += "last_cellID = @cellId";
            }

            if (activity)
            {
                // The activity index follows the sequence or the cell, whichever of them was
                // written.
                if (sequence || cell)
                {
                    setClause += ", ";
                }

                setClause += "last_activity_index = @activityIndex";
            }

            // Example: sequence false, cell true, activity true gives "last_cellID = @cellId,
            // last_activity_index = @activityIndex" in place of [*]. With all three false the
            // clause stays empty. SaveCurrentStepInCurrentLevel rejects the case where all three
            // inputs are null before building this.
            query = query.Replace("[*]", setClause);
            return query;
        }

        /// <summary>
        /// Gets a SelectLevelOrderItem.
        /// </summary>
        /// <returns> A SelectLevelOrderItem. </returns>
        private static string SelectLevelOrderItem()
        {
            return SELECT_LEVEL_ORDER_ITEM;
        }

        /// <summary>
        /// Gets a SelectDefaultLevelList.
        /// </summary>
        /// <returns> A SelectDefaultLevelList. </returns>
        private static string SelectDefaultLevelList()
        {
            return SELECT_DEFAULT_LEVEL_LIST;
        }

        /// <summary>
        /// Gets a SequenceQuery.
        /// </summary>
        /// <returns> A SequenceQuery. </returns>
        private static string SelectSequenceIdsQuery()
        {
            return SELECT_SEQUENCEIDS;
        }

        /// <summary>
        /// Gets a SelectLearningPathByDisciplineQuery.
        /// </summary>
        /// <returns> A SelectLearningPathByDisciplineQuery. </returns>
        private static string SelectLearningPathByDisciplineQuery()
        {
            return SELECT_LEARNING_PATH_BY_DISCIPLINE;
        }

        /// <summary>
        /// Gets a DeleteAllQuery.
        /// </summary>
        /// <returns> A DeleteAllQuery. </returns>
        private static string[] DeleteAllQuery()
        {
            // Joins the statements with '|' and splits them back into an array. The array order is
            // exactly the append order below, and RemovePermanentlyAllContent runs the statements
            // one by one in that order.
            StringBuilder query = new StringBuilder();
            query.Append(DELETE_ALL00);
            query.Append("|");
            query.Append(DELETE_ALL01);
            query.Append("|");
            query.Append(DELETE_ALL01);
            query.Append("|");
            query.Append(DELETE_ALL02);
            query.Append("|");
            query.Append(DELETE_ALL03);
            query.Append("|");
            query.Append(DELETE_ALL04);
            query.Append("|");
            query.Append(DELETE_ALL05);
            query.Append("|");
            query.Append(DELETE_ALL06);
            query.Append("|");
            query.Append(DELETE_ALL07);
            query.Append("|");
            query.Append(DELETE_ALL08);
            query.Append("|");
            query.Append(DELETE_ALL09);
            query.Append("|");
            query.Append(DELETE_ALL10);
            query.Append("|");
            query.Append(DELETE_ALL11);
            query.Append("|");
            query.Append(DELETE_ALL12);
            query.Append("|");
            query.Append(DELETE_ALL13);
            query.Append("|");
            query.Append(DELETE_ALL14);
            query.Append("|");
            query.Append(DELETE_ALL15);
            query.Append("|");
            query.Append(DELETE_ALL16);
            query.Append("|");
            query.Append(DELETE_ALL17);
            query.Append("|");
            query.Append(DELETE_ALL18);
            query.Append("|");
            query.Append(DELETE_ALL19);
            query.Append("|");
            query.Append(DELETE_ALL20);
            query.Append("|");
            query.Append(DELETE_ALL21);

            // Splitting on '|' works only because no statement contains that character. A
            // statement that did would be cut into fragments that are not valid SQL.
            return query.ToString().Split('|');
        }

        /// <summary>
        /// Gets a SelectPupilCurrentLevelDataQuery.
        /// </summary>
        /// <returns> A SelectPupilCurrentLevelDataQuery. </returns>
        private static string SelectPupilCurrentLevelDataQuery()
        {
            return SELECT_PUPIL_CURRENTLEVEL_DATA;
        }

        /// <summary>
        /// Gets a SelectSonsOfParentQuery.
        /// </summary>
        /// <returns> A SelectSonsOfParentQuery. </returns>
        private static string SelectSonsOfParentQuery()
        {
            return SELECT_SONS_OF_PARENT;
        }

        #endregion Select

        #region Update

        /// <summary>
        /// Gets a UpdateCourseItemQuery.
        /// </summary>
        /// <returns> A UpdateCourseItemQuery. </returns>
        private static string UpdateCourseItemQuery()
        {
            return UPDATE_COURSE_ITEM;
        }

        #endregion Update

        #region Insert

        /// <summary>
        /// Gets a InsertCourseItemQuery.
        /// </summary>
        /// <returns> A InsertCourseItemQuery. </returns>
        private static string InsertCourseItemQuery()
        {
            return INSERT_COURSE_ITEM;
        }

        /// <summary>
        /// Gets the InsertLearningPathToLearningProjectQuery.
        /// </summary>
        /// <returns>The inserted learning path in the learning project Query</returns>
        private static string InsertLearningPathToLearningProjectQuery()
        {
            // DatabaseType chooses the statement. On MySQL the pair is inserted from parameters
            // unless it already exists. Elsewhere the join inserts only when the project and the
            // path share a discipline.
            return DatabaseType == Core.DataType.SelvivikDatabaseType.MySql ?
                 INSERT_LEARNING_PATH_TO_LEARNING_PROJECT_MYSQL : INSERT_LEARNING_PATH_TO_LEARNING_PROJECT;
        }

        /// <summary>
        /// Gets a AddActivityOfSequenceQuery.
        /// </summary>
        /// <returns> A AddActivityOfSequenceQuery. </returns>
        private static string AddActivityOfSequenceQuery()
        {
            return ADD_ACTIVITY_OF_SEQUENCE;
        }

        #endregion Insert

        #region SELECT

        /// <summary>
        /// Gets a SelectLearningPathAlreadyAssignedQuery.
        /// </summary>
        /// <returns> A SelectLearningPathAlreadyAssignedQuery. </returns>
        private static string SelectLearningPathAlreadyAssignedQuery()
        {
            return SELECT_LEARNINGPATH_ALREADY_ASSIGNED;
        }

        /// <summary>
        /// Gets the SelectLearningPathIdsFromLearningProjectQuery.
        /// </summary>
        /// <returns>A SelectLearningPathIdsFromLearningProjectQuery</returns>
        private static string SelectLearningPathIdsFromLearningProjectQuery()
        {
            return SELECT_LEARNING_PATH_IDS_FROM_LEARNING_PROJECT;
        }

        /// <summary>
        /// Gets a SelectAllLearningPathIdQuery.
        /// </summary>
        /// <returns> A SelectAllLearningPathIdQuery. </returns>
        private static string SelectAllLearningPathIdQuery()
        {
            return SELECT_ALL_LEARNING_PATH_IDS;
        }

        /// <summary>
        /// Gets a SelectLearningProjectPupilIDForUserAndLearningPathQuery.
        /// </summary>
        /// <returns> A SelectLearningProjectPupilIDForUserAndLearningPathQuery. </returns>
        private static string SelectLearningProjectPupilIDForUserAndLearningPathQuery()
        {
            return SELECT_LEARNING_PROJECT_PUPILID_FOR_USER_AND_LEARNING_PATH;
        }

        /// <summary>
        /// Gets a SelectRetailSequencesForLevelQuery.
        /// </summary>
        /// <returns> A SelectRetailSequencesForLevelQuery. </returns>
        private static string SelectRetailSequencesForLevelQuery()
        {
            return SELECT_RETAILSEQUENCES_FOR_LEVEL;
        }

        /// <summary>
        /// Gets a SelectActivityOfSequenceQuery.
        /// </summary>
        /// <returns> A SelectActivityOfSequenceQuery. </returns>
        private static string SelectActivityOfSequenceQuery()
        {
            return SELECT_ACTIVITY_OF_SEQUENCE;
        }

        /// <summary>
        /// Gets a SelectLanguageIdForActivityOfSequenceQuery.
        /// </summary>
        /// <returns> A SelectLanguageIdForActivityOfSequenceQuery. </returns>
        private static string SelectLanguageIdForActivityOfSequenceQuery()
        {
            return SELECT_LANGUAGE_ID_FOR_ACTIVITY_OF_SEQUENCE;
        }

        /// <summary>
        /// Gets a SelectLearningPathFromLevelAndSequenceQuery.
        /// </summary>
        /// <returns> A SelectLearningPathFromLevelAndSequenceQuery. </returns>
        private static string SelectLearningPathFromLevelAndSequenceQuery()
        {
            return SELECT_LEARNING_PATH_FROM_LEVEL_AND_SEQUENCE;
        }

        /// <summary>
        /// Gets a SelectLevels query.
        /// </summary>
        /// <returns> A SelectLevels query. </returns>
        private static string SelectLevels()
        {
            return SELECT_LEVELS;
        }

        #endregion SELECT

        #endregion SQL Queries

        #region IDaLearningContent members

        /// <summary>
        /// Loads an Object by its ID. Throw DataAccessRecordNotFoundException if the specified ID is not found.
        /// </summary>
        /// <param name="objectId">Object ID to load.</param>
        /// <returns>Loaded Object.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If there's no record for the specified ID.</exception>
        object IDaDataReader<object>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Loads all objects (without parameter). Throw DataAccessRecordNotFoundException if not any item of specified type is found.
        /// </summary>
        /// <returns>Collection of Items of specified type.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If there're no item of the specified type.</exception>
        Collection<object> IDaDataReader<object>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Adds the specified object into data base.
        /// </summary>
        /// <param name="myObject">Object to add.</param>
        /// <exception cref="DataAccessInsertException">If an error occured during the insert.</exception>
        void IDaDataAccess<object>.Add(object myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Adds a collection of object into data base.
        /// </summary>
        /// <param name="myObjects">Collection of object to add.</param>
        /// <exception cref="DataAccessInsertException">If an error occured during the insert.</exception>
        void IDaDataAccess<object>.Add(Collection<object> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }
        
        /// <summary>
        /// Changes the specified object into data base.
        /// </summary>
        /// <param name="myObject">Object to change</param>
        /// <exception cref="DataAccessUpdateException">If an error occured during the change.</exception>
        void IDaDataAccess<object>.Change(object myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Deletes the object specified by his Id.
        /// </summary>
        /// <param name="objectId">Id of the object to delete</param>
        /// <exception cref="DataAccessDeleteException">If an error occured during the change.</exception>
        void IDaDataAccess<object>.Delete(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Get a Collection of SequenceIds for a Learning Path
        /// </summary>
        /// <param name="learningPathId">Learning Path</param>
        /// <returns>Collection of SequenceIds for a Learning Path</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If there no SequenceIds found for a Learning Path</exception>
        [Obsolete("Should not be used to rebuild other objects")]
        Collection<SelvivikId> IDaLearningContent.GetCollectionOfSequences(SelvivikId learningPathId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaLearningContent.GetCollectionOfSequences for learning Path " + learningPathId);

                // The connection stays open for the single query and is closed in finally.
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectSequenceIdsQuery()))
                {
                    // Bound as a string and compared with t.itemID, so the caller passes the
                    // learning path's item id, not its course item id.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("learningPathId", DbType.String, learningPathId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    // ExecuteDataView yields a view over the result table; null is the only case
                    // treated as not found.
                    DataView dataView = ExecuteDataView(dbCommand);

                    if (dataView != null)
                    {
                        // A view with no rows maps to an empty collection rather than an
                        // exception. Each row gives one sequence item id taken from the itemID
                        // column.
                        return ExecuteMapping(dataView);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Can not find the list of SequenceId for learningPathId: " + learningPathId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Data-access exception types are rethrown untouched so that callers can tell them
                // apart. Only the final catch wraps unknown exceptions, keeping the original as
                // inner exception.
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
                throw new DataAccessException("Error in DaLearningContent.GetCollectionOfSequences", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningContent.GetCollectionOfSequences");
                // cnx may still be null here when opening the connection failed before assignment.
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Returns the basic data of a sequence associated with a list of collection languages. 
        /// The basic data are the duration (on all languages), activity items count (on all languages),
        /// tags, languageId and title according to the language Id and the list of given languages provided.
        /// </summary>
        /// <param name="sequenceId">The sequenceId.</param>
        /// <param name="requiredLanguages">The languages collection</param>
        /// <returns>The sequence information.</returns>
        SequenceInformationView IDaLearningContent.GetSequenceInformation(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
            try
            {
                // Delegates the whole view, including per-language titles, to the sequence
                // factory. requiredLanguages is passed through as given.
                return DaSequenceFactory.CreateFactory().LoadViewById(sequenceId, requiredLanguages);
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
                throw new DataAccessException("Error in IDaLearningContent.GetSequenceInformation", e);
            }
        }        

        /// <summary>
        /// Gets the GuidedMode sequence
        /// </summary>
        /// <param name="sequenceId">The sequence id</param>
        /// <returns>The sequence with its cells</returns>
        Sequence IDaLearningContent.GetSequence(SelvivikId sequenceId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetSequence for sequence " + sequenceId);

            try
            {
                // Retrieve the sequence
                Sequence sequence = DaSequenceFactory.CreateFactory().LoadById(sequenceId);

                // Retrieve the cells
                Collection<Cell> cells = ((IDaLearningContent)this).GetCollectionOfCells(sequenceId, null);

                // For each cell, add the cell to the sequence
                foreach (Cell cell in cells)
                {
                    // The sequence is loaded first and its cells are then appended in the order
                    // LoadBySequence returned them. They are fetched through the interface
                    // overload with null languages.
                    sequence.SequenceItemCollection.Add(cell);
                }

                // Return the result
                return sequence;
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
                throw new DataAccessException("Error in IDaLearningContent.GetSequence for sequence " + sequenceId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetSequence for sequence " + sequenceId);
            }
        }

        /// <summary>
        /// Retrieves the language of a sequence
        /// </summary>
        /// <param name="sequenceId">The item id of the sequence</param>
        /// <returns>The language of the sequence</returns>
        string IDaLearningContent.GetSequenceLanguage(SelvivikId sequenceId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetSequenceLanguage for sequence " + sequenceId);

            try
            {
                // The language comes from the sequence factory; no SQL runs here.
                return DaSequenceFactory.CreateFactory().GetLanguage(sequenceId);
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
                throw new DataAccessException("Error in IDaLearningContent.GetSequenceLanguage for sequence " + sequenceId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetSequenceLanguage for sequence " + sequenceId);
            }
        }


        /// <summary>
        /// Returns the basic data of sequences of a same learning path associated with a list of collection languages. 
        /// The basic data are the duration (on all languages), activity items count (on all languages),
        /// tags, languageId and title according to the language Id and the list of given languages provided.
        /// Iterates on each sequence to get his information view
        /// </summary>
        /// <param name="learningPathId">The learning path id.</param>
        /// <param name="requiredLanguages">The languages collection</param>
        /// <returns>The sequences information collection.</returns>
        Collection<SequenceInformationView> IDaLearningContent.GetCollectionOfSequenceInformation
            (SelvivikId learningPathId, Collection<string> requiredLanguages)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCollectionOfSequenceInformation for learning path " + learningPathId);
                // The sequence factory builds one view per sequence of the learning path, filtered
                // on requiredLanguages.
                return DaSequenceFactory.CreateFactory().LoadViewsByLearningPath(learningPathId, requiredLanguages);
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
                throw new DataAccessException("Error in IDaLearningContent.GetCollectionOfSequenceInformation for learning path " + learningPathId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetCollectionOfSequenceInformation for learning path " + learningPathId);
            }
        }

        /// <summary>
        /// Returns the basic data of sequences of a same learning path associated with a list of collection languages. 
        /// The basic data are the duration (on all languages), activity items count (on all languages),
        /// tags, languageId and title according to the language Id and the list of given languages provided.
        /// Iterates on each sequence to get his information view
        /// </summary>
        /// <param name="learningPathId">The learning Path Id.</param>
        /// <returns>The sequences information collection.</returns>
        Collection<SequenceInformationView> IDaLearningContent.GetCollectionOfSequenceInformation(SelvivikId learningPathId)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCollectionOfSequenceInformation without languages for learning path " + learningPathId);
                // Casting this to the interface is needed to reach the explicit implementation. A
                // null language list is handed down unchanged, so the filtering rules are those of
                // the factory.
                return ((IDaLearningContent)this).GetCollectionOfSequenceInformation(learningPathId, null);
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
                throw new DataAccessException("Error in IDaLearningContent.GetCollectionOfSequenceInformation without languages for learning path " + learningPathId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetCollectionOfSequenceInformation without languages for learning path " + learningPathId);
            }
        }

        /// <summary>
        /// Get a Collection of Cells for a Sequence
        /// </summary>
        /// <param name="sequenceId">Sequence</param>
        /// <param name="requiredLanguages">The languages collection</param>
        /// <returns>Collection of Cells for a Sequence</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If there no Cells found for a Sequence</exception>
        Collection<Cell> IDaLearningContent.GetCollectionOfCells(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
            Collection<Cell> resultCollection = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaLearningContent.GetCollectionOfCells for sequence " + sequenceId);

                // The cell factory builds the cells of the sequence. The three-argument
                // GetSequence and the one-argument overload below both pass null languages.
                resultCollection = DaCellFactory.CreateFactory().LoadBySequence(sequenceId, requiredLanguages);

                return resultCollection;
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
                throw new DataAccessException("Error in DaLearningContent.GetCollectionOfCells for sequence " + sequenceId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningContent.GetCollectionOfCells");
            }
        }

        /// <summary>
        /// Returns basic data of a cell associated with a list of collection languages.
        /// The basic data are cell duration and list of activities with their statistical information
        /// </summary>
        /// <param name="sequenceId"> The sequence id </param>
        /// <returns> The collection of the cells </returns>
        Collection<Cell> IDaLearningContent.GetCollectionOfCells(SelvivikId sequenceId)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCollectionOfCells for sequence " + sequenceId);
                // Same delegation as above with null languages. A failure logged here is also
                // logged by the inner call, so each error appears twice in the debug trace.
                return ((IDaLearningContent)this).GetCollectionOfCells(sequenceId, null);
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
                throw new DataAccessException("Error in IDaLearningContent.GetCollectionOfCells for sequence " + sequenceId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetCollectionOfCells for sequence " + sequenceId);
            }
        }

        /// <summary>
        /// Returns the basic data of the whole learning path associated with a list of collection languages. 
        /// The basic data are the description, the name of localized string and the list of sequences.
        /// </summary>
        /// <param name="learningPathId">The learning path id.</param>
        /// <param name="requiredLanguages">The required languages list.</param>
        /// <returns>The learning path view with the localized string id and his description referering to different objects 
        /// and not the basic database items.</returns>
        LearningPathView IDaLearningContent.GetLearningPathInformation(SelvivikId learningPathId, Collection<string> requiredLanguages)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetLearningPathInformation for learning path " + learningPathId);
                // The sequence group factory loads the learning path view, passing
                // requiredLanguages unchanged.
                return DaSequenceGroupFactory.CreateFactory().LoadById(learningPathId, requiredLanguages);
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
                throw new DataAccessException("Error in IDaLearningContent.GetLearningPathInformation for Learning path " + learningPathId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetLearningPathInformation for learning path " + learningPathId);
            }
        }

        /// <summary>
        /// Returns the basic data of the whole learning path withhout languages filter but with all the languages. 
        /// The basic data are the description, the name of localized string and the list of sequences.
        /// </summary>
        /// <param name="learningPathId">The learning path id.</param>
        /// <returns>The learning path view with the localized string id and his description referering to different objects 
        /// and not the basic database items.</returns>
        LearningPathView IDaLearningContent.GetLearningPathInformation(SelvivikId learningPathId)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetLearningPathInformation without languages for learning path " + learningPathId);
                // Forwards to the overload above with a null language list.
                return ((IDaLearningContent)this).GetLearningPathInformation(learningPathId, null);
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
                throw new DataAccessException("Error in IDaLearningContent.GetLearningPathInformation without languages for Learning path " + learningPathId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetLearningPathInformation without languages for learning path " + learningPathId);
            }
        }

        /// <summary>
        /// Returns the basic data of an all learning path view associated with a list of languages for a specified learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <param name="requiredLanguages">The requried languages.</param>
        /// <returns>All the learning path view of a learning project.</returns>
        Collection<LearningPathView> IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject(SelvivikId learningProjectId, Collection<string> requiredLanguages)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject for learning project " + learningProjectId);
                // The group factory collects one view per learning path assigned to the project.
                return DaSequenceGroupFactory.CreateFactory().GetLearningPathsInformationFromLearningProject(learningProjectId, requiredLanguages);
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
                throw new DataAccessException("Unexpected exception in GetCollectionOfLearningPathInformationForLearningProject for learning project " + learningProjectId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject for learning project " + learningProjectId);
            }
        }

        /// <summary>
        /// Returns the basic data of an all learning path view withhout languages filter but with all the languages.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns> All the learning path view using all the languages.</returns>
        Collection<LearningPathView> IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject(SelvivikId learningProjectId)
        {
            try
            {
                LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject without language for learning project " + learningProjectId);
                // Calls the factory directly with null languages instead of going through the
                // two-argument interface overload.
                return DaSequenceGroupFactory.CreateFactory().GetLearningPathsInformationFromLearningProject(learningProjectId, null);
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
                throw new DataAccessException("Unexpected exception in GetCollectionOfLearningPathInformationForLearningProject without language for learning project " + learningProjectId, e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit of IDaLearningContent.GetCollectionOfLearningPathInformationForLearningProject without language for learning project " + learningProjectId);
            }
        }

        /// <summary>
        /// Recursive function to add Sequence Group structure in database
        /// </summary>
        /// <param name="sequenceGroup">Sequence Group</param>
        void IDaLearningContent.AddImportedSequenceGroup(SequenceGroup sequenceGroup)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.AddImportedSequenceGroup");

            DbConnection cnx = null;

            try
            {
                // This connection stays open while the whole import runs, and each helper call
                // below opens its own connection as well.
                cnx = SelectAndOpenConnection();

                IDaSequenceGroup daSequenceGroup;
                // The group data access shares CurrentTransaction when this instance requires a
                // transaction, so its writes join the same transaction as this instance.
                if (RequiresTransaction)
                {
                    daSequenceGroup = new DaSequenceGroup(CurrentTransaction);
                }
                else
                {
                    daSequenceGroup = new DaSequenceGroup();
                }

                // First, get the  Current left Counter
                long leftCounter = GetRootRightCount() + 1;

                // Left values for new items start just past the root's current right side, which
                // places them after every existing item when the tree is renumbered.
                LogDAFactory.Current.Debug("Current Left Counter is " + leftCounter.ToString(CultureInfo.InvariantCulture));

                // leftCounter is passed by reference, so each inserted item takes the next value.
                // Example: a root right_side of 8 gives the group left 9, its first sequence 10
                // and that sequence's first cell 11.
                AddSequenceGroup(sequenceGroup, daSequenceGroup, new SelvivikId(ROOT_COURSE_ELEMENT_ID), ref leftCounter);

                // Every new item was inserted with right_side 0, so the tree is renumbered from
                // the root. This step must come after all inserts, and it also replaces the
                // provisional left values.
                RebuildTree();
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
                throw new DataAccessException("Error while importing a SequenceGroup", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaLearningContent.AddImportedSequenceGroup");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Manage the case of the transaction. Useful for the mysql case because for other database 
        /// system (sql for instance) the transaction change the behavior for lock and then make a dead lock
        /// </summary>
        /// <returns>Manage transaction or not.</returns>
        private bool ManageTransaction()
        {
            // An unset database type never uses the shared transaction.
            if (DatabaseType == Core.DataType.SelvivikDatabaseType.NotSet)
            {
                return false;
            }

            // True only when this instance requires a transaction and one actually exists. Ref
            // activity data access then reuses CurrentTransaction.
            if (RequiresTransaction && CurrentTransaction != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add a sequence item
        /// </summary>
        /// <param name="seqItem">The sequence item to add</param>
        /// <param name="daSequence">Sequence Data Access</param>
        /// <param name="daCell">Cell Data Access</param>
        /// <param name="parentCourseItemId">Parent Course Item Id</param>
        /// <param name="leftCounter">Left Counter</param>
        private void AddSequenceItem(
            SequenceItem seqItem,
            IDaSequence daSequence,
            IDaCell daCell,
            SelvivikId parentCourseItemId,
            ref long leftCounter)
        {
            // The sequence item can either be a sequence
            Sequence sequence = seqItem as Sequence;
            // The item is tested as a Sequence first and as a Cell second; any other type is
            // rejected below.
            if (sequence != null)
            {
                // Activities of sequence are registered before the sequence row. A null or empty
                // list skips this step.
                if (sequence.ActivitiesOfSequences != null &&
                    sequence.ActivitiesOfSequences.Count > 0)
                {
                    // First add the activity of sequence to the activity reference table
                    for (int index = 0; index < sequence.ActivitiesOfSequences.Count; index++)
                    {
                        ((IDaLearningContent)this).AddActivityOfSequence(
                            sequence.ActivitiesOfSequences[index].Id,
                            sequence.ActivitiesOfSequences[index].ActivityType,
                            sequence.ActivitiesOfSequences[index].ReferencesToContent);
                    }
                }
                
                // Second add the sequence itself
                daSequence.Add(sequence);

                // The parameter is replaced by the new sequence's course item id, so nested items
                // attach beneath this sequence. The caller's variable is unaffected because the
                // parameter is not passed by reference.
                parentCourseItemId = AddCourseItem(
                        parentCourseItemId,
                        CourseItemType.Sequence,
                        sequence.Information.IsLocalized,
                        sequence.Id,
                        leftCounter,
                        0,
                        sequence.Information.Title,
                        (int)sequence.Information.Tags);

                // Each inserted node consumes one left value, whether it is a group, a sequence or
                // a cell.
                leftCounter = leftCounter + 1;

                // Nested items are added depth-first, so a child's left value is always above its
                // parent's.
                foreach (SequenceItem item in sequence.SequenceItemCollection)
                {
                    AddSequenceItem(item, daSequence, daCell, parentCourseItemId, ref leftCounter);
                }
            }
            else
            {
                // Or a cell
                Cell cell = seqItem as Cell;
                if (cell != null)
                {
                    //First add the activity
                    IDaRefActivity refActivity;

                    // Unlike the sequence and cell data access, the ref activity data access is
                    // tied to CurrentTransaction only when ManageTransaction agrees.
                    if (ManageTransaction())
                    {
                        refActivity = new DaRefActivity(CurrentTransaction);
                    }
                    else
                    {
                        refActivity = new DaRefActivity();
                    }

                    foreach (ActivityOfCell activityOfCell in cell.Activities)
                    {
                        int numberOfItems = 0;
                        // A zero or negative NumberOfItems is stored as 0.
                        if (activityOfCell.NumberOfItems > 0)
                        {
                            numberOfItems = activityOfCell.NumberOfItems;
                        }

                        // Activities already referenced are skipped. An activity id used by
                        // several cells is created once, with the activity type and item count of
                        // the first cell that brought it.
                        if (!refActivity.ActivityExists(activityOfCell.ActivityId))
                        {
                            refActivity.Add(activityOfCell.ActivityId, cell.ActivityType, numberOfItems);
                        }
                    }

                    // Second add the cell itself
                    daCell.Add(cell);

                    // Cells are leaf nodes, stored with tag 0 and a provisional right side of 0.
                    // The returned id is not needed because nothing is nested under a cell.
                    AddCourseItem(
                        parentCourseItemId,
                        CourseItemType.Cell,
                        cell.IsLocalized,
                        cell.Id,
                        leftCounter,
                        0,
                        cell.Title,
                        0);
 
                    // Consuming a left value here keeps the following siblings in insertion order
                    // until RebuildTree renumbers them.
                    leftCounter = leftCounter + 1;
                }
                else
                {
                    // Stops the import. AddImportedSequenceGroup wraps this exception in
                    // DataAccessException, and items inserted before this point are not removed by
                    // this method.
                    throw new NotImplementedException("The object 'seqItem' was not of a recognised type and was therefore not processed.");
                }
            }
        }

        /// <summary>
        /// Add a Sequence Group
        /// </summary>
        /// <param name="sequenceGroup">Sequence Group</param>
        /// <param name="daSeqGroup">Sequence Group Data Access</param>
        /// <param name="parentCourseItemId">Parent Course Item Id</param>
        /// <param name="leftCounter">Left Counter</param>
        /// <returns>Parent Course Item Id</returns>
        private SelvivikId AddSequenceGroup(SequenceGroup sequenceGroup, IDaSequenceGroup daSeqGroup, SelvivikId parentCourseItemId, ref long leftCounter)
        {
            // The group row is written before its course item, which references the group id
            // through itemID.
            daSeqGroup.Add(sequenceGroup);

            // The new course item id becomes the parent for everything inside this group.
            parentCourseItemId = AddCourseItem(parentCourseItemId, CourseItemType.SequenceCollection,
                                    sequenceGroup.IsLocalized, sequenceGroup.Id, leftCounter, 0,
                                    sequenceGroup.Title, 0);

            // The group itself takes one left value before its content.
            leftCounter = leftCounter + 1;

            IDaSequence daSequence;
            IDaCell daCell;

            // Sequence and cell data access share CurrentTransaction whenever this instance
            // requires a transaction.
            if (RequiresTransaction)
            {
                daSequence = new DaSequence(CurrentTransaction);
                daCell = new DaCell(CurrentTransaction);
            }
            else
            {
                daSequence = new DaSequence();
                daCell = new DaCell();
            }

            // All sequences of the group come before its child groups and follow the dictionary's
            // enumeration order. They therefore get lower left values and sort first after the
            // rebuild.
            foreach (KeyValuePair<SelvivikId, Sequence> pair in sequenceGroup.SequencesDictionary)
            {
                AddSequenceItem(pair.Value, daSequence, daCell, parentCourseItemId, ref leftCounter);
            }

            foreach (SequenceGroup group in sequenceGroup.SequenceGroupCollection)
            {
                // Child groups recurse under this group's course item and share the same counter
                // and group data access.
                AddSequenceGroup(group, daSeqGroup, parentCourseItemId, ref leftCounter);
            }

            // Returns the course item id created for this group.
            return parentCourseItemId;
        }

        /// <summary>
        /// Learning Path Already Assigned.
        /// </summary>
        /// <param name="learningProjectId">The learning project pupil id.</param>
        /// <param name="learningPathId">The learning path id.</param>
        /// <returns> Check if Learning Path Already Assigned. </returns>
        public bool LearningPathAlreadyAssigned(SelvivikId learningProjectId, SelvivikId learningPathId)
        {
            bool found = false;
            LogDAFactory.Current.Debug("Entering LearningPathAlreadyAssigned");

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLearningPathAlreadyAssignedQuery()))
                {
                    // learningProjectId is bound as a pupil project id (learning_project_pupilID).
                    dbCommand.Parameters.Add(BuildSqlParameter("sequence_collectionID", DbType.String, learningPathId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    // Only the existence of a row matters; its content is never read.
                    DataRow dataRow = ExecuteDataRow(dbCommand);

                    if (dataRow != null)
                    {
                        found = true;
                    }
                    dataRow = null;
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
                throw new DataAccessException("Unexpected error in LearningPathAlreadyAssigned.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending LearningPathAlreadyAssigned");
                CloseDBConnection(cnx);
            }

            // found stays false when no row came back, and any error leaves through the catch
            // blocks instead.
            return found;
        }

        /// <summary>
        /// Adds the learning path to every learning project of the user that matches its discipline.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="learningPathId">Learning Path Id.</param>
        void IDaLearningContent.AddLearningPathToUser(SelvivikId userId, SelvivikId learningPathId)
        {
            SelvivikId learningProjectPupilId = null;
            LogDAFactory.Current.Debug("Entering IDaLearningContent.AddLearningPathToUser");
            DbConnection cnx = null;

            try
            {
                // This connection holds the select, while the check and the insert for each row
                // open their own connections.
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLearningProjectPupilIDForUserAndLearningPathQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("learningPathID", DbType.String, learningPathId.ToString()));

                    LogDAFactory.Current.Debug("Executing Select Query");
                    DataView dataView = ExecuteDataView(dbCommand);

                    // Finding no pupil project is an error here. The DataAccessException thrown
                    // here passes through the matching catch unchanged.
                    if (dataView != null && dataView.Table != null && dataView.Table.Rows != null && dataView.Table.Rows.Count > 0)
                    {
                        // A user may have several pupil projects in the path's discipline, and
                        // each one not yet holding the path receives it. Example: three rows with
                        // one already assigned give two inserts.
                        foreach (DataRow dr in dataView.Table.Rows)
                        {
                            learningProjectPupilId = new SelvivikId(dr["learning_project_pupilID"].ToString());
                            // A row whose id text is empty is skipped. Checking before inserting
                            // avoids a zero-row insert, which
                            // AddLearningPathToPupilLearningProject treats as a failure.
                            if (learningProjectPupilId != null && !string.IsNullOrEmpty(learningProjectPupilId.ToString()) &&
                                !LearningPathAlreadyAssigned(learningProjectPupilId, learningPathId))
                            {
                                ((IDaLearningContent)this).AddLearningPathToPupilLearningProject(learningProjectPupilId, learningPathId);
                            }
                        }
                    }
                    else
                    {
                        throw new DataAccessException("Unable to Get a list of Learning Project Pupil Ids for the user " + userId + " and learning path " + learningPathId);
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
                throw new DataAccessException("Unexpected error in IDaLearningContent.AddLearningPathToUser.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningContent.AddLearningPathToUser");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Adds the learning path to a pupil learning project.
        /// </summary>
        /// <param name="learningProjectPupilId">learning project PupilId.</param>
        /// <param name="learningPathId">Learning Path Id.</param>
        void IDaLearningContent.AddLearningPathToPupilLearningProject(SelvivikId learningProjectPupilId, SelvivikId learningPathId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningProject.AddLearningPathToPupilLearningProject");
            DbConnection cnx = null;

            try
            {
                // The statement used depends on DatabaseType; see
                // InsertLearningPathToLearningProjectQuery.
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, InsertLearningPathToLearningProjectQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectPupilId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("sequence_collectionID", DbType.String, learningPathId.ToString()));

                    LogDAFactory.Current.Debug("Executing InsertQuery");
                    // Exactly one inserted row is required. An existing pair on MySQL, or
                    // differing disciplines on other databases, inserts nothing and raises
                    // DataAccessException.
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Unable to insert a new record to affect a learning path " + learningPathId + " to a learning project " + learningProjectPupilId);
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
                throw new DataAccessException("Unexpected error in IDaLearningProject.AddLearningPathToPupilLearningProject.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.AddLearningPathToPupilLearningProject");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Returns the learning path ids assigned to a learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project pupil id.</param>
        /// <returns>The learning path ids of the learning project.</returns>
        [Obsolete("Should not be used to build others objects")]
        Collection<SelvivikId> IDaLearningContent.GetLearningPathIdCollectionForLearningProject(SelvivikId learningProjectId)
        {
            Collection<SelvivikId> itemsIds = null;

            LogDAFactory.Current.Debug("Entering IDaLearningProject.GetLearningPathIDsForLearningProject");

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLearningPathIdsFromLearningProjectQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing Select Query");
                    DataView dataView = ExecuteDataView(dbCommand);

                    // An empty result throws instead of returning an empty collection, so callers
                    // must expect DataAccessException for a project without paths.
                    if (dataView != null && dataView.Table != null && dataView.Table.Rows != null && dataView.Table.Rows.Count > 0)
                    {
                        itemsIds = new Collection<SelvivikId>();
                        foreach (DataRow dr in dataView.Table.Rows)
                        {
                            // Ids are collected in the query's order, which is the paths' position
                            // in the course tree.
                            itemsIds.Add(new SelvivikId(dr["sequence_collectionID"].ToString()));
                        }
                    }
                    else
                    {
                        throw new DataAccessException("Unable to Get a list of Learning Path ID's from the learning project " + learningProjectId);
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
                throw new DataAccessException("Unexpected error in IDaLearningProject.GetLearningPathIDsForLearningProject.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.GetLearningPathIDsForLearningProject");
                CloseDBConnection(cnx);
            }

            // Reached only after at least one id was added, so the result is never null here.
            return itemsIds;
        }

        /// <summary>
        /// Returns all the learning path ids.
        /// </summary>
        /// <returns> All the Learning path ids of the content </returns>
        Collection<SelvivikId> IDaLearningContent.GetAllLearningPath()
        {
            Collection<SelvivikId> itemsIds = null;

            LogDAFactory.Current.Debug("Entering IDaLearningProject.GetAllLearningPath");

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectAllLearningPathIdQuery()))
                {
                    LogDAFactory.Current.Debug("Executing Select Query");
                    // The query takes no parameters and returns every learning path present in the
                    // course tree.
                    DataView dataView = ExecuteDataView(dbCommand);

                    if (dataView != null && dataView.Table != null && dataView.Table.Rows != null && dataView.Table.Rows.Count > 0)
                    {
                        itemsIds = new Collection<SelvivikId>();
                        foreach (DataRow dr in dataView.Table.Rows)
                        {
                            itemsIds.Add(new SelvivikId(dr["sequence_collectionID"].ToString()));
                        }
                    }
                    else
                    {
                        // An empty content set raises DataAccessException. The discipline overload
                        // below returns an empty collection instead.
                        throw new DataAccessException("Unable to Get a list of All Learning Path ID");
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
                throw new DataAccessException("Unexpected error in IDaLearningProject.GetAllLearningPath.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.GetAllLearningPath");
                CloseDBConnection(cnx);
            }

            return itemsIds;
        }

        /// <summary>
        /// Remove all the content from the tables of the database permanently
        /// </summary>
        /// <returns> true => all content removed </returns>
        /// <exception cref="DataAccessException">IF data Access Error.</exception>
        bool IDaLearningContent.RemovePermanentlyAllContent()
        {
            DbConnection cnx = null;
            bool contentRemoved = false;
            try
            {
                LogDAFactory.Current.Debug("Starting of IDaLearningContent.RemovePermanentlyAllContent");
                
                cnx = SelectAndOpenConnection();

                // DeleteAllQuery always builds an array, so the loop below runs for each
                // statement.
                string[] queries = DeleteAllQuery();

                if (queries != null)
                {
                    for (int i = 0; i < queries.Length;i++)
                    {
                        // All statements share one connection. A failing statement ends the loop
                        // through the catch blocks, and statements that already ran are not undone
                        // by this method.
                        using (DbCommand dbCommand = DefineQuery(cnx, queries[i]))
                        {
                            LogDAFactory.Current.Debug("Execution deletion Query " + i);
                            // The affected-row count is ignored, so a table that is already empty
                            // is not an error.
                            ExecuteNonQuery(dbCommand);
                        }
                    }

                    // Set only after every statement executed; an exception leaves the method
                    // before reaching it.
                    contentRemoved = true;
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
                throw new DataAccessException("Error in IDaLearningContent.RemovePermanentlyAllContent", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.RemovePermanentlyAllContent");
                CloseDBConnection(cnx);
            }

            return contentRemoved;
            
        }

        /// <summary>
        /// Returns the Id of all the learning paths linked to a disciplineId.
        /// </summary>
        /// <param name="disciplineId">discipline Id.</param>
        /// <returns> All the learning path ids for a specified discipline. </returns>
        Collection<SelvivikId> IDaLearningContent.GetAllLearningPath(SelvivikId disciplineId)
        {
            DbConnection cnx = null;
            // Created up front, so a discipline with no paths yields an empty collection.
            Collection<SelvivikId> collection = new Collection<SelvivikId>();

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaLearningContent.GetAllLearningPath(disciplineId)");
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLearningPathByDisciplineQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    LogDAFactory.Current.Debug("Execution SelectLearningPathByDisciplineQuery Query ");

                    DataView dataView = ExecuteDataView(dbCommand);

                    if (dataView != null && dataView.Table != null && dataView.Table.Rows != null && dataView.Table.Rows.Count > 0)
                    {
                        foreach (DataRow row in dataView.Table.Rows)
                        {
                            // Path ids are added in tree order as returned by the query.
                            collection.Add(new SelvivikId(row["sequence_collectionID"].ToString()));
                        }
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
                throw new DataAccessException("Error in IDaLearningContent.GetAllLearningPath(disciplineId)", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetAllLearningPath(disciplineId)");
                CloseDBConnection(cnx);
            }

            return collection;
        }

        /// <summary>
        /// Returns the collection of retail sequences for a certain level
        /// </summary>
        /// <param name="disciplineId">Id of the discipline</param>
        /// <param name="levelId">Id of the level the sequences must belong to</param>
        /// <returns>Collection of retail sequences</returns>
        Collection<RetailSequenceInformationView> IDaLearningContent.GetRetailSequencesForLevel(SelvivikId disciplineId, SelvivikId levelId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetRetailSequencesForLevel");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectRetailSequencesForLevelQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    dbCommand.Parameters.Add(
                        BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    LogDAFactory.Current.Debug("Execution SelectRetailSequencesForLevelQuery ");
                    // Runs the aggregate query with the discipline and level bound by name. Both
                    // names appear twice in the SQL.
                    DataView dataView = ExecuteDataView(dbCommand);

                    if (dataView != null)
                    {
                        // The mapper fills one view per sequence row and resolves each title in
                        // that sequence's own language.
                        return ExecuteSequencesMapping(dataView);
                    }
                    else
                    {
                        // Only a null view counts as not found; no rows give an empty collection.
                        throw new DataAccessRecordNotFoundException("No sequence was found for the level " + levelId + " and discipline " + disciplineId);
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
                throw new DataAccessException("Error in IDaLearningContent.GetRetailSequencesForLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetRetailSequencesForLevel");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Retrieves the current level data for a user.
        /// </summary>
        /// <param name="userId">User Id for which to retrieve the information</param>
        /// <param name="disciplineId">Discipline for which to retrieve the information</param>
        /// <returns>The current level data</returns>
        CurrentGuidedModePosition IDaLearningContent.GetCurrentGuidedModePosition(SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetCurrentPupilLevelInformation");

            CurrentGuidedModePosition currentPupilLevelData = null;
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectPupilCurrentLevelDataQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    dbCommand.Parameters.Add(
                        BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    // Only one current-level row is expected for the user and discipline.
                    DataRow currentPupilLevelRow = ExecuteDataRow(dbCommand);

                    if (currentPupilLevelRow != null)
                    {
                        // The three id columns are wrapped as read. The activity index is parsed
                        // from its string form with DaTool.GetIntValue.
                        currentPupilLevelData = new CurrentGuidedModePosition(
                            new SelvivikId(currentPupilLevelRow["learning_levelID"].ToString()),
                            new SelvivikId(currentPupilLevelRow["last_sequenceID"].ToString()),
                            new SelvivikId(currentPupilLevelRow["last_cellID"].ToString()),
                            DaTool.GetIntValue(currentPupilLevelRow["last_activity_index"].ToString()));

                        return currentPupilLevelData;
                    }
                    else
                    {
                        // A pupil with no current level in the discipline gets
                        // DataAccessRecordNotFoundException rather than a null position.
                        throw new DataAccessRecordNotFoundException("No Current Level is found for user " + userId + " and discipline " + disciplineId);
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
                throw new DataAccessException("Error in IDaLearningContent.GetCurrentPupilLevelInformation", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetCurrentPupilLevelInformation");
                CloseDBConnection(cnx);
            }
        }


        /// <summary>
        /// Returns the learning path Id for a sequence and a discipline
        /// </summary>
        /// <param name="sequenceId">the Sequence</param>
        /// <param name="learningLevelId">The learning Level Id</param>
        /// <returns>The learning path Id</returns>
        SelvivikId IDaLearningContent.GetLearningPathIdForSequenceInLevel(SelvivikId sequenceId, SelvivikId learningLevelId)
        {
            LogDAFactory.Current.Debug(
                "Entering IDaLearningContent.GetLearningPathIdForSequenceInLevel");

            SelvivikId learningPathId = null;
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLearningPathFromLevelAndSequenceQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("sequenceId", DbType.String, sequenceId.ToString()));

                    dbCommand.Parameters.Add(
                        BuildSqlParameter("learning_levelId", DbType.String, learningLevelId.ToString()));

                    // One row is read. A sequence reachable through several paths of the same
                    // level yields just the path in that row.
                    DataRow learningPathIdRow = ExecuteDataRow(dbCommand);

                    if (learningPathIdRow != null)
                    {
                        // The path id is the sequence_collectionID of the level link, which equals
                        // the path's course item itemID.
                        learningPathId = new SelvivikId(learningPathIdRow["sequence_collectionID"].ToString());

                        return learningPathId;
                    }
                    else
                    {
                        // Raised when the sequence is not under any path linked to the level.
                        throw new DataAccessRecordNotFoundException("No Learning Path found for Sequence " + sequenceId + " in level " + learningLevelId.ToString());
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
                throw new DataAccessException("Error in IDaLearningContent.GetLearningPathIdForSequenceInLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetLearningPathIdForSequenceInLevel");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Retrieves the list of levels.
        /// </summary>
        /// <param name="requiredLanguages">The required languages</param>
        /// <returns>A collection of levels.</returns>
        Collection<LevelData> IDaLearningContent.GetLevels(Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetLevels");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLevels()))
                {
                    LogDAFactory.Current.Debug("Execution SelectLevels ");
                    // The query has no parameters; the default list is chosen inside the SQL.
                    DataView dataView = ExecuteDataView(dbCommand);
                    // Localized string data access is created without a transaction; names are
                    // read only.
                    IDaLocalizedString localizedStringDA = DaLocalizedStringFactory.CreateFactory();

                    if (dataView != null)
                    {
                        // Levels come out in row_order of the default list, with names resolved
                        // for the required languages.
                        return ExecuteLevelMapping(dataView, localizedStringDA, requiredLanguages);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the levels ordered for the default list of levels.");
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
                throw new DataAccessException("Error in IDaLearningContent.GetLevels", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetLevels");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Retrieves the Default level list
        /// </summary>
        /// <returns>Returns the Default list. This method throws an exception if there is not default level list.</returns>
        string IDaLearningContent.GetDefaultLevelListId()
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetDefaultLevelListId");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectDefaultLevelList()))
                {
                    LogDAFactory.Current.Debug("Execution SelectDefaultLevelList ");
                    // A missing default list is a configuration error and is reported as not
                    // found.
                    DataRow row = ExecuteDataRow(dbCommand);

                    if (row != null)
                    {
                        // Returned as a string; callers wrap it in SelvivikId.
                        return row["level_listID"].ToString();
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the Default Level list of the System !!.");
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
                throw new DataAccessException("Error in IDaLearningContent.GetDefaultLevelListId", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetDefaultLevelListId");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Retrieves the order of the level. This one will retrieve the "Default" list of the database.
        /// </summary>
        /// <param name="levelListId">The levelListId.</param>
        /// <param name="learningLevelId">The LearningLevelId.</param>
        /// <returns>The level order.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If no level is found in the list</exception>
        int IDaLearningContent.GetLevelOrder(SelvivikId levelListId, SelvivikId learningLevelId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetLevelOrder");
            int levelOrder = 0;
            // A null or empty list id falls back to the default list. That lookup throws
            // DataAccessRecordNotFoundException itself when no default list exists.
            if (levelListId == null || levelListId.ToString().Length == 0)
            {
                levelListId = new SelvivikId(((IDaLearningContent)this).GetDefaultLevelListId());
            }

            // Guards against the default list lookup returning an empty id.
            if (levelListId == null || levelListId.ToString().Length == 0)
            {
                throw new DataAccessRecordNotFoundException("Unable to find the default Level List in the database. Data Corrupted");
            }

            // This check and the one above run before the try, so their exceptions are not wrapped
            // and no connection is opened.
            if (learningLevelId == null || learningLevelId.ToString().Length == 0)
            {
                throw new DataAccessRecordNotFoundException("the learning levelId was not provided to the Data Access Layer !");
            }

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLevelOrderItem()))
                {
                    LogDAFactory.Current.Debug("Execution SelectLevelOrderItem");
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("level_listID", DbType.String, levelListId.ToString()));

                    dbCommand.Parameters.Add(
                        BuildSqlParameter("learning_levelID", DbType.String, learningLevelId.ToString()));

                    // ExecuteScalar gives the row_order value as an int.
                    levelOrder = ExecuteScalar(dbCommand);

                    // A result of 0 is taken to mean the level is not part of the list.
                    if (levelOrder == 0)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the level order of " + learningLevelId + " for list " + levelListId);
                    }
                    else
                    {
                        return levelOrder;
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
                throw new DataAccessException("Error in IDaLearningContent.GetLevelOrder", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetLevelOrder");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Retrieves the order of the level. The levelListId will be retrieve by using IDaLearningContent.GetDefaultLevelListId
        /// </summary>
        /// <param name="learningLevelId">The LearningLevelId.</param>
        /// <returns>The level order.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">If no level is found in the list</exception>
        int IDaLearningContent.GetLevelOrder(SelvivikId learningLevelId)
        {
            // Resolves the default list here. The two-argument overload then finds a non-empty id
            // and skips its own fallback.
            SelvivikId listId = new SelvivikId(((IDaLearningContent)this).GetDefaultLevelListId());
            return ((IDaLearningContent)this).GetLevelOrder(listId, learningLevelId);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes the mapping.
        /// </summary>
        /// <param name="dr">The data row.</param>
        /// <returns>The item id of the row.</returns>
        private static SelvivikId ExecuteMapping(DataRow dr)
        {
            //get item id for each row collection item
            return new SelvivikId(dr["itemID"].ToString());
        }

        /// <summary>
        /// Executes the mapping.
        /// </summary>
        /// <param name="dv">The DataView.</param>
        /// <returns>The item ids of the view.</returns>
        private static Collection<SelvivikId> ExecuteMapping(DataView dv)
        {
            // Returns an empty collection when the view or its table is missing, and never returns
            // null.
            Collection<SelvivikId> items = new Collection<SelvivikId>();
            if (dv != null && dv.Table != null && dv.Table.Rows != null)
            {
                foreach (DataRow dr in dv.Table.Rows)
                {
                    //get items for each view
                    items.Add(ExecuteMapping(dr));
                }
                return items;
            }
            return items;
        }


        /// <summary>
        /// Executes the mapping.
        /// </summary>
        /// <param name="dr">The data row.</param>
        /// <returns>The course item id of the row.</returns>
        private static SelvivikId ExecuteCourseItemMapping(DataRow dr)
        {
            // Reads course_itemID, the tree node id, rather than itemID, the content id;
            // RebuildTreeWorker needs the former to walk children.
            return new SelvivikId(dr["course_itemID"].ToString());
        }


        /// <summary>
        /// Executes the mapping.
        /// </summary>
        /// <param name="dv">The DataView.</param>
        /// <returns>A collection of sequences information.</returns>
        private static Collection<RetailSequenceInformationView> ExecuteSequencesMapping(DataView dv)
        {
            // Builds retail views row by row from the aggregate query. Numeric and flag columns
            // are parsed from their string form.
            LogDAFactory.Current.Debug("Entering ExecuteSequencesMapping for a DataView");
            Collection<RetailSequenceInformationView> result = new Collection<RetailSequenceInformationView>();

            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // A single localized string data access serves all rows and is created
                    // directly, without a transaction.
                    IDaLocalizedString localizedString = new DaLocalizedString();
                    // Reused across rows and cleared each time, so every lookup asks for exactly
                    // one language.
                    Collection<string> requiredLanguages = new Collection<string>();
                    string languageId;
                    RetailSequenceInformationView seqInfo;
                    LocalizedTextDictionary localizedText;

                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        seqInfo = new RetailSequenceInformationView();

                        seqInfo.Id = new SelvivikId(dr["itemID"].ToString());
                        seqInfo.LearningPathId = new SelvivikId(dr["sequence_collectionID"].ToString());
                        // The integer tag column is cast straight to the SequenceTags enum.
                        seqInfo.Tags = (SequenceTags)DaTool.GetIntValue(dr["tag"].ToString());
                        seqInfo.Duration = DaTool.GetIntValue(dr["duration"].ToString());
                        seqInfo.NumberOfItems = DaTool.GetIntValue(dr["activity_items_count"].ToString());
                        seqInfo.AudioExport = DaTool.TrueOrFalse(dr["audio_export"].ToString());
                        seqInfo.PdaExport = DaTool.TrueOrFalse(dr["pda_export"].ToString());

                        // A sequence without mediumID gets a null Image instead of an empty
                        // Medium.
                        if (!string.IsNullOrEmpty(dr["mediumID"].ToString()))
                        {
                            seqInfo.Image = new Medium();
                            seqInfo.Image.MediumType = MediumType.Image;
                            seqInfo.Image.Reference = dr["mediumID"].ToString();
                        }
                        else
                        {
                            seqInfo.Image = null;
                        }

                        languageId = dr["languageID"].ToString();

                        // The title is fetched only in the sequence's own languageID, not in any
                        // caller-chosen language.
                        requiredLanguages.Clear();
                        requiredLanguages.Add(languageId);

                        localizedText = new LocalizedTextDictionary();

                        // Fills localizedText with the texts of the title string that exist in
                        // that language.
                        localizedString.FillInLocalizedString(localizedText, new SelvivikId(dr["title_localized_stringID"].ToString()), requiredLanguages);

                        // When no text exists in that language, Title keeps whatever the new view
                        // held.
                        if (localizedText.ContainsKey(languageId))
                        {
                            seqInfo.Title = localizedText[languageId];
                        }

                        result.Add(seqInfo);
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only DataAccessException is caught, and it is rethrown unchanged. Other
                // exceptions reach GetRetailSequencesForLevel, which wraps them.
                throw;
            }

            return result;
        }

        /// <summary>
        /// Execute the mapping for the level access
        /// </summary>
        /// <param name="dv">The data view</param>
        /// <param name="loc">The localized string data access</param>
        /// <param name="requiredLanguages">The languages required for the localized string</param>
        /// <returns>A collection of level data.</returns>
        public static Collection<LevelData> ExecuteLevelMapping(DataView dv, IDaLocalizedString loc,
                                                  Collection<string> requiredLanguages)
        {
            // Public and static, so it can be used without an instance. The caller supplies the
            // localized string data access.
            LevelData level;
            Collection<LevelData> result = new Collection<LevelData>();
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        level = new LevelData();

                        level.Name = new LocalizedTextDictionary();
                        // Description receives the raw description localized string id, not
                        // resolved text; only Name goes through loc.
                        level.Description = dr["description_localized_stringID"].ToString();
                        // Name is filled with the level's texts for the required languages.
                        loc.FillInLocalizedString(level.Name, new SelvivikId(dr["localized_stringID"].ToString()), requiredLanguages);
                        // Number is the level's row_order in the list that the query selected.
                        level.Number = DaTool.GetIntValue(dr["row_order"].ToString());
                        level.Id = new SelvivikId(dr["learning_levelID"].ToString());
                        result.Add(level);
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Gets a RootRightCounter from the root item of course items
        /// </summary>
        /// <returns>The last right counter in the root element</returns>
        private long GetRootRightCount()
        {
            // Stays 0 only if the scalar call returns 0.
            long rootCourseItemRightCounter = 0;

            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectRootRightSideQuery()))
                {
                    // The root is looked up by the fixed id stored as its course_itemID.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("id", DbType.String, ROOT_COURSE_ELEMENT_ID));

                    // ExecuteLongScalar reads the root's right_side as a long, matching the Int64
                    // bounds written elsewhere.
                    rootCourseItemRightCounter = ExecuteLongScalar(dbCommand);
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
                throw new DataAccessException("Unexpected error in GetRootRightCount.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetRootRightCount");
                CloseDBConnection(cnx);
            }

            return rootCourseItemRightCounter;
        }

        /// <summary>
        /// Add a course item to database
        /// </summary>
        /// <param name="parentId">The parent course item id</param>
        /// <param name="itemType">The item type</param>
        /// <param name="isLocalized">Whether the item is localized</param>
        /// <param name="itemId">The item id</param>
        /// <param name="leftSide">The left side counter</param>
        /// <param name="rightSide">The right side counter</param>
        /// <param name="title">The title</param>
        /// <param name="sequenceTag">The sequence tag</param>
        /// <returns>The course item id </returns>
        private SelvivikId AddCourseItem(SelvivikId parentId, CourseItemType itemType, bool isLocalized, SelvivikId itemId,
                                        long leftSide, long rightSide, LocalizedTextDictionary title, int sequenceTag)
        {
            LogDAFactory.Current.Debug("Enter IDaLearningContent.AddCourseItem for parent " + parentId +
                                              " and itemId " + itemId);

            DbConnection cnx = null;
            SelvivikId courseItemId = null;

            try
            {
                // A connection of its own per inserted course item. The import therefore opens one
                // connection for every node it adds.
                cnx = SelectAndOpenConnection();

                // First Add LocalizedText
                IDaLocalizedString daLoc;


                // The title text is written on CurrentTransaction when this instance requires a
                // transaction.
                if (RequiresTransaction)
                {
                    daLoc = DaLocalizedStringFactory.CreateFactory(CurrentTransaction);
                }
                else
                {
                    daLoc = DaLocalizedStringFactory.CreateFactory();
                }

                // The course item id is a fresh GUID string. It is separate from itemId, which
                // points at the group, sequence or cell row.
                courseItemId = new SelvivikId(Guid.NewGuid().ToString());

                using (DbCommand dbCommand = DefineQuery(cnx, InsertCourseItemQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("course", DbType.String, courseItemId.ToString()));
                    // A null parent is bound as a null parameter value.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("parent", DbType.String, parentId != null ? parentId.ToString() : null));
                    // The enum value of the item type is stored as its integer.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("type", DbType.Int16, (int)itemType));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("loca", DbType.Int16, DaTool.TrueOrFalse(isLocalized)));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("item", DbType.String, itemId.ToString()));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("left", DbType.Int64, leftSide));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("right", DbType.Int64, rightSide));
                    // The title is first saved as localized text and its new id is stored. A null
                    // or empty dictionary stores null instead.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("title", DbType.String, title != null && title.Count > 0 ? daLoc.AddLocalizedText(title).ToString() : null));

                    // Only sequences pass a non-zero tag; groups and cells pass 0.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("tag", DbType.Int32, sequenceTag));     

                    LogDAFactory.Current.Debug("Executing SQL query adding a new CourseItem");
                    // Exactly one inserted row is required; anything else raises
                    // DataAccessException.
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Error while adding a new CourseItem");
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding a new CourseItem", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exit IDaLearningContent.AddCourseItem");
                CloseDBConnection(cnx);
            }

            // Callers use the returned id as the parent of nested items.
            return courseItemId;
        }


        /// <summary>
        /// Rebuild the tree from the root by parsing, updating left right counters
        /// </summary>
        private void RebuildTree()
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of RebuildTree");
                cnx = SelectAndOpenConnection();

                // Numbering starts at 1 for the root. The value returned by the worker is dropped
                // because the root is the outermost interval.
                RebuildTreeWorker(new SelvivikId(ROOT_COURSE_ELEMENT_ID), 1, cnx);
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
                throw new DataAccessException("Unexpected error in RebuildTree.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of RebuildTree");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Worker for tree rebuild
        /// </summary>
        /// <param name="parentId">The current parent to explore</param>
        /// <param name="left">the left side</param>
        /// <param name="cnx">The connection to database</param>
        /// <returns>the new right side</returns>
        private long RebuildTreeWorker(SelvivikId parentId, long left, DbConnection cnx)
        {
            // A node's right side starts one past its left. Each child's recursion returns the
            // next free number, so right ends one past the last child's right.
            long right = left + 1;

            // The children query runs on the connection passed in, which stays the same for the
            // whole recursion.
            using (DbCommand dbCommand = DefineQuery(cnx, SelectSonsOfParentQuery()))
            {
                dbCommand.Parameters.Add(
                    BuildSqlParameter("parent_course_itemID", DbType.String, parentId != null ? parentId.ToString() : null));

                LogDAFactory.Current.Debug("Select db execution");
                // Children come in their current left_side order. Existing items keep their order,
                // and newly imported items follow them because their provisional left values
                // exceed the old root right side.
                DataView dataView = ExecuteDataView(dbCommand);

                if (dataView != null && dataView.Table != null && dataView.Table.Rows != null)
                {
                    foreach (DataRow dr in dataView.Table.Rows)
                    {
                        // Each child is numbered recursively starting at the current right. The
                        // value it returns becomes the next free number.
                        right = RebuildTreeWorker(ExecuteCourseItemMapping(dr), right, cnx);
                    }
                }
            }

            // The parent is updated only after all its children are numbered, because its right
            // side depends on them. Trace: a root with a leaf A and a node B holding C gives A
            // 2–3, C 5–6, B 4–7 and root 1–8.
            ChangeItemSituation(parentId, left, right);

            // The next free number for the following sibling.
            return right + 1;
        }

        /// <summary>
        /// Change the situation of a course item
        /// </summary>
        /// <param name="courseItemId">The course item id to edit</param>
        /// <param name="left">the new left side</param>
        /// <param name="right">The new right side</param>
        private void ChangeItemSituation(SelvivikId courseItemId, long left, long right)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of ChangeItemSituation");
                // Opens its own connection rather than reusing the one RebuildTreeWorker was
                // given, so each node update is a separate open and close.
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, UpdateCourseItemQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("left_side", DbType.Int64, left));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("right_side", DbType.Int64, right));
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("course_itemID", DbType.String, courseItemId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    // Exactly one row must change. An id missing from t_course_items, including
                    // the root id itself, raises DataAccessException and stops the rebuild.
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Unable to update left and right on the Course Item " + courseItemId);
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
            catch (Exception e)
            {
                throw new DataAccessException("Unexpected error in ChangeItemSituation.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of ChangeItemSituation");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Adds the activity of sequence.
        /// </summary>
        /// <param name="activityId">The activity id to add.</param>
        /// <param name="typeOfActivity">The activity type.</param>
        /// <param name="activityOfSequenceId">The list of activity of sequence items</param>
        void IDaLearningContent.AddActivityOfSequence(SelvivikId activityId,
            ActivityType typeOfActivity,
            Collection<SelvivikId> activityOfSequenceId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.AddActivityOfSequence");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                IDaRefActivity refActivityDA = null;
                // Uses CurrentTransaction only when ManageTransaction agrees, as AddSequenceItem
                // does for cells.
                if (ManageTransaction())
                {
                    refActivityDA = new DaRefActivity(CurrentTransaction);
                }
                else
                {
                    refActivityDA = new DaRefActivity();
                }

                // A ref activity is created only when missing, with its item count set to the
                // number of linked items.
                if (!refActivityDA.ActivityExists(activityId))
                {
                    refActivityDA.Add(activityId, typeOfActivity, activityOfSequenceId.Count);
                }

                // One junction row per item, with row_order equal to its zero-based position.
                // Example: three ids get 0, 1 and 2, and GetActivityOfSequence returns them in
                // that order.
                for (int index = 0; index < activityOfSequenceId.Count; index++)
                {
                    // A new command is built for each item and run on the shared connection.
                    using (DbCommand dbCommand = DefineQuery(cnx, AddActivityOfSequenceQuery()))
                    {
                        dbCommand.Parameters.Add(
                            BuildSqlParameter("ref_activityID", DbType.String, activityId.ToString()));
                        dbCommand.Parameters.Add(
                            BuildSqlParameter("activity_of_sequenceID", DbType.String, activityOfSequenceId[index].ToString()));

                        dbCommand.Parameters.Add(
                            BuildSqlParameter("row_order", DbType.Int16, index));

                        // Each insert must affect exactly one row. The error message names the
                        // activity, the index and the item id.
                        if (dbCommand.ExecuteNonQuery() != 1)
                        {
                            throw new DataAccessException("Unable to add an item for the ActivityOfSequence "
                                + activityId.ToString() + " for item " + index.ToString(NumberFormatInfo.InvariantInfo)
                                + "(" + activityOfSequenceId[index].ToString() + ")");
                        }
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
                throw new DataAccessException("Error in IDaLearningContent.AddActivityOfSequence", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.AddActivityOfSequence");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Returns the items of a specified activity id
        /// </summary>
        /// <param name="activityId">The activity that we want to retrieve the items</param>
        /// <returns>A collection of items id</returns>
        Collection<SelvivikId> IDaLearningContent.GetActivityOfSequence(SelvivikId activityId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetActivityOfSequence");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectActivityOfSequenceQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("activityId", DbType.String, activityId.ToString()));

                    LogDAFactory.Current.Debug("Execution SelectActivityOfSequenceQuery ");
                    // Returns the items linked to the activity, in stored row_order.
                    DataView dataView = ExecuteDataView(dbCommand);

                    if (dataView != null)
                    {
                        // An activity with no linked items gives an empty collection; only a null
                        // view throws.
                        return ExecuteMapping(dataView);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("No activity of sequence were found.");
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
                throw new DataAccessException("Error in IDaLearningContent.GetActivityOfSequence", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetActivityOfSequence");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method will save the current step in the current level for a specified user and a sequence. 
        /// The current level is defined as being the level in which currentAccess is equals to one.
        /// At least one information in the current step is necessary and the SelvivikId can be null (sequence must not be null).
        /// </summary>
        /// <param name="userId">The user Id as SelvivikId</param>
        /// <param name="disciplineId">The discipline id</param>
        /// <param name="sequenceId">The sequenceId</param>
        /// <param name="cellId">The cellId</param>
        /// <param name="activityIndex">The activity index</param>
        void IDaLearningContent.SaveCurrentStepInCurrentLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId, SelvivikId cellId, int? activityIndex)
        {
            // Fails before any connection is opened when there is nothing to write.
            if (sequenceId == null && cellId == null && activityIndex.HasValue == false)
            {
                throw new DataAccessException("Sequence, cell and index are null. At least one should be filled.");
            }

            // Each flag says whether its column goes into the SET clause. An id counts as missing
            // when it is null or its string form is empty.
            bool serqValue = true;
            bool cellValue = true;
            bool indexValue = true;

            if (sequenceId == null || string.IsNullOrEmpty(sequenceId.ToString()))
            {
                serqValue = false;
            }

            if (cellId == null || string.IsNullOrEmpty(cellId.ToString()))
            {
                cellValue = false;
            }

            if (activityIndex.HasValue == false)
            {
                indexValue = false;
            }

            LogDAFactory.Current.Debug("Entering IDaLearningProject.SaveCurrentStepInCurrentLevel");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                // The SQL text depends on the flags, so only the parameters of the chosen columns
                // are bound below.
                using (DbCommand dbCommand = DefineQuery(cnx, UpdateCurrentStepInLevelQuery(serqValue, cellValue, indexValue)))
                {
                    if (serqValue)
                    {
                        dbCommand.Parameters.Add(
                            BuildSqlParameter("sequenceId", DbType.String, sequenceId.ToString()));
                    }

                    if (cellValue)
                    {
                        dbCommand.Parameters.Add(
                            BuildSqlParameter("cellId", DbType.String, cellId.ToString()));
                    }

                    if (indexValue)
                    {
                        // The activity index is bound as Int16.
                        dbCommand.Parameters.Add(
                            BuildSqlParameter("activityIndex", DbType.Int16, activityIndex.Value));
                    }

                    // userId and disciplineId are always bound because the WHERE clause uses them.
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("userId", DbType.String, userId.ToString()));

                    dbCommand.Parameters.Add(
                        BuildSqlParameter("disciplineId", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing Update query");
                    // Exactly one current-level row must change. No current level, or more than
                    // one across the user's pupil projects in the discipline, raises
                    // DataAccessException.
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Unable to update pupil learning project level record");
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
                throw new DataAccessException("Unexpected error in IDaLearningProject.SaveCurrentStepInCurrentLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.SaveCurrentStepInCurrentLevel");
                CloseDBConnection(cnx);
            }
        }


        /// <summary>
        /// Retrieves the language of the activity of sequence
        /// </summary>
        /// <param name="activityId">The activity id to use</param>
        /// <returns>The LanguageId as a string</returns>
        string IDaLearningContent.GetLanguageIdForActivityOfSequence(SelvivikId activityId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningContent.GetLanguageIdForActivityOfSequence");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(cnx, SelectLanguageIdForActivityOfSequenceQuery()))
                {
                    dbCommand.Parameters.Add(
                        BuildSqlParameter("activityId", DbType.String, activityId.ToString()));

                    LogDAFactory.Current.Debug("Execution GetLanguageIdForActivityOfSequence ");
                    // One row is read, even if several sequences or cells reference the activity.
                    DataRow dr = ExecuteDataRow(dbCommand);

                    if (dr != null)
                    {
                        // Column 0 is the sequence's languageID.
                        return dr[0].ToString();
                    }
                    else
                    {
                        // Raised when no cell nested in a sequence references the activity.
                        throw new DataAccessRecordNotFoundException("No activity of sequence were found. Impossible to get the LanguageId");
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
                throw new DataAccessException("Error in IDaLearningContent.GetLanguageIdForActivityOfSequence", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaLearningContent.GetLanguageIdForActivityOfSequence");
                CloseDBConnection(cnx);
            }

        }
        #endregion

        #region Constructors


        /// <summary>
        /// needTransaction is handed to DaTool. The import path reads RequiresTransaction to decide
        /// whether helper data access objects share CurrentTransaction.
        /// </summary>
        public DaLearningContent(bool needTransaction)
            : base(needTransaction)
        { }


        /// <summary>
        /// Builds on an existing transaction, which lets the writes made here belong to the
        /// caller's transaction.
        /// </summary>
        public DaLearningContent(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        { }


        /// <summary>
        /// Default construction through DaTool's parameterless constructor.
        /// </summary>
        public DaLearningContent() : base() { }

        #endregion
    }

}
