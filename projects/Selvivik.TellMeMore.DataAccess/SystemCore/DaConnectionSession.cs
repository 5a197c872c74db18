/*
 * Stores and reads per-user connection sessions in t_connection_sessions and links them to a
 * pupil's learning project through j_connection_session_pupils. Every operation shown follows one
 * pattern built on DaTool helpers: get a connection, build one parameterised command from a
 * private SQL constant, run it, check the affected row count or returned row, and close the
 * connection in a finally block. Add creates a session with zero durations,
 * AttachPupilToConnectionSession links it to a learning project, ChangeCurrentConnectionSessionId
 * marks it as its user's current session, and Change rewrites its end time and durations. Reads
 * come back as SessionData, Period lists or a summed duration, and DaConnectionSessionFactory is
 * the public way to get an instance of this internal class.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Tracking.Sessions;


namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface members here are explicit implementations, so they are reachable only through the
    /// interface; that is why AttachPupilToConnectionSession casts this before calling Add.
    /// </summary>
    internal sealed class DaConnectionSession : DaTool, IDaConnectionSession
    {
        #region Private constants

        /// <summary>
        /// Creates a session row with every column supplied; Add fills both start columns and
        /// heartbeat_end with the same time and both durations with 0.
        /// </summary>
        private const string INSERT =
            @"INSERT INTO t_connection_sessions(connection_sessionID, userID, weekID, heartbeat_start, heartbeat_end, duration, current_start, current_duration) 
            VALUES (@connection_sessionID, @userID, @weekID, @heartbeat_start, @heartbeat_end, @duration, @current_start, @current_duration)";

        /// <summary>
        /// Rewrites only the moving parts of a session; connection_sessionID, userID, weekID and
        /// heartbeat_start keep the values Add inserted.
        /// </summary>
        private const string UPDATE_HEARTBEAT =
            @"UPDATE t_connection_sessions 
            SET heartbeat_end = @heartbeat_end, duration = @duration, current_duration = @current_duration, current_start = @current_start
            WHERE connection_sessionID = @connection_sessionID";          

        /// <summary>
        /// Returns a row only when the session is already linked to a learning project;
        /// AttachPupilToConnectionSession uses that to decide whether to start a fresh session.
        /// </summary>
        private const string SELECT_CONNECTION_WITH_LEARNING_PROJECT =
            @"SELECT connection_sessionID FROM j_connection_session_pupils WHERE connection_sessionID = @connection_sessionId";

        /// <summary>
        /// One row per session and learning project pair; AttachPupilToConnectionSession writes it
        /// only after checking that the session had no link yet.
        /// </summary>
        private const string INSERT_LEARNING_PROJECT_CONNECTION =
            @"INSERT INTO j_connection_session_pupils(connection_sessionID, learning_projectID)
            VALUES (@connection_sessionID, @learning_projectID)";

        /// <summary>
        /// Joins session to its link row, the link to j_learning_projects_pupils by matching
        /// learning_projectID against learning_project_pupilID, and that to j_users_actors, keeping
        /// only the given discipline and user, then sums the stored duration of the sessions found.
        /// </summary>
        private const string SELECT_PUPIL_CONNECTION_TIME =
            @"select sum(duration) total_duration
            FROM t_connection_sessions S, j_connection_session_pupils P, j_learning_projects_pupils LPP, j_users_actors UA
            WHERE S.connection_sessionID = P.connection_sessionID
            AND P.learning_projectID = LPP.learning_project_pupilID
            AND LPP.disciplineID = @disciplineID
            AND LPP.user_actorID = UA.user_actorID
            AND UA.userID = @userID";

         /// <summary>
         /// Same join chain as the connection-time query, but returns each session's id and
         /// heartbeat bounds, newest heartbeat_start first.
         /// </summary>
         private const string SELECT_PUPIL_CONNECTION_SESSIONS =
            @"SELECT CS.heartbeat_start, CS.heartbeat_end, CS.connection_sessionID
            from t_connection_sessions CS, j_connection_session_pupils CSP, j_learning_projects_pupils LPP, j_users_actors UA
            WHERE CS.connection_sessionID = CSP.connection_sessionID
            AND CSP.learning_projectID = LPP.learning_project_pupilID
            AND LPP.disciplineID = @disciplineID
            AND LPP.user_actorID = UA.user_actorID
            AND UA.userID = @userID
            ORDER BY heartbeat_start DESC";

        /// <summary>
        /// The subquery finds the owning user through t_connection_sessions, so the session row
        /// must already exist or no t_users row is updated.
        /// </summary>
        private const string UPDATE_CURRENT_CONNECTION_SESSION =
            @"UPDATE t_users
            SET current_connection_sessionID = @connection_sessionID
            WHERE userID IN (SELECT userID FROM t_connection_sessions WHERE connection_sessionID = @connection_sessionID)";

        /// <summary>
        /// Goes from any session to its owner in t_users and returns the session that user has
        /// marked as current, which may differ from the session passed in.
        /// </summary>
        private const string SELECT_CURRENT_CONNECTION_SESSION =
            @"SELECT U.current_connection_sessionID FROM t_users U, t_connection_sessions CS
            WHERE U.userID = CS.userID 
            AND CS.connection_sessionID = @connection_sessionID";

        /// <summary>
        /// SELECT * means the mapping reads columns by name, so extra columns do no harm but a
        /// renamed column breaks ExecuteSessionDataMapping.
        /// </summary>
        private const string SELECT_SESSION_DATA =
            @"SELECT * FROM t_connection_sessions WHERE connection_sessionID = @connection_sessionID";


        #endregion // Private constants

        #region Private queries

        /// <summary>
        /// Each accessor below returns its constant unchanged; the command-building code takes its
        /// SQL through them.
        /// </summary>
        private static string SelectCurrentConnectionSessionQuery()
        {
            return SELECT_CURRENT_CONNECTION_SESSION;
        }

        private static string SelectSessionDataQuery()
        {
            return SELECT_SESSION_DATA;
        }

        
        
        private static string UpdateCurrentConnectionSessionQuery()
        {
            return UPDATE_CURRENT_CONNECTION_SESSION;
        }

        private static string SelectPupilConnectionSessionsQuery()
        {
            return SELECT_PUPIL_CONNECTION_SESSIONS;
        }

        private static string SelectPupilConnectionTimeQuery()
        {
            return SELECT_PUPIL_CONNECTION_TIME;
        }

        private static string SelectConnectionLearningProjectQuery()
        {
            return SELECT_CONNECTION_WITH_LEARNING_PROJECT;
        }

        private static string InsertConnectionLearningProjectQuery()
        {
            return INSERT_LEARNING_PROJECT_CONNECTION;
        }

        private static string UpdateHeartbeatQuery()
        {
            return UPDATE_HEARTBEAT;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }



        #endregion // Private queries
         
        #region Private mapping functions

        /// <summary>
        /// Converts one t_connection_sessions row into SessionData, and a null row yields null.
        /// RealDuration starts equal to Duration, and any failure while reading or converting a
        /// column is rethrown as a DataAccessException that keeps the original as inner exception.
        /// </summary>
        private static SessionData ExecuteSessionDataMapping(DataRow dr)
        {
            if (dr != null)
            {
                Log.LogDAFactory.Current.Debug("Starting ExecuteSessionDataMapping(DataRow)");

                SessionData result;
                
                try
                {
                    result = new SessionData();
                    result.Id = new SelvivikId(dr["connection_sessionID"].ToString());
                    result.StartDate = TransformToValidDateFormat(dr["heartbeat_start"]);
                    result.EndDate = TransformToValidDateFormat(dr["heartbeat_end"]);
                    result.LastStartDate = TransformToValidDateFormat(dr["current_start"]);
                    // Both durations go through their string form into GetLongValue rather than
                    // being cast from the column type.
                    result.Duration = GetLongValue(dr["duration"].ToString());
                    result.LastDuration = GetLongValue(dr["current_duration"].ToString());
                    result.RealDuration = result.Duration;
                }
                catch (System.Exception exception)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", exception);
                }

                Log.LogDAFactory.Current.Debug("Ending ExecuteSessionDataMapping");

                return result;
            }

            return null;
        }

        #endregion // Private mapping functions

        /// <summary>
        /// Loads one session by id. A missing row throws instead of returning null, and a present
        /// row always maps to a new SessionData, so a successful call never returns null.
        /// </summary>
        SessionData IDaDataReader<SessionData>.LoadById(SelvivikId connectionSessionId)
        {
            Log.LogDAFactory.Current.Debug("Starting IDaDataReader<SessionData>.LoadById");

            DbConnection connection = null;
            SessionData modelData = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, SelectSessionDataQuery()))
                {
                    // The id is bound as a string parameter, matching how Add stores the GUID
                    // text.
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, connectionSessionId.ToString()));

                    DataRow dataRow = ExecuteDataRow(dbCommand);

                    if (dataRow != null)
                    {
                        modelData = ExecuteSessionDataMapping(dataRow);
                    }
                    else
                    {
                        throw new DataAccessException("Unable to get a dataRow to build the SessionData for Connection Session Id " + connectionSessionId.ToString());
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
            catch (Exception exception)
            {
                throw new DataAccessException("Unhandled error in IDaDataReader<SessionData>.LoadById", exception);
            }
            finally
            {
                // The finally block runs on success and failure alike; connection is still null
                // here if SelectAndOpenConnection threw, and that null is what CloseDBConnection
                // then receives.
                Log.LogDAFactory.Current.Debug("End of IDaDataReader<SessionData>.LoadById");

                // Close connection
                CloseDBConnection(connection);
            }

            return modelData;
        }

        Collection<SessionData> IDaDataReader<SessionData>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<SessionData>.Add(SessionData sessionData)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<SessionData>.Add(Collection<SessionData> sessionDatas)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Writes the in-memory SessionData back through UPDATE_HEARTBEAT; EndDate, Duration,
        /// LastDuration and LastStartDate all overwrite the stored values, so the caller must have
        /// set all four. A null sessionData fails at the first log call and reaches the caller as
        /// the wrapped DataAccessException.
        /// </summary>
        void IDaDataAccess<SessionData>.Change(SessionData sessionData)
        {
            Log.LogDAFactory.Current.Debug("Starting IDaDataReader<SessionData>.Change");

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, UpdateHeartbeatQuery()))
                {
                    // Durations are logged with the invariant culture so the numbers read the same
                    // whatever the server culture.
                    Log.LogDAFactory.Current.Debug("Duration is " + sessionData.Duration.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    Log.LogDAFactory.Current.Debug("Current Duration is " + sessionData.LastDuration.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    dbCommand.Parameters.Add(BuildSqlParameter("heartbeat_end", DbType.DateTime, sessionData.EndDate));
                    dbCommand.Parameters.Add(BuildSqlParameter("duration", DbType.Int64, sessionData.Duration));
                    dbCommand.Parameters.Add(BuildSqlParameter("current_duration", DbType.Int64, sessionData.LastDuration));
                    
                    dbCommand.Parameters.Add(BuildSqlParameter("current_start", DbType.DateTime, sessionData.LastStartDate));
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, sessionData.Id.ToString()));
                    // Only zero affected rows counts as failure, which happens when sessionData.Id
                    // matches no session row.
                    if (ExecuteNonQuery(dbCommand) == 0)
                    {
                        throw new DataAccessException("Unable to update correctly the SessionData");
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
            catch (Exception exception)
            {
                throw new DataAccessException("Unhandled error in IDaDataReader<SessionData>.Change", exception);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaDataReader<SessionData>.Change");

                // Close connection
                CloseDBConnection(connection);
            }
        }

        void IDaDataAccess<SessionData>.Delete(SelvivikId connectionSessionId)
        {
            throw new DataAccessException("Method not implemented");
        }


        /// <summary>
        /// Creates a new session for userId and returns its id, a fresh GUID string. Start, current
        /// start and end all get the same time and both durations are 0, so the session has zero
        /// length until Change updates it. This does not make it the user's current session;
        /// ChangeCurrentConnectionSessionId does that.
        /// </summary>
        SelvivikId IDaConnectionSession.Add(SelvivikId userId)
        {
            SelvivikId connectionSessionId = new SelvivikId(System.Guid.NewGuid().ToString());

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                // INSERT
                using (DbCommand dbCommand = DefineQuery(connection, InsertQuery()))
                {
                    // DateTime.Now is tagged with the local time zone and converted to UTC;
                    // WeekInformation then supplies both the weekID text and the timestamp stored
                    // in the three time columns.
                    WeekInformation weekInformation = new WeekInformation(
                        new PublicDomain.TzDateTime(DateTime.Now, PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc,
                        System.Globalization.CultureInfo.InvariantCulture);

                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, connectionSessionId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("weekID", DbType.String, weekInformation.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("heartbeat_start", DbType.DateTime, weekInformation.WeekDateTime));
                    dbCommand.Parameters.Add(BuildSqlParameter("current_start", DbType.DateTime, weekInformation.WeekDateTime));
                    dbCommand.Parameters.Add(BuildSqlParameter("heartbeat_end", DbType.DateTime, weekInformation.WeekDateTime));
                    dbCommand.Parameters.Add(BuildSqlParameter("duration", DbType.Int64, 0));
                    dbCommand.Parameters.Add(BuildSqlParameter("current_duration", DbType.Int64, 0));

                    // Exactly one inserted row is required; any other count throws.
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Impossible to add a Connection Session !");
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
            catch (Exception exception)
            {
                throw new DataAccessException("Error in IDaConnectionSession.Add", exception);
            }
            finally
            {

                CloseDBConnection(connection);
            }

            return connectionSessionId;
        }

        /// <summary>
        /// Sets the owning user's current session to the given id. Exactly one t_users row must
        /// change: zero, when the id matches no session or owner, throws, and so would more than
        /// one.
        /// </summary>
        void IDaConnectionSession.ChangeCurrentConnectionSessionId(SelvivikId newCurrentConnectionSessionId)
        {
            Log.LogDAFactory.Current.Debug("IDaConnectionSession.ChangeCurrentConnectionSessionId");

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, UpdateCurrentConnectionSessionQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, newCurrentConnectionSessionId.ToString()));
                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Unable to assign the new Current Connection Session " + newCurrentConnectionSessionId.ToString() + " to its associated user.");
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
            catch (Exception exception)
            {
                throw new DataAccessException("Unhandled error in IDaConnectionSession.ChangeCurrentConnectionSessionId", exception);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaConnectionSession.ChangeCurrentConnectionSessionId");

                // Close connection
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Given any session of a user, returns the id that user has marked as current, read from
        /// t_users through the session's userID. When no row matches, this throws instead of
        /// returning null.
        /// </summary>
        SelvivikId IDaConnectionSession.GetCurrentConnectionSessionId(SelvivikId anyConnectionSessionId)
        {
            Log.LogDAFactory.Current.Debug("IDaConnectionSession.GetCurrentConnectionSessionId");

            DbConnection connection = null;
            SelvivikId result = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, SelectCurrentConnectionSessionQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, anyConnectionSessionId.ToString()));
                    // When the query yields no row, row is null and the else branch below throws.
                    DataRow row = ExecuteDataRow(dbCommand);

                    if (row != null)
                    {
                       result = new SelvivikId(row["current_connection_sessionID"].ToString());
                    }
                    else
                    {
                        throw new DataAccessException("Unable to find the current Connection Session Id based on the Connection Session " + anyConnectionSessionId.ToString() + " to its associated user.");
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
            catch (Exception exception)
            {
                throw new DataAccessException("Unhandled error in IDaConnectionSession.GetCurrentConnectionSessionId", exception);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaConnectionSession.GetCurrentConnectionSessionId");

                // Close connection
                CloseDBConnection(connection);
            }

            return result;
        }

        /// <summary>
        /// Links a session to the learning project of userId in disciplineId and returns the
        /// session id actually linked. If connectionSessionId is already linked, a new session is
        /// created for userId and linked instead, so callers must use the returned id rather than
        /// the one they passed.
        /// </summary>
        SelvivikId IDaConnectionSession.AttachPupilToConnectionSession(SelvivikId connectionSessionId, SelvivikId userId, SelvivikId disciplineId)
        {
            Log.LogDAFactory.Current.Debug("Starting AttachPupilToConnectionSession");

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, SelectConnectionLearningProjectQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, connectionSessionId.ToString()));
                    DataRow row = ExecuteDataRow(dbCommand);

                    if (row != null)
                    {
                        // Add opens and closes a connection through SelectAndOpenConnection and
                        // CloseDBConnection itself, separately from this method's connection
                        // variable; the session it creates starts with zero durations and replaces
                        // the id for the rest of this method.
                        connectionSessionId = ((IDaConnectionSession)this).Add(userId);
                    }
                }

                // The lookup goes through its own object from DaLearningProjectFactory. An id
                // whose string form is null or empty means no project was found and stops before
                // the link row is inserted, although a session created by Add above stays in
                // place.
                SelvivikId learningProjectId = DaLearningProjectFactory.CreateFactory().GetLearningProjectIdFromPupil(userId, disciplineId);
                if (string.IsNullOrEmpty(learningProjectId.ToString()))
                {
                    throw new DataAccessException("Unable to find the learning project for user " + userId.ToString() + " and discipline " + disciplineId.ToString());
                }

                Log.LogDAFactory.Current.Debug("Connection Session Id is " + connectionSessionId.ToString());
                // Only logs the connection's state before the second command; it does not change
                // control flow.
                if (connection != null)
                {
                    Log.LogDAFactory.Current.Debug("Current connection is " + connection.State.ToString());
                }
                else
                {
                    Log.LogDAFactory.Current.Debug("Current connection is not available.");
                }

                // The connection opened at the start also serves this second command, and the
                // insert must affect exactly one row.
                using (DbCommand dbCommand = DefineQuery(connection, InsertConnectionLearningProjectQuery()))
                 {
                    dbCommand.Parameters.Add(BuildSqlParameter("connection_sessionID", DbType.String, connectionSessionId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("learning_projectID", DbType.String, learningProjectId.ToString()));

                    Log.LogDAFactory.Current.Debug("Executing InsertConnectionLearningProjectQuery");

                    if (ExecuteNonQuery(dbCommand) != 1)
                    {
                        throw new DataAccessException("Unable to link a learning project ot a connection Session");
                    }
                }

                // Returning from inside try still runs the finally block, so the connection is
                // closed after the id is chosen.
                return connectionSessionId;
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
            catch (Exception exception)
            {
                throw new DataAccessException("Error in IDaConnectionSession.AttachPupilToConnectionSession", exception);
            }
            finally
            {
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Sums the duration column over the user's sessions linked to learning projects in
        /// disciplineId and returns it through ExecuteLongScalar. Example: two linked sessions with
        /// durations 300 and 420 give 720.
        /// </summary>
        long IDaConnectionSession.GetPupilConnectionTime(SelvivikId userId, SelvivikId disciplineId)
        {
            long result = 0;

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, SelectPupilConnectionTimeQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                  
                    result = ExecuteLongScalar(dbCommand);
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
            catch (Exception exception)
            {
                throw new DataAccessException("Error in IDaConnectionSession.AddHeartbeat", exception);
            }
            finally
            {
                CloseDBConnection(connection);
            }

            return result;
        }

        /// <summary>
        /// Returns one Period per linked session of the user in the discipline, holding the session
        /// id and its heartbeat start and end; with no rows the result is an empty collection
        /// rather than null.
        /// </summary>
        PeriodCollection IDaConnectionSession.GetListOfConnectionSession(SelvivikId userId, SelvivikId disciplineId)
        {
            PeriodCollection result = new PeriodCollection();

            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(connection, SelectPupilConnectionSessionsQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    DataView dataView = ExecuteDataView(dbCommand);

                    if (!IsDataViewEmpty(dataView))
                    {
                        Period currentPeriod = null;

                        // Rows are read from the view's underlying table, so their order is the
                        // query's ORDER BY, newest heartbeat_start first. Example: sessions
                        // started at 09:00 and at 14:00 on the same day come back as 14:00 then
                        // 09:00.
                        foreach (DataRow row in dataView.Table.Rows)
                        {
                            currentPeriod = new Period(
                                new SelvivikId(row["connection_sessionID"].ToString()),
                                TransformToValidDateFormat(row["heartbeat_start"]),
                                TransformToValidDateFormat(row["heartbeat_end"]));

                            result.Add(currentPeriod);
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
            catch (Exception exception)
            {
                throw new DataAccessException("Error in IDaConnectionSession.AddHeartbeat", exception);
            }
            finally
            {
                CloseDBConnection(connection);
            }

            return result;
        }
       

        #region Constructor


        /// <summary>
        /// Each constructor passes its argument straight to the matching DaTool constructor; the
        /// parameterless one relies on DaTool's default.
        /// </summary>
        public DaConnectionSession(bool needTransaction) : base(needTransaction) {}

        public DaConnectionSession(DbTransaction reusableTransaction) : base(reusableTransaction) {}

        
        public DaConnectionSession() {}


        #endregion //Constructor
        
    }

    #region DaConnectionSessionFactory

    /// <summary>
    /// Public entry point for getting the internal DaConnectionSession through
    /// IDaConnectionSession; each overload maps one-to-one onto a constructor.
    /// </summary>
    public static class DaConnectionSessionFactory
    {
        public static IDaConnectionSession CreateFactory()
        {
            return new DaConnectionSession();
        }

        public static IDaConnectionSession CreateFactory(bool needTransaction)
        {
            return new DaConnectionSession(needTransaction);
        }

        public static IDaConnectionSession CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaConnectionSession(reusableTransaction);
        }
    }

    #endregion // DaConnectionSessionFactory
}
