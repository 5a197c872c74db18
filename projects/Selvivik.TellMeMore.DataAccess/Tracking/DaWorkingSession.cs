/*
 * Stores and reads working-session rows in t_tracking_working_sessions and links them to users and
 * to the in-memory activity-parameters cache. The static factory hands out DaWorkingSession
 * instances through the interface, choosing one of three connection and transaction setups
 * inherited from DaTool. Each operation opens a connection, runs one or more parameterised
 * commands, and always closes the connection in a finally block. Creating, changing and
 * duplicating a session also add or refresh cache entries keyed by the session id string.
 * Data-access exceptions pass through unchanged, and any other failure is wrapped in a
 * DataAccessException.
 */
#region Using directives

using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Cache;

using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;

using DataType = Selvivik.TellMeMore.DataAccess.Core.DataType;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

#endregion /* Using directives */

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /*
     * Selvivik.TellMeMore.DataAccess.Tracking.DaWorkingSessionFactory.CreateFactory();
     * 
     * DaWorkingSessionFactory Class allows to return a new Data object for IDaWorkingSession
     * 
     */
    /// <summary>
    /// Defines the Factory of DaWorkingSession.
    /// </summary>
    public static class DaWorkingSessionFactory
    {
        /// <summary>
        /// CreateFactory method.
        /// </summary>
        /// <returns>IDaWorkingSession</returns>
        public static IDaWorkingSession CreateFactory()
        {
            // Uses the parameterless base constructor, so connection and transaction handling
            // follow DaTool's defaults.
            return new DaWorkingSession();
        }

        /// <summary>
        /// CreateFactory method.
        /// </summary>
        /// <param name="needTransaction">Flag telling wether the DaTool's base connection uses central transaction.</param>
        /// <returns>IDaWorkingSession</returns>
		public static IDaWorkingSession CreateFactory( bool needTransaction )
		{
			// The flag goes straight to the DaTool base, which decides whether the connection runs
			// under a central transaction.
			return new DaWorkingSession( needTransaction );
		}

        /// <summary>
        /// CreateFactory method.
        /// </summary>
        /// <param name="reusableTransaction">Transaction to be reused by the DaTool's connection.</param>
        /// <returns>IDaWorkingSession</returns>
        public static IDaWorkingSession CreateFactory(DbTransaction reusableTransaction)
        {
            // Passes the caller's transaction to the base, so this object's commands can join work
            // the caller has already started on that transaction.
            return new DaWorkingSession(reusableTransaction);
        }
    }

    /*
     * DaWorkingSession Class provides Data Access Methods for working session
     * 
     * Methods : 
     * DaWorkingSession.Add(trackingActivityItemId, parameters)  
     * 
     */
    // ***********************************************************/
    // Class DaWorkingSession : Implements IDaWorkingSession
    // ***********************************************************/
    /// <summary>
    /// Defines the DaWorkingSession class. Implements the IDaWorkingSession interface defining 
    /// the Working Session Data Access methods.
    /// </summary>
    internal sealed class DaWorkingSession : DaTool, IDaWorkingSession
    {
        #region Queries

        /// <summary>
        /// All eight columns are bound by name. Add supplies the same timestamp for
        /// heartbeat_start, heartbeat_end and current_start, and zero for every duration.
        /// </summary>
        private const string INSERT = "INSERT INTO t_tracking_working_sessions(tracking_working_sessionID, tracking_activity_itemID, heartbeat_start, heartbeat_end, duration, current_start, current_duration, real_duration) VALUES(@session, @track, @start, @end, @dur, @current_start, @current_duration, @real_duration)";
        /// <summary>
        /// heartbeat_start and tracking_activity_itemID are never changed. The WHERE clause needs
        /// both the activity item id and the session id, so Change has to read the row first to
        /// learn the item id.
        /// </summary>
        private const string UPDATE = "UPDATE t_tracking_working_sessions SET heartbeat_end = @end, duration = @dur, current_duration = @current_duration, current_start = @current_start, real_duration = @real_duration WHERE tracking_activity_itemID = @item AND tracking_working_sessionID = @sess";
        /// <summary>
        /// Selects every column. ExecuteSessionDataMapping then reads the columns by name, so
        /// column order does not matter, but the named columns must exist.
        /// </summary>
        private const string SELECT = "SELECT * FROM t_tracking_working_sessions WHERE tracking_working_sessionID = @tracking_working_sessionID";
        /// <summary>
        /// Copies the row with fresh start and end times, zero duration and current start set to
        /// the new start. It names the same eight columns as INSERT.
        /// </summary>
        private const string DUPLICATE_WORKING_SESSION = "INSERT INTO t_tracking_working_sessions(tracking_working_sessionID, tracking_activity_itemID, heartbeat_start, heartbeat_end, duration, current_start, current_duration, real_duration) SELECT @tracking_working_sessionID, tracking_activity_itemID, @start, @end, 0, @start, 0, 0 FROM t_tracking_working_sessions WHERE tracking_working_sessionID = @old_tracking_working_sessionID";
        /// <summary>
        /// No column list is given, so the four selected values must match the column order of
        /// t_tracking_subactivities_working_sessions. Each sub-activity row of the old session is
        /// copied under the new session id, with its third column set to 0 and xml_container
        /// carried over.
        /// </summary>
        private const string DUPLICATION_SUBACTIVITIES_WORKING_SESSION = "INSERT INTO t_tracking_subactivities_working_sessions SELECT tracking_subactivity_itemID, @tracking_working_sessionID, 0, xml_container FROM t_tracking_subactivities_working_sessions WHERE tracking_working_sessionID = @old_tracking_working_sessionID";
        /// <summary>
        /// MySQL form of the query, using LIMIT 1. The join runs from the working session through
        /// the activity item, the tracking row and the learning-project/pupil link to the user.
        /// Sorting by heartbeat_start descending picks the discipline of that user's most recently
        /// started session.
        /// </summary>
        private const string SELECT_LAST_DISCIPLINE_MYSQL = "SELECT LPP.disciplineID FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID ORDER BY TWS.heartbeat_start DESC LIMIT 1";
        /// <summary>
        /// SQL Server form of the same query, using TOP 1. SelectLastDisciplineQuery also falls
        /// back to it for any database type not matched explicitly.
        /// </summary>
        private const string SELECT_LAST_DISCIPLINE = "SELECT TOP 1 LPP.disciplineID FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID ORDER BY TWS.heartbeat_start DESC";
        /// <summary>
        /// SQL CE form, using the parenthesised TOP(1) syntax. Otherwise it matches the other two
        /// queries.
        /// </summary>
        private const string SELECT_LAST_DISCIPLINE_SQLCE = "SELECT TOP(1) LPP.disciplineID FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA WHERE TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID ORDER BY TWS.heartbeat_start DESC";
        /// <summary>
        /// Follows the same join chain backwards from the given session to the owning user or
        /// users. It sets their current_working_sessionID to that session.
        /// ChangeCurrentWorkingSessionId expects exactly one user row to change.
        /// </summary>
        private const string UPDATE_CURRENT_WORKING_SESSION = "UPDATE t_users SET current_working_sessionID = @working_sessionID WHERE userID IN (select UA.userID FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA WHERE TWS.tracking_working_sessionID = @working_sessionID AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID)";
        /// <summary>
        /// Starts from any session id and returns current_working_sessionID for each user reached
        /// through the join. GetCurrentWorkingSessionId uses only the first row returned.
        /// </summary>
        private const string SELECT_CURRENT_WORKING_SESSION = "select U.current_working_sessionID FROM t_tracking_working_sessions TWS, j_tracking_activities_items TAI, t_tracking T, j_learning_projects_pupils LPP, j_users_actors UA, t_users U WHERE TWS.tracking_working_sessionID = @working_sessionID AND TWS.tracking_activity_itemID = TAI.tracking_activity_itemID AND TAI.trackingID = T.trackingID AND T.learning_projectID = LPP.learning_project_pupilID AND LPP.user_actorID = UA.user_actorID AND UA.userID = U.userID";

        #endregion /* Queries */

        /// <summary>
        /// The constructor to use in order to automatically create a transaction.
        /// </summary>
		public DaWorkingSession( bool needTransaction )
			: base( needTransaction )
		{}

        /// <summary>
        /// The constructor to use in order to reuse a transaction.
        /// </summary>
        /// <param name="reusableTransaction">Transaction to be reused.</param>
		public DaWorkingSession( DbTransaction reusableTransaction )
			: base( reusableTransaction )
		{}

        /// <summary>
        /// Constructor.
        /// </summary>
        public DaWorkingSession()
            : base()
        { }

        #region Read Operations

        /// <summary>
        /// Returns the mapped session, or throws a DataAccessException when no row matches. Callers
        /// therefore never receive null for an unknown id.
        /// </summary>
        SessionData IDaDataReader<SessionData>.LoadById(SelvivikId workingSessionId)
        {
            LogDAFactory.Current.Debug("Entering IDaDataReader<SessionData>.LoadById");
            // dbe starts as null so the finally block has a value to pass to CloseDBConnection
            // even when opening the connection throws.
            DbConnection dbe = null;
            SessionData sessionData = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();

                // The id is bound as a string parameter, in the same way every other method in
                // this class binds ids.
                using (DbCommand dc = DaTool.DefineQuery(dbe, SelectQuery()))
                {
                    // Fill Sql query parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionId.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    // ExecuteDataRow yields null when nothing is found, and that null is what
                    // triggers the exception below.
                    DataRow dr = base.ExecuteDataRow(dc);

                    // Map the result
                    if (dr != null)
                    {
                        sessionData = DaWorkingSession.ExecuteSessionDataMapping(dr);
                    }
                    else
                    {
                        throw new DataAccessException("Error while getting the tracking working session. Query failed : " + SelectQuery());
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                // Data-access exceptions are rethrown as they are, so their type and stack
                // survive. Only unexpected exceptions reach the wrapping catch.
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
            catch (Exception dae)
            {
                // Any other failure, including one raised in the mapping, is wrapped so that
                // callers only need to handle DataAccessException.
                throw new DataAccessException("Unhandled error in IDaDataReader<SessionData>.LoadById", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaDataReader<SessionData>.LoadById");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }

            return sessionData;
        }

        Collection<SessionData> IDaDataReader<SessionData>.SelectAll()
        {
            throw new DataAccessException("Method not yet implemented");
        }

        #endregion /* Read Operations */
        
        #region Write Operations
        void IDaDataAccess<SessionData>.Add(SessionData sessionData)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        void IDaDataAccess<SessionData>.Add(Collection<SessionData> sessionDatas)
        {
            throw new DataAccessException("Method not implemented");
        }

	    /// <summary>
	    /// Works in two steps on one connection. First it selects the stored row to confirm the
	    /// session exists and to get its activity item id. Then it updates the mutable columns and
	    /// refreshes the session's cache entry.
	    /// </summary>
	    void IDaDataAccess<SessionData>.Change(SessionData sessionData)
        {
            LogDAFactory.Current.Debug("Entering IDaDataAccess<SessionData>.Change");
            DbConnection dbe = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();

                // This read happens before the update. If it finds nothing, the method throws and
                // no update is attempted.
                using (DbCommand dc = DaTool.DefineQuery(dbe, SelectQuery()))
                {
                    // Fill Sql query parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("tracking_working_sessionID", DbType.String, sessionData.Id.ToString()));

                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = base.ExecuteDataRow(dc);

                    // Update the existing session
                    if (dr != null)
                    {
                        /*
                        *	Update operation
                        */ 
                        using (DbCommand dcu = DaTool.DefineQuery(dbe, UpdateQuery()))
                        {
                            // Fill Sql query parameters
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("end", DbType.DateTime, sessionData.EndDate));
                            // These parameters mirror the mapping: LastStartDate goes to
                            // current_start, Duration to duration, LastDuration to
                            // current_duration and RealDuration to real_duration.
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("current_start", DbType.DateTime, sessionData.LastStartDate));
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("dur", DbType.Int64, sessionData.Duration));
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("current_duration", DbType.Int64, sessionData.LastDuration));
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("real_duration", DbType.Int64, sessionData.RealDuration));
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("sess", DbType.String, sessionData.Id.ToString()));
                            // The item id is taken from the row just read, so the caller's
                            // SessionData does not need to carry it for the WHERE clause.
                            dcu.Parameters.Add(DaTool.BuildSqlParameter("item", DbType.String, dr["tracking_activity_itemID"].ToString()));

                            // Logs the id, the duration and the end date. The duration is
                            // formatted with the invariant culture, while the date uses the
                            // current culture.
                            LogDAFactory.Current.Debug("WS " +
                                                         sessionData.Id.ToString() + " " +
                                                         sessionData.Duration.ToString(CultureInfo.InvariantCulture) + " " +
                                                         sessionData.EndDate.ToString());
                            LogDAFactory.Current.Debug("Executing SQL query updating a new tracking session");

                            // Exactly one row must change. Zero rows, for example when the row
                            // vanished between the select and the update, raises an exception and
                            // the cache is not touched.
                            if (base.ExecuteNonQuery(dcu) != 1)
                            {
                                throw new DataAccessException("Error while updating a new tracking session. Query failed : " + UpdateQuery());
                            }
                            // Update Cache
                            Cache.Manager.ActivityParameters.KeepActivityParametersAlive(sessionData.Id.ToString());
                        }
                    }
                    else
                    {
                        throw new DataAccessException("Error while getting the tracking working session. Query failed : " + SelectQuery());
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
            catch (Cache.Exceptions.CacheException cove)
            {
                // The database update has already run by the time a cache failure is wrapped here.
                throw new DataAccessException("Unable to keep the Activity parameters alive in the Cache.", cove);
            }
            catch (Exception dae)
            {
                throw new DataAccessException("Error while updating a tracking working session", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaDataAccess<SessionData>.Change");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }
        }

        void IDaDataAccess<SessionData>.Delete(SelvivikId workingSessionId)
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion /* Write Operations */

        #region Specific Operations

        /// <summary>
        /// Creates a new session under the given activity item and returns its generated id. If
        /// parameters are supplied, they are cached under that same id.
        /// </summary>
        internal SelvivikId Add(SelvivikId trackingActivityItemId, ActivityParameters parameters)
        {
            LogDAFactory.Current.Debug("Entering DaWorkingSession.Add");

            DbConnection dbe = null;
            SelvivikId workingId = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();

                /*
                *	Create operation
                */
                Guid sessionId = Guid.NewGuid();
                // Example: at 10:00:00 UTC the new row gets heartbeat_start, heartbeat_end and
                // current_start all equal to 10:00:00, with duration, current_duration and
                // real_duration all 0.
                using (DbCommand dc = DaTool.DefineQuery(dbe, InsertQuery()))
                {
                    // The clock is read once, so the three timestamp columns hold exactly the same
                    // value.
                    DateTime date = DaTool.GetUtcCurrentDateTime();
                    // Fill Sql query parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("session", DbType.String, sessionId.ToString()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("track", DbType.String, trackingActivityItemId.ToString()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("start", DbType.DateTime, date));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("end", DbType.DateTime, date));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("dur", DbType.Int64, 0));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("current_start", DbType.DateTime, date));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("current_duration", DbType.Int64, 0));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("real_duration", DbType.Int64, 0));

                    LogDAFactory.Current.Debug("Executing SQL query adding a new tracking session");
                    // An insert that reports anything other than one affected row is treated as a
                    // failure, and nothing is cached.
                    if (base.ExecuteNonQuery(dc) != 1)
                    {
                        throw new DataAccessException("Error while adding a new tracking session. Query failed : " + InsertQuery());
                    }

                    // A null parameters argument is allowed. The session row is still created,
                    // just without a cache entry.
                    if (parameters != null)
                    {
                        // Add to Cache
                        Cache.Manager.ActivityParameters.AddActivityParameters(sessionId.ToString(), parameters);
                    }
                }

                // workingId is assigned only after the insert, and any cache write, have
                // succeeded. On every failure path an exception is thrown instead of a value being
                // returned.
                workingId = new SelvivikId(sessionId.ToString());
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
            catch (Cache.Exceptions.CacheException cove)
            {
                // A cache failure is reported even though the insert has already run on this
                // connection.
                throw new DataAccessException("Unable to fill the Activity parameters in the Cache.", cove);
            }
            catch (Exception dae)
            {
                throw new DataAccessException("Error while creating a new tracking session", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaWorkingSession.Add");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }

            return workingId;
        }

        #endregion /* Specific Operations */
        #region Specific Operations

        #region Query Methodss

        private static string SelectCurrentWorkingSessionQuery()
        {
            return SELECT_CURRENT_WORKING_SESSION;
        }

        private static string UpdateCurrentWorkingSessionQuery()
        {
            return UPDATE_CURRENT_WORKING_SESSION;
        }

        /// <summary>
        /// Picks the dialect-specific form of the last-discipline query from DatabaseType. The SQL
        /// Server text covers SqlServer and any other value.
        /// </summary>
        private static string SelectLastDisciplineQuery()
        {
            switch (DatabaseType)
            {
                case Core.DataType.SelvivikDatabaseType.MySql:
                    return SELECT_LAST_DISCIPLINE_MYSQL;
                case Core.DataType.SelvivikDatabaseType.SqlCE:
                    return SELECT_LAST_DISCIPLINE_SQLCE;
                case Core.DataType.SelvivikDatabaseType.SqlServer:
                    return SELECT_LAST_DISCIPLINE;
                default:
                    return SELECT_LAST_DISCIPLINE;
            }
        }

        /// <summary>
        /// true selects the sub-activity copy and false the main session-row copy.
        /// DuplicateWorkingSession runs them in that order: main row first, then sub-activities.
        /// </summary>
        private static string DuplicateWorkingSession(bool subActivity)
        {
            if (subActivity)
            {
                return DUPLICATION_SUBACTIVITIES_WORKING_SESSION;
            }

            return DUPLICATE_WORKING_SESSION;
        }

        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string UpdateQuery()
        {
            return UPDATE;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion /* Query Methodss */
        
        /// <summary>
        /// Creates a new session from an existing one in three steps on one connection. It copies
        /// the main row with reset timings, copies the sub-activity rows, and then clones the
        /// cached sub-activity indexes. It returns the new id.
        /// </summary>
        SelvivikId IDaWorkingSession.DuplicateWorkingSession(SelvivikId oldWorkingSessionId)
        {
            LogDAFactory.Current.Debug("Entering DaWorkingSession.DuplicateWorkingSession");

            DbConnection dbe = null;
            // The new id is generated before any database work, so both copy statements and the
            // cache entry share it.
            SelvivikId workingId = new SelvivikId(Guid.NewGuid().ToString());
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();

                /*
                *	Duplicate ALL Work Session
                */ 
                using (DbCommand dc = DaTool.DefineQuery(dbe, DuplicateWorkingSession(false)))
                {
                    // Fill Sql query parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("tracking_working_sessionID", DbType.String, workingId.ToString()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("old_tracking_working_sessionID", DbType.String, oldWorkingSessionId.ToString()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("start", DbType.DateTime, DaTool.GetUtcCurrentDateTime()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("end", DbType.DateTime, DaTool.GetUtcCurrentDateTime()));

                    // The main copy must insert exactly one row. An unknown old id inserts none
                    // and causes an exception before any sub-activity rows are copied.
                    if (base.ExecuteNonQuery(dc) != 1)
                    {
                        throw new DataAccessException("Unable to duplicate Working Session " + oldWorkingSessionId.ToString());
                    }
                }

                /*
                *	Duplicate Sub activities
                */ 
                using (DbCommand dc = DaTool.DefineQuery(dbe, DuplicateWorkingSession(true)))
                {
                    // Fill Sql query parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("tracking_working_sessionID", DbType.String, workingId.ToString()));
                    dc.Parameters.Add(DaTool.BuildSqlParameter("old_tracking_working_sessionID", DbType.String, oldWorkingSessionId.ToString()));

                    base.ExecuteNonQuery(dc);
                    /* Even if the Duplication fails, there is no value in raising an exception, 
                        * because there are chances that there is no row to copy.
                        * */
                }

                /*
                 * Duplicate in Cache..
                 */ 
                ActivityParameters oldActParam = Cache.Manager.ActivityParameters.GetActivityParameters(oldWorkingSessionId.ToString());
                // A cache entry is written for the new session only when the old one has a
                // non-empty SubActivityIndexes list. Otherwise the new id gets no cache entry at
                // all.
                if (oldActParam != null
                    && oldActParam.SubActivityIndexes != null
                    && oldActParam.SubActivityIndexes.Count > 0)
                {
                    // Only the sub-activity indexes are carried over. Every other member of the
                    // new ActivityParameters keeps the value its constructor gives it.
                    ActivityParameters newActParam = new ActivityParameters();
                    for (int index = 0; index < oldActParam.SubActivityIndexes.Count; index++)
                    {
                        // Indexes are added one by one to the new object's own list, so later
                        // changes to either session's list do not affect the other.
                        newActParam.SubActivityIndexes.Add(oldActParam.SubActivityIndexes[index]);
                    }
                    Cache.Manager.ActivityParameters.AddActivityParameters(workingId.ToString(), newActParam);
                }
            }
            catch (Cache.Exceptions.CacheException cove)
            {
                // The cache catch comes first here. By this point both copy statements have
                // already run on the connection.
                throw new DataAccessException("Unable to duplicate the Working Session " + oldWorkingSessionId.ToString(), cove);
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
            catch (Exception dae)
            {
                throw new DataAccessException("Error while duplicating working Session " + oldWorkingSessionId.ToString(), dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaWorkingSession.DuplicationWorkingSession");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }

            return workingId;
        }

        /// <summary>
        /// Returns the discipline of the user's most recently started working session, or null when
        /// the user has none. Unlike LoadById, an empty result is not an error.
        /// </summary>
        SelvivikId IDaWorkingSession.GetLastDisciplineWorked(SelvivikId userId)
        {
            LogDAFactory.Current.Debug("Entering DaWorkingSession.GetLastDisciplineWorked");

            DbConnection dbe = null;
            SelvivikId disciplineId = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();
                // execute query 
                using (DbCommand dc = DaTool.DefineQuery(dbe, SelectLastDisciplineQuery()))
                {
                    // Fill parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    // Only the first row is read. The dialect query already limits the result to
                    // the newest session by heartbeat_start.
                    DataRow dr = base.ExecuteDataRow(dc);

                    if (dr != null)
                    {
                        disciplineId = new SelvivikId(dr["disciplineID"].ToString());
                    }
                }
                
                // Returning from inside try still runs the finally block, so the connection is
                // closed on this path too.
                return disciplineId;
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
            catch (Cache.Exceptions.CacheException cove)
            {
                throw new DataAccessException("Unable to Get the latest DisciplineId of the User.", cove);
            }
            catch (Exception dae)
            {
                throw new DataAccessException("Unhandled error in DaWorkingSession.GetLastDisciplineWorked", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaWorkingSession.GetLastDisciplineWorked");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }
        }


        /// <summary>
        /// Makes the given session the current one for the user it belongs to, found through the
        /// same join chain as the select queries.
        /// </summary>
        void IDaWorkingSession.ChangeCurrentWorkingSessionId(SelvivikId newCurrentWorkingSessionId)
        {
            LogDAFactory.Current.Debug("Starting IDaWorkingSession.ChangeCurrentWorkingSessionId");
            DbConnection dbe = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();
                // execute query 
                using (DbCommand dc = DaTool.DefineQuery(dbe, UpdateCurrentWorkingSessionQuery()))
                {
                    // Fill parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("working_sessionID", DbType.String, newCurrentWorkingSessionId.ToString()));
                    
                    // Exactly one user row must be updated. If the session maps to no user or to
                    // several, the method throws.
                    if (base.ExecuteNonQuery(dc) != 1)
                    {
                        throw new DataAccessException("Unable to assign the new Current Working Session " +
                                                               newCurrentWorkingSessionId.ToString() + " to its associated user.");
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
            catch (Exception dae)
            {
                throw new DataAccessException("Unhandled error in IDaWorkingSession.ChangeCurrentWorkingSessionId", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaWorkingSession.ChangeCurrentWorkingSessionId");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }
        }

        /// <summary>
        /// Accepts any session of a user and returns that user's current session id. It throws when
        /// the join finds no row.
        /// </summary>
        SelvivikId IDaWorkingSession.GetCurrentWorkingSessionId(SelvivikId anyWorkingSessionId)
        {
            LogDAFactory.Current.Debug("Starting IDaWorkingSession.GetCurrentWorkingSessionId");

            DbConnection dbe = null;
            SelvivikId currentWorkingSessionId = null;
            try
            {
                // Select and open DB connection 
                dbe = base.SelectAndOpenConnection();
                // execute query 
                using (DbCommand dc = DaTool.DefineQuery(dbe, SelectCurrentWorkingSessionQuery()))
                {
                    // Fill parameters
                    dc.Parameters.Add(DaTool.BuildSqlParameter("working_sessionID", DbType.String, anyWorkingSessionId.ToString()));
                    // When several rows match, only the first one's current_working_sessionID is
                    // used.
                    DataRow dr = base.ExecuteDataRow(dc);

                    if (dr != null)
                    {
                        currentWorkingSessionId = new SelvivikId(dr["current_working_sessionID"].ToString());
                    }
                    else
                    {
                        throw new DataAccessException("Unable to find the current Working Session Id based on the Working Session " + anyWorkingSessionId.ToString() + " to its associated user.");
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
            catch (Exception dae)
            {
                throw new DataAccessException("Unhandled error in IDaWorkingSession.GetCurrentWorkingSessionId", dae);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaWorkingSession.GetCurrentWorkingSessionId");
                // Close and dispose connection 
                base.CloseDBConnection(dbe);
            }

            return currentWorkingSessionId;
        }

        #endregion /* Specific Operations */

        #region Private methods

        /// <summary>
        /// Converts one t_tracking_working_sessions row into a SessionData. Dates go through
        /// TransformToValidDateFormat, and durations are read as strings and parsed by
        /// GetLongValue.
        /// </summary>
        private static SessionData ExecuteSessionDataMapping(DataRow dr)
        {
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Starting ExecuteSessionDataMapping(DataRow)");
                SessionData oSessionData;
                try
                {
                    // Any conversion failure in the block below is turned into a
                    // DataAccessException that carries the original exception as its inner
                    // exception.
                    oSessionData = new SessionData();
                    oSessionData.Id = new SelvivikId(dr["tracking_working_sessionID"].ToString());
                    oSessionData.StartDate = DaTool.TransformToValidDateFormat(dr["heartbeat_start"]);
                    oSessionData.EndDate = DaTool.TransformToValidDateFormat(dr["heartbeat_end"]);
                    oSessionData.LastStartDate = DaTool.TransformToValidDateFormat(dr["current_start"]);
                    // Each duration column is converted with ToString before parsing, so the
                    // numeric value passes through its string form.
                    oSessionData.Duration = DaTool.GetLongValue(dr["duration"].ToString());
                    oSessionData.LastDuration = DaTool.GetLongValue(dr["current_duration"].ToString());
                    oSessionData.RealDuration = DaTool.GetLongValue(dr["real_duration"].ToString());
                }
                catch (Exception e)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
                }

                LogDAFactory.Current.Debug("Ending ExecuteSessionDataMapping");

                return oSessionData;
            }

            // A null row gives a null result. LoadById never reaches this path, because it checks
            // for null before calling this method.
            return null;
        }

        #endregion /* Private methods */
    }
}
