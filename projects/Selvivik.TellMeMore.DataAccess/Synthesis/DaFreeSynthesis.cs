/*
 * Reads a user's free-mode tracking for one subject and summarizes it in two ways: the learning
 * levels of the default list that the user worked on, and, per workshop type, the items available,
 * done and correct plus the time spent. Each interface method opens a connection through the
 * DaTool base, binds string parameters to a query constant, reads the result into a DataView, maps
 * it, and closes the connection in a finally block. GetSynthesis and GetSynthesisForLevel share
 * one query template and one mapper; the template's {LEVEL} placeholder is filled to produce
 * either the all-levels or the single-level variant. Data-access exceptions pass through
 * unchanged, and any other exception is wrapped in DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    /// <summary>
    /// This class returns the synthesis in TellMeMore
    /// </summary>
    internal sealed class DaFreeSynthesis : DaTool, IDaFreeSynthesis
    {

        #region Constants

        /// <summary>
        /// Distinct levels a user worked on in free mode for one subject, kept only when they
        /// belong to the default list and returned in that list's row order.
        /// </summary>
        private const string SELECT_WORKED_LEVELS = "SELECT LLL.learning_levelID, " +
                                                    "       LLL.localized_stringID, " +
                                                    "       PLL.description_localized_stringID, " +
                                                    "       LLL.row_order " +
                                                    "FROM (SELECT DISTINCT(WIL.learning_levelID) learning_levelID " +
                                                    "	   FROM	t_tracking T, " +
                                                    "		    j_tracking_activities_items TAI, " +
                                                    "			j_workshop_item_links WIL, " +
                                                    "			j_learning_projects_pupils P,  " +
                                                    "			j_users_actors UA " +
                                                    "	   WHERE T.navigation_modeID = 'Free' " +
                                                    "	   AND T.trackingID = TAI.trackingID " +
                                                    "	   AND TAI.ref_activityID = WIL.objectID " +
                                                    "	   AND T.learning_projectID = P.learning_project_pupilID " +
                                                    "	   AND P.user_actorID = UA.user_actorID " +
                                                    "	   AND UA.userID = @userID " +
                                                    "	   AND P.disciplineID = @disciplineID) L, " +
                                                    "	  j_learning_levels_lists LLL, " +
                                                    "     p_levels_lists LL, " +
                                                    "     p_learning_levels PLL " +
                                                    "WHERE L.learning_levelID = LLL.learning_levelID " +
                                                    "AND LLL.level_listID = LL.level_listID " +
                                                    "AND LL.default_list = 1 " +
                                                    "AND LLL.learning_levelID = PLL.learning_levelID " +
                                                    "ORDER BY LLL.row_order";


        /// <summary>
        /// Items available per workshop type, left-joined to the user's free-mode duration and item
        /// counts. Types with no tracking still appear, with null duration and counts. {LEVEL} is
        /// replaced before execution to add an optional level filter.
        /// </summary>
        private const string SELECT_SYNTHESIS = "SELECT BASE.*, MYLEFT.total_duration, MYLEFT.items_correct, MYLEFT.items_done " +
                                                        "FROM (SELECT sum(A.activity_items_count) items_count, PARENT.workshop_item_typeID " +
                                                        "               FROM j_workshop_item_links WIL, t_ref_activities A, t_workshops_items PARENT " +
                                                        "               WHERE WIL.objectID = A.ref_activityID " +
                                                        "               AND {LEVEL} PARENT.disciplineID = @disciplineID " +
                                                        "               AND WIL.workshop_itemID = PARENT.workshop_itemID " +
                                                        "               GROUP BY PARENT.workshop_item_typeID) BASE " +
                                                        "LEFT JOIN (SELECT WI.workshop_item_typeID, DURATION.total_duration, " +
                                                        "                 sum(items_correct) items_correct, sum(items_done) items_done " +
                                                        "                    FROM t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA, j_tracking_activities_items TAI, " +
                                                        "                    t_tracking_subactivities_items TSI, " +
                                                        "                         (SELECT WI.workshop_item_typeID, sum(TWS.duration) total_duration " +
                                                        "                            FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, " +
                                                        "                               j_learning_projects_pupils LPP, j_users_actors UA, j_workshop_item_links WIL, t_workshops_items WI " +
                                                        "                            WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID " +
                                                        "             AND TAI.trackingID = T.trackingID AND T.navigation_modeID = 'Free' " +
                                                        "             AND T.learning_projectID = LPP.learning_project_pupilID " +
                                                        "             AND LPP.user_actorID = UA.user_actorID " +
                                                        "             AND LPP.disciplineID = @disciplineID " +
                                                        "             AND UA.userID = @userID " +
                                                        "             AND TAI.ref_activityID = WIL.objectID " +
                                                        "             AND {LEVEL} WIL.workshop_itemID = WI.workshop_itemID " +
                                                        "             AND WI.disciplineID = LPP.disciplineID GROUP BY WI.workshop_item_typeID) DURATION, j_workshop_item_links WIL, t_workshops_items WI " +
                                                        "             WHERE T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID " +
                                                        "             AND UA.userID = @userID AND LPP.disciplineID = @disciplineID AND T.trackingID = TAI.trackingID  AND T.navigation_modeID = 'Free' " +
                                                        "             AND TSI.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.ref_activityID = WIL.objectID AND WIL.workshop_itemID = WI.workshop_itemID  " +
                                                        "             AND {LEVEL} DURATION.workshop_item_typeID = WI.workshop_item_typeID GROUP BY WI.workshop_item_typeID,DURATION.total_duration) MYLEFT " +
                                                        "ON BASE.workshop_item_typeID = MYLEFT.workshop_item_typeID " +
                                                        "ORDER BY total_duration DESC";

        #endregion

        #region Sql Queries

        private static string SelectWorkedLevelsQuery()
        {
            return SELECT_WORKED_LEVELS;
        }

        /// <summary>
        /// string.Replace fills every {LEVEL} occurrence at once, so all three subqueries (BASE,
        /// DURATION and MYLEFT) always get the same filter or none.
        /// </summary>
        private static string SelectSynthesisQuery(bool allLevels)
        {
            var baseQuery = SELECT_SYNTHESIS;

            if (allLevels)
            {
                // With the placeholder removed, the text reads "AND  PARENT.disciplineID = ...",
                // which is still a valid condition; no @levelID parameter is needed in this
                // variant.
                return baseQuery.Replace("{LEVEL}", "");
            }

            // The trailing AND is needed because each placeholder sits right after an AND and just
            // before another condition. For example, "AND {LEVEL} PARENT.disciplineID" becomes
            // "AND WIL.learning_levelID = @levelID AND PARENT.disciplineID". Every subquery has a
            // WIL alias, so the filter resolves in each of them.
            return baseQuery.Replace("{LEVEL}", "WIL.learning_levelID = @levelID AND");
        }

        #endregion

        #region IDaDataReader

        object IDaDataReader<object>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<object> IDaDataReader<object>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaSynthesis
        
        /// <summary>
        /// Returns the worked levels as mapped by the shared level mapper, with texts restricted to
        /// the requested languages; the result is empty when the query returns no view.
        /// </summary>
        Collection<LevelData> IDaFreeSynthesis.GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering GetWorkedLevels in FreeMode Synthesis");

            // Starting with an empty collection means callers get a non-null result even when the
            // view is null.
            var result = new Collection<LevelData>();   

            // Declared outside the try so the finally block can reach it; it is still null there
            // if SelectAndOpenConnection throws.
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (var command = DefineQuery(connection, SelectWorkedLevelsQuery()))
                {
                    // Calling ToString on a null id throws here, and the last catch clause wraps
                    // that exception in DataAccessException.
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    // Debug tracing only; it has no effect on the query.
                    LogDAFactory.Current.Debug("Add db execution");
                    //The call to the method where Validates the command
                    //created and returns a DataView of the results of the query.  
                    var dv = ExecuteDataView(command);
                    //There is results then ...
                    if (dv != null)
                    {
                        // Localized texts are read through a new, non-transactional object, not
                        // through this object's transaction.
                        IDaLocalizedString dls = DaLocalizedStringFactory.CreateFactory();
                        // The empty starting collection is replaced by the collection the mapper
                        // returns.
                        result = DaLearningContent.ExecuteLevelMapping(dv, dls, requiredLanguages);
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // This catch and the next three rethrow with a bare throw, which keeps the
                // original type and stack trace; only exceptions outside these types reach the
                // wrapping clause below.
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
                // Any other failure is wrapped with the original kept as the inner exception, so
                // callers only need to handle data-access exception types.
                throw new DataAccessException("Error while executing GetWorkedLevels", ex);
            }
            finally
            {
                // Runs on success and on every exception path, so the exit trace and the
                // connection close always happen.
                LogDAFactory.Current.Debug("Exiting GetWorkedLevels");
                CloseDBConnection(connection); //always closes the database connection
            }

            return result;
        }

        /// <summary>
        /// Same summary as GetSynthesis, but restricted to one learning level: the filter limits
        /// the items available as well as the tracked durations and counts.
        /// </summary>
        FreeModeSynthesisTracking IDaFreeSynthesis.GetSynthesisForLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId)
        {

            // If the view is null, this default object is returned unchanged; only the mapper
            // assigns its WorkshopSynthesisTrackings collection.
            var result = new FreeModeSynthesisTracking();

            LogDAFactory.Current.Debug("Entering GetSynthesisForLevel");

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                // false selects the filtered variant, so the command text contains @levelID three
                // times.
                using (var command = DefineQuery(connection, SelectSynthesisQuery(false)))
                {
                    // The three ids are sent as strings. A null levelId fails on ToString in the
                    // same way as the other ids.
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    // Required because SelectSynthesisQuery(false) places @levelID in all three
                    // subqueries.
                    command.Parameters.Add(BuildSqlParameter("levelID", DbType.String, levelId.ToString()));

                    LogDAFactory.Current.Debug("Add db execution");
                    //The call to the method where Validates the command
                    //created and returns a DataView of the results of the query.                                                
                    var dv = ExecuteDataView(command);
                    //There is results then ...
                    if (dv != null)
                    {
                        // The mapper sums the durations and builds one entry per workshop type in
                        // the view.
                        result = ExecuteSynthesisTrackingMapping(dv);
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
                // Wrapping keeps the method's failures within the data-access exception types,
                // matching the other two methods.
                throw new DataAccessException("Error while executing GetSynthesisForLevel", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting GetSynthesisForLevel");
                CloseDBConnection(connection); //always closes the database connection
            }

            return result;
        }

        /// <summary>
        /// Summarizes all of a user's free-mode work in one subject across every level. Workshop
        /// types with items but no tracking still appear, because of the left join.
        /// </summary>
        FreeModeSynthesisTracking IDaFreeSynthesis.GetSynthesis(SelvivikId userId, SelvivikId disciplineId)
        {
            var result = new FreeModeSynthesisTracking();

            LogDAFactory.Current.Debug("Entering GetSynthesis");

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                // true removes the placeholder, so the command needs only @userID and
                // @disciplineID.
                using (var command = DefineQuery(connection, SelectSynthesisQuery(true)))
                {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    // No @levelID is bound here; the all-levels text never refers to it.
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Add db execution");
                    //The call to the method where Validates the command
                    //created and returns a DataView of the results of the query.                                                
                    var dv = ExecuteDataView(command);
                    //There is results then ...
                    if (dv != null)
                    {
                        result = ExecuteSynthesisTrackingMapping(dv);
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
                // The same wrapping rule as in the level-specific method applies.
                throw new DataAccessException("Error while executing GetSynthesis", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting GetSynthesis");
                CloseDBConnection(connection); //always closes the database connection
            }

            // The result is either the mapper's output or the default object created at entry.
            return result;
        }
        #endregion

        #region Mapping

        /// <summary>
        /// Based on the DataView provided, builds and returns the object FreeModeSynthesisTracking
        /// </summary>
        /// <param name="dv">DataView to map</param>
        /// <returns>FreeModeSynthesisTracking</returns>
        private static FreeModeSynthesisTracking ExecuteSynthesisTrackingMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            // The collection is created before reading rows, so a view with zero rows gives an
            // empty list rather than null.
            var synthesis = new FreeModeSynthesisTracking();
            synthesis.WorkshopSynthesisTrackings = new Collection<WorkshopSynthesisTracking>();

            // Each level of the view is checked, so a missing table or row collection gives the
            // empty synthesis instead of throwing.
            if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
            {
                // The index is the position of the entry built for the current row; it moves
                // forward by one per row.
                var index = 0;
                foreach (DataRow dr in dv.Table.Rows)
                {
                    // The elapsed time is the sum of the per-type durations over all rows.
                    if(index == 0)
                    {
                        // The first row assigns instead of adding, so the total does not depend on
                        // the constructor's starting value. For example, rows with durations 120
                        // and 60 give 120 and then 180.
                        synthesis.ElapsedTime = GetLongValue(dr["total_duration"].ToString());
                    }
                    else
                    {
                        synthesis.ElapsedTime += GetLongValue(dr["total_duration"].ToString());
                    }
                    // The new entry is added first and then filled through the index, so entries
                    // keep the query's row order, which is sorted by total_duration descending.
                    synthesis.WorkshopSynthesisTrackings.Add(new WorkshopSynthesisTracking());
                    
                    // Conversion is case-insensitive; an unknown type id fails here and is wrapped
                    // by the caller as a DataAccessException.
                    synthesis.WorkshopSynthesisTrackings[index].TypeOfWorkshop = StringToEnum<WorkshopType>(dr["workshop_item_typeID"].ToString(), true);

                    // Arguments are, in order, items available, done and correct. Null counts from
                    // the left join become empty strings before conversion.
                    synthesis.WorkshopSynthesisTrackings[index].Items = new ActivityItemsStatistics
                                                                            (
                                                                                GetIntValue(dr["items_count"].ToString()),
                                                                                GetIntValue(dr["items_done"].ToString()),
                                                                                GetIntValue(dr["items_correct"].ToString())
                                                                            );

                    // The index matches the entry just added, since exactly one entry is added per
                    // row.
                    index++;
                }
            }

            // Returns the totals and one entry per workshop type, in the order of the view.
            return synthesis;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Works without a caller-supplied transaction and relies on the base class defaults.
        /// </summary>
        public DaFreeSynthesis()
        {            
        }

        /// <summary>
        /// When true, the base class runs the commands inside a transaction that the caller must
        /// commit or roll back.
        /// </summary>
        public DaFreeSynthesis(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Joins a transaction opened elsewhere; its owner stays in charge of commit and disposal.
        /// </summary>
        public DaFreeSynthesis(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        #endregion
    }

}
