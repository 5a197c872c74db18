/*
 * Reads and writes learner tracking rows for activities and their subactivities, keyed by a
 * working-session tracking id, and records which notions a learner accessed. The Create methods
 * for the Guided, Free, Link and Library modes first look for an existing tracking activity item
 * by learning project, activity and a SHA-1 key of the subactivity ids. When none matches, they
 * insert a t_tracking row (plus a j_tracking_cells row in Guided mode) and an item row, then get a
 * working session id from DaWorkingSession.Add. Later reads and saves take that id and reach the
 * item through t_tracking_working_sessions. Most database methods open their own connection and
 * close it in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.DataAccess.Activities.Referential;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using PublicDomain;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Data access for the tracking of activities, sub activities, user productions and accessed notions.
    /// </summary>
    internal sealed class DaActivity : DaTool, IDaActivity, IDaDataAccess<TrackingSubActivity>, IDaDataReader<TrackingSubActivity>, IDaTransaction
    {
        #region Query

        /// <summary>
        /// Counts the t_tracking rows of one navigation mode whose learning project belongs to the
        /// user in the given discipline. The join runs from tracking to j_learning_projects_pupils
        /// to j_users_actors. A user with two matching trackings yields 2, and HasTracking only
        /// tests whether the count is above zero.
        /// </summary>
        private const string SELECT_HAS_TRACKING = @"SELECT count(T.trackingId) Nb FROM t_tracking T, j_learning_projects_pupils P, j_users_actors UA WHERE T.learning_projectID = P.learning_project_pupilID AND P.user_actorID = UA.user_actorID AND UA.userID = @userID AND P.disciplineID = @disciplineID AND T.navigation_modeID = @navigation_modeID";
        // Sub Activity

        private const string SELECT_WITH_SUBACTIVITYID = @"SELECT TWS.tracking_working_sessionID, subat.ref_subactivityID, act.activity_items_count, TSWS.current_tries_count, subat.total_tries_count, subat.number_of_subactivity_completion, subat.items_correct, subat.complete, subat.items_done, TSWS.xml_container FROM j_tracking_activities_items j, t_ref_activities act, t_tracking_working_sessions TWS, t_tracking_subactivities_items subat LEFT JOIN t_tracking_subactivities_working_sessions TSWS ON TSWS.tracking_working_sessionID = @trackingId AND TSWS.tracking_subactivity_itemID = subat.tracking_subactivity_itemID WHERE TWS.tracking_working_sessionID = @trackingId AND TWS.tracking_activity_itemID = subat.tracking_activity_itemID AND j.ref_activityID = act.ref_activityID AND j.tracking_activity_itemID = subat.tracking_activity_itemID AND j.tracking_activity_itemID = TWS.tracking_activity_itemID AND subat.ref_subactivityID = @subActivityId ORDER BY subat.ref_subactivityID";
        /// <summary>
        /// Same columns and joins as SELECT_WITH_SUBACTIVITYID but without the ref_subactivityID
        /// filter, so it returns the subactivity items of the session's activity item. The LEFT
        /// JOIN keeps subactivities that have no t_tracking_subactivities_working_sessions row for
        /// this session. For those, current_tries_count and xml_container come back NULL, which
        /// ExecuteMapping turns into a tries count of 0 and null presentation data.
        /// </summary>
        private const string SELECT_TRACKING_SUBACTIVITIES = @"SELECT TWS.tracking_working_sessionID, subat.ref_subactivityID, act.activity_items_count, TSWS.current_tries_count, subat.total_tries_count, subat.number_of_subactivity_completion, subat.items_correct, subat.complete, subat.items_done, TSWS.xml_container FROM j_tracking_activities_items j, t_ref_activities act, t_tracking_working_sessions TWS, t_tracking_subactivities_items subat LEFT JOIN t_tracking_subactivities_working_sessions TSWS ON TSWS.tracking_working_sessionID = @trackingId AND TSWS.tracking_subactivity_itemID = subat.tracking_subactivity_itemID WHERE TWS.tracking_working_sessionID = @trackingId AND TWS.tracking_activity_itemID = subat.tracking_activity_itemID AND j.ref_activityID = act.ref_activityID AND j.tracking_activity_itemID = subat.tracking_activity_itemID AND j.tracking_activity_itemID = TWS.tracking_activity_itemID ORDER BY subat.ref_subactivityID";

        // Activity
        private const string SELECT_TRACKING_ACTIVITY = @"SELECT TAI.tracking_activity_itemID, TAI.subactivity_key FROM j_tracking_activities_items TAI INNER JOIN t_tracking T on TAI.trackingID = T.trackingID INNER JOIN j_tracking_cells CELLS ON T.trackingID = CELLS.trackingID AND CELLS.learning_pathID = @lpath AND CELLS.sequenceID = @seq AND CELLS.cellID = @cell AND CELLS.learning_pathID = @lpath WHERE T.learning_projectID = @proj AND T.navigation_modeID = 'Guided' AND TAI.ref_activityID = @act";

        // Link Activity
        private const string SELECT_LINK_TRACKING_ACTIVITY = @"SELECT jTrack.tracking_activity_itemID FROM t_tracking tTrack, j_tracking_activities_items jTrack, WHERE tTrack.navigation_modeID = 'Link' AND tTrack.trackingID = jTrack.trackingID AND tTrack.learning_projectID = @proj AND tTrack.link_from = @link AND jTrack.ref_activityID = @act";
        /// <summary>
        /// Resolves a working session id to its activity and parent tracking id, going from
        /// t_tracking_working_sessions to j_tracking_activities_items.
        /// GetActivityIdFromWorkingSessionTrackingId reads only ref_activityID from the result.
        /// </summary>
        private const string SELECT_TRACKING_ITEM = @"SELECT TAI.ref_activityID, TAI.trackingID FROM j_tracking_activities_items TAI, t_tracking_working_sessions TWS WHERE TWS.tracking_working_sessionID = @track AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID";
        private const string INSERT_TRACKING = @"INSERT INTO t_tracking(trackingID, learning_projectID, navigation_modeID, creation_date, link_from) VALUES (@track, @proj, @nav, @date, @link)";
        /// <summary>
        /// Ties a Guided-mode tracking to the learning path, sequence and cell it was started from.
        /// SELECT_TRACKING_ACTIVITY and SELECT_TRACKING_DATA_GUIDEDMODE inner-join on this row, so
        /// a tracking without it is invisible to both.
        /// </summary>
        private const string INSERT_TRACKING_CELL = @"INSERT INTO j_tracking_cells(trackingID, learning_pathID, sequenceID, cellID) VALUES (@track, @path, @seq, @cell)";
        private const string INSERT_TRACKING_ITEM = @"INSERT INTO j_tracking_activities_items(tracking_activity_itemID, trackingID, ref_activityID, subactivity_key) VALUES (@item, @track, @act, @subKey)";
        /// <summary>
        /// Creates the cumulative counters of one subactivity under an activity item.
        /// ref_subactivityID holds the subactivity id as text; for index-based callers it is the
        /// invariant decimal string of the index, for example "3".
        /// </summary>
        private const string INSERT_TRACKING_SUBACTIVITY_ITEM = @"INSERT INTO t_tracking_subactivities_items(tracking_subactivity_itemID, tracking_activity_itemID, ref_subactivityID, total_tries_count, number_of_subactivity_completion, items_correct, items_done, complete, creation_date) VALUES (@sub, @track, @ref, @tot, @compl, @corr, @done, @complete, @date)";
        /// <summary>
        /// Targets the row by activity item and ref_subactivityID rather than by
        /// tracking_subactivity_itemID. SaveTrackingSubActivity therefore relies on exactly one
        /// subactivity row per pair and treats any other affected count as an error.
        /// </summary>
        private const string UPDATE_TRACKING_SUBACTIVITY_ITEM = @"UPDATE t_tracking_subactivities_items SET total_tries_count = @tot, number_of_subactivity_completion = @compl, items_correct = @corr, items_done = @done, complete = @complete WHERE tracking_activity_itemID = @track AND ref_subactivityID = @ref";
        /// <summary>
        /// Appends one serialized UserProduction for a subactivity item within a working session.
        /// Rows are only inserted, never updated, and date_creation gives the order used by the
        /// production read queries.
        /// </summary>
        private const string INSERT_PRODUCTION = @"INSERT INTO t_tracking_subactivities_production(tracking_subactivity_productionID, tracking_subactivity_itemID, tracking_working_sessionID, xml_container, date_creation) VALUES (@prod, @sub, @sess, @xml, @date_creation)";
        /// <summary>
        /// Returns the navigation_modeID text of the tracking that owns the working session;
        /// GetNavigationMode parses it into a NavigationMode.
        /// </summary>
        private const string SELECT_NAVIGATION_MODE = @"SELECT t.navigation_modeID FROM j_tracking_activities_items j, t_tracking t, t_tracking_working_sessions TWS WHERE TWS.tracking_working_sessionID = @track AND j.tracking_activity_itemID = TWS.tracking_activity_itemID AND j.trackingID = t.trackingID";

        /// <summary>
        /// Guided-mode view of a working session. It inner-joins j_tracking_cells, so only
        /// trackings with a cell row, meaning those created by CreateTrackingActivityGuidedMode,
        /// return the path, sequence and cell columns.
        /// </summary>
        private const string SELECT_TRACKING_DATA_GUIDEDMODE = @"SELECT t.learning_projectID, t.navigation_modeID, c.learning_pathID, c.sequenceID, c.cellID, a.ref_activityID, a.activity_typeID FROM j_tracking_activities_items j, t_tracking t, j_tracking_cells c, t_ref_activities a, t_tracking_working_sessions TWS WHERE j.tracking_activity_itemID = TWS.tracking_activity_itemID AND TWS.tracking_working_sessionID = @track AND j.trackingID = t.trackingID AND t.trackingID = c.trackingID AND j.ref_activityID = a.ref_activityID";
        /// <summary>
        /// Cumulative counters of every tracked subactivity in one sequence of a learning path, for
        /// a user acting as 'Pupil'. Rows come in course order: cell left_side, then the activity's
        /// index in the cell, then ref_subactivityID. The query selects neither current_tries_count
        /// nor xml_container, which is why ExecuteTrackingSubActivitiesMapping maps these rows
        /// without presentation data.
        /// </summary>
        private const string SELECT_SUBACTIVITIES_OF_SEQUENCE = @"SELECT C.cellID, TAI.ref_activityID, I.complete, I.total_tries_count, I.number_of_subactivity_completion, I.items_done, I.items_correct FROM j_tracking_activities_items TAI, t_tracking_subactivities_items I, t_course_items CELLS, j_tracking_cells C, t_tracking T, j_cell_activities CA, j_users_actors UA, j_learning_projects_pupils LPP, j_learning_paths_learning_projects LPLP WHERE TAI.tracking_activity_itemID = I.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.trackingID = C.trackingID AND C.cellID = CELLS.itemID AND CELLS.itemID = CA.cellID AND CA.ref_activityID = TAI.ref_activityID AND C.learning_pathID = LPLP.sequence_collectionID AND LPLP.learning_project_pupilID = LPP.learning_project_pupilID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.actorID = 'Pupil' AND UA.userID = @user AND C.learning_pathID = @path AND C.sequenceID = @seq ORDER BY CELLS.left_side, CA.activity_index, I.ref_subactivityID";

        /// <summary>
        /// All productions of a working session across its subactivities, oldest first by
        /// date_creation.
        /// </summary>
        private const string SELECT_CURRENT_USER_PRODUCTION = @"SELECT xml_container FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @sess ORDER BY date_creation";
        private const string SELECT_CURRENT_USER_PRODUCTION_SUB = @"SELECT A.xml_container from t_tracking_subactivities_production A, t_tracking_subactivities_items T WHERE A.tracking_subactivity_itemID = T.tracking_subactivity_itemID AND A.tracking_working_sessionID = @sess AND T.ref_subactivityID = @suba ORDER BY A.date_creation";

        //this order of deletion is important since it takes care of foreign keys
        private const string DELETE_ALL01 = "DELETE FROM t_tracking_subactivities_production";
        private const string DELETE_ALL02 = "DELETE FROM t_tracking_subactivities_working_sessions";
        private const string DELETE_ALL03 = "DELETE FROM t_tracking_working_sessions";
        private const string DELETE_ALL04 = "DELETE FROM t_tracking_subactivities_items";
        private const string DELETE_ALL05 = "DELETE FROM j_tracking_activities_items";
        private const string DELETE_ALL06 = "DELETE FROM j_tracking_cells";
        private const string DELETE_ALL07 = "DELETE FROM t_tracking_sequences";
        private const string DELETE_ALL08 = "DELETE FROM t_tracking";

        //Link Mode
        private const string SELECT_TRACKING_ACTIVITY_LINKMODE = @"SELECT tracking_activity_itemID FROM j_tracking_activities_items TAI, t_tracking T WHERE TAI.trackingID = T.trackingID AND T.learning_projectID = @learning_projectID AND T.navigation_modeID = 'Link' AND TAI.ref_activityID = @ref_activityID AND T.link_from = @link_from AND TAI.subactivity_key = @subactivity_key";
        /// <summary>
        /// Same shape as SELECT_TRACKINGACTIVITY_VIEW with the mode fixed to 'Link'. The link_from
        /// column read here becomes TrackingActivityLink.LinkFrom.
        /// </summary>
        private const string SELECT_TRACKING_VIEW_LINKMODE = @"SELECT t.learning_projectID, T.link_from, A.ref_activityID, A.activity_typeID FROM t_ref_activities AS A, t_tracking T, j_tracking_activities_items J, t_tracking_working_sessions TWS WHERE T.trackingID = J.trackingID AND J.ref_activityID = A.ref_activityID AND J.tracking_activity_itemID = TWS.tracking_activity_itemID AND TWS.tracking_working_sessionID = @track AND T.navigation_modeID = 'Link'";

        private const string SELECT_SUBACTIVITIES_OF_SEQUENCE_IN_LEVEL = @"SELECT TAI.ref_activityID, A.activity_items_count, I.total_tries_count, I.number_of_subactivity_completion, I.items_done, I.items_correct, I.complete, C.cellID FROM t_tracking T, j_tracking_cells C, j_tracking_activities_items TAI, t_ref_activities A, t_tracking_subactivities_items I, t_course_items CI, j_cell_activities CA, j_sequence_collections_levels SC, j_users_actors UA, j_learning_projects_pupils LPP, j_learning_paths_learning_projects LPLP WHERE C.trackingID = T.trackingID AND T.trackingID = TAI.trackingID AND TAI.ref_activityID = A.ref_activityID AND C.cellID = CI.itemID AND C.cellID = CA.cellID AND CA.ref_activityID = A.ref_activityID AND TAI.tracking_activity_itemID = I.tracking_activity_itemID AND C.sequenceID = @sequenceID AND C.learning_pathID = SC.sequence_collectionID AND SC.learning_levelID = @levelID AND SC.sequence_collectionID = LPLP.sequence_collectionID AND LPLP.learning_project_pupilID = LPP.learning_project_pupilID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.actorID = 'Pupil' AND UA.userID = @userID ORDER BY CI.left_side, CA.activity_index, I.ref_subactivityID";

        /// <summary>
        /// Returns candidate items for one project, activity and navigation mode. subactivity_key
        /// is returned rather than filtered, so that VerifyDataViewForTrackingActivityItemId can
        /// match it in memory, where a null computed key and an empty column count as equal. Every
        /// non-Guided lookup of an existing item goes through this query.
        /// </summary>
        private const string SELECT_TRACKING_ID = @"SELECT TAI.tracking_activity_itemID, TAI.subactivity_key FROM j_tracking_activities_items TAI INNER JOIN t_tracking T on TAI.trackingID = T.trackingID WHERE T.learning_projectID = @learningProjectId AND T.navigation_modeID = @navigationModeId AND TAI.ref_activityID = @refActivityId";
        /// <summary>
        /// Returns the activity and project of a working session, restricted to one navigation
        /// mode. GetTrackingActivity uses it for Free and Library mode, so a session from another
        /// mode yields no row.
        /// </summary>
        private const string SELECT_TRACKINGACTIVITY_VIEW = @"SELECT T.learning_projectID, T.link_from, A.ref_activityID, A.activity_typeID FROM t_ref_activities AS A, t_tracking T, j_tracking_activities_items J, t_tracking_working_sessions TWS WHERE T.trackingID = J.trackingID AND J.ref_activityID = A.ref_activityID AND J.tracking_activity_itemID = TWS.tracking_activity_itemID AND TWS.tracking_working_sessionID = @track AND T.navigation_modeID = @navigation_modeID";

        //TRACKING NOTION
        private const string SELECT_TRACKING_NOTION_EXISTS = @"SELECT DISTINCT TN.tracking_notionID FROM t_tracking_notions TN, j_tracking_activities_items TAI, t_tracking T, t_tracking_working_sessions TWS WHERE TN.notionID = @notionID AND TN.notion_typeID = @notion_typeID AND TWS.tracking_working_sessionID = @trackingID AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = TN.learning_projectID"; //we have to test the learning project id since a notion access type could have been added by the free mode

        private const string SELECT_TRACKING_NOTION_NAVIGATION_EXISTS = @"SELECT DISTINCT TN.tracking_notionID FROM t_tracking_notions TN, j_tracking_activities_items TAI, t_tracking T, j_tracking_notion_navigation_modes TNNM, t_tracking_working_sessions TWS WHERE TN.notionID = @notionID AND TN.notion_typeID = @notion_typeID AND TWS.tracking_working_sessionID = @trackingID AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = TN.learning_projectID AND TN.tracking_notionID = TNNM.tracking_notionID AND TNNM.navigation_modeID = @navigation_modeID"; //we have to test the learning project id since a notion access type could have been added by the free mode


        /// <summary>
        /// This insert has no column list, so the values bind to t_tracking_notions columns by
        /// position. The order tracking_notionID, learning_projectID, notion_typeID, last_access,
        /// notionID has to match the table's column order.
        /// </summary>
        private const string INSERT_TRACKING_NOTION = "insert into t_tracking_notions VALUES (@tracking_notionID, @learning_projectID, @notion_typeID, @last_access, @notionID)";
        /// <summary>
        /// Also positional: the tracking notion id first, then the navigation mode name. One
        /// tracking notion can have one such row for each navigation mode in which it was accessed.
        /// </summary>
        private const string INSERT_TRACKING_NOTION_NAVIGATION = "insert into j_tracking_notion_navigation_modes VALUES (@tracking_notionID, @navigation_modeID)";
        /// <summary>
        /// The subquery maps the working session to its learning project, so only notion rows of
        /// that project are touched. Several rows are updated if several share the notion id, type
        /// and project, which is why the caller only rejects a zero count.
        /// </summary>
        private const string UPDATE_TRACKING_NOTION = "UPDATE t_tracking_notions SET last_access = @last_access WHERE notionID = @notionID AND notion_typeID = @notion_typeID AND learning_projectID IN (SELECT T.learning_projectID FROM j_tracking_activities_items TAI, t_tracking T, t_tracking_working_sessions TWS WHERE TWS.tracking_working_sessionID = @trackingID AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID)"; //we have to test the learning project id since a notion access type could have been added by the free mode

        /// <summary>
        /// Returns one row per notion type, with the number of tracked notions across all the
        /// user's learning projects in the discipline. GetAccessedNotionSize turns each row into
        /// one dictionary entry.
        /// </summary>
        private const string SELECT_TRACKING_NOTION_SIZE = "SELECT count(TN.tracking_notionID) items, TN.notion_typeID FROM t_tracking_notions TN, j_users_actors UA, j_learning_projects_pupils LPP WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = TN.learning_projectID GROUP BY TN.notion_typeID";
        /// <summary>
        /// Returns every accessed notion of the type, newest last_access first, with no row limit
        /// in the SQL text. SelectTrackingNotionPaginatedQuery returns it unchanged, and the paged
        /// ExecuteDataView call receives the page number and size.
        /// </summary>
        private const string SELECT_TRACKING_NOTION_TYPE_PAGINATED_SQLCE = "SELECT TN.notionID, TN.last_access FROM t_tracking_notions TN, j_users_actors UA, j_learning_projects_pupils LPP WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = TN.learning_projectID AND TN.notion_typeID = @notion_typeID ORDER BY last_access DESC";
        /// <summary>
        /// [Start] and [End] are text markers, not parameters. SelectTrackingNotionPaginatedQuery
        /// replaces them with Paging.StartSqlItem and Paging.EndSqlItem before the query runs.
        /// ROW_NUMBER numbers the rows starting from the newest last_access, and the outer WHERE
        /// keeps the numbered range.
        /// </summary>
        private const string SELECT_TRACKING_NOTION_TYPE_PAGINATED_SQLSERVER = "SELECT notionID, last_access FROM (SELECT TN.notionID, TN.last_access,ROW_NUMBER() OVER(ORDER BY last_access DESC) AS RowNumber FROM t_tracking_notions TN, j_users_actors UA, j_learning_projects_pupils LPP WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = TN.learning_projectID AND TN.notion_typeID = @notion_typeID ) ORDERED WHERE RowNumber >= [Start] AND RowNumber <= [End]";
        /// <summary>
        /// [Start] and [End] are replaced by Paging.StartSqlItem and Paging.EndSqlItem to form the
        /// LIMIT clause. Rows are ordered newest last_access first before the limit applies.
        /// </summary>
        private const string SELECT_TRACKING_NOTION_TYPE_PAGINATED_MYSQL = "SELECT TN.notionID, TN.last_access FROM t_tracking_notions TN, j_users_actors UA, j_learning_projects_pupils LPP WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = TN.learning_projectID AND TN.notion_typeID = @notion_typeID ORDER BY last_access DESC LIMIT [Start], [End]";

        /// <summary>
        /// Maps a working session to the learning project of its tracking. AddAccessedNotion uses
        /// it to fill learning_projectID on a new tracking notion.
        /// </summary>
        private const string SELECT_LEARNING_PROJECT_FROM_TRACKINGID = "SELECT T.learning_projectID FROM t_tracking T, j_tracking_activities_items TAI, t_tracking_working_sessions TWS WHERE TAI.tracking_activity_itemID = TWS.tracking_activity_itemID AND TWS.tracking_working_sessionID = @trackingID AND TAI.trackingID = T.trackingID";

        // Session-related queries
        private const string SELECT_TRACKING_ACTIVITY_ITEMID_FROM_WST_AND_SUBACT = @"SELECT TSI.tracking_activity_itemID, TSI.tracking_subactivity_itemID FROM t_tracking_subactivities_items TSI, t_tracking_working_sessions TWS WHERE TWS.tracking_working_sessionID = @tracking_working_sessionID AND TWS.tracking_activity_itemID = TSI.tracking_activity_itemID AND TSI.ref_subactivityID = @ref_subactivityID";

        /// <summary>
        /// Reads the activity item of a working session without needing a subactivity row.
        /// SaveTrackingSubActivity falls back to it when a subactivity has never been stored for
        /// that item.
        /// </summary>
        private const string SELECT_TRACKING_ACTIVITY_ITEMID_FROM_WST = @"SELECT TWS.tracking_activity_itemID FROM t_tracking_working_sessions TWS WHERE TWS.tracking_working_sessionID = @tracking_working_sessionID";

        /// <summary>
        /// COUNT of a column counts only non-NULL values, so a row counts as present when its
        /// current_tries_count is set. SaveTrackingSubActivity always binds that column, and a
        /// count above zero makes it choose the UPDATE.
        /// </summary>
        private const string SELECT_SUBACTIVITY_WORKING_SESSION_EXISTS = @"SELECT COUNT(current_tries_count) nb FROM t_tracking_subactivities_working_sessions WHERE tracking_subactivity_itemID = @tracking_subactivity_itemID AND tracking_working_sessionID = @tracking_working_sessionID";
        /// <summary>
        /// Holds the per-session state of a subactivity: the tries made in this working session and
        /// the serialized PresentationData. There is one row per subactivity item and working
        /// session pair.
        /// </summary>
        private const string INSERT_SUBACTIVITY_WORKING_SESSION = @"INSERT INTO t_tracking_subactivities_working_sessions(tracking_subactivity_itemID, tracking_working_sessionID, current_tries_count, xml_container) VALUES (@tracking_subactivity_itemID, @tracking_working_sessionID, @current_tries_count, @xml_container)";
        /// <summary>
        /// Overwrites both per-session columns together, so saving with null presentation data also
        /// clears the stored container.
        /// </summary>
        private const string UPDATE_SUBACTIVITY_WORKING_SESSION = @"UPDATE t_tracking_subactivities_working_sessions SET current_tries_count = @current_tries_count, xml_container = @xml_container WHERE tracking_subactivity_itemID = @tracking_subactivity_itemID AND tracking_working_sessionID = @tracking_working_sessionID";

        #endregion

        #region SQLQueries

        private static string SelectSubActivityWorkingSessionExistsQuery() => SELECT_SUBACTIVITY_WORKING_SESSION_EXISTS;

        /// <summary>
        /// true selects the INSERT and false the UPDATE; SaveTrackingSubActivity decides between
        /// them with SubActivityWorkingSessionExists.
        /// </summary>
        private static string SaveSubActivityWorkingSessionQuery(bool add) => add ? INSERT_SUBACTIVITY_WORKING_SESSION : UPDATE_SUBACTIVITY_WORKING_SESSION;

        private static string SelectTrackingActivityItemIdFromWSTAndSubActivityQuery(bool hasSubActivity) => hasSubActivity ? SELECT_TRACKING_ACTIVITY_ITEMID_FROM_WST_AND_SUBACT : SELECT_TRACKING_ACTIVITY_ITEMID_FROM_WST;

        private static string SelectLearningProjectFromTrackingIdquery() => SELECT_LEARNING_PROJECT_FROM_TRACKINGID;

        /// <summary>
        /// Builds the SQL for accessed notions. With getSize it returns the per-type count query;
        /// otherwise it returns the paged list for the current DatabaseType. Example: on MySql, the
        /// [Start] and [End] markers are replaced by the two strings Paging computes from
        /// pageNumber and pageSize. SqlCE gets its text unchanged, and a database type not listed
        /// gets null.
        /// </summary>
        private static string SelectTrackingNotionPaginatedQuery(bool getSize, int pageNumber, int pageSize)
        {
            if (getSize)
            {
                return SELECT_TRACKING_NOTION_SIZE;
            }

            // Paging turns the page number and size into the text values substituted for the
            // [Start] and [End] markers below.
            var paging = new Paging(DatabaseType, pageNumber, pageSize);

            switch (DatabaseType)
            {
                case Core.DataType.SelvivikDatabaseType.SqlCE:
                    return SELECT_TRACKING_NOTION_TYPE_PAGINATED_SQLCE;
                case Core.DataType.SelvivikDatabaseType.MySql:
                    return SELECT_TRACKING_NOTION_TYPE_PAGINATED_MYSQL.Replace("[Start]", paging.StartSqlItem).Replace("[End]", paging.EndSqlItem);
                case Core.DataType.SelvivikDatabaseType.SqlServer:
                    return SELECT_TRACKING_NOTION_TYPE_PAGINATED_SQLSERVER.Replace("[Start]", paging.StartSqlItem).Replace("[End]", paging.EndSqlItem);
                default:
                    return null;
            }
        }

        private static string UpdateTrackingNotionQuery() => UPDATE_TRACKING_NOTION;

        private static string InsertTrackingNotionNavigationQuery() => INSERT_TRACKING_NOTION_NAVIGATION;

        private static string InsertTrackingNotionQuery() => INSERT_TRACKING_NOTION;

        /// <summary>
        /// The tracking notion for navigation
        /// </summary>
        /// <returns>select query</returns>
        private static string SelectTrackingNotionNavigationExistsQuery() => SELECT_TRACKING_NOTION_NAVIGATION_EXISTS;

        /// <summary>
        /// The tracking notion query
        /// </summary>
        /// <returns>select query</returns>
        private static string SelectTrackingNotionExistsQuery() => SELECT_TRACKING_NOTION_EXISTS;

        /// <summary>
        /// The has tracking query
        /// </summary>
        /// <returns>select tracking query</returns>
        private static string SelectHasTrackingQuery() => SELECT_HAS_TRACKING;

        /// <summary>
        /// Builds the select view linkmode query.
        /// </summary>
        /// <returns>The SelectTrackingViewLinkmode query</returns>
        private static string SelectTrackingViewLinkModeQuery() => SELECT_TRACKING_VIEW_LINKMODE;

        /// <summary>
        /// Builds the select tracking item LinkMode query.
        /// </summary>
        /// <returns>The SelectTrackingActivityLinkMode query</returns>
        private static string SelectTrackingActivityLinkModeQuery() => SELECT_TRACKING_ACTIVITY_LINKMODE;

        /// <summary>
        /// Builds the delete all query.
        /// </summary>
        /// <returns>The delete all query</returns>
        private static string[] DeleteAllQuery()
        {
            // The eight delete statements are joined with '|' and then split back. This yields an
            // array in DELETE_ALL01 to DELETE_ALL08 order, and it holds only while none of the
            // statements contains '|'.
            var sbQuery = new StringBuilder();

            sbQuery.Append(DELETE_ALL01);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL02);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL03);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL04);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL05);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL06);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL07);
            sbQuery.Append("|");
            sbQuery.Append(DELETE_ALL08);

            var query = sbQuery.ToString();
            // Split returns eight strings. RemovePermanentlyAllTracking runs them in array order,
            // so production rows go first and t_tracking goes last.
            return query.Split('|');
        }

        /// <summary>
        /// Builds the select with sub activity id query.
        /// </summary>
        /// <returns>The select with activity id query</returns>
        private static string SelectWithSubActivityIdQuery() => SELECT_WITH_SUBACTIVITYID;

        /// <summary>
        /// Builds the select sub activityies query.
        /// </summary>
        /// <returns>The select sub activityes query</returns>
        private static string SelectSubActivitiesQuery() => SELECT_TRACKING_SUBACTIVITIES;

        /// <summary>
        /// Builds the select tracking item query.
        /// </summary>
        /// <returns>The select tracking item query</returns>
        private static string SelectTrackingItemQuery() => SELECT_TRACKING_ITEM;

        /// <summary>
        /// Builds the select tracking activity query.
        /// </summary>
        /// <returns>The select obtracking activity query</returns>
        private static string SelectTrackingActivityQuery() => SELECT_TRACKING_ACTIVITY;

        /// <summary>
        /// Builds the select tracking data guided mode query.
        /// </summary>
        /// <returns>The select tracking data guided mode query</returns>
        private static string SelectTrackingDataGuidedModeQuery() => SELECT_TRACKING_DATA_GUIDEDMODE;

        /// <summary>
        /// Builds the select sub activityies of sequence query.
        /// </summary>
        /// <returns>The select sub activityies of sequence query</returns>
        private static string SelectSubActivitiesOfSequenceQuery() => SELECT_SUBACTIVITIES_OF_SEQUENCE;

        /// <summary>
        /// Builds the select sub activityies of sequence in Level query.
        /// </summary>
        /// <returns>The select sub activityies of sequence in level query</returns>
        private static string SelectSubActivitiesOfSequenceInLevelQuery() => SELECT_SUBACTIVITIES_OF_SEQUENCE_IN_LEVEL;

        /// <summary>
        /// Builds the select current user production query.
        /// </summary>
        /// <returns>The select current user production query</returns>
        private static string SelectCurrentUserProductionQuery() => SELECT_CURRENT_USER_PRODUCTION;

        private static string SelectCurrentUserProductionSubActivityQuery() => SELECT_CURRENT_USER_PRODUCTION_SUB;


        /// <summary>
        /// Builds the insert query.
        /// </summary>
        /// <returns>The insert query</returns>
        private static string InsertTrackingQuery() => INSERT_TRACKING;

        /// <summary>
        /// Builds the insert tracking cell query.
        /// </summary>
        /// <returns>The insert tracking cell query</returns>
        private static string InsertTrackingCellQuery() => INSERT_TRACKING_CELL;

        /// <summary>
        /// Builds the insert tracking item query.
        /// </summary>
        /// <returns>The insert tracking item query</returns>
        private static string InsertTrackingItemQuery() => INSERT_TRACKING_ITEM;

        /// <summary>
        /// Builds the insert tracking SubActivity item query.
        /// </summary>
        /// <returns>The insert tracking sub activity item query</returns>
        private static string InsertTrackingSubActivityItemQuery() => INSERT_TRACKING_SUBACTIVITY_ITEM;

        /// <summary>
        /// Builds the update tracking SubActivity item query.
        /// </summary>
        /// <returns>The update tracking sub activity item query</returns>
        private static string UpdateTrackingSubActivityItemQuery() => UPDATE_TRACKING_SUBACTIVITY_ITEM;

        /// <summary>
        /// Builds the insert production query.
        /// </summary>
        /// <returns>The insert production query</returns>
        private static string InsertProductionQuery() => INSERT_PRODUCTION;

        /// <summary>
        /// Builds the select navigation mode query.
        /// </summary>
        /// <returns>The select Navigation Mode query</returns>
        private static string SelectNavigationModeQuery() => SELECT_NAVIGATION_MODE;

        /// <summary>
        /// Used for every non-Guided item lookup. The mode is a parameter here, whereas the Guided
        /// query fixes 'Guided' and adds the path, sequence and cell filter.
        /// </summary>
        private static string SelectTrackingIdQuery() => SELECT_TRACKING_ID;

        /// <summary>
        /// The select tracking activity view query
        /// </summary>
        /// <returns>The select tracking activity view query</returns>
        private static string SelectTrackingActivityViewQuery() => SELECT_TRACKINGACTIVITY_VIEW;



        #endregion

        #region CommonMethod

        /// <summary>
        /// Verify that the data row is a valid match with the received subactivities. 
        /// </summary>
        /// <param name="dr">the data row </param>
        /// <param name="subActivityIds">the list of subactivityid</param>
        /// <returns>a valid tracking ActivityItemId if he found, else null</returns>
        internal SelvivikId VerifyDataRowForTrackingActivityItemId(DataRow dr, Collection<int> subActivityIds)
        {
            SelvivikId trackingActivityItemId = null;

            if (dr != null)
            {
                // The key is recomputed from the ids for each row checked. For example, {3, 7}
                // gives the key of the text "37", and an empty or null collection gives null.
                var activitySubKey = GetHashedsubActivityIds(subActivityIds);

                // A null key matches only a row whose subactivity_key is empty. A DBNull column
                // reads as an empty string through ToString, so a NULL key in the database matches
                // as well.
                if ((activitySubKey == null) && String.IsNullOrEmpty(dr["subactivity_key"].ToString()))
                {
                    trackingActivityItemId = new SelvivikId(dr["tracking_activity_itemID"].ToString());
                }
                else if (String.Compare(GetHashedsubActivityIds(subActivityIds), dr["subactivity_key"].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Reached when the stored key equals the computed one, ignoring case. A null
                    // computed key against a non-empty column compares unequal, so an activity
                    // started without subactivities never reuses an item created with
                    // subactivities, nor the other way round.
                    trackingActivityItemId = new SelvivikId(dr["tracking_activity_itemID"].ToString());
                }
            }
            return trackingActivityItemId;
        }

        /// <summary>
        /// Returns the tracking ActivityItemId of the first row of the view that
        /// VerifyDataRowForTrackingActivityItemId accepts.
        /// </summary>
        /// <param name="dv">the data view</param>
        /// <param name="subActivityIds">the list of subactivityid</param>
        /// <returns>a valid tracking ActivityItemId if he found, else null</returns>
        private SelvivikId VerifyDataViewForTrackingActivityItemId(DataView dv, Collection<int> subActivityIds)
        {
            // Rows are checked in table order, and the first accepted row wins. A null view or a
            // view without rows gives null, which the Create methods read as "create a new item".
            if (dv != null && dv.Table != null && dv.Table.Rows != null)
            {
                foreach (DataRow dr in dv.Table.Rows)
                {
                    var trackingActivityItemId = VerifyDataRowForTrackingActivityItemId(dr, subActivityIds);
                    if (trackingActivityItemId != null)
                    {
                        return trackingActivityItemId;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Return the tracking activity item id, with respect of subactivityIds if any
        /// </summary>
        /// <param name="learningProjectId">the learning project pupil id</param>
        /// <param name="learningPathId">learning path</param>
        /// <param name="sequenceId">the sequence id</param>
        /// <param name="cellId">The cell id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the subactivity</param>
        /// <returns>SelvivikId or null</returns>
        internal SelvivikId GetTrackingActivityItemIdGuidedMode(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId, Collection<int> subActivityIds)
        {
            DbConnection cnx = null;
            SelvivikId trackingActivityItemId = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of GetTrackingActivityItemIdGuidedMode");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingActivityQuery()))
                { 
                    cmd.Parameters.Add(BuildSqlParameter("lpath", DbType.String, learningPathId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("cell", DbType.String, cellId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("proj", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("act", DbType.String, activityId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(cmd);
                    // The SQL filters by path, sequence, cell, project, 'Guided' mode and
                    // activity; the subactivity key is checked afterwards in memory. Several items
                    // for the same activity and cell can therefore coexist, one for each distinct
                    // subactivity set.
                    trackingActivityItemId = VerifyDataViewForTrackingActivityItemId(dv, subActivityIds);
                }
                return trackingActivityItemId;
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The DataAccess exception family is rethrown unchanged, so callers can tell
                // record-not-found, transaction and connection failures apart. Only exceptions
                // outside that family reach the last catch, which wraps them with the original as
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in GetTrackingActivityItemIdGuidedMode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetTrackingActivityItemIdGuidedMode");
                // Runs whether the lookup returned or threw, so the connection opened above is
                // handed back on both paths.
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Get a trackingActivityItemId for LinkMode from learningprojectId, TrackingActivityLinkFrom and ActivityId 
        /// </summary>
        /// <param name="learningProjectId">The project id</param>
        /// <param name="trackingActivityLinkFrom">the previous link</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the subactivity</param>
        /// <returns>SelvivikId or null</returns>
        internal SelvivikId GetTrackingActivityItemIdLinkMode(SelvivikId learningProjectId, SelvivikId trackingActivityLinkFrom, SelvivikId activityId, Collection<int> subActivityIds)
        {
            DbConnection cnx = null;
            SelvivikId trackingActivityItemId = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetTrackingActivityId in Link Mode");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingActivityLinkModeQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learning_projectID", DbType.String, learningProjectId.ToString()));
                    // link_from narrows the match to items whose tracking was created from the
                    // given previous tracking activity item.
                    cmd.Parameters.Add(BuildSqlParameter("link_from", DbType.String, trackingActivityLinkFrom.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("ref_activityID", DbType.String, activityId.ToString()));
                    // Unlike the Guided and generic lookups, the subactivity key is matched in SQL
                    // here, so the stored column must hold exactly the computed key.
                    cmd.Parameters.Add(BuildSqlParameter("subactivity_key", DbType.String, GetHashedsubActivityIds(subActivityIds)));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                    {
                        // When nothing matches, the id stays null and null is returned; no
                        // exception is thrown.
                        trackingActivityItemId = new SelvivikId(dr["tracking_activity_itemID"].ToString());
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
                throw new DataAccessException("Unexpected error in DaActivity.GetTrackingActivityId in Link Mode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingActivityId in Link Mode");
                CloseDBConnection(cnx);
            }

            return trackingActivityItemId;
        }

        /// <summary>
        /// Get a trackingActivityItemId for Library Mode from learningprojectId and ActivityId 
        /// </summary>
        /// <param name="learningProjectId">The project id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the subactivity</param>
        /// <returns>SelvivikId or null</returns>
        internal SelvivikId GetTrackingActivityIdLibraryMode(SelvivikId learningProjectId, SelvivikId activityId, Collection<int> subActivityIds)
        {
            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetTrackingActivityIdForLibraryMode");

                // Delegates to the generic lookup with NavigationMode.Library. There is no general
                // catch because GetTrackingActivityItemId already wraps foreign exceptions in
                // DataAccessException.
                return GetTrackingActivityItemId(NavigationMode.Library, learningProjectId, activityId, subActivityIds);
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
        }

        /// <summary>
        /// This method gives me a Sha1 generated KeyString parameters of the subActivityIds,
        /// a subactivityId empty is a string Empty using the same order of the SP.
        /// </summary>
        /// <param name="subActivityIds">a collection of subactivityIds (empty if no subactitiy)</param>
        /// <returns>A key string in base64</returns>
        private static string GetHashedsubActivityIds(Collection<int> subActivityIds)
        {
            string keyString = null;

            try
            {
                // Null or empty input leaves keyString null, which is the value stored and matched
                // for activities without subactivities.
                if (subActivityIds != null && subActivityIds.Count > 0)
                {
                    var subActivityIdsString = new StringBuilder();
                    for (var i = 0; i < subActivityIds.Count; i++)
                    {
                        // Ids are concatenated in collection order with invariant culture and no
                        // separator. {3, 7} becomes "37" and {7, 3} becomes "73", so callers must
                        // pass the ids in the same order every time to get the same key.
                        subActivityIdsString.Append(subActivityIds[i].ToString(CultureInfo.InvariantCulture));
                    }

                    // Get the UTF8 bytes from this string
                    var encodedBytes = UTF8Encoding.UTF8.GetBytes(subActivityIdsString.ToString());

                    HashAlgorithm hasher = null;
                    // A SHA-1 digest is 20 bytes whatever the input length, and its Base64 form,
                    // computed next, is 28 characters.
                    hasher = new SHA1Managed();

                    // Calculate the checksum
                    var hashValue = hasher.ComputeHash(encodedBytes);

                    // Create a string for display
                    keyString = Convert.ToBase64String(hashValue);

                    if (keyString.Length > 72)
                    {
                        keyString = keyString.Substring(0, 72);
                    }
                }
            }
            catch (Exception ex)
            {
                // A hashing failure is only logged. The method then returns null, the same key as
                // for an activity without subactivities.
                LogDAFactory.Current.Error("Unable to generate the Hashed Sub Activity Id Key. ", ex);
            }

            return keyString;
        }

        /// <summary>
        /// Check if a user and the discipline have tracking for a certain navigation mode
        /// </summary>
        /// <param name="userId">the user id</param>
        /// <param name="disciplineId">the discipline id</param>
        /// <param name="navigationMode">the navigation mode</param>
        /// <returns>true if we have tracking defined else false</returns>
        private bool HasTracking(SelvivikId userId, SelvivikId disciplineId, NavigationMode navigationMode)
        {
            bool hasTracking = false;
            LogDAFactory.Current.Debug("Entering Private HasTracking");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectHasTrackingQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("userId", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineId", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, navigationMode.ToString()));

                    // Any count above zero from SELECT_HAS_TRACKING means at least one tracking of
                    // this mode exists for the user and discipline.
                    if (ExecuteScalar(cmd) > 0)
                    {
                        hasTracking = true;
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
                throw new DataAccessException("Error while checking if user " + userId.ToString() + " and discipline " + disciplineId.ToString() + " have tracking in " + navigationMode.ToString() + " Tracking.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of Private HasTracking");
                CloseDBConnection(cnx);
            }

            return hasTracking;
        }

        /// <summary>
        /// Build a base of tracking for Guided , LibraryMode and FreeMode
        /// </summary>
        /// <param name="cnx">An open connections</param>
        /// <param name="navigationMode">The navigation mode</param>
        /// <param name="learningProjectId">The learning Project Id</param>
        /// <param name="linkFrom">Previous TrackingActivityItemId if LinkMode, else null</param>
        /// <returns>SelvivikId trackingId</returns>
        private SelvivikId CreateBaseTracking(ref DbConnection cnx, NavigationMode navigationMode, SelvivikId learningProjectId, SelvivikId linkFrom)
        {
            SelvivikId trackingId;

            try
            {
                // Opens a new connection and stores it in the caller's variable through ref. The
                // caller's finally then closes this connection, and the caller's follow-up inserts
                // run on it.
                cnx = SelectAndOpenConnection();

                // Tracking ids are fresh GUID strings, so each call creates a distinct t_tracking
                // row.
                trackingId = new SelvivikId(Guid.NewGuid().ToString());

                using (var cmd = DefineQuery(cnx, InsertTrackingQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, trackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("proj", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("nav", DbType.String, navigationMode.ToString()));
                    // The creation time is taken as UTC through TzDateTime for the current time
                    // zone.
                    cmd.Parameters.Add(BuildSqlParameter("date", DbType.DateTime, TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc));

                    // A null linkFrom, or one whose text is empty, is stored as a null link_from.
                    // Only Link mode passes a real value.
                    if (linkFrom != null && !String.IsNullOrEmpty(linkFrom.ToString()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("link", DbType.String, linkFrom.ToString()));
                    }
                    else
                    {
                        cmd.Parameters.Add(BuildSqlParameter("link", DbType.String, null));
                    }

                    LogDAFactory.Current.Debug("Executing SQL query adding a new tracking object");
                    // The insert must affect exactly one row. Any other count throws a
                    // DataAccessException, which the catch below passes on unchanged.
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Error while adding a new tracking. Query failed : " + InsertTrackingQuery());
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
                throw new DataAccessException("Error while creating a new activity tracking in CreateBaseTracking", ex);
            }

            // No finally closes the connection here; the caller owns it through the ref parameter
            // and closes it.
            return trackingId;
        }

        /// <summary>
        /// Build a base of tracking for Guided , LibraryMode and FreeMode
        /// </summary>
        /// <param name="cnx">An open connections</param>
        /// <param name="internalTrackingId">The trackingId</param>
        /// <param name="activityId">The activityId</param>
        /// <param name="subActivityIds">The subActivityIds (if Guided)</param>
        /// <returns>SelvivikId trackingActivityItemId</returns>
        private SelvivikId CreateBaseTrackingActivityItem(ref DbConnection cnx, SelvivikId internalTrackingId, SelvivikId activityId, Collection<int> subActivityIds)
        {
            SelvivikId trackingActivityItemId;
            try
            {
                // Item ids are fresh GUID strings as well, one per created item.
                trackingActivityItemId = new SelvivikId(Guid.NewGuid().ToString());

                // Runs on the connection passed in, normally the one CreateBaseTracking just
                // opened, after the parent t_tracking row exists.
                using (var cmd = DefineQuery(cnx, InsertTrackingItemQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("item", DbType.String, trackingActivityItemId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, internalTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("act", DbType.String, activityId.ToString()));
                    // Stores the same key that the lookups recompute, or null when there are no
                    // subactivities.
                    cmd.Parameters.Add(BuildSqlParameter("subKey", DbType.String, GetHashedsubActivityIds(subActivityIds)));

                    LogDAFactory.Current.Debug("Executing SQL query adding a new tracking item object");
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Error while adding a new tracking item . Query failed : " + InsertTrackingItemQuery());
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
                throw new DataAccessException("Error while creating a new activity tracking in CreateBaseTrackingActivityItem", ex);
            }

            return trackingActivityItemId;
        }

        /// <summary>
        /// Return the tracking activity view (activityInstance, varLogKey and activityParameters)
        /// </summary>
        /// <param name="navigationMode">the navigationMode</param>
        /// <param name="workingSessionTrackingId">the trackingId </param>
        /// <returns>TrackingActivity</returns>
        private TrackingActivity GetTrackingActivity(NavigationMode navigationMode, SelvivikId workingSessionTrackingId)
        {
            LogDAFactory.Current.Debug("Entering GetTrackingActivity");
            TrackingActivity activity = null;
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                using (var cmd = DefineQuery(cnx, SelectTrackingActivityViewQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, navigationMode.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);

                    // A row is turned into the view. ActivityType uses Enum.Parse, which is
                    // case-sensitive and throws on an unknown type name; that exception ends in
                    // the general catch as a DataAccessException.
                    if (dr != null)
                    {
                        activity = new TrackingActivity
                        {
                            ActivityInstanceId = new SelvivikId(dr["ref_activityID"].ToString()),
                            ActivityType = (ActivityType)Enum.Parse(typeof(ActivityType), dr["activity_typeID"].ToString()),
                            LearningProjectId = new SelvivikId(dr["learning_projectID"].ToString()),
                            NavigationMode = navigationMode,
                            ActivityParameters = GetActivityParameters(workingSessionTrackingId)
                        };

                        return activity;
                    }

                    // No row means the working session is unknown or belongs to another mode. This
                    // throws a plain DataAccessException, unlike the Guided reader, which throws
                    // DataAccessRecordNotFoundException.
                    throw new DataAccessException("Unable to find the trackingId " + workingSessionTrackingId.ToString() + " in the Database.");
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
            catch (CacheException ex)
            {
                throw new DataAccessException("Unable to get the ActivityParameters from the cache.", ex);
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error in GetTrackingActivity", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetTrackingActivity");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Get a trackingActivityItemId from learningprojectId and ActivityId 
        /// </summary>
        /// <param name="navigationMode">The navigation Mode</param>
        /// <param name="learningProjectId">The project id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the subactivity</param>
        /// <returns>SelvivikId or null</returns>
        private SelvivikId GetTrackingActivityItemId(NavigationMode navigationMode, SelvivikId learningProjectId, SelvivikId activityId, Collection<int> subActivityIds)
        {

            DbConnection cnx = null;
            SelvivikId trackingActivityItemId = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of GetTrackingActivityItemId");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingIdQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learningProjectId", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("refActivityId", DbType.String, activityId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("navigationModeId", DbType.String, navigationMode.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(cmd);

                    // Uses the same in-memory key rule as the Guided lookup. The Free, Library and
                    // Link Create methods rely on this result to decide between reusing an item
                    // and creating one.
                    trackingActivityItemId = VerifyDataViewForTrackingActivityItemId(dv, subActivityIds);
                }
                return trackingActivityItemId;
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
                throw new DataAccessException("Error in GetTrackingActivityItemId", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetTrackingActivityItemId");
                CloseDBConnection(cnx);
            }
        }
        #endregion

        #region IDaActivity implementation

        /// <summary>
        /// Indicates if a tracking activity exists in GuidedMode
        /// </summary>
        /// <param name="learningProjectId">the learning project id</param>
        /// <param name="learningPathId">the learning path id</param>
        /// <param name="sequenceId">the sequence id</param>
        /// <param name="cellId">the cell Id</param>
        /// <param name="activityId">The activity Id</param>
        /// <param name="subActivityIds">The collection of subActivityIds</param>
        /// <returns>true if a tracking activity exists</returns>
        bool IDaActivity.TrackingActivityExistsGuidedMode(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId, Collection<int> subActivityIds)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.TrackingActivityExistsGuidedMode");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingActivityQuery()))
                { 
                    cmd.Parameters.Add(BuildSqlParameter("lpath", DbType.String, learningPathId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("cell", DbType.String, cellId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("proj", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("act", DbType.String, activityId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("subKey", DbType.String, GetHashedsubActivityIds(subActivityIds)));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(cmd);

                    // True when any candidate row has the computed subactivity key. This is the
                    // same in-memory check as GetTrackingActivityItemIdGuidedMode, run on this
                    // method's own connection.
                    return VerifyDataViewForTrackingActivityItemId(dv, subActivityIds) != null;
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
                throw new DataAccessException("Error in DaActivity.TrackingActivityExistsGuidedMode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.TrackingActivityExistsGuidedMode");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Create a tracking activity in GuidedMode
        /// </summary>
        /// <param name="learningProjectId">The Learning Project id</param>
        /// <param name="learningPathId">the learning path id</param>
        /// <param name="sequenceId">the sequence id</param>
        /// <param name="cellId">the cell id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the sub activityIds</param>
        /// <param name="typeOfActivity">the type of Activity</param>
        /// <param name="activityParameters">the current parameters of learningProject</param>
        /// <returns>The working Session Tracking Id</returns>
        SelvivikId IDaActivity.CreateTrackingActivityGuidedMode(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.CreateTrackingActivityGuidedMode");
            DbConnection cnx = null;
            SelvivikId workingSessionTrackingId;

            try
            {
                cnx = SelectAndOpenConnection();

                // For the three activity types handled there, a referential activity row is
                // created first when it is missing, so the tracking item can point at it.
                CheckSpecificActivities(typeOfActivity, activityId);

                // The lookup opens and closes its own connection; cnx is not used by it.
                var trackingActivityItemId = GetTrackingActivityItemIdGuidedMode(learningProjectId, learningPathId, sequenceId, cellId, activityId, subActivityIds);

                // A null or empty id means no item matches this cell and subactivity set. In that
                // case a tracking, its cell and its item are created in that order, because each
                // child row references the trackingID created before it.
                if (trackingActivityItemId == null || String.IsNullOrEmpty(trackingActivityItemId.ToString()))
                {
                    // Replaces cnx with the connection CreateBaseTracking opens; the cell insert
                    // and the item insert below run on it.
                    var trackingId = CreateBaseTracking(ref cnx, NavigationMode.Guided, learningProjectId, null);

                    using (var cmd = DefineQuery(cnx, InsertTrackingCellQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, trackingId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("path", DbType.String, learningPathId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("cell", DbType.String, cellId.ToString()));

                        LogDAFactory.Current.Debug("Executing SQL query adding a new tracking cell");
                        // Exactly one inserted cell row is expected; anything else aborts before
                        // the item is created.
                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Error while adding a new tracking cell. Query failed : " + InsertTrackingCellQuery());
                        }
                    }
                    trackingActivityItemId = CreateBaseTrackingActivityItem(ref cnx, trackingId, activityId, subActivityIds);
                }

                var woSession = new DaWorkingSession();

                // Reached for both new and reused items. The id returned by DaWorkingSession.Add
                // is what later reads and saves pass in to reach this item.
                workingSessionTrackingId = woSession.Add(trackingActivityItemId, activityParameters);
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
                throw new DataAccessException("Error while creating a new activity tracking in Guided Mode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.CreateTrackingActivityGuidedMode");
                CloseDBConnection(cnx);
            }

            return workingSessionTrackingId;
        }

        /// <summary>
        /// This method retrieves and fills in a trackingActivityGuided object corresponding to the specified tracking activity id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Trackin id</param>
        /// <returns>A trackingActivityGuided object if the work has been done successfully, or in case where trackingId does not exist.</returns>
        TrackingActivityGuided IDaActivity.GetTrackingActivityGuidedMode(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetTrackingActivityGuidedMode");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingDataGuidedModeQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        var trackingActivityGuided = new TrackingActivityGuided();
                        trackingActivityGuided.ActivityInstanceId = new SelvivikId(dr["ref_activityID"].ToString());
                        trackingActivityGuided.ActivityType = (ActivityType)Enum.Parse(typeof(ActivityType), dr["activity_typeID"].ToString());
                        trackingActivityGuided.CellId = new SelvivikId(dr["cellID"].ToString());
                        trackingActivityGuided.LearningPathId = new SelvivikId(dr["learning_pathID"].ToString());
                        trackingActivityGuided.LearningProjectId = new SelvivikId(dr["learning_projectID"].ToString());
                        // NavigationMode is parsed from the stored text; an unknown name throws
                        // and is reported by the general catch.
                        trackingActivityGuided.NavigationMode = (NavigationMode)Enum.Parse(typeof(NavigationMode), dr["navigation_modeID"].ToString());
                        trackingActivityGuided.SequenceId = new SelvivikId(dr["sequenceID"].ToString());
                        // ActivityParameters come from the cache rather than the database, keyed
                        // by the working session id.
                        trackingActivityGuided.ActivityParameters = GetActivityParameters(workingSessionTrackingId);

                        return trackingActivityGuided;
                    }

                    // A missing row raises DataAccessRecordNotFoundException, which callers can
                    // tell apart from other data errors.
                    throw new DataAccessRecordNotFoundException("The Guided Mode TrackingID was not found for Working Session trackingId " + workingSessionTrackingId.ToString());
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
                throw new DataAccessException("Error in DaActivity.GetTrackingActivityGuidedMode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingActivityGuidedMode");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns all the trackings of a sequence for a particular learning path and user.
        /// </summary>
        /// <param name="userId">the user Id</param>
        /// <param name="learningPathId">the learning path Id</param>
        /// <param name="sequenceId">the sequence Id</param>
        /// <returns>a collection of trackings that can be empty if there is no tracking for this sequence.</returns>
        TrackingSubActivities IDaActivity.GetTrackingSubActivitiesOfSequence(SelvivikId userId, SelvivikId learningPathId, SelvivikId sequenceId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetTrackingSubActivitiesOfSequence");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectSubActivitiesOfSequenceQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("path", DbType.String, learningPathId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("user", DbType.String, userId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(cmd);

                    // A null or empty view still maps to an empty TrackingSubActivities, so a
                    // sequence without tracking gives an empty result, not an exception.
                    return ExecuteTrackingSubActivitiesMapping(dv);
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
                throw new DataAccessException("Error in DaActivity.GetTrackingSubActivitiesOfSequence", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingSubActivitiesOfSequence");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns all the trackings of a sequence for a particular user and a particular discipline.
        /// </summary>
        /// <param name="userId">the user Id</param>
        /// <param name="levelId">the level Id</param>
        /// <param name="sequenceId">the sequence Id</param>
        /// <returns>a collection of subactivity tracking that can be empty if there is no tracking for this sequence.</returns>
        TrackingSubActivities IDaActivity.GetTrackingSubActivitiesOfSequenceInLevel(SelvivikId userId, SelvivikId levelId, SelvivikId sequenceId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.GetTrackingSubActivitiesOfSequenceInLevel");
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectSubActivitiesOfSequenceInLevelQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("levelID", DbType.String, levelId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectSubActivitiesOfSequenceInLevelQuery");
                    DataView dv = ExecuteDataView(cmd);

                    // Only a null view raises DataAccessRecordNotFoundException; a view without
                    // rows maps to an empty TrackingSubActivities.
                    if (dv != null)
                    {
                        return ExecuteTrackingSubActivitiesMapping(dv);
                    }

                    throw new DataAccessRecordNotFoundException("No TrackingSubActivities was found for this user, this level and this sequence.");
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
                throw new DataAccessException("Error in DaActivity.GetTrackingSubActivitiesOfSequenceInLevel", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingSubActivitiesOfSequenceInLevel");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// Check if a user and the discipline have tracking in Free Mode
        /// </summary>
        /// <param name="userId">the user id</param>
        /// <param name="disciplineId">the discipline id</param>
        /// <returns>true if we have tracking in freeMode defined else false</returns>
        bool IDaActivity.HasFreeModeTracking(SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.HasFreeModeTracking");

            try
            {
                // Free-mode check; HasTracking already wraps its own failures, so the general
                // catch here only sees errors raised outside it.
                return HasTracking(userId, disciplineId, NavigationMode.Free);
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
                throw new DataAccessException("Error in IDaActivity.HasFreeModeTracking", ex);
            }
        }
        /// <summary>
        /// Create a tracking activity in FreeMode
        /// </summary>
        /// <param name="learningProjectId">The Learning Project id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the sub activityIds</param>
        /// <param name="typeOfActivity">the type of Activity</param>
        /// <param name="activityParameters">the current parameters of learningProject (activity suite)</param>
        /// <returns>The working Session Tracking Id</returns>
        SelvivikId IDaActivity.CreateTrackingActivityFreeMode(SelvivikId learningProjectId, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.CreateTrackingActivityLibraryMode");

            DbConnection cnx = null;
            SelvivikId workingSessionTrackingId;

            try
            {
                cnx = SelectAndOpenConnection();

                CheckSpecificActivities(typeOfActivity, activityId);

                // Free mode has no cell row. An item is reused when the project, activity, 'Free'
                // mode and subactivity key all match.
                var trackingActivityItemId = GetTrackingActivityItemId(NavigationMode.Free, learningProjectId, activityId, subActivityIds);

                if (trackingActivityItemId == null || String.IsNullOrEmpty(trackingActivityItemId.ToString()))
                {
                    // A Free-mode tracking carries no link and no cell.
                    var trackingId = CreateBaseTracking(ref cnx, NavigationMode.Free, learningProjectId, null);
                    trackingActivityItemId = CreateBaseTrackingActivityItem(ref cnx, trackingId, activityId, subActivityIds);
                }

                var woSession = new DaWorkingSession();

                // Every call that gets this far calls DaWorkingSession.Add, whether the item was
                // just created or reused.
                workingSessionTrackingId = woSession.Add(trackingActivityItemId, activityParameters);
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
                throw new DataAccessException("Error while creating a new activity tracking in Free mode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.CreateTrackingActivityLibraryMode");
                CloseDBConnection(cnx);
            }

            return workingSessionTrackingId;
        }

        /// <summary>
        /// Return the Tracked Activity Free Mode
        /// </summary>
        /// <param name="workingSessionTrackingId">The Tracking id</param>
        /// <returns>An ActivityInstanceId and the corresponding ActivityType</returns>
        TrackingActivity IDaActivity.GetTrackingActivityFreeMode(SelvivikId workingSessionTrackingId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.GetTrackingActivityFreeMode");

            try
            {
                // Shares GetTrackingActivity with Library mode; only the mode filter differs.
                return GetTrackingActivity(NavigationMode.Free, workingSessionTrackingId);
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
        }

        /// <summary>
        /// Get a tracking activity Id for FreeMode
        /// </summary>
        /// <param name="learningProjectId">The project id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="subActivityIds">the subactivity</param>
        /// <returns>SelvivikId or null</returns>
        SelvivikId IDaActivity.GetTrackingActivityIdFreeMode(SelvivikId learningProjectId, SelvivikId activityId, Collection<int> subActivityIds)
        {
            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetTrackingActivityIdForLibraryMode");

                // Read-only lookup in Free mode; it returns null when no item matches and creates
                // nothing.
                return GetTrackingActivityItemId(NavigationMode.Free, learningProjectId, activityId, subActivityIds);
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
        }

        /// <summary>
        /// Create a tracking activity in LinkMode
        /// </summary>
        /// <param name="learningProjectId">The Learning Project id</param>
        /// <param name="trackingActivityLinkFrom">The previous trackingActivity used for the link</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="typeOfActivity">the type of Activity</param>
        /// <param name="subActivityIds">the sub activityIds</param>
        /// <param name="activityParameters">the current parameters of learningProject (activity suite)</param>
        /// <returns>The working Session Tracking Id</returns>
        SelvivikId IDaActivity.CreateTrackingActivityLinkMode(SelvivikId learningProjectId, SelvivikId trackingActivityLinkFrom, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.CreateTrackingActivityLinkMode");

            DbConnection cnx = null;
            SelvivikId workingSessionTrackingId;

            try
            {
                cnx = SelectAndOpenConnection();

                CheckSpecificActivities(typeOfActivity, activityId);

                // The reuse lookup goes through the generic query with NavigationMode.Link, which
                // does not filter on link_from. An existing Link item for the same project,
                // activity and subactivity key is reused whatever trackingActivityLinkFrom is, and
                // the link value is written only when a new tracking is created.
                var trackingActivityItemId = GetTrackingActivityItemId(NavigationMode.Link, learningProjectId, activityId, subActivityIds);

                if (trackingActivityItemId == null || String.IsNullOrEmpty(trackingActivityItemId.ToString()))
                {
                    // trackingActivityLinkFrom becomes t_tracking.link_from of the new tracking.
                    var trackingId = CreateBaseTracking(ref cnx, NavigationMode.Link, learningProjectId, trackingActivityLinkFrom);
                    trackingActivityItemId = CreateBaseTrackingActivityItem(ref cnx, trackingId, activityId, subActivityIds);
                }

                var woSession = new DaWorkingSession();

                workingSessionTrackingId = woSession.Add(trackingActivityItemId, activityParameters);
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
                throw new DataAccessException("Error while creating a new activity tracking in link mode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.CreateTrackingActivityLinkMode");
                CloseDBConnection(cnx);
            }

            return workingSessionTrackingId;
        }

        /// <summary>
        /// Return a the Tracked Activity LinkMode for the tracking Id
        /// </summary>
        /// <param name="workingSessionTrackingId">The Tracking id</param>
        /// <returns>An ActivityInstanceId with linkFrom and activityType</returns>
        TrackingActivityLink IDaActivity.GetTrackingActivityLinkMode(SelvivikId workingSessionTrackingId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.GetTrackingActivityLinkMode");

            TrackingActivityLink trackingActivityLink = null;
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingViewLinkModeQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);

                    // With no row, trackingActivityLink stays null and null is returned. This
                    // reader does not throw for an unknown working session, unlike the Guided,
                    // Free and Library readers.
                    if (dr != null)
                    {
                        trackingActivityLink = new TrackingActivityLink();
                        trackingActivityLink.ActivityInstanceId = new SelvivikId(dr["ref_activityID"].ToString());
                        trackingActivityLink.ActivityType = (ActivityType)Enum.Parse(typeof(ActivityType), dr["activity_typeID"].ToString());
                        trackingActivityLink.LearningProjectId = new SelvivikId(dr["learning_projectID"].ToString());
                        trackingActivityLink.LinkFrom = new SelvivikId(dr["link_from"].ToString());
                        trackingActivityLink.NavigationMode = NavigationMode.Link;
                        trackingActivityLink.ActivityParameters = GetActivityParameters(workingSessionTrackingId);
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
                throw new DataAccessException("Error in DaActivity.GetTrackingActivityLinkMode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingActivityLinkMode");
                CloseDBConnection(cnx);
            }

            return trackingActivityLink;
        }

        /// <summary>
        /// Create a tracking activity in LibraryMode
        /// </summary>
        /// <param name="learningProjectId">The Learning Project id</param>
        /// <param name="activityId">the activity id</param>
        /// <param name="typeOfActivity">the type of Activity</param>
        /// <param name="subActivityIds">the sub activityIds</param>
        /// <param name="activityParameters">the current parameters of learningProject (activity suite)</param>
        /// <returns>The working Session Tracking Id</returns>
        SelvivikId IDaActivity.CreateTrackingActivityLibraryMode(SelvivikId learningProjectId, SelvivikId activityId, ActivityType typeOfActivity, Collection<int> subActivityIds, ActivityParameters activityParameters)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.CreateTrackingActivityLibraryMode");

            DbConnection cnx = null;
            SelvivikId workingSessionTrackingId;

            try
            {
                cnx = SelectAndOpenConnection();

                CheckSpecificActivities(typeOfActivity, activityId);

                // Same reuse rule as Free mode, applied with NavigationMode.Library.
                var trackingActivityItemId = GetTrackingActivityItemId(NavigationMode.Library, learningProjectId, activityId, subActivityIds);

                if (trackingActivityItemId == null || String.IsNullOrEmpty(trackingActivityItemId.ToString()))
                {
                    var trackingId = CreateBaseTracking(ref cnx, NavigationMode.Library, learningProjectId, null);
                    trackingActivityItemId = CreateBaseTrackingActivityItem(ref cnx, trackingId, activityId, subActivityIds);
                }

                var woSession = new DaWorkingSession();

                workingSessionTrackingId = woSession.Add(trackingActivityItemId, activityParameters);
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
                throw new DataAccessException("Error while creating a new activity tracking in Library Mode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaRefActivity.CreateTrackingActivityLibraryMode");
                CloseDBConnection(cnx);
            }

            return workingSessionTrackingId;
        }

        /// <summary>
        /// Return the Tracked Activity LibraryMode
        /// </summary>
        /// <param name="workingSessionTrackingId">The Tracking id</param>
        /// <returns>An ActivityInstanceId and activityType</returns>
        TrackingActivity IDaActivity.GetTrackingActivityLibraryMode(SelvivikId workingSessionTrackingId)
        {
            LogDAFactory.Current.Debug("Entering IDaActivity.GetTrackingActivityLinkMode");

            try
            {
                // Library counterpart of GetTrackingActivityFreeMode, sharing GetTrackingActivity
                // with it.
                return GetTrackingActivity(NavigationMode.Library, workingSessionTrackingId);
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

        }


        /// <summary>
        /// This method returns an activity identifier from a tracking identifier corresponding to a working session.
        /// </summary>
        /// <param name="workingSessionTrackingId">the working session tracking identifier</param>
        /// <returns>The activity identifier; a DataAccessRecordNotFoundException is thrown if the tracking identifier does not exist.</returns>
        SelvivikId IDaActivity.GetActivityIdFromWorkingSessionTrackingId(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetActivityIdFromworkingSessionTrackingId");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingItemQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        // Only ref_activityID is used, although the query also returns trackingID.
                        return new SelvivikId(dr["ref_activityID"].ToString());
                    }

                    // An unknown working session raises DataAccessRecordNotFoundException instead
                    // of returning null.
                    throw new DataAccessRecordNotFoundException("The workingSessionTrackingId was not found for trackingId " + workingSessionTrackingId.ToString());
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
                throw new DataAccessException("Error in DaActivity.GetActivityIdFromworkingSessionTrackingId", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetActivityIdFromworkingSessionTrackingId");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns the sub activity tracking corresponding to the specified tracking id and to the index of 
        /// sub activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="subActivityId">the sub activity id</param>
        /// <returns>A trackingSubActivity object, or null if none exists.</returns>
        TrackingSubActivity IDaActivity.GetTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetTrackingSubActivity with a Sub ActivityId");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectWithSubActivityIdQuery()))
                {
                    // @trackingId is used twice in the SQL, in the LEFT JOIN condition and in the
                    // WHERE clause, and is bound once.
                    cmd.Parameters.Add(BuildSqlParameter("trackingId", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("subActivityId", DbType.String, subActivityId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        // Mapped with presentation data, so CurrentTriesCount and
                        // CurrentPresentationData come from this session's row. When the session
                        // has no such row, they are 0 and null.
                        return ExecuteMapping(dr, true);
                    }

                    // A subactivity never stored for this session's activity item yields null
                    // rather than an exception.
                    return null;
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
                throw new DataAccessException("Error in DaActivity.GetTrackingSubActivity with a Sub ActivityId", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingSubActivity with a Sub ActivityId");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns the sub activity tracking corresponding to the specified tracking id and to the index of 
        /// sub activity.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="indexOfSubActivity">the index of the sub activity in the list produced by the core</param>
        /// <returns>A trackingSubActivity object, or null if none exists.</returns>
        TrackingSubActivity IDaActivity.GetTrackingSubActivity(SelvivikId workingSessionTrackingId, int indexOfSubActivity)
        {
            try
            {
                // The index becomes the subactivity id as its invariant decimal string. For
                // example, index 2 is looked up as ref_subactivityID "2", the same text
                // SaveTrackingSubActivity stores for that index.
                return ((IDaActivity)this).GetTrackingSubActivity(workingSessionTrackingId, new SelvivikId(indexOfSubActivity.ToString(NumberFormatInfo.InvariantInfo)));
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
                throw new DataAccessException("Error in DaActivity.GetTrackingSubActivity", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingSubActivity");
            }
        }

        /// <summary>
        /// This method returns the collection of sub activity tracking corresponding to the specified tracking id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <returns>A collection of trackingSubActivity object that is empty in the case where there is no tracking for this activity.</returns>
        Collection<TrackingSubActivity> IDaActivity.GetTrackingSubActivities(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetTrackingSubActivities");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectSubActivitiesQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("trackingId", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(cmd);

                    if (dv != null)
                    {
                        // Each row becomes a TrackingSubActivity with presentation data, in the
                        // query's ref_subactivityID order.
                        return ExecuteMapping(dv, true);
                    }

                    return new Collection<TrackingSubActivity>();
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
                throw new DataAccessException("Error in DaActivity.GetTrackingSubActivities", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetTrackingSubActivities");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns a bool value  corresponding to the specified tracking id to see if a subactvity tracking exists for this Id
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="indexOfSubActivity">the index of the sub activity in the list produced by the core</param>
        /// <returns>A boolean (true or false)</returns>
        bool IDaActivity.TrackingSubActivityExists(SelvivikId workingSessionTrackingId, int indexOfSubActivity)
        {
            try
            {
                // Index overload: converts the index to its invariant decimal string and delegates
                // to the SelvivikId version.
                return ((IDaActivity)this).TrackingSubActivityExists(workingSessionTrackingId, new SelvivikId(indexOfSubActivity.ToString(NumberFormatInfo.InvariantInfo)));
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
                throw new DataAccessException("Error in DaActivity.TrackingSubActivityExists", ex);

            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.TrackingSubActivityExists");
            }
        }

        /// <summary>
        /// This method returns a bool value  corresponding to the specified tracking id to see if a subactvity tracking exists for this Id
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="subActivityId">the sub activity id</param>
        /// <returns>A boolean (true or false)</returns>
        bool IDaActivity.TrackingSubActivityExists(SelvivikId workingSessionTrackingId, SelvivikId subActivityId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.TrackingSubActivityExists with a subActivityId");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectWithSubActivityIdQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("trackingId", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("subActivityId", DbType.String, subActivityId.ToString()));

                    LogDAFactory.Current.Debug("Add db execution");
                    var dr = ExecuteDataRow(cmd);

                    // Existence is just the presence of a row from the same query
                    // GetTrackingSubActivity uses; nothing is mapped or deserialized.
                    if (dr != null)
                    {
                        return true;
                    }

                    return false;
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
                throw new DataAccessException("Error in DaActivity.TrackingSubActivityExists", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.TrackingSubActivityExists");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method gives me a trackingActivityItemId from a working session
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <returns>selvivikId </returns>
        private SelvivikId GetTrackingActivityItemId(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;
            SelvivikId trackingActivityItemId = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of GetTrackingActivityItemId.");
                cnx = SelectAndOpenConnection();

                // false picks the query that needs only the working session id, so no subactivity
                // row has to exist.
                using (var cmd = DefineQuery(cnx, SelectTrackingActivityItemIdFromWSTAndSubActivityQuery(false)))
                {
                    cmd.Parameters.Add(BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionTrackingId.ToString()));

                    DataRow dr = ExecuteDataRow(cmd);

                    // Null is returned when the working session is unknown.
                    if (dr != null)
                    {
                        trackingActivityItemId = new SelvivikId(dr["tracking_activity_itemID"].ToString());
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
                throw new DataAccessException("Error in GetTrackingActivityItemId.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetTrackingActivityItemId.");
                CloseDBConnection(cnx);
            }

            return trackingActivityItemId;
        }

        /// <summary>
        /// This method gives me a trackingActivityItemId from a working session in the case of a subactivity
        /// plus get the subactivityid too as an out parameter
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="subActivityId">the subActivityId</param>
        /// <param name="trackingSubActivityItemId">the out parameter for the subactivityid</param>
        /// <returns>selvivikId or null</returns>
        private SelvivikId GetTrackingActivityItemId(SelvivikId workingSessionTrackingId, SelvivikId subActivityId, ref SelvivikId trackingSubActivityItemId)
        {
            DbConnection cnx = null;
            SelvivikId trackingActivityItemId = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of GetTrackingActivityItemId.");
                cnx = SelectAndOpenConnection();

                // true picks the query that also matches ref_subactivityID and returns both the
                // activity item id and the subactivity item id.
                using (var cmd = DefineQuery(cnx, SelectTrackingActivityItemIdFromWSTAndSubActivityQuery(true)))
                {
                    cmd.Parameters.Add(BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("ref_subactivityID", DbType.String, subActivityId.ToString()));

                    DataRow dr = ExecuteDataRow(cmd);

                    // trackingSubActivityItemId is assigned only when a row is found. Otherwise
                    // the caller's value is left as it was, and both callers in this class start
                    // it as null.
                    if (dr != null)
                    {
                        trackingActivityItemId = new SelvivikId(dr["tracking_activity_itemID"].ToString());
                        trackingSubActivityItemId = new SelvivikId(dr["tracking_subactivity_itemID"].ToString());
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
                throw new DataAccessException("Error in GetTrackingActivityItemId.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetTrackingActivityItemId.");
                CloseDBConnection(cnx);
            }

            return trackingActivityItemId;
        }

        /// <summary>
        /// This method gives me the existence or not of a subactivityworking session, so that we can see if we need to update or to insert a row
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="TrackingSubActivityItemId">the Tracking item for subactivity</param>
        /// <returns>a boolean : true if it exists false if not</returns>
        private bool SubActivityWorkingSessionExists(SelvivikId workingSessionTrackingId, SelvivikId TrackingSubActivityItemId)
        {
            DbConnection cnx = null;
            bool exists = false;

            try
            {
                LogDAFactory.Current.Debug("Starting of SubActivityWorkingSessionExists.");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectSubActivityWorkingSessionExistsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("tracking_subactivity_itemID", DbType.String, TrackingSubActivityItemId.ToString()));

                    // Count from SELECT_SUBACTIVITY_WORKING_SESSION_EXISTS; a value above zero
                    // means this subactivity item already has a row for this working session.
                    var nb = ExecuteScalar(cmd);

                    if (nb > 0)
                    {
                        exists = true;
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
                throw new DataAccessException("Error in SubActivityWorkingSessionExists.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of SubActivityWorkingSessionExists.");
                CloseDBConnection(cnx);
            }

            return exists;
        }

        /// <summary>
        /// This method Saves a trackingSubActivity object for a workingsession tracking id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="indexOfSubActivity">the index of the sub activity in the list produced by the core</param>
        /// <param name="subActivity">The sub activity inside all the activity, usually current index and current position in the list of subactivity"/></param>
        void IDaActivity.SaveTrackingSubActivity(SelvivikId workingSessionTrackingId, int indexOfSubActivity, TrackingSubActivity subActivity)
        {
            // Converts the index to its invariant decimal string, so index 0 is saved under
            // ref_subactivityID "0", then delegates to the SelvivikId overload.
            try
            {
                ((IDaActivity)this).SaveTrackingSubActivity(workingSessionTrackingId, new SelvivikId(indexOfSubActivity.ToString(CultureInfo.InvariantCulture)), subActivity);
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
                throw new DataAccessException("Error in SaveTrackingSubActivity.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of SaveTrackingSubActivity.");
            }
        }

        /// <summary>
        /// This method Saves a trackingSubActivity object for a workingsession tracking id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="subActivityId">the subActivityId</param>
        /// <param name="subActivity">The sub activity inside all the activity, usually current index and current position in the list of subactivity"/></param>
        void IDaActivity.SaveTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId, TrackingSubActivity subActivity)
        {
            DbConnection cnx = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.CreateTrackingSubActivity with a SubActivityId.");
                cnx = SelectAndOpenConnection();

                SelvivikId trackingSubActivityItemId = null;

                // First lookup: finds both the activity item and the subactivity item when this
                // subactivity was saved before under the session's activity item.
                var trackingActivityItemId = GetTrackingActivityItemId(workingSessionTrackingId, subActivityId, ref trackingSubActivityItemId);

                // Fallback: a subactivity never saved has no row for the first query, so only the
                // activity item is read, from the working session alone.
                if (trackingActivityItemId == null)
                {
                    trackingActivityItemId = GetTrackingActivityItemId(workingSessionTrackingId);
                }

                // No subactivity item yet, so one is inserted. When no values were supplied, all
                // counters start at zero and Completed is false.
                if (trackingSubActivityItemId == null)
                {
                    // Creation of subActivity with first values.
                    if (subActivity == null)
                    {
                        subActivity = new TrackingSubActivity
                        {
                            Completed = false,
                            CurrentPresentationData = null,
                            CurrentTriesCount = 0,
                            ItemsCorrect = 0,
                            ItemsDone = 0,
                            NumberOfSubActivityCompletion = 0,
                            SubActivityIndex = 0,
                            TotalTriesCount = 0
                        };
                    }

                    // A new GUID for the subactivity item; it is also the key of the per-session
                    // row written below.
                    trackingSubActivityItemId = new SelvivikId(Guid.NewGuid().ToString());

                    using (var cmd = DefineQuery(cnx, InsertTrackingSubActivityItemQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("sub", DbType.String, trackingSubActivityItemId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, trackingActivityItemId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("ref", DbType.String, subActivityId.ToString()));
                        // Counters are bound as Int16, which matches the Convert.ToInt16 used when
                        // ExecuteMapping reads them back.
                        cmd.Parameters.Add(BuildSqlParameter("tot", DbType.Int16, subActivity.TotalTriesCount));
                        // Completed is stored through TrueOrFalse, and ExecuteMapping reads it
                        // back with the string overload of TrueOrFalse.
                        cmd.Parameters.Add(BuildSqlParameter("complete", DbType.Int16, TrueOrFalse(subActivity.Completed)));
                        cmd.Parameters.Add(BuildSqlParameter("corr", DbType.Int16, subActivity.ItemsCorrect));
                        cmd.Parameters.Add(BuildSqlParameter("done", DbType.Int16, subActivity.ItemsDone));
                        cmd.Parameters.Add(BuildSqlParameter("compl", DbType.Int16, subActivity.NumberOfSubActivityCompletion));
                        cmd.Parameters.Add(BuildSqlParameter("date", DbType.DateTime, TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc));

                        LogDAFactory.Current.Debug("Executing SQL query adding a new tracking subactivity item");
                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Error while adding a new tracking subactivity item. Query failed : " + InsertTrackingSubActivityItemQuery());
                        }
                    }
                }
                else if (subActivity != null)
                {
                    // We update the tracking Activity Item with subactivity values if any.
                    using (var cmd = DefineQuery(cnx, UpdateTrackingSubActivityItemQuery()))
                    {
                        // Existing item and values supplied: the cumulative counters are
                        // overwritten. The UPDATE matches on activity item and ref_subactivityID,
                        // and exactly one affected row is required.
                        cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, trackingActivityItemId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("ref", DbType.String, subActivityId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("tot", DbType.Int16, subActivity.TotalTriesCount));
                        cmd.Parameters.Add(BuildSqlParameter("compl", DbType.Int16, subActivity.NumberOfSubActivityCompletion));
                        cmd.Parameters.Add(BuildSqlParameter("corr", DbType.Int16, subActivity.ItemsCorrect));
                        cmd.Parameters.Add(BuildSqlParameter("done", DbType.Int16, subActivity.ItemsDone));
                        cmd.Parameters.Add(BuildSqlParameter("complete", DbType.Int16, TrueOrFalse(subActivity.Completed)));

                        LogDAFactory.Current.Debug("Executing SQL query updating a the subactivity item with a subActivityId");
                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Error while updating a tracking subactivity item with a subActivityId. Query failed : " + UpdateTrackingSubActivityItemQuery());
                        }
                    }
                }
                else
                {
                    // We dont update the tracking Activity Item with subactivity values because they are NULL
                    subActivity = new TrackingSubActivity
                    {
                        CurrentTriesCount = 0,
                        CurrentPresentationData = null
                    };
                }

                // If the item existed and subActivity was null, the branch above left the stored
                // counters untouched and set subActivity to an object with zero current tries and
                // null presentation data; the per-session row below therefore resets those two
                // columns. Every path above either found or created the item id, so a null id here
                // is reported as an error.
                if (trackingSubActivityItemId == null)
                {
                    throw new DataAccessException("The Id of the Tracking sub activity Item should not be null. Serious problem in the method GetTrackingActivityItemId with the working Session TrackingId " + workingSessionTrackingId.ToString() + " and sub activity " + subActivityId.ToString());
                }

                //starting Part to save subactivitywoking session
                var query = SaveSubActivityWorkingSessionQuery(true);

                // The per-session row is inserted the first time this subactivity is saved in this
                // working session and updated after that. The counters above are shared across
                // sessions, while these two columns belong to a single session.
                if (SubActivityWorkingSessionExists(workingSessionTrackingId, trackingSubActivityItemId))
                {
                    query = SaveSubActivityWorkingSessionQuery(false);
                }

                DbCommand cmdXml = null;
                // cmdXml is not in a using block; it is disposed explicitly on both the failure
                // path and the success path.
                cmdXml = DefineQuery(cnx, query);
                cmdXml.Parameters.Add(BuildSqlParameter("tracking_subactivity_itemID", DbType.String, trackingSubActivityItemId.ToString()));
                cmdXml.Parameters.Add(BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionTrackingId.ToString()));
                cmdXml.Parameters.Add(BuildSqlParameter("current_tries_count", DbType.Int16, subActivity.CurrentTriesCount));

                LogDAFactory.Current.Debug("Starting Serialization of the Presentation Data");
                // PresentationData is stored as BinaryFormatter bytes in xml_container; null
                // presentation data gives a null byte array.
                AddXmlParameterToCmd(ref cmdXml, "xml_container", SerializePresentationDataToBinary(subActivity.CurrentPresentationData));
                LogDAFactory.Current.Debug("Ending Serialization of the Presentation Data");

                // Logs the number of bound parameters, not the size of the payload.
                LogDAFactory.Current.Debug("cmdXml Size is " + cmdXml.Parameters.Count);

                LogDAFactory.Current.Debug("Executing SQL query adding a new t_tracking_subactivities_working_sessions");
                // The insert or update must touch exactly one row.
                if (ExecuteNonQuery(cmdXml) != 1)
                {
                    cmdXml.Dispose();
                    throw new DataAccessException("Error while saving the t_tracking_subactivities_working_sessions for  tracking subactivity item. Query failed : " + query);
                }

                cmdXml.Dispose();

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
                throw new DataAccessException("Error in DaActivity.SaveTrackingSubActivity with a SubActivityId.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.SaveTrackingSubActivity with a SubActivityId.");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method adds a tracked user production to trackingSubActivity object for a workingsession tracking id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking id</param>
        /// <param name="subActivityId">the sub activity id</param>
        /// <param name="userProd">a UserProduction object</param>
        void IDaActivity.AddUserProductionToTrackingSubActivity(SelvivikId workingSessionTrackingId, SelvivikId subActivityId, UserProduction userProd)
        {
            DbConnection cnx = null;
            DbCommand cmdXml = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.AddUserProductionToTrackingSubActivity with a subActivityTrackingId");
                cnx = SelectAndOpenConnection();
                SelvivikId trackingSubActivityItemId = null;

                // Only the subactivity item id is needed, so the returned activity item id is
                // discarded. The subactivity must already have been stored by
                // SaveTrackingSubActivity for this activity item. Otherwise
                // trackingSubActivityItemId stays null, the ToString call below throws, and the
                // general catch reports it as a DataAccessException.
                GetTrackingActivityItemId(workingSessionTrackingId, subActivityId, ref trackingSubActivityItemId);

                cmdXml = DefineQuery(cnx, InsertProductionQuery());
                // Each production gets its own GUID, so repeated calls append rows rather than
                // replacing one.
                cmdXml.Parameters.Add(BuildSqlParameter("prod", DbType.String, Guid.NewGuid().ToString()));
                cmdXml.Parameters.Add(BuildSqlParameter("sub", DbType.String, trackingSubActivityItemId.ToString()));
                cmdXml.Parameters.Add(BuildSqlParameter("sess", DbType.String, workingSessionTrackingId.ToString()));

                LogDAFactory.Current.Debug("Starting Serialization of the UserProduction");
                // Bound as @xml, the name used in INSERT_PRODUCTION. A null UserProduction
                // serializes to a null array.
                AddXmlParameterToCmd(ref cmdXml, "xml", SerializeUserProductionToBinary(userProd));
                LogDAFactory.Current.Debug("Ending Serialization of the UserProduction");
                // date_creation sets the order in which productions are read back.
                cmdXml.Parameters.Add(BuildSqlParameter("date_creation", DbType.DateTime, TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc));
                LogDAFactory.Current.Debug("Insert db execution");

                if (ExecuteNonQuery(cmdXml) != 1)
                {
                    cmdXml.Dispose();
                    throw new DataAccessException("Error while adding a new user production  with a subActivityTrackingId. Query failed : " + InsertProductionQuery());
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
                throw new DataAccessException("Error in DaActivity.AddUserProductionToTrackingSubActivity with a subActivityTrackingId", ex);
            }
            finally
            {
                // Disposes the command once it was created, whether or not the insert succeeded.
                if (cmdXml != null)
                {
                    cmdXml.Dispose();
                }
                LogDAFactory.Current.Debug("End of DaActivity.AddUserProductionToTrackingSubActivity with a subActivityTrackingId");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method adds a tracked user production to trackingSubActivity object for a workingsession tracking id and a trackingSubActivityId
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking id</param>
        /// <param name="indexOfSubActivity">the index of the sub activity, used as the sub activity id</param>
        /// <param name="userProd">a UserProduction object</param>
        void IDaActivity.AddUserProductionToTrackingSubActivity(SelvivikId workingSessionTrackingId, int indexOfSubActivity, UserProduction userProd)
        {
            // Index overload: the index is passed on as its invariant decimal string, matching the
            // ref_subactivityID that SaveTrackingSubActivity used for that index.
            try
            {
                ((IDaActivity)this).AddUserProductionToTrackingSubActivity(workingSessionTrackingId, new SelvivikId(indexOfSubActivity.ToString(CultureInfo.InvariantCulture)), userProd);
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
                throw new DataAccessException("Error in DaActivity.AddUserProductionToTrackingSubActivity with an index", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.AddUserProductionToTrackingSubActivity with an index");
            }
        }

        /// <summary>
        /// This method returns the navigation mode for a tracking id.
        /// </summary>
        /// <param name="workingSessionTrackingId">the working session tracking identifier</param>
        /// <returns>A Navigation Mode</returns>
        NavigationMode IDaActivity.GetNavigationMode(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;
            // The initial Guided value is only a default for the variable; each return path either
            // parses the stored mode or throws.
            var navigationMode = NavigationMode.Guided;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetNavigationMode");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectNavigationModeQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("track", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    var dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        try
                        {
                            // StringToEnum converts the stored text. Any failure there is rethrown
                            // as a DataAccessException that names the value that was not
                            // recognised.
                            navigationMode = StringToEnum<NavigationMode>(dr["navigation_modeID"].ToString(), true);
                        }
                        catch (Exception)
                        {
                            throw new DataAccessException("Unknown Navigation Mode: " + dr["navigation_modeID"].ToString());
                        }

                        return navigationMode;
                    }

                    // No row raises DataAccessRecordNotFoundException.
                    throw new DataAccessRecordNotFoundException("The TrackingID " + workingSessionTrackingId.ToString() + " was not found in any navigation mode.");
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
                throw new DataAccessException("Error in DaActivity.GetNavigationMode", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetNavigationMode");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method returns all the user productions for the specified activity tracking id for the current session.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <returns>A collection of user production (it embeds a UserUtterance and a UserUtteranceVocabulary object).</returns>
        Collection<UserProduction> IDaActivity.GetUserProductionWorkingSession(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;
            // Created up front, so a session without productions returns an empty collection.
            var userProductionCollection = new Collection<UserProduction>();

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetUserProductionForCurrentSession");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectCurrentUserProductionQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("sess", DbType.String, workingSessionTrackingId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    var dv = ExecuteDataView(cmd);

                    LogDAFactory.Current.Debug("Starting Deserialization of the UserProductions");
                    var nbOfProductions = 0;
                    if (dv != null && dv.Table != null && dv.Table.Rows != null)
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            nbOfProductions += 1;
                            // A NULL xml_container deserializes to null and is still added, so the
                            // collection can hold null entries. Rows keep their date_creation
                            // order.
                            var userProduction = DeserializeUserProductionFromBinary(dr["xml_container"]);

                            userProductionCollection.Add(userProduction);
                        }
                    }

                    // nbOfProductions equals the number of rows read, null entries included.
                    LogDAFactory.Current.Debug("Ending Deserialization of the " + nbOfProductions.ToString(CultureInfo.InvariantCulture) + " UserProductions");
                }

                return userProductionCollection;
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
                throw new DataAccessException("Error in DaActivity.GetUserProductionForCurrentSession", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetUserProductionForCurrentSession");
                CloseDBConnection(cnx);
            }

        }

        /// <summary>
        /// This method returns all the user productions for the specified activity tracking id for a particular sub activity in the current session.
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession Tracking Id</param>
        /// <param name="subActivityIndex">the sub activity Index</param>
        /// <returns>A collection of user production (it embeds a UserUtterance and a UserUtteranceVocabulary object).</returns>
        Collection<UserProduction> IDaActivity.GetUserProductionWorkingSession(SelvivikId workingSessionTrackingId, int subActivityIndex)
        {
            DbConnection cnx = null;
            var userProductionCollection = new Collection<UserProduction>();

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.GetUserProductionForCurrentSession for a subactivity");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectCurrentUserProductionSubActivityQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("sess", DbType.String, workingSessionTrackingId.ToString()));
                    // The index is matched, as its invariant decimal string, against
                    // ref_subactivityID.
                    cmd.Parameters.Add(BuildSqlParameter("suba", DbType.String, subActivityIndex.ToString(NumberFormatInfo.InvariantInfo)));

                    LogDAFactory.Current.Debug("Select db execution");
                    var dv = ExecuteDataView(cmd);

                    LogDAFactory.Current.Debug("Starting Deserialization of the UserProductions");
                    var nbOfProductions = 0;

                    if (dv != null && dv.Table != null && dv.Table.Rows != null)
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            nbOfProductions += 1;
                            var userProduction = DeserializeUserProductionFromBinary(dr["xml_container"]);

                            userProductionCollection.Add(userProduction);
                        }
                        LogDAFactory.Current.Debug("Ending Deserialization of the " + nbOfProductions.ToString(CultureInfo.InvariantCulture) + " UserProductions");
                    }
                }

                return userProductionCollection;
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
                throw new DataAccessException("Error in DaActivity.GetUserProductionForCurrentSession", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.GetUserProductionForCurrentSession");
                CloseDBConnection(cnx);
            }

        }

        /// <summary>
        /// This method deletes all the tracking data.
        /// Obviously this method should be called only after a strict user confirmation.
        /// </summary>
        /// <returns>true if the all the tracking data has been successfully deleted, false otherwise.</returns>
        bool IDaActivity.RemovePermanentlyAllTracking()
        {
            DbConnection cnx = null;
            bool isSuccess = false;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaActivity.RemovePermanentlyAllTracking");
                cnx = SelectAndOpenConnection();

                // Eight statements, children first: productions, per-session subactivity rows,
                // working sessions, subactivity items, activity items, cells, sequences and
                // finally t_tracking.
                var queries = DeleteAllQuery();

                if (queries != null)
                {
                    for (int i = 0; i < queries.Length; i++)
                    {
                        using (var cmd = DefineQuery(cnx, queries[i]))
                        {
                            LogDAFactory.Current.Debug("Execution deletion Query " + i);
                            // Affected row counts are ignored, so an already empty table is not an
                            // error. A failing statement throws, and the statements after it do
                            // not run.
                            ExecuteNonQuery(cmd);
                        }
                    }

                    // Set once every statement has run. Failures surface as exceptions rather than
                    // as a false result.
                    isSuccess = true;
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
                throw new DataAccessException("Error in DaActivity.RemovePermanentlyAllTracking", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaActivity.RemovePermanentlyAllTracking");
                CloseDBConnection(cnx);
            }

            return isSuccess;
        }

        /// <summary>
        /// Private method to test if the tracking notion exists
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession TrackingId</param>
        /// <param name="notionType">the notion type</param>
        /// <param name="notionId">the id of the notion</param>
        /// <param name="trackingNotionId">out parameter for tracking notion id</param>
        /// <returns>true if tracking notion alreayd exists else false</returns>
        private bool TrackingNotionExists(SelvivikId workingSessionTrackingId, NotionType notionType, SelvivikId notionId, ref SelvivikId trackingNotionId)
        {
            DbConnection cnx = null;
            bool exists = false;

            try
            {
                LogDAFactory.Current.Debug("Starting of TrackingNotionExists");
                cnx = SelectAndOpenConnection();

                // The query checks the learning project of the working session, so a notion
                // tracked under another project does not count as existing here.
                using (var cmd = DefineQuery(cnx, SelectTrackingNotionExistsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("notion_typeID", DbType.String, notionType.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("notionID", DbType.String, notionId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("trackingID", DbType.String, workingSessionTrackingId.ToString()));

                    var dv = ExecuteDataView(cmd);

                    if (!IsDataViewEmpty(dv))
                    {
                        // The first row's tracking_notionID is handed back through the ref
                        // parameter; it is set only when a row exists.
                        trackingNotionId = new SelvivikId(dv.Table.Rows[0]["tracking_notionID"].ToString());
                        exists = true;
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
                throw new DataAccessException("Error in TrackingNotionExists", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of TrackingNotionExists");
                CloseDBConnection(cnx);
            }

            return exists;
        }

        /// <summary>
        /// Private method to test if the tracking notion for a navigation mode exists
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession TrackingId</param>
        /// <param name="notionType">the notion type</param>
        /// <param name="notionId">the id of the notion</param>
        /// <param name="navigationMode">the navigation mode</param>
        /// <returns>true if tracking notion alreayd exists else false</returns>
        private bool TrackingNotionForNavigationModeExists(SelvivikId workingSessionTrackingId, NotionType notionType, SelvivikId notionId, NavigationMode navigationMode)
        {
            DbConnection cnx = null;
            bool exists = false;

            try
            {
                LogDAFactory.Current.Debug("Starting of TrackingNotionForNavigationModeExists");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectTrackingNotionNavigationExistsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("notion_typeID", DbType.String, notionType.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("notionID", DbType.String, notionId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("trackingID", DbType.String, workingSessionTrackingId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, navigationMode.ToString()));

                    var dv = ExecuteDataView(cmd);

                    // Any row means this navigation mode is already linked to the tracking notion.
                    if (!IsDataViewEmpty(dv))
                    {
                        exists = true;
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
                throw new DataAccessException("Error in TrackingNotionForNavigationModeExists", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of TrackingNotionForNavigationModeExists");
                CloseDBConnection(cnx);
            }

            return exists;
        }

        /// <summary>
        /// This method adds a tracking entry for an accessed Notion
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession TrackingId</param>
        /// <param name="notionType">the notion type</param>
        /// <param name="navigationMode">the navigation mode</param>
        /// <param name="notionId">a valid notion id</param>
        void IDaActivity.AddAccessedNotion(SelvivikId workingSessionTrackingId, NotionType notionType, NavigationMode navigationMode, SelvivikId notionId)
        {
            DbConnection cnx = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.AddAccessedNotion");
                cnx = SelectAndOpenConnection();

                //Need to check if a tracking notion already exists
                var learningProejctId = ((IDaActivity)this).GetLearningProjectFromWorkingSessionTrackingId(workingSessionTrackingId);

                // The project is resolved first, on its own connection, because a new tracking
                // notion row needs it. A session with no project stops the method with a
                // DataAccessException before any write.
                if (learningProejctId == null)
                {
                    throw new DataAccessException("Unable to get the learning Project ID from the Working Session TrackingId " + workingSessionTrackingId.Value);
                }

                // This value is overwritten either through the ref parameter when the notion
                // exists or by a fresh GUID below.
                var trackingNotionId = new SelvivikId("");
                // First access of this notion in the project: the notion row is inserted, then its
                // navigation-mode row, in that order because the second row refers to the first.
                if (!TrackingNotionExists(workingSessionTrackingId, notionType, notionId, ref trackingNotionId))
                {
                    trackingNotionId = new SelvivikId(Guid.NewGuid().ToString());

                    using (var cmd = DefineQuery(cnx, InsertTrackingNotionQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("tracking_notionID", DbType.String, trackingNotionId.Value));
                        cmd.Parameters.Add(BuildSqlParameter("notion_typeID", DbType.String, notionType.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("notionID", DbType.String, notionId.Value));
                        cmd.Parameters.Add(BuildSqlParameter("learning_projectID", DbType.String, learningProejctId.Value));
                        // last_access comes from GetUtcCurrentDateTime; the paged notion queries
                        // order by it.
                        cmd.Parameters.Add(BuildSqlParameter("last_access", DbType.DateTime, GetUtcCurrentDateTime()));

                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Unable to add a new entry in the tracking Notion for the trackingId " + workingSessionTrackingId.ToString());
                        }
                    }

                    using (var cmd = DefineQuery(cnx, InsertTrackingNotionNavigationQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, navigationMode.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("tracking_notionID", DbType.String, trackingNotionId.Value));

                        if (ExecuteNonQuery(cmd) != 1)
                        {
                            throw new DataAccessException("Unable to add a new entry in the tracking Notion for the navigation mode " + navigationMode.ToString() + " and trackingId " + workingSessionTrackingId.ToString());
                        }
                    }
                }
                else
                {
                    //Check first if the relation tracking navigation exists
                    if (!TrackingNotionForNavigationModeExists(workingSessionTrackingId, notionType, notionId, navigationMode))
                    {
                        // Known notion first seen in this mode: only the mode row is added, so
                        // each mode is recorded once per tracking notion.
                        using (var cmd = DefineQuery(cnx, InsertTrackingNotionNavigationQuery()))
                        {
                            cmd.Parameters.Add(BuildSqlParameter("navigation_modeID", DbType.String, navigationMode.ToString()));
                            cmd.Parameters.Add(BuildSqlParameter("tracking_notionID", DbType.String, trackingNotionId.Value));

                            if (ExecuteNonQuery(cmd) != 1)
                            {
                                throw new DataAccessException("Unable to add a new entry in the tracking Notion for the navigation mode " + navigationMode.ToString() + " and trackingId " + workingSessionTrackingId.ToString());
                            }
                        }
                    }

                    // Every repeat access refreshes last_access, whether or not the mode row was
                    // just added.
                    using (var cmd = DefineQuery(cnx, UpdateTrackingNotionQuery()))
                    {
                        cmd.Parameters.Add(BuildSqlParameter("notion_typeID", DbType.String, notionType.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("notionID", DbType.String, notionId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("trackingID", DbType.String, workingSessionTrackingId.ToString()));
                        cmd.Parameters.Add(BuildSqlParameter("last_access", DbType.DateTime, GetUtcCurrentDateTime()));

                        // Any nonzero count is accepted because the IN subquery can match more
                        // than one row; zero means the notion row could not be found again.
                        if (ExecuteNonQuery(cmd) == 0)
                        {
                            throw new DataAccessException("Unable to update the last access in the tracking Notion for the trackingId " + workingSessionTrackingId.ToString());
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaActivity.AddAccessedNotion", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaActivity.AddAccessedNotion");
                CloseDBConnection(cnx);
            }
        }

        /// <summary>
        /// This method retrieves the learning project from the working session tracking id
        /// </summary>
        /// <param name="workingSessionTrackingId">the workingSession TrackingId</param>
        /// <returns>an selvivikId of the learningProject</returns>
        SelvivikId IDaActivity.GetLearningProjectFromWorkingSessionTrackingId(SelvivikId workingSessionTrackingId)
        {
            DbConnection cnx = null;
            SelvivikId learningProjectId = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetLearningProjectFromTrackingId");
                cnx = SelectAndOpenConnection();

                using (var cmd = DefineQuery(cnx, SelectLearningProjectFromTrackingIdquery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("trackingID", DbType.String,  workingSessionTrackingId.Value));

                    DataRow dr = ExecuteDataRow(cmd);

                    // Null is returned for an unknown working session; AddAccessedNotion turns
                    // that into an error.
                    if (dr != null)
                    {
                        learningProjectId = new SelvivikId(dr["learning_projectID"].ToString());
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
                throw new DataAccessException("Error in IDaActivity.GetLearningProjectFromTrackingId", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaActivity.GetLearningProjectFromTrackingId");
                CloseDBConnection(cnx);
            }

            return learningProjectId;
        }

        /// <summary>
        /// This method will return the size of the different type of notion
        /// </summary>
        /// <param name="userId">the user id</param>
        /// <param name="disciplineId">the discipline id</param>
        /// <returns>a dictionary sorted by notionType and containing the number of notion for each type</returns>
        Dictionary<NotionType, int> IDaActivity.GetAccessedNotionSize(SelvivikId userId, SelvivikId disciplineId)
        {
            DbConnection cnx = null;
            var result = new Dictionary<NotionType, int>();

            try
            {
                LogDAFactory.Current.Debug("Starting of IDaActivity.GetAccessedNotionSize");

                cnx = SelectAndOpenConnection();

                // getSize true returns the per-type count query, so the page arguments passed here
                // are not used.
                using (var cmd = DefineQuery(cnx, SelectTrackingNotionPaginatedQuery(true, 0, 0)))
                {
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    var dv = ExecuteDataView(cmd);

                    if (!IsDataViewEmpty(dv))
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            // Each row gives one entry: the type text converted by StringToEnum
                            // and the count parsed by GetIntValue. Dictionary.Add throws on a
                            // repeated key, and GROUP BY notion_typeID gives one row per type.
                            result.Add(StringToEnum<NotionType>(dr["notion_typeID"].ToString(), true), GetIntValue(dr["items"].ToString()));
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaActivity.GetAccessedNotionSize", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaActivity.GetAccessedNotionSize");
                CloseDBConnection(cnx);
            }

            // Types with no accessed notion have no entry, so callers cannot expect every
            // NotionType as a key.
            return result;
        }

        /// <summary>
        /// This method returns the list of AccessedNotions for a specific notion type and a specific user/discipline pair
        /// </summary>
        /// <param name="userId">the user id</param>
        /// <param name="disciplineId">the discipline Id</param>
        /// <param name="notionType">the notion type</param>
        /// <param name="pageSize">the size of the page request</param>
        /// <param name="pageNumber">the pageNumber request</param>
        /// <returns>a collection of TrackingAccessedNotion which can be empty if no notion are track</returns>
        Collection<TrackingAccessedNotion> IDaActivity.GetPaginatedAccessedNotion(SelvivikId userId, SelvivikId disciplineId, NotionType notionType, int pageSize, int pageNumber)
        {
            var result = new Collection<TrackingAccessedNotion>();
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                // The SQL text depends on the database type; for SQL Server and MySQL, the page
                // bounds are already written into it.
                using (var cmd = DefineQuery(cnx, SelectTrackingNotionPaginatedQuery(false, pageNumber, pageSize)))
                {
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("notion_typeID", DbType.String, notionType.ToString()));

                    // The paged ExecuteDataView overload also receives pageNumber and pageSize.
                    var dv = ExecuteDataView(cmd, pageNumber, pageSize);

                    if (!IsDataViewEmpty(dv))
                    {
                        TrackingAccessedNotion trackingAccessedNotion = null;

                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            trackingAccessedNotion = new TrackingAccessedNotion();
                            // last_access goes through TransformToValidDateFormat before it
                            // reaches the result.
                            trackingAccessedNotion.LastAccessedDate = TransformToValidDateFormat(dr["last_access"]);
                            trackingAccessedNotion.NotionId = new SelvivikId(dr["notionID"].ToString());

                            result.Add(trackingAccessedNotion);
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
                throw new DataAccessException("Error IDaActivity.GetPaginatedAccessedNotion", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Add method exit IDaActivity.GetPaginatedAccessedNotion");
                CloseDBConnection(cnx);
            }

            return result;
        }

        #endregion

        #region ExecuteMethods

        /// <summary>
        /// This method returns a sub activity tracking object from a DataRow.
        /// </summary>
        /// <param name="dr">the DataRow whose call hydrates</param>
        /// <param name="managePresentationData">add or not the complex objects in the Serialization</param>
        /// <returns>A TrackingSubActivity object.</returns>
        private static TrackingSubActivity ExecuteMapping(DataRow dr, bool managePresentationData)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            TrackingSubActivity trackingSubActivity = null;

            // A null row yields null, and the DataView overload adds that result as it is.
            if (dr != null)
            {
                try
                {
                    trackingSubActivity = new TrackingSubActivity();
                    trackingSubActivity.Completed = TrueOrFalse(dr["complete"].ToString());
                    // Counters are read through their string form with invariant culture. An empty
                    // string, which a NULL column produces, makes Convert.ToInt16 throw, and the
                    // catch below reports it as a DataAccessException.
                    trackingSubActivity.TotalTriesCount = Convert.ToInt16(dr["total_tries_count"].ToString(), CultureInfo.InvariantCulture);
                    trackingSubActivity.ItemsCorrect = Convert.ToInt16(dr["items_correct"].ToString(), CultureInfo.InvariantCulture);
                    trackingSubActivity.ItemsDone = Convert.ToInt16(dr["items_done"].ToString(), CultureInfo.InvariantCulture);
                    trackingSubActivity.NumberOfSubActivityCompletion = Convert.ToInt16(dr["number_of_subactivity_completion"].ToString(), CultureInfo.InvariantCulture);

                    // Only the per-session queries select current_tries_count and xml_container.
                    // Callers mapping the sequence queries pass false, because those columns are
                    // absent there and reading them would throw.
                    if (managePresentationData)
                    {
                        // An empty value means the LEFT JOIN found no row for this working
                        // session, so the tries count starts at 0.
                        if (String.IsNullOrEmpty(dr["current_tries_count"].ToString()))
                        {
                            trackingSubActivity.CurrentTriesCount = 0;
                        }
                        else
                        {
                            trackingSubActivity.CurrentTriesCount = Convert.ToInt16(dr["current_tries_count"].ToString(), CultureInfo.InvariantCulture);
                        }

                        LogDAFactory.Current.Debug("Starting Deserialization of the PresentationData");
                        // A NULL container deserializes to null presentation data.
                        trackingSubActivity.CurrentPresentationData = DeserializePresentationDataFromBinary(dr["xml_container"]);
                        LogDAFactory.Current.Debug("Ending Deserialization of the PresentationData");
                    }

                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                return trackingSubActivity;
            }

            return null;
        }

        /// <summary>
        /// This method returns a collection of sub activity from a DataView.
        /// </summary>
        /// <param name="dv">the DataView whose call hydrates</param>
        /// <param name="managePresentationData">add or not the complex objects in the Serialization</param>
        /// <returns>A collection of trackingSubActivity objects.</returns>
        private static Collection<TrackingSubActivity> ExecuteMapping(DataView dv, bool managePresentationData)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            var result = new Collection<TrackingSubActivity>();

            if (dv != null && dv.Table != null && dv.Table.Rows != null)
            {
                foreach (DataRow dr in dv.Table.Rows)
                {
                    // Rows map one to one, so the result has as many entries as the view has rows.
                    result.Add(ExecuteMapping(dr, managePresentationData));
                }
            }

            return result;
        }

        /// <summary>
        /// This method returns a all the sub activities for all the sequence
        /// </summary>
        /// <param name="dv">the DataView whose call hydrates</param>
        /// <returns>TrackingSubActivities in this sequence</returns>
        private static TrackingSubActivities ExecuteTrackingSubActivitiesMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteTrackingSubActivitiesMapping for a DataView");
            var tSAs = new TrackingSubActivities();

            if (dv != null && dv.Table != null && dv.Table.Rows != null)
            {
                foreach (DataRow dr in dv.Table.Rows)
                {
                    // Each row is filed under its cell and activity ids. managePresentationData is
                    // false because the sequence queries return only the cumulative counters.
                    tSAs.Add(new SelvivikId(dr["cellID"].ToString()), new SelvivikId(dr["ref_activityID"].ToString()), ExecuteMapping(dr, false));
                }
            }

            return tSAs;
        }


        #endregion

        #region PrivateMethods

        /// <summary>
        /// Creates a new activity if it is not exists
        /// </summary>
        /// <param name="typeOfActivity">Type of the activity</param>
        /// <param name="activityId">The activity identifier.</param>
        private void CheckSpecificActivities(ActivityType typeOfActivity, SelvivikId activityId)
        {
            // Only FunShow, SongMatch and GrammarRocket activities are registered here. Each is
            // added through DaRefActivityFactory when ActivityExists reports it missing; other
            // types are left alone.
            if (typeOfActivity == ActivityType.FunShow || typeOfActivity == ActivityType.SongMatch || typeOfActivity == ActivityType.GrammarRocket)
            {
                if (!DaRefActivityFactory.CreateFactory().ActivityExists(activityId))
                {
                    DaRefActivityFactory.CreateFactory().Add(activityId, typeOfActivity, 1);
                }
            }
        }

        /// <summary>
        /// This method will fetch the current activity parameters from the Cache. 
        /// </summary>
        /// <param name="workingSessionTrackingId">workingSession Tracking Id</param>
        /// <returns>The current activity parameters for this tracking Id</returns>
        private ActivityParameters GetActivityParameters(SelvivikId workingSessionTrackingId)
        {
            ActivityParameters activityParameters = null;

            try
            {
                // ActivityParameters are kept in the cache, keyed by the text of the working
                // session id, rather than in the tracking tables.
                activityParameters = Selvivik.TellMeMore.Cache.Manager.ActivityParameters.GetActivityParameters(workingSessionTrackingId.ToString());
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
            catch (CacheException ex)
            {
                // Cache failures are wrapped with the working session id and the cache message.
                throw new DataAccessException("Error while retrieving the information of the Working Session trackingId " + workingSessionTrackingId.ToString() + " from the Cache. " + ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unexpected error in GetActivityParameters", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of GetActivityParameters");
            }

            return activityParameters;
        }

        #endregion

        #region Serialization methods

        /// <summary>
        /// This method serializes an object to a binary format for saving in the database.
        /// </summary>
        /// <param name="userProduction">the object to serialize</param>
        /// <returns>An array of bytes.</returns>
        private static byte[] SerializeUserProductionToBinary(UserProduction userProduction)
        {
            MemoryStream ms = null;
            IFormatter bf = null;

            // Null input gives a null array, so the column receives no payload.
            if (userProduction == null)
            {
                return null;
            }

            try
            {
                ms = new MemoryStream();
                bf = new BinaryFormatter();

                // size of the buffer are automatically increased if necessary.
                bf.Serialize(ms, userProduction);
                ms.Seek(0, SeekOrigin.Begin);

                // ToArray copies the whole content of the stream into a new array.
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unable to Serialize to Binary the UserProduction", ex);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms.Dispose();
                }
                bf = null;
            }
        }

        /// <summary>
        /// This method serializes an object to a binary format for saving in the database.
        /// </summary>
        /// <param name="presentationData">the object to serialize</param>
        /// <returns>An array of bytes.</returns>
        private static byte[] SerializePresentationDataToBinary(PresentationData presentationData)
        {
            MemoryStream ms = null;
            IFormatter bf = null;

            // Same scheme as SerializeUserProductionToBinary, applied to PresentationData;
            // DeserializePresentationDataFromBinary reverses it.
            if (presentationData == null)
            {
                return null;
            }

            try
            {
                ms = new MemoryStream();
                bf = new BinaryFormatter();

                // size of the buffer are automatically increased if necessary.
                bf.Serialize(ms, presentationData);
                ms.Seek(0, SeekOrigin.Begin);

                return ms.ToArray();
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unable to Serialize to Binary the PresentationData", ex);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms.Dispose();
                }
                bf = null;
            }
        }

        /// <summary>
        /// This method deserializes a binary object to the UserProduction object.
        /// </summary>
        /// <param name="obj">a data row object from the database</param>
        /// <returns>a UserProduction object or null if there is no serialization.</returns>
        private static UserProduction DeserializeUserProductionFromBinary(object obj)
        {
            MemoryStream ms = null;
            BinaryFormatter bf = null;
            UserProduction userProduction = null;

            // DBNull from the column, or null, gives a null UserProduction, which
            // GetUserProductionWorkingSession adds as it is.
            if (obj == null || obj.GetType() == typeof(DBNull))
            {
                return userProduction;
            }

            try
            {
                // The column value is cast to byte[]; a value of another type throws
                // InvalidCastException, which the catch reports as a DataAccessException.
                ms = new MemoryStream((byte[])obj);
                ms.Seek(0, SeekOrigin.Begin);

                bf = new BinaryFormatter();
                // The cast fails if the stored bytes deserialize to another type, which is also
                // reported as a DataAccessException.
                userProduction = (UserProduction)bf.Deserialize(ms);

                return userProduction;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unable to transform data from the database to a UserProduction object.", ex);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms.Dispose();
                }
                bf = null;
            }
        }

        /// <summary>
        /// This method deserializes a binary object to the PresentationData object.
        /// </summary>
        /// <param name="obj">a data row object from the database</param>
        /// <returns>a PresentationData object or null if there is no serialization.</returns>
        private static PresentationData DeserializePresentationDataFromBinary(object obj)
        {
            MemoryStream ms = null;
            BinaryFormatter bf = null;
            PresentationData presentationData = null;

            // DBNull, which the LEFT JOIN in the subactivity queries gives for sessions without a
            // row, maps to null presentation data.
            if (obj == null || obj.GetType() == typeof(DBNull))
            {
                return presentationData;
            }

            try
            {
                ms = new MemoryStream((byte[])obj);
                ms.Seek(0, SeekOrigin.Begin);

                bf = new BinaryFormatter();
                presentationData = (PresentationData)bf.Deserialize(ms);

                return presentationData;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Unable to transform data from the database to a PresentationData object.", ex);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms.Dispose();
                }
                bf = null;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the DaActivity class.
        /// </summary>
        /// <param name="needTransaction">Specifies if a transaction should be added</param>
        public DaActivity(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DaActivity class.
        /// </summary>
        /// <param name="reusableTransaction">Reuse a given sql transaction</param>
        public DaActivity(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DaActivity class.
        /// </summary>
        public DaActivity()
        {
        }

        #region IDaDataReader<TrackingSubActivity> Members

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <param name="trackingId">The object identifier.</param>
        /// <returns>An object</returns>
        TrackingSubActivity IDaDataReader<TrackingSubActivity>.LoadById(SelvivikId trackingId)
        {
            // Loading by a single id is not supported for subactivities, which need both a working
            // session id and a subactivity id; every call throws.
            throw new DataAccessException("Method not implemented. Please use method GetTrackingSubActivity(SelvivikId trackingId, int indexOfSubActivity");
        }

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <returns>A collection of objects.</returns>
        Collection<TrackingSubActivity> IDaDataReader<TrackingSubActivity>.SelectAll()
        {
            // Every call throws; collections of subactivities are read per working session through
            // GetTrackingSubActivities.
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaDataAccess<TrackingSubActivity> Members

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <param name="myObject">An object.</param>
        void IDaDataAccess<TrackingSubActivity>.Add(TrackingSubActivity myObject)
        {
            // The generic write members throw; subactivities are stored through
            // SaveTrackingSubActivity instead.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <param name="myObjects">A collection of objects.</param>
        void IDaDataAccess<TrackingSubActivity>.Add(Collection<TrackingSubActivity> myObjects)
        {
            // Throws like the single-object Add.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <param name="myObject">An object</param>
        void IDaDataAccess<TrackingSubActivity>.Change(TrackingSubActivity myObject)
        {
            // Throws; changes go through SaveTrackingSubActivity.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// This method is not used at all.
        /// </summary>
        /// <param name="objectId">the object Id</param>
        void IDaDataAccess<TrackingSubActivity>.Delete(SelvivikId objectId)
        {
            // Throws; tracking rows are removed only in bulk by RemovePermanentlyAllTracking.
            throw new DataAccessException("Method not implemented");
        }

        #endregion
    }
}
