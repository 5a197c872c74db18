/*
 * Stores and reads pupils' learning projects, together with their option flags, their interruption
 * periods and their ordered learning levels, on MySQL, SQL Server and other database types. Most
 * interface methods open their own connection, bind named parameters to one of the SQL constants,
 * run it, map the rows into LearningProject, Period or id values, and close the connection in a
 * finally block. Option flags are stored as rows in j_parameters_objects within the
 * "LearningProject" parameter zone. Writes delete that zone's rows and insert one row per true
 * flag; reads reset the four flags and then set the ones they find. Levels carry a row_order and a
 * current_level flag, and lookups of related classrooms, groups, teaching projects, pupils and
 * clients are forwarded to other data-access factories.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.NavigationModes;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Implements IDaLearningProject on top of Core.DaTool. The methods here rely on its inherited
    /// members: SelectAndOpenConnection, DefineQuery, BuildSqlParameter, the Execute helpers,
    /// CloseDBConnection and DatabaseType. Interface members are implemented explicitly, so they
    /// are reachable only through the interface type. That is why Change casts this to
    /// IDaLearningProject before calling GetPupilFromLearningProject and DefineCurrentPupilLevel.
    /// </summary>
    internal sealed class DaLearningProject : Core.DaTool, IDaLearningProject
    {
        #region SQL Code

        private const String _parametersZoneId = "LearningProject";

        /// <summary>
        /// Inserts the project only when the pupil actor has no row for that discipline yet. The
        /// SELECT DISTINCT over j_users_actors turns the constant values into one row, provided
        /// that table has at least one row. If a row for the same user_actorID and disciplineID
        /// already exists, NOT EXISTS filters it out and zero rows are inserted, so Add sees an
        /// affected count other than 1 and throws. Example: adding a second project for one pupil
        /// and discipline inserts 0 rows.
        /// </summary>
        private const String INSERT =
            "INSERT INTO j_learning_projects_pupils (learning_project_pupilID, user_actorID, date_start_formation, date_end_formation, date_next_reminder, registration_date, active, disciplineID)" +
            " SELECT DISTINCT @learning_project_pupilID, @user_actorID, @date_start_formation, @date_end_formation, @date_next_reminder, @registration_date, @active, @disciplineID" +
            " FROM j_users_actors WHERE NOT EXISTS" +
            " (SELECT user_actorID FROM j_learning_projects_pupils WHERE user_actorID = @user_actorID AND disciplineID = @disciplineID)";

        //Query added beacause "WHERE NOT EXISTS" is invalid in query without table
        private const String INSERT_MYSQL =
            "INSERT INTO j_learning_projects_pupils (learning_project_pupilID, user_actorID, date_start_formation, date_end_formation, date_next_reminder, registration_date, active, disciplineID)" +
            " SELECT DISTINCT @learning_project_pupilID, @user_actorID, @date_start_formation, @date_end_formation, @date_next_reminder, @registration_date, @active, @disciplineID" +
            " FROM DUAL WHERE NOT EXISTS" +
            " (SELECT user_actorID FROM j_learning_projects_pupils WHERE user_actorID = @user_actorID AND disciplineID = @disciplineID)";

        /// <summary>
        /// Adds one option flag for one object. AddRow runs it once per true flag and requires
        /// exactly one affected row.
        /// </summary>
        private const String INSERT_PARAMETER = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";

        /// <summary>
        /// Every column is bound by AddInterruption. The creation date, interruption_time and
        /// interruption_status are fixed there, not taken from the Period.
        /// </summary>
        private const String INSERT_INTERRUPTION =
            "INSERT INTO t_learning_projects_pupils_interruptions" +
            " (learning_project_pupil_interruptionID, creation_date, learning_project_pupilID, date_start_interruption, date_end_interruption, interruption_time, interruption_status)" +
            " VALUES" +
            " (@learning_project_pupil_interruptionID, @creation_date, @learning_project_pupilID, @date_start_interruption, @date_end_interruption, @interruption_time, @interruption_status)";

        /// <summary>
        /// Removes only the main project row. Level rows in j_learning_projects_pupils_levels and
        /// interruption rows in t_learning_projects_pupils_interruptions are not touched by this
        /// statement.
        /// </summary>
        private const String DELETE = "DELETE FROM j_learning_projects_pupils WHERE learning_project_pupilID=@learning_project_pupilID";

        private const String DELETE_PARAMETERS = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";

        /// <summary>
        /// Deletes a single interruption by its own id. DeleteInterruption requires exactly one
        /// affected row.
        /// </summary>
        private const String DELETE_INTERRUPTION = "DELETE FROM t_learning_projects_pupils_interruptions WHERE learning_project_pupil_interruptionID=@learning_project_pupil_interruptionID";

        /// <summary>
        /// Deletes every interruption of one project. Any count, including zero, is accepted by
        /// DeleteInterruptions.
        /// </summary>
        private const String DELETE_INTERRUPTIONS = "DELETE FROM t_learning_projects_pupils_interruptions WHERE learning_project_pupilID=@learning_project_pupilID";

        /// <summary>
        /// Update base query
        /// </summary>
        private const String UPDATE =
            "UPDATE j_learning_projects_pupils SET date_start_formation=@date_start_formation, date_end_formation=@date_end_formation, date_next_reminder=@date_next_reminder," +
            " registration_date=@registration_date, active=@active, disciplineID=@disciplineID" +
            " WHERE learning_project_pupilID=@learning_project_pupilID";

        private const String UPDATE_INTERRUPTION =
            "UPDATE t_learning_projects_pupils_interruptions" +
            " SET learning_project_pupilID=@learning_project_pupilID, date_start_interruption=@date_start_interruption, date_end_interruption=@date_end_interruption," +
            " interruption_status=@date_end_interruption";

        /// <summary>
        /// Changes only the two dates of one interruption. Its project link, interruption_time,
        /// interruption_status and creation_date keep their stored values.
        /// </summary>
        private const String UPDATE_INTERRUPTION_PERIOD =
            "UPDATE t_learning_projects_pupils_interruptions" +
            " SET date_start_interruption=@date_start_interruption, date_end_interruption=@date_end_interruption" +
            " WHERE learning_project_pupil_interruptionID=@learning_project_pupil_interruptionID";

        /// <summary>
        /// Loads one project with its current level. The LEFT JOIN keeps a project that has no
        /// level flagged current; learning_levelID then comes back as NULL. If several level rows
        /// of the project are flagged current, the project comes back once per flagged row and
        /// ExecuteDataRow decides which one is used.
        /// </summary>
        private const String SELECT =
            "SELECT LPP.*, LPPL.learning_levelID" +
            " FROM j_learning_projects_pupils LPP" +
            " LEFT JOIN j_learning_projects_pupils_levels LPPL ON LPP.learning_project_pupilID = LPPL.learning_project_pupilID AND LPPL.current_level = 1" +
            " WHERE LPP.learning_project_pupilID = @learning_project_pupilID";

        /// <summary>
        /// Finds a project through the user id rather than the actor id. The comma join with
        /// j_users_actors matches any actor row of that user whose user_actorID owns the project,
        /// without checking actorID. SELECT_LEARNINGPROJECT_FROM_PUPIL, by contrast, requires
        /// 'Pupil' and an active project.
        /// </summary>
        private const String SELECT_WITH_USERID_AND_DISCIPLINE =
            "SELECT LPP.*, LPPL.learning_levelID" +
            " FROM j_users_actors UA, j_learning_projects_pupils LPP" +
            " LEFT JOIN j_learning_projects_pupils_levels LPPL ON LPP.learning_project_pupilID = LPPL.learning_project_pupilID AND LPPL.current_level = 1" +
            " WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID";

        /// <summary>
        /// Returns the parameter ids of one object, restricted to the zone through the join with
        /// p_parameters. ExecuteParametersMapping turns the known ids into the four boolean flags.
        /// </summary>
        private const String SELECT_PARAMETERS = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";

        /// <summary>
        /// Reads one interruption row by its own id. Its status is not filtered here.
        /// </summary>
        private const String SELECT_INTERRUPTION = "SELECT * FROM t_learning_projects_pupils_interruptions WHERE learning_project_pupil_interruptionID=@learning_project_pupil_interruptionID";

        /// <summary>
        /// Reads all interruption rows of a project. Filtering by status happens afterwards in
        /// ExecuteInterruptionMapping(DataView).
        /// </summary>
        private const String SELECT_INTERRUPTIONS = "SELECT * FROM t_learning_projects_pupils_interruptions WHERE learning_project_pupilID=@learning_project_pupilID";

        /// <summary>
        /// SELECT current interruption
        /// </summary>
        private const String SELECT_CURRENT_INTERRUPTION = "SELECT * FROM t_learning_projects_pupils_interruptions WHERE learning_project_pupilID=@learning_project_pupilID AND NOT interruption_status='9'";

        /// <summary>
        /// Select all learning projects associated with a pupil group
        /// </summary>
        private const String SELECT_ALL_BY_PUPIL_GROUP =
            "SELECT L.*, LPPL.learning_levelID" +
            " FROM j_learning_projects_pupils AS L" +
            " LEFT JOIN j_learning_projects_pupils_levels LPPL ON L.learning_project_pupilID = LPPL.learning_project_pupilID AND LPPL.current_level = 1" +
            " INNER JOIN j_pupils_tutors_projects AS B ON B.learning_project_pupilID = L.learning_project_pupilID" +
            " WHERE B.group_objectID = @group_objectID";

        /// <summary>
        /// Select all learning projects associated with a pupil
        /// </summary>
        private const String SELECT_ALL_BY_PUPIL =
            "SELECT L.*, LPPL.learning_levelID" +
            " FROM j_learning_projects_pupils AS L" +
            " LEFT JOIN j_learning_projects_pupils_levels LPPL ON L.learning_project_pupilID = LPPL.learning_project_pupilID AND LPPL.current_level = 1" +
            " WHERE L.user_actorID = @pupilID";

        /// <summary>
        /// Select all learning projects associated with a teaching project
        /// </summary>
        private const String SELECT_FROM_TEACHINGPROJECT =
            "SELECT L.*, LPPL.learning_levelID" +
            " FROM j_learning_projects_pupils AS L" +
            " LEFT JOIN j_learning_projects_pupils_levels LPPL ON L.learning_project_pupilID = LPPL.learning_project_pupilID AND LPPL.current_level = 1" +
            " INNER JOIN j_pupils_tutors_projects AS D ON D.learning_project_pupilID = L.learning_project_pupilID" +
            " WHERE D.teaching_project_tutorID = @teaching_project_tutorID";

        /// <summary>
        /// Resolves the id of the active project (active = 1) that a user, acting as 'Pupil', has
        /// in a discipline. Inactive projects and other actor rows of the same user are not
        /// matched, so GetLearningProjectIdFromPupil reports not found for them.
        /// </summary>
        private const String SELECT_LEARNINGPROJECT_FROM_PUPIL = "SELECT l.learning_project_pupilID FROM j_learning_projects_pupils l, j_users_actors a WHERE a.userID = @user AND a.actorID = 'Pupil' AND a.user_actorID = l.user_actorID AND l.disciplineID = @disc AND l.active = 1";

        /// <summary>
        /// Lists the ids of every project of a discipline, active or not, across all pupils.
        /// </summary>
        private const String SELECT_LEARNINGPROJECT_BY_DISCIPLINE = "SELECT learning_project_pupilID FROM j_learning_projects_pupils WHERE disciplineID = @disciplineID";

        /// <summary>
        /// Creates one level row for a project. The caller supplies the project, the level, the
        /// current_level flag and row_order. The progress columns start empty: last_sequenceID and
        /// last_cellID are NULL and last_activity_index is 0.
        /// </summary>
        private const String INSERT_LEVELS_TO_PUPIL_LEARNINGPROJECT = "INSERT INTO j_learning_projects_pupils_levels (learning_project_pupilID, learning_levelID, current_level, last_sequenceID, last_cellID, row_order, last_activity_index) VALUES (@learning_project_pupilID, @learning_levelID, @current_level, NULL, NULL, @row_order, 0)";

        /// <summary>
        /// SELECT_PUPIL_LEVELS
        /// </summary>
        private const String SELECT_PUPIL_LEVELS =
            "SELECT LL.* FROM p_learning_levels AS LL" +
            " INNER JOIN j_learning_projects_pupils_levels AS LPL ON LPL.learning_levelID = LL.learning_levelID" +
            " INNER JOIN j_learning_projects_pupils AS LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID" +
            " INNER JOIN j_users_actors AS UA ON UA.user_actorID = LPP.user_actorID" +
            " WHERE UA.actorID = 'Pupil' AND UA.userID = @userID AND LPP.disciplineID = @disciplineID";

        /// <summary>
        /// Gives the level flagged current for the 'Pupil' actor of a user in a discipline. With no
        /// flagged row the result is empty, and GetPupilCurrentLevel returns null.
        /// </summary>
        private const String SELECT_PUPIL_CURRENTLEVEL =
            "SELECT LPL.learning_levelID FROM j_learning_projects_pupils_levels AS LPL" +
            " INNER JOIN j_learning_projects_pupils AS LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID" +
            " INNER JOIN j_users_actors AS UA ON UA.user_actorID = LPP.user_actorID" +
            " WHERE LPL.current_level = 1 AND UA.actorID = 'Pupil' AND UA.userID = @userID AND LPP.disciplineID = @disciplineID";

        #region SQL Query to define the current level of a pupil learning project...
        private const String CLEAR_CURRENT_PUPIL_LEVEL = "UPDATE j_learning_projects_pupils_levels SET current_level = 0 WHERE learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = @pupilID)";

        /// <summary>
        /// Flags as current every level row with the given level id in the pupil's projects for the
        /// discipline. If the level is not among those rows, nothing is flagged and no error is
        /// raised.
        /// </summary>
        private const String SET_CURRENT_PUPIL_LEVEL = "UPDATE j_learning_projects_pupils_levels SET current_level = 1 WHERE learning_levelID = @learning_levelID AND learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = @pupilID)";
        #endregion

        /// <summary>
        /// Same clear as CLEAR_CURRENT_PUPIL_LEVEL, but the project is reached through the user id.
        /// The join with j_users_actors does not filter on actorID, so projects of any actor row of
        /// that user in the discipline are cleared.
        /// </summary>
        private const String CLEAR_CURRENT_LEVEL =
            "UPDATE j_learning_projects_pupils_levels SET current_level = 0" +
            " WHERE learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP, j_users_actors UA" +
            " WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID)";

        /// <summary>
        /// User-id counterpart of SET_CURRENT_PUPIL_LEVEL. It is run after CLEAR_CURRENT_LEVEL so
        /// that only the rows of the requested level end up flagged.
        /// </summary>
        private const String SET_CURRENT_LEVEL =
            "UPDATE j_learning_projects_pupils_levels SET current_level = 1" +
            " WHERE learning_levelID = @learning_levelID AND learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP, j_users_actors UA " +
            " WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID)";

        /// <summary>
        /// Maps a project id back to the userID of the actor row that owns it.
        /// GetUserIdFromLearningProject throws when nothing matches.
        /// </summary>
        private const String SELECT_USER_ID_FROM_LEARNING_PROJECT = "select UA.userID FROM j_users_actors UA, j_learning_projects_pupils P WHERE P.user_actorID = UA.user_actorID AND P.learning_project_pupilID = @learning_projectID";

        #region SQL Query to calculate the next level
        /// <summary>
        /// Lists the user's level ids in a discipline in row_order. SelectNextPupilLevel(true)
        /// limits it to one row, which yields the lowest row_order, the first level.
        /// </summary>
        private const String SELECT_FIRST_PUPIL_LEVEL =
            "SELECT LPPL.learning_levelID FROM j_learning_projects_pupils_levels LPPL, j_learning_projects_pupils LPP, j_users_actors UA" +
            " WHERE LPPL.learning_project_pupilID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID" +
            " ORDER BY row_order";

        /// <summary>
        /// The derived table DEMO holds the row_order of the given level. The outer query then
        /// lists the user's levels whose row_order is at least that value, in ascending order.
        /// Example: with levels A, B, C at orders 0, 1, 2 and B given, the rows are B and C.
        /// SelectNextPupilLevel(false) limits the result to two rows, so row 0 is the given level
        /// itself and row 1 is the next one.
        /// </summary>
        private const String SELECT_NEXT_PUPIL_LEVEL =
            "SELECT LPPL.learning_levelID FROM j_learning_projects_pupils_levels LPPL, j_learning_projects_pupils LPP, j_users_actors UA," +
            " (SELECT LPPL.row_order AS myOrder FROM j_learning_projects_pupils_levels LPPL, " +
            " j_learning_projects_pupils LPP, j_users_actors UA" +
            " WHERE LPPL.learning_project_pupilID = LPP.learning_project_pupilID AND " +
            " LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND " +
            " UA.userID = @userID AND LPPL.learning_levelID = @learning_levelID) DEMO" +
            " WHERE LPPL.learning_project_pupilID = LPP.learning_project_pupilID AND LPP.disciplineID = @disciplineID AND " +
            " LPP.user_actorID = UA.user_actorID AND UA.userID =  @userID AND " +
            " LPPL.row_order >= DEMO.myOrder ORDER BY row_order";

        /// <summary>
        /// Each accessor below returns its constant unchanged. Only InsertQuery and
        /// SelectNextPupilLevel vary their text with DatabaseType.
        /// </summary>
        private static String SelectUserIdFromLearningProject()
        {
            return SELECT_USER_ID_FROM_LEARNING_PROJECT;
        }

        private static String SelectByDisciplineQuery()
        {
            return SELECT_LEARNINGPROJECT_BY_DISCIPLINE;
        }

        private static String SelectQuery()
        {
            return SELECT;
        }

        private static String SelectWithUserIdAndDisciplineQuery()
        {
            return SELECT_WITH_USERID_AND_DISCIPLINE;
        }

        private static String SelectParametersQuery()
        {
            return SELECT_PARAMETERS;
        }

        private static String SelectInterruptionQuery()
        {
            return SELECT_INTERRUPTION;
        }

        private static String SelectInterruptionsQuery()
        {
            return SELECT_INTERRUPTIONS;
        }

        private static String UpdateQuery()
        {
            return UPDATE;
        }

        private static String UpdateInterruptionPeriodQuery()
        {
            return UPDATE_INTERRUPTION_PERIOD;
        }

        private static String DeleteQuery()
        {
            return DELETE;
        }

        private static String DeleteParametersQuery()
        {
            return DELETE_PARAMETERS;
        }

        private static String DeleteInterruptionsQuery()
        {
            return DELETE_INTERRUPTIONS;
        }

        private static String DeleteInterruptionQuery()
        {
            return DELETE_INTERRUPTION;
        }

        private static String InsertQuery()
        {
            // Insert is specific to MySQL
            if (DatabaseType == Core.DataType.SelvivikDatabaseType.MySql)
            {
                // On MySQL the INSERT ... SELECT selects from DUAL instead of j_users_actors. The
                // constant row then comes from the one-row DUAL table, and the NOT EXISTS guard
                // still blocks a duplicate pupil and discipline.
                return INSERT_MYSQL;
            }

            // Every other database type uses the variant that selects DISTINCT from
            // j_users_actors, which needs that table to be non-empty for the row to be inserted.
            return INSERT;
        }

        private static String InsertParameterQuery()
        {
            return INSERT_PARAMETER;
        }

        private static String InsertInterruptionQuery()
        {
            return INSERT_INTERRUPTION;
        }

        private static String SelectAllByPupilGroupQuery()
        {
            return SELECT_ALL_BY_PUPIL_GROUP;
        }

        private static String SelectAllByPupilQuery()
        {
            return SELECT_ALL_BY_PUPIL;
        }

        private static String SelectFromTeachingProjectQuery()
        {
            return SELECT_FROM_TEACHINGPROJECT;
        }

        private static String SelectLearningProjectFromPupil()
        {
            return SELECT_LEARNINGPROJECT_FROM_PUPIL;
        }

        private static String QueryAddLevelsToPupilLearningProject()
        {
            return INSERT_LEVELS_TO_PUPIL_LEARNINGPROJECT;
        }

        private static String QuerySelectCurrentLevelOfPupil()
        {
            return SELECT_PUPIL_CURRENTLEVEL;
        }

        private static String QuerySelectLevelsOfPupil()
        {
            return SELECT_PUPIL_LEVELS;
        }

        private static String ClearCurrentLevelQuery()
        {
            return CLEAR_CURRENT_LEVEL;
        }

        private static String SetCurrentLevelQuery()
        {
            return SET_CURRENT_LEVEL;
        }

        private static String ClearCurrentLevelPupilQuery()
        {
            return CLEAR_CURRENT_PUPIL_LEVEL;
        }

        private static String SetCurrentLevelPupilQuery()
        {
            return SET_CURRENT_PUPIL_LEVEL;
        }

        /// <summary>
        /// Builds the query selecting the first level or the level following a given one
        /// </summary>
        /// <param name="emptyLevel">True when no current level is given</param>
        /// <returns>Query adapted to the database type</returns>
        private static String SelectNextPupilLevel(bool emptyLevel)
        {
            // By default the query lists the given level and the ones after it, and two rows are
            // kept so that the next level is the second row.
            String query = SELECT_NEXT_PUPIL_LEVEL;
            String topElements = "2";
            if (emptyLevel)
            {
                // With no current level the first-level query is used, and a single row, the
                // lowest row_order, is enough.
                query = SELECT_FIRST_PUPIL_LEVEL;
                topElements = "1";
            }

            // The row limit is written in each dialect's syntax. Only the outer SELECT starts with
            // "SELECT LPPL.learning_levelID"; the DEMO subquery selects LPPL.row_order, so the
            // Replace calls rewrite just the outer column list.
            switch (DatabaseType)
            {
                case Core.DataType.SelvivikDatabaseType.MySql:
                    // MySQL takes the limit at the end. Example: the next-level query becomes "...
                    // ORDER BY row_order LIMIT 2".
                    query += " LIMIT " + topElements;
                    break;
                case Core.DataType.SelvivikDatabaseType.SqlServer:
                    // SQL Server takes a parenthesised TOP. Example: "SELECT TOP (2)
                    // LPPL.learning_levelID FROM ...".
                    query = query.Replace("SELECT LPPL.learning_levelID", "SELECT TOP (" + topElements + ") LPPL.learning_levelID");
                    break;
                default:
                    // Any other type gets TOP without parentheses, for example "SELECT TOP 1
                    // LPPL.learning_levelID", as for the first-level query.
                    query = query.Replace("SELECT LPPL.learning_levelID", "SELECT TOP " + topElements + " LPPL.learning_levelID");
                    break;
            }

            return query;
        }
        #endregion
        #endregion

        #region Access Methods

        #region IDaLearningProject

        /// <summary>
        /// Retrieves a learning project via the user id and the discipline Id
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="disciplineId">Discipline Id</param>
        /// <returns>Required learning project</returns>
        LearningProject IDaLearningProject.LoadById(SelvivikId userId, SelvivikId disciplineId)
        {
            // Loads a project from the user and discipline ids, then fills its option flags in a
            // second query on the same connection. A missing project throws
            // DataAccessRecordNotFoundException before the flag query runs.
            LogDAFactory.Current.Debug("Entering DaLearningProject.LoadById with user Id and Discipline");
            LearningProject learningProject = null;
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, SelectWithUserIdAndDisciplineQuery()))
                {
                    // The two values are bound under the names userId and disciplineId for the
                    // query placeholders @userID and @disciplineID.
                    command.Parameters.Add(BuildSqlParameter("userId", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineId", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectQuery with userId and Discipline");
                    DataRow dataRow = ExecuteDataRow(command);
                    if (dataRow != null)
                    {
                        learningProject = ExecuteMapping(dataRow);
                    }
                    else
                    {
                        // Throwing here also keeps the parameter query below from running with a
                        // null learningProject.
                        throw new DataAccessRecordNotFoundException("Unable to get data for this id.");
                    }

                }

                using (DbCommand command = DefineQuery(connection, SelectParametersQuery()))
                {
                    // The flags are keyed by the project id read from the row, because the caller
                    // only supplied the user and discipline.
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, learningProject.Id.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parametersZoneId));

                    LogDAFactory.Current.Debug("Executing SelectParametersQuery");
                    DataView dataView = ExecuteDataView(command);
                    if (dataView != null)
                    {
                        // ExecuteParametersMapping first sets all four flags to false and then
                        // sets those that have a parameter row. A project with no rows ends up
                        // with every flag false, not with the values from ExecuteMapping.
                        ExecuteParametersMapping(ref learningProject, dataView);
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The data-access exception types are rethrown unchanged so callers can tell them
                // apart. Only other exceptions, handled by the last catch, are wrapped.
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
                // Any other failure, such as a mapping or driver exception, becomes a
                // DataAccessException with the original as inner exception.
                throw new DataAccessException("Error while retreiving a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.LoadById");
                // Runs on success and after any exception, so the connection opened above is
                // handed back to CloseDBConnection on every path.
                CloseDBConnection(connection);
            }

            return learningProject;

        }

        /// <summary>
        /// Retrieves a learning project via its id
        /// Returns a learning project
        /// </summary>
        /// <param name="learningProjectId">Id of the learning project</param>
        /// <returns>Learning project found</returns>
        LearningProject IDaDataReader<LearningProject>.LoadById(SelvivikId learningProjectId)
        {
            // Same two-step load as the user and discipline overload, keyed by the project id:
            // first the project row with its current level, then its option flags.
            LogDAFactory.Current.Debug("Entering DaLearningProject.LoadById");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();
                LearningProject learningProject = null;

                using (DbCommand command = DefineQuery(connection, SelectQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectQuery");
                    DataRow dataRow = ExecuteDataRow(command);
                    if (dataRow != null)
                    {
                        learningProject = ExecuteMapping(dataRow);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get data for this id.");
                    }

                }

                using (DbCommand command = DefineQuery(connection, SelectParametersQuery()))
                {
                    // Here the flags are keyed by the id the caller passed, which equals the id of
                    // the row that was just found.
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, learningProjectId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parametersZoneId));

                    LogDAFactory.Current.Debug("Executing SelectParametersQuery");
                    DataView dataView = ExecuteDataView(command);
                    if (dataView != null)
                    {
                        ExecuteParametersMapping(ref learningProject, dataView);
                    }
                }

                // Returning inside the try still runs the finally block, so the connection is
                // closed before the caller gets the project.
                return learningProject;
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
                throw new DataAccessException("Error while retreiving a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.LoadById");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Unused
        /// </summary>
        /// <returns>Unused</returns>
        Collection<LearningProject> IDaDataReader<LearningProject>.SelectAll()
        {
            // Every call throws DataAccessException. The interface member exists, but this class
            // offers no unfiltered load; the SelectAllBy* methods are the filtered alternatives.
            LogDAFactory.Current.Debug("Entering DaLearningProject.SelectAll");
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<LearningProject>.Add(LearningProject learningProject)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.Add(Object)");
            // Every call throws. Inserting goes through IDaLearningProject.Add(learningProject,
            // pupilId), which needs the pupil actor id.
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<LearningProject>.Add(Collection<LearningProject> myObjects)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.Add(Collection)");
            // Every call throws for a collection too, whatever its size.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Change a learning project
        /// Returns nothing
        /// </summary>
        /// <param name="learningProject">LearningProject to change</param>
        void IDaDataAccess<LearningProject>.Change(LearningProject learningProject)
        {
            // Updates the project row, rewrites its option flags, and, when a current level is
            // set, moves the current flag. The steps run in that order on one connection, except
            // for the level change.
            LogDAFactory.Current.Debug("Entering DaLearningProject.Change");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, UpdateQuery()))
                {
                    // The id selects the row to update. User_actorID is not in the UPDATE, so a
                    // project cannot be moved to another pupil through this method.
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProject.Id.ToString()));
                    command.Parameters.Add(BuildSqlParameter("date_start_formation", DbType.DateTime, learningProject.DateStartFormation));
                    command.Parameters.Add(BuildSqlParameter("date_end_formation", DbType.DateTime, learningProject.DateEndFormation));
                    command.Parameters.Add(BuildSqlParameter("date_next_reminder", DbType.DateTime, learningProject.DateNextReminder));
                    command.Parameters.Add(BuildSqlParameter("registration_date", DbType.DateTime, learningProject.RegistrationDate));
                    // The boolean Active goes through TrueOrFalse and is sent as an Int16
                    // parameter.
                    command.Parameters.Add(BuildSqlParameter("active", DbType.Int16, TrueOrFalse(learningProject.Active)));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, learningProject.DisciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing the UpdateQuery");
                    // Exactly one row must change. An id that matches no project yields 0 and
                    // throws before the option flags are touched.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Error while updating a learning project. Query failed : " + UpdateQuery());
                    }
                }

                // All flags of the zone are removed first, so a flag that is now false disappears.
                // The inserts that follow then add one row per true flag. Example: with only
                // ActiveWorkingReminder and SendTestResultToPupil true, two parameter rows remain.
                using (DbCommand command = DefineQuery(connection, DeleteParametersQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, learningProject.Id.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parametersZoneId));

                    LogDAFactory.Current.Debug("Executing the DeleteParametersQuery");
                    ExecuteNonQuery(command);
                }

                //parameters table insertion
                if (learningProject.ActiveWorkingReminder)
                {
                    // AddRow reuses this method's open connection instead of opening a new one.
                    AddRow(ref connection, "ActiveWorkingReminder", learningProject.Id);
                }

                if (learningProject.SendDetailedReportToPupil)
                {
                    AddRow(ref connection, "LpSendDetailedReportToPupil", learningProject.Id);
                }

                if (learningProject.SendLearningPathTestResult)
                {
                    AddRow(ref connection, "LpSendLearningPathTestResult", learningProject.Id);
                }

                if (learningProject.SendTestResultToPupil)
                {
                    AddRow(ref connection, "LpSendTestResultToPupil", learningProject.Id);
                }

                // The current level is changed only when CurrentLevelId is non-null and its string
                // form is non-empty. Otherwise the stored current flags are left as they are.
                if (learningProject.CurrentLevelId != null && !string.IsNullOrEmpty(learningProject.CurrentLevelId.ToString()))
                {
                    // The pupil is fetched through another factory. Its Id is then passed as
                    // pupilID, which the clear and set queries compare with user_actorID.
                    // DefineCurrentPupilLevel opens its own connection while this method's
                    // connection stays open until the finally block.
                    Pupil pupil = ((IDaLearningProject)this).GetPupilFromLearningProject(learningProject.Id);
                    if (pupil != null)
                    {
                        ((IDaLearningProject)this).DefineCurrentPupilLevel(learningProject.DisciplineId, pupil.Id, learningProject.CurrentLevelId);
                    }
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Unexpected exceptions from the steps above are wrapped, whatever step they came
                // from. Steps that already ran, such as the UPDATE, are not undone by this method.
                throw new DataAccessException("Error while updating a learning project.", e);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaLearningProject.Change");
            }
        }

        /// <summary>
        /// Delete a learning project
        /// Returns nothing
        /// </summary>
        /// <param name="id">learning project id to delete</param>
        void IDaDataAccess<LearningProject>.Delete(SelvivikId id)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.Delete");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                // The project row is deleted first and must affect exactly one row. An unknown id
                // throws, and the option flags are then left in place.
                using (DbCommand command = DefineQuery(connection, DeleteQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, id.ToString()));

                    LogDAFactory.Current.Debug("Executing DeleteQuery");
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Impossible to delete a row");
                    }
                }

                // Option flags of the zone are removed after the row. Zero flags is acceptable, so
                // the affected count is not checked.
                using (DbCommand command = DefineQuery(connection, DeleteParametersQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, id.ToString()));
                    command.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parametersZoneId));

                    LogDAFactory.Current.Debug("Executing the DeleteParametersQuery");
                    ExecuteNonQuery(command);
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while deleting the learning project", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.Delete");
                CloseDBConnection(connection);
            }
        }
        #endregion

        #region IDaLearningProject

        /// <summary>
        /// Calculates the next level of a pupil
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="disciplineId">Discipline ID</param>
        /// <param name="learningLevelId">Pupil's current level ID.</param>
        /// <returns>Id of the next level</returns>
        SelvivikId IDaLearningProject.GetNextPupilLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId learningLevelId)
        {
            // The result starts as an id built from an empty string. It is returned as it is when
            // a given level has no successor.
            SelvivikId nextLearningLevelId = new SelvivikId("");
            DbConnection connection = null;
            LogDAFactory.Current.Debug("Starting IDaLearningProject.GetNextPupilLevel");
            try
            {
                connection = SelectAndOpenConnection();
                // The next-level variant is the default. It is replaced by the first-level variant
                // when no level id is given.
                string sqlCommand = SelectNextPupilLevel(false);
                if (string.IsNullOrEmpty(learningLevelId.ToString()))
                {
                    sqlCommand = SelectNextPupilLevel(true);
                }

                using (DbCommand command = DefineQuery(connection, sqlCommand))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    // @learning_levelID appears only in the next-level query, so it is bound only
                    // when a level id was passed.
                    if (!string.IsNullOrEmpty(learningLevelId.ToString()))
                    {
                        command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, learningLevelId.ToString()));
                    }

                    DataView dv = ExecuteDataView(command);
                    // No rows means the user has no levels in the discipline or, for the
                    // next-level query, the given level is not among them, because the DEMO
                    // subquery is then empty. Both cases throw.
                    if (IsDataViewEmpty(dv))
                    {
                        throw new DataAccessException("The Learning Levelis not linked to this user (" + userId + ") and discipline (" + disciplineId + ").");
                    }
                    if (string.IsNullOrEmpty(learningLevelId.ToString()))
                    {
                        // With no current level, the single row returned is the level with the
                        // lowest row_order.
                        nextLearningLevelId = new SelvivikId(dv.Table.Rows[0]["learning_levelID"].ToString());
                    }
                    else
                    {
                        // Row 0 is the given level itself, since the query uses >=. Example:
                        // levels A, B, C with B given return rows B and C, so C is chosen. With C
                        // given only one row comes back, and the id built from an empty string is
                        // returned.
                        if (dv.Table.Rows.Count > 1)
                        {
                            nextLearningLevelId = new SelvivikId(dv.Table.Rows[1]["learning_levelID"].ToString());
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while calculating the next level of the pupil.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.GetNextPupilLevel");

                CloseDBConnection(connection);
            }
            return nextLearningLevelId;
        }

        /// <summary>
        /// Returns the learning project ids by discipline
        /// </summary>
        /// <returns>Return the learning project for one discipline</returns>
        Collection<SelvivikId> IDaLearningProject.GetLearningProjectsByDiscipline(SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningProject.GetLearningProjectsByDiscipline");
            DbConnection connection = null;
            // Projects are returned as bare ids in the order the database returns them. No project
            // is fully loaded here.
            Collection<SelvivikId> col = new Collection<SelvivikId>();
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, SelectByDisciplineQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    LogDAFactory.Current.Debug("Executing Select by Discipline Query");
                    DataView dv = ExecuteDataView(command);
                    if (dv != null && dv.Table != null && dv.Table.Rows != null)
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            // Column 0 is learning_project_pupilID, the only selected column.
                            col.Add(new SelvivikId(dr[0].ToString()));
                        }
                    }
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while executing IDaLearningProject.GetLearningProjectsByDiscipline", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.GetLearningProjectsByDiscipline");
                CloseDBConnection(connection);
            }
            return col;
        }

        /// <summary>
        /// Creates a project for a pupil actor, then stores its option flags. The project's Id is
        /// overwritten with a new Guid before the insert, so the caller's object carries the stored
        /// id afterwards.
        /// </summary>
        void IDaLearningProject.Add(LearningProject learningProject, SelvivikId pupilId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.Add(learningProject, pupilId)");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, InsertQuery()))
                {
                    // The new id is assigned to the caller's object as soon as the command is
                    // built. If the insert then fails, the object keeps an id that has no row.
                    learningProject.Id = new SelvivikId(Guid.NewGuid().ToString());

                    // define all params of insert query
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProject.Id.ToString()));
                    // pupilId is written to user_actorID, so it must be the pupil's actor id, not
                    // the user id.
                    command.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, pupilId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("date_start_formation", DbType.DateTime, learningProject.DateStartFormation));
                    command.Parameters.Add(BuildSqlParameter("date_end_formation", DbType.DateTime, learningProject.DateEndFormation));
                    command.Parameters.Add(BuildSqlParameter("date_next_reminder", DbType.DateTime, learningProject.DateNextReminder));
                    command.Parameters.Add(BuildSqlParameter("registration_date", DbType.DateTime, learningProject.RegistrationDate));
                    command.Parameters.Add(BuildSqlParameter("active", DbType.Int16, TrueOrFalse(learningProject.Active)));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, learningProject.DisciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing InsertQuery with " + learningProject.Id + " " + pupilId + " " + learningProject.DateStartFormation + " " + learningProject.DateEndFormation + " " + learningProject.DateNextReminder + " " + learningProject.RegistrationDate + " " + learningProject.Active + " " + learningProject.DisciplineId);
                    // Execute the query
                    if (ExecuteNonQuery(command) != 1)
                    {
                        // An affected count other than 1 here usually means the NOT EXISTS guard
                        // found an existing project for this pupil and discipline. No option flags
                        // are inserted in that case.
                        throw new DataAccessException("Impossible to add the learningProject " + learningProject.Id + " to pupil " + pupilId + ". He might already exists.");
                    }
                }

                //parameters table insertion
                if (learningProject.ActiveWorkingReminder)
                {
                    // The flags are added only after the project row exists, in the same order and
                    // with the same parameter ids as in Change.
                    AddRow(ref connection, "ActiveWorkingReminder", learningProject.Id);
                }

                if (learningProject.SendDetailedReportToPupil)
                {
                    AddRow(ref connection, "LpSendDetailedReportToPupil", learningProject.Id);
                }

                if (learningProject.SendLearningPathTestResult)
                {
                    AddRow(ref connection, "LpSendLearningPathTestResult", learningProject.Id);
                }

                if (learningProject.SendTestResultToPupil)
                {
                    AddRow(ref connection, "LpSendTestResultToPupil", learningProject.Id);
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding a learning project", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.Add");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// This and the three methods that follow delegate to other data-access factories. They
        /// open no connection here and add no exception handling of their own.
        /// </summary>
        Classroom IDaLearningProject.GetClassroomFromLearningProject(SelvivikId learningProjectId)
        {
            return DaClassroomFactory.CreateFactory().GetClassroomFromLearningProject(learningProjectId);
        }

        PedagogicGroup IDaLearningProject.GetPedagogicGroupFromLearningProject(SelvivikId learningProjectId)
        {
            return DaPedagogicGroupFactory.CreateFactory().GetPedagogicGroupFromLearningProject(learningProjectId);
        }

        TeachingProject IDaLearningProject.GetTeachingProjectFromLearningProject(SelvivikId learningProjectId)
        {
            return DaTeachingProjectFactory.CreateFactory().GetTeachingProjectFromLearningProject(learningProjectId);
        }

        Pupil IDaLearningProject.GetPupilFromLearningProject(SelvivikId learningProjectId)
        {
            return DaPupilFactory.CreateFactory().GetPupilFromLearningProject(learningProjectId);
        }

        SelvivikId IDaLearningProject.GetUserIdFromLearningProject(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetUserIdFromLearningProject");

            SelvivikId userId = null;
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, SelectUserIdFromLearningProject()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_projectID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing GetUserIdFromLearningProject");

                    DataRow dr = ExecuteDataRow(command);
                    if (dr == null)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the userId from the learning projectId " + learningProjectId);
                    }
                    // Only the userID column is read. If several actor rows matched,
                    // ExecuteDataRow decides which one is used.
                    userId = new SelvivikId(dr["userID"].ToString());
                }
                return userId;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while trying to find a userId from a learning project", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.GetUserIdFromLearningProject");

                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// The pupil-based lookups are forwarded as well. The id is passed through unchanged.
        /// </summary>
        AdministrativeGroup IDaLearningProject.GetAdministrativeGroupFromPupil(SelvivikId pupilId)
        {
            return DaAdministrativeGroupFactory.CreateFactory().GetAdministrativeGroupFromPupil(pupilId);
        }

        Client IDaLearningProject.GetClientFromPupil(SelvivikId pupilId)
        {
            return DaClientFactory.CreateFactory().GetClientFromPupil(pupilId);
        }

        /// <summary>
        /// Add a learning project interruption
        /// </summary>
        /// <param name="interruption">Interruption interruption to change</param>
        /// <param name="learningProjectId">Learning project Id</param>
        void IDaLearningProject.AddInterruption(Period interruption, SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.AddInterruption");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, InsertInterruptionQuery()))
                {
                    // The interruption receives a fresh Guid before the insert, so the caller's
                    // Period holds the stored id afterwards.
                    interruption.Id = new SelvivikId(Guid.NewGuid().ToString());

                    // define all params of insert query
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupil_interruptionID", DbType.String, interruption.Id.ToString()));
                    // creation_date comes from the base class clock helper at insert time, not
                    // from the Period.
                    command.Parameters.Add(BuildSqlParameter("creation_date", DbType.DateTime, GetUtcCurrentDateTime()));
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("date_start_interruption", DbType.DateTime, interruption.StartDate));
                    command.Parameters.Add(BuildSqlParameter("date_end_interruption", DbType.DateTime, interruption.EndDate));
                    // interruption_time is always written as 0 here, and no method of this class
                    // updates it later.
                    command.Parameters.Add(BuildSqlParameter("interruption_time", DbType.Int32, 0));
                    // Status 9 is what ExecuteInterruptionMapping(DataView) keeps. Interruptions
                    // added by this method are therefore the ones GetInterruptions returns.
                    command.Parameters.Add(BuildSqlParameter("interruption_status", DbType.Int16, 9));

                    LogDAFactory.Current.Debug("Executing InsertInterruptionQuery");
                    // Execute the query
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Impossible to add a row");
                    }
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding an interruption", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.AddInterruption");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Retrieves an interruption via its id
        /// Returns a interruption
        /// </summary>
        /// <param name="interruptionId">Id of the interruption</param>
        /// <returns>Interruption found</returns>
        Period IDaLearningProject.GetInterruption(SelvivikId interruptionId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetInterruption");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();
                Period interruption = null;

                using (DbCommand command = DefineQuery(connection, SelectInterruptionQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupil_interruptionID", DbType.String, interruptionId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectInterruptionQuery");
                    DataRow dataRow = ExecuteDataRow(command);
                    if (dataRow != null)
                    {
                        // A found row is mapped whatever its interruption_status. The status
                        // filter applies only to the list read by GetInterruptions.
                        interruption = ExecuteInterruptionMapping(dataRow);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to get data for this id.");
                    }

                }

                return interruption;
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
                throw new DataAccessException("Error while retreiving a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.GetInterruption");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Retrieves the interruptions of a learning project
        /// Returns a list of interruptions
        /// </summary>
        /// <param name="learningProjectId">Id of the learning project</param>
        /// <returns>Interruptions found</returns>
        PeriodCollection IDaLearningProject.GetInterruptions(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetInterruption");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();
                PeriodCollection interruptions = null;

                using (DbCommand command = DefineQuery(connection, SelectInterruptionsQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectInterruptionsQuery");
                    DataView dataView = ExecuteDataView(command);
                    // Rows whose status is not 9 are dropped during mapping. A project with no
                    // such rows yields an empty PeriodCollection, not null.
                    interruptions = ExecuteInterruptionMapping(dataView);
                }

                return interruptions;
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
                throw new DataAccessException("Error while retreiving a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.GetInterruption");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Change an interruption period
        /// </summary>
        /// <param name="interruption">Interruption to change</param>
        void IDaLearningProject.ChangeInterruption(Period interruption)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.ChangeInterruption");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, UpdateInterruptionPeriodQuery()))
                {
                    // The id selects the row, and only the start and end dates are rewritten.
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupil_interruptionID", DbType.String, interruption.Id.ToString()));
                    command.Parameters.Add(BuildSqlParameter("date_start_interruption", DbType.DateTime, interruption.StartDate));
                    command.Parameters.Add(BuildSqlParameter("date_end_interruption", DbType.DateTime, interruption.EndDate));

                    LogDAFactory.Current.Debug("Executing the UpdateInterruptionPeriodQuery");
                    // An id that matches no interruption changes 0 rows and throws.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Error while updating an interruption. Query failed : " + UpdateInterruptionPeriodQuery());
                    }
                }
            }
            catch (DataAccessException)
            {
                // Here all data-access exceptions are rethrown through their common base type, and
                // only other exceptions are wrapped.
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while updating an interruption.", e);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaLearningProject.ChangeInterruption");
            }
        }

        /// <summary>
        /// Delete a learning project interruption
        /// </summary>
        /// <param name="interruptionId">Id of the interruption to delete</param>
        void IDaLearningProject.DeleteInterruption(SelvivikId interruptionId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.DeleteInterruption");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, DeleteInterruptionQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupil_interruptionID", DbType.String, interruptionId.ToString()));

                    LogDAFactory.Current.Debug("Executing DeleteInterruptionQuery");
                    // Exactly one row must be removed, so an unknown or already deleted
                    // interruption id throws.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Impossible to delete an interruption");
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while deleting the interruption", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.DeleteInterruption");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Delete a list of learning project interruption
        /// </summary>
        /// <param name="learningProjectId">Learning project id</param>
        void IDaLearningProject.DeleteInterruptions(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.DeleteInterruptions");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, DeleteInterruptionsQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing DeleteInterruptionsQuery");
                    // All interruption rows of the project are deleted; a project may have none or
                    // several, so any row count succeeds.
                    if (ExecuteNonQuery(command) < 0)
                    {
                        throw new DataAccessException("Impossible to delete the list of interruptions");
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while deleting the list of interruption of a learning project", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.DeleteInterruptions");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Select all learning projects associated with a pedagogic group
        /// </summary>
        /// <param name="groupId">PedagogicGroup id</param>
        /// <returns>collection of learning projects found</returns>
        Collection<LearningProject> IDaLearningProject.SelectAllByPedagogicGroupId(SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningProject.SelectAllByPedagogicGroupId");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                // The group is matched through j_pupils_tutors_projects.group_objectID, and only
                // projects linked there are returned. A project linked by several such rows comes
                // back once per link.
                using (DbCommand command = DefineQuery(connection, SelectAllByPupilGroupQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectAllByPupilGroupQuery");
                    DataView dataView = ExecuteDataView(command);

                    // The list is mapped without ExecuteParametersMapping, so option flags are not
                    // read for these projects.
                    return ExecuteMapping(dataView);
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
                throw new DataAccessException("Error while retreiving all LearningProjects of a pedagogic group", e);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending IDaLearningProject.SelectAllByPedagogicGroupId");
            }
        }

        /// <summary>
        /// Select all learning projects associated with a pupil
        /// </summary>
        /// <param name="pupilId">Pupil id</param>
        /// <returns>collection of learning projects found</returns>
        Collection<LearningProject> IDaLearningProject.SelectAllByPupilId(SelvivikId pupilId)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningProject.SelectAllByPupilId");
            DbConnection connection = null;

            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, SelectAllByPupilQuery()))
                {
                    // pupilID is compared with user_actorID, so the caller passes the pupil's
                    // actor id. All of that pupil's projects, in every discipline and active or
                    // not, are returned.
                    command.Parameters.Add(BuildSqlParameter("pupilID", DbType.String, pupilId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectAllByPupilQuery");
                    DataView dataView = ExecuteDataView(command);

                    return ExecuteMapping(dataView);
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
                throw new DataAccessException("Error while retreiving all LearningProjects of a pupil", e);
            }
            finally
            {
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending IDaLearningProject.SelectAllByPupilId");
            }
        }

        Collection<LearningProject> IDaLearningProject.GetLearningProjectListFromTeachingProject(SelvivikId teachingProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetLearningProjectListFromTeachingProject");

            // The teaching project's existence is checked before any connection is opened. An
            // unknown id throws DataAccessRecordNotFoundException outside the try, so no
            // connection needs closing.
            IDaTeachingProject daTeachingProject = DaTeachingProjectFactory.CreateFactory();
            if (!daTeachingProject.TeachingProjectExists(teachingProjectId))
            {
                throw new DataAccessRecordNotFoundException("This TeachingProject does not exist : " + teachingProjectId);
            }

            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, SelectFromTeachingProjectQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectFromTeachingProjectQuery.");
                    DataView dataView = ExecuteDataView(command);

                    // An existing teaching project with no linked pupil projects yields an empty
                    // collection rather than an exception.
                    return ExecuteMapping(dataView);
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
                throw new DataAccessException("Error while retreiving Learning projects", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.GetLearningProjectListFromTeachingProject");

                CloseDBConnection(connection);
            }
        }

        SelvivikId IDaLearningProject.GetLearningProjectIdFromPupil(SelvivikId userId, SelvivikId disciplineId)
        {
            DbConnection connection = null;

            try
            {
                LogDAFactory.Current.Debug("Starting of DaLearningProject.GetLearningProjectIdFromPupil");
                connection = SelectAndOpenConnection();

                // Placeholders @user and @disc are bound below under the names user and disc. Only
                // an active project of the 'Pupil' actor is found.
                using (DbCommand command = DefineQuery(connection, SelectLearningProjectFromPupil()))
                {
                    command.Parameters.Add(BuildSqlParameter("user", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disc", DbType.String, disciplineId.ToString()));

                    DataRow row = ExecuteDataRow(command);
                    if (row != null)
                    {
                        // Returning from inside the using and try still disposes the command and
                        // runs the finally block.
                        return new SelvivikId(row["learning_project_pupilID"].ToString());
                    }
                }
                //If we reach this method without an exception ( i.e. row == null) then we throw a DataAccessRecordNotFoundException
                throw new DataAccessRecordNotFoundException("No learning project was found for this user and this discipline.");
            }
            catch (DataAccessRecordNotFoundException e)
            {
                // Each data-access exception type is logged as an error before it is rethrown,
                // unlike most other methods here, which only rethrow.
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in DaLearningProject.GetLearningProjectIdFromPupil", e);
                throw;
            }
            catch (DataAccessTransactionException e)
            {
                LogDAFactory.Current.Error("DataAccessTransactionException Error in DaLearningProject.GetLearningProjectIdFromPupil", e);
                throw;
            }

            catch (DataAccessConnectionException e)
            {
                LogDAFactory.Current.Error("DataAccessConnectionException Error in DaLearningProject.GetLearningProjectIdFromPupil", e);
                throw;
            }
            catch (DataAccessException e)
            {
                LogDAFactory.Current.Error("DataAccessException Error in DaLearningProject.GetLearningProjectIdFromPupil", e);
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error in DaLearningProject.GetLearningProjectIdFromPupil", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningProject.GetLearningProjectIdFromPupil");
                CloseDBConnection(connection);
            }
        }

        SelvivikId IDaLearningProject.GetDisciplineFromLearningProject(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetDisciplineFromLearningProject");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                // Reuses the single-project SELECT and reads only disciplineID from it. The
                // current-level join has no effect on the result.
                using (DbCommand command = DefineQuery(connection, SelectQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing SelectQuery");
                    DataRow dataRow = ExecuteDataRow(command);
                    if (dataRow != null)
                    {
                        return new SelvivikId(dataRow["disciplineID"].ToString());
                    }

                    throw new DataAccessRecordNotFoundException("Unable to get data for this id.");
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
                throw new DataAccessException("Error while retreiving a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.GetDisciplineFromLearningProject");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Add all levels to pupil learningProject
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="disciplineId">DisciplineId</param>
        /// <param name="learningLevels">Levels to add</param>
        void IDaLearningProject.AddLevelsToPupilLearningProject(SelvivikId userId, SelvivikId disciplineId, Collection<SelvivikId> learningLevels)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.AddLevelsToPupilLearningProject");
            // A null list counts as length 0, so null and empty are both rejected before any
            // database work.
            int len = learningLevels == null ? 0 : learningLevels.Count;
            if (learningLevels == null || len == 0)
            {
                throw new DataAccessException("List of levels to add is null or empty.");
            }

            DbConnection connection = null;
            String error = string.Empty;
            try
            {
                IDaLearningProject daLP = new DaLearningProject();
                // The project id is resolved through a new default-constructed instance, which
                // opens its own connection. It finds only an active project of the 'Pupil' actor
                // and throws when there is none.
                SelvivikId learningProjectId = daLP.GetLearningProjectIdFromPupil(userId, disciplineId);
                // A second guard for an id that is null or has an empty string form.
                if (learningProjectId == null || string.IsNullOrEmpty(learningProjectId.ToString()))
                {
                    error = string.Format(CultureInfo.InvariantCulture, "No learning project corresponding to userId {0} and disciplineId {1}", userId.ToString(), disciplineId.ToString());
                    throw new DataAccessException(error);
                }
                connection = SelectAndOpenConnection();
                // One insert per level, in list order, on the same connection. If one insert
                // fails, the rows added by earlier iterations are not removed by this method.
                for (int i = 0; i < len; i++)
                {
                    using (DbCommand command = DefineQuery(connection, QueryAddLevelsToPupilLearningProject()))
                    {
                        command.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                        command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, learningLevels[i].ToString()));
                        // Every new level starts as not current. DefineCurrentPupilLevel or
                        // DefineCurrentUserLevel must run afterwards to flag one.
                        command.Parameters.Add(BuildSqlParameter("current_level", DbType.Int16, 0));
                        // row_order is the index in the list. Example: [L1, L2, L3] get orders 0,
                        // 1, 2, and GetNextPupilLevel walks the levels in that order.
                        command.Parameters.Add(BuildSqlParameter("row_order", DbType.Int32, i));

                        LogDAFactory.Current.Debug("Executing QueryAddLevelsToPupilLearningProject");


                        // Each level insert must add exactly one row. The first insert that does
                        // not stops the loop and throws.
                        if (ExecuteNonQuery(command) != 1)
                        {
                            throw new DataAccessException("Impossible to add a level");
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while inserting a single object", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaLearningProject.AddLevelsToPupilLearningProject");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Get pupil levels
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="disciplineId">DisciplineId</param>
        /// <returns>List of levels</returns>
        Collection<SelvivikId> IDaLearningProject.GetPupilLevelIds(SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetPupilLevelIds");
            Collection<SelvivikId> listIds = new Collection<SelvivikId>();
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                // Reads the p_learning_levels rows joined to the pupil's project level rows, and
                // keeps only their ids.
                using (DbCommand command = DefineQuery(connection, QuerySelectLevelsOfPupil()))
                {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing QuerySelectLevelsOfPupil");
                    DataView dv = ExecuteDataView(command);
                    if (dv != null && dv.Table != null && dv.Table.Rows != null)
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            // A level linked to the project more than once appears once per link,
                            // because Collection allows duplicates.
                            listIds.Add(new SelvivikId(dr["learning_levelID"].ToString()));
                        }
                        return listIds;
                    }
                    // No rows, or a missing table, gives an empty collection rather than null.
                    return listIds;
                }
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in DaLearningProject.GetPupilLevelIds", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                LogDAFactory.Current.Error("DataAccessTransactionException Error in DaLearningProject.GetPupilLevelIds", exception);
                throw;
            }

            catch (DataAccessConnectionException exception)
            {
                LogDAFactory.Current.Error("DataAccessConnectionException Error in DaLearningProject.GetPupilLevelIds", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                LogDAFactory.Current.Error("DataAccessException Error in DaLearningProject.GetPupilLevelIds", exception);
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error in DaLearningProject.GetPupilLevelIds", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningProject.GetPupilLevelIds");
                CloseDBConnection(connection);
            }
        }


        /// <summary>
        /// Get pupil levels
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="disciplineId">DisciplineId</param>
        /// <param name="requiredLanguages">Text required languages</param>
        /// <returns>List of levels</returns>
        Dictionary<SelvivikId, Collection<LocalizedTextDictionary>> IDaLearningProject.GetPupilLevels(SelvivikId userId, SelvivikId disciplineId, Collection<String> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetPupilLevels");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                // Same level query as GetPupilLevelIds. Each row is then turned into localized
                // texts by ExecuteLevelsMapping.
                using (DbCommand command = DefineQuery(connection, QuerySelectLevelsOfPupil()))
                {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing QuerySelectLevelsOfPupil");
                    DataView dv = ExecuteDataView(command);
                    if (dv != null)
                    {
                        // Levels without any text in the required languages are left out of the
                        // dictionary.
                        return ExecuteLevelsMapping(dv, requiredLanguages);
                    }
                    // When ExecuteDataView yields null, an empty dictionary is returned, so
                    // callers never receive null.
                    return new Dictionary<SelvivikId, Collection<LocalizedTextDictionary>>();
                }
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in DaLearningProject.GetPupilLevels", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                LogDAFactory.Current.Error("DataAccessTransactionException Error in DaLearningProject.GetPupilLevels", exception);
                throw;
            }

            catch (DataAccessConnectionException exception)
            {
                LogDAFactory.Current.Error("DataAccessConnectionException Error in DaLearningProject.GetPupilLevels", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                LogDAFactory.Current.Error("DataAccessException Error in DaLearningProject.GetPupilLevels", exception);
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error in DaLearningProject.GetPupilLevels", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningProject.GetPupilLevels");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Get pupil's current level
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="disciplineId">DisciplineId</param>
        /// <returns>Level Id</returns>
        SelvivikId IDaLearningProject.GetPupilCurrentLevel(SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Entering DaLearningProject.GetPupilCurrentLevel");
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, QuerySelectCurrentLevelOfPupil()))
                {
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing QuerySelectCurrentLevelOfPupil");
                    DataRow dr = ExecuteDataRow(command);
                    if (dr != null)
                    {
                        return new SelvivikId(dr["learning_levelID"].ToString());
                    }
                    // Null, not an id built from an empty string, signals that no level of this
                    // pupil and discipline is flagged current.
                    return null;
                }
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in DaLearningProject.GetPupilCurrentLevel", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                LogDAFactory.Current.Error("DataAccessTransactionException Error in DaLearningProject.GetPupilCurrentLevel", exception);
                throw;
            }

            catch (DataAccessConnectionException exception)
            {
                LogDAFactory.Current.Error("DataAccessConnectionException Error in DaLearningProject.GetPupilCurrentLevel", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                LogDAFactory.Current.Error("DataAccessException Error in DaLearningProject.GetPupilCurrentLevel", exception);
                throw;
            }
            catch (Exception exception)
            {
                throw new DataAccessException("Error in DaLearningProject.GetPupilCurrentLevel", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaLearningProject.GetPupilCurrentLevel");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Define the current level for a user
        /// </summary>
        /// <param name="disciplineId">DisciplineId</param>
        /// <param name="userId">UserId</param>
        /// <param name="levelId">LevelId</param>
        void IDaLearningProject.DefineCurrentUserLevel(SelvivikId disciplineId, SelvivikId userId, SelvivikId levelId)
        {
            // Moves the current-level flag for a user: first every level of the user's projects in
            // the discipline is cleared, then the requested level is set. Reversing the two steps
            // would clear the level just set.
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, ClearCurrentLevelQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    // The affected count is ignored. A user with no level rows clears nothing and
                    // raises no error.
                    ExecuteNonQuery(command);
                }
                using (DbCommand command = DefineQuery(connection, SetCurrentLevelQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    // The set step is unchecked as well. If levelId is not among the user's
                    // levels, the user ends up with no current level and GetPupilCurrentLevel
                    // returns null.
                    ExecuteNonQuery(command);
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while executing DefineCurrentUserLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DefineCurrentUserLevel");
                CloseDBConnection(connection);
            }
        }

        /// <summary>
        /// Define the current level for a pupil
        /// </summary>
        /// <param name="disciplineId">DisciplineId</param>
        /// <param name="pupilId">PupilId</param>
        /// <param name="levelId">LevelId</param>
        void IDaLearningProject.DefineCurrentPupilLevel(SelvivikId disciplineId, SelvivikId pupilId, SelvivikId levelId)
        {
            // Same clear-then-set sequence as DefineCurrentUserLevel, keyed by the actor id in
            // pupilId rather than the user id. Change uses this one with the Pupil's Id.
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(connection, ClearCurrentLevelPupilQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    // pupilID is compared with LPP.user_actorID in both queries. Neither affected
                    // count is checked, so an unknown level simply leaves no level flagged.
                    command.Parameters.Add(BuildSqlParameter("pupilID", DbType.String, pupilId.ToString()));

                    ExecuteNonQuery(command);
                }
                using (DbCommand command = DefineQuery(connection, SetCurrentLevelPupilQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("pupilID", DbType.String, pupilId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    ExecuteNonQuery(command);
                }
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while executing DefineCurrentPupilLevel", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DefineCurrentPupilLevel");
                CloseDBConnection(connection);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add a line to the parameters table
        /// </summary>
        /// <param name="cnx">Connection object</param>
        /// <param name="parameterID">ID of parameter</param>
        /// <param name="learningProjectId">ID of learning project</param>
        private void AddRow(ref DbConnection cnx, String parameterID, SelvivikId learningProjectId)
        {
            // Works on the caller's open connection, passed by ref, and neither opens nor closes
            // it. The connection stays the caller's to close.
            LogDAFactory.Current.Debug("Entering DaLearningProject.AddRow");
            try
            {
                // On associe les parametres a la requete et on les execute
                using (DbCommand command = DefineQuery(cnx, InsertParameterQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterID));
                    command.Parameters.Add(BuildSqlParameter("objectID", DbType.String, learningProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing the InsertQuery.");
                    // Exactly one row must be inserted for the flag. Any other count throws.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterID + " for Learning project " + learningProjectId
                                                        + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the DataAccessException thrown just above, is wrapped
                // again. The caller therefore receives a DataAccessException whose inner exception
                // holds the original cause.
                throw new DataAccessException("Cannot add parameter " + parameterID + " for learning project " + learningProjectId, ex);
            }
            LogDAFactory.Current.Debug("Ending DaLearningProject.AddRow");
        }

        /// <summary>
        /// Execute the mapping between the DatRow object and LearningProject
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>The learning project filled with the objects values</returns>
        private static LearningProject ExecuteMapping(DataRow dr)
        {
            // Turns one project row into a LearningProject. A null row gives null rather than an
            // exception.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            if (dr != null)
            {
                LearningProject learningProject;
                try
                {
                    // The (DateTime) casts throw when a date column is NULL, and the catch below
                    // turns that into a DataAccessException. A NULL learning_levelID from the LEFT
                    // JOIN becomes an id with an empty string form, because DBNull.ToString()
                    // returns an empty string. The five false values and the two DateTime.Now
                    // values are fixed at mapping time, not read from the row.
                    learningProject = new LearningProject(new SelvivikId(dr["learning_project_pupilID"].ToString()),
                                                          new SelvivikId(dr["disciplineID"].ToString()),
                                                          TrueOrFalse(dr["active"].ToString()),
                                                          (DateTime)dr["registration_date"],
                                                          (DateTime)dr["date_start_formation"],
                                                          (DateTime)dr["date_end_formation"],
                                                          (DateTime)dr["date_next_reminder"],
                                                          false, false, false, false, false,
                                                          DateTime.Now, DateTime.Now,
                                                          new SelvivikId(dr["learning_levelID"].ToString()));
                }
                catch (Exception ex)
                {
                    // Any mapping failure, such as a missing column or a bad cast, is reported as
                    // a DataAccessException with the cause as inner exception.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                return learningProject;
            }
            return null;
        }

        /// <summary>
        /// Execute the mapping between the DataView object and a list of LearningProject
        /// </summary>
        /// <param name="dv">DataView</param>
        /// <returns>The learning projects filled with the objects values</returns>
        private static Collection<LearningProject> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            // An empty collection is returned when the view, its table or its rows are null.
            Collection<LearningProject> collection = new Collection<LearningProject>();
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Each row goes through the single-row mapping, so one bad row stops the
                        // whole list with a DataAccessException.
                        collection.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

            return collection;
        }

        /// <summary>
        /// Sets the project's four option flags from the parameter rows read by SELECT_PARAMETERS.
        /// The project is passed by ref but only its properties are changed.
        /// </summary>
        private static void ExecuteParametersMapping(ref LearningProject learningProject, DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

            // All four flags are reset first, so only flags that have a parameter row end up true.
            learningProject.ActiveWorkingReminder = false;
            learningProject.SendDetailedReportToPupil = false;
            learningProject.SendLearningPathTestResult = false;
            learningProject.SendTestResultToPupil = false;
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        String parameterID = dr["parameterID"].ToString();
                        switch (parameterID)
                        {
                            // The case labels match the parameter ids that Add and Change write
                            // through AddRow.
                            case "ActiveWorkingReminder":
                                learningProject.ActiveWorkingReminder = true;
                                break;
                            case "LpSendDetailedReportToPupil":
                                learningProject.SendDetailedReportToPupil = true;
                                break;
                            case "LpSendLearningPathTestResult":
                                learningProject.SendLearningPathTestResult = true;
                                break;
                            case "LpSendTestResultToPupil":
                                learningProject.SendTestResultToPupil = true;
                                break;
                            // Parameter ids of the zone that are not among the four known ones are
                            // ignored.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
            }
        }

        /// <summary>
        /// Execute the mapping between the DataRow object and Period
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>The interruption filled with the objects values</returns>
        private static Period ExecuteInterruptionMapping(DataRow dr)
        {
            LogDAFactory.Current.Debug("Entering ExecuteInterruptionMapping for a DataRow");
            // A null row gives null. Converting through the invariant string form keeps only whole
            // seconds, because the invariant general format has no fractional seconds.
            if (dr != null)
            {
                Period interruption;
                try
                {
                    // The dates are written to and parsed from their string form with the invariant
                    // culture. A provider text format that the invariant culture does not parse fails
                    // the mapping.
                    interruption = new Period(new SelvivikId(dr["learning_project_pupil_interruptionID"].ToString()),
                                                          DateTime.Parse(Convert.ToString(dr["date_start_interruption"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                                                          DateTime.Parse(Convert.ToString(dr["date_end_interruption"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                }
                catch (Exception ex)
                {
                    // A NULL date or an unparsable text ends up here and is reported as a
                    // DataAccessException.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                return interruption;
            }
            return null;
        }

        /// <summary>
        /// Execute the mapping between the DataView object and PeriodCollection
        /// </summary>
        /// <param name="dv">DataView</param>
        /// <returns>The learning project interruptions filled with the objects values</returns>
        private static PeriodCollection ExecuteInterruptionMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteInterruptionMapping for a DataView");
            // An empty collection is returned when there is no view, no table or no matching row.
            PeriodCollection collection = new PeriodCollection();
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Only rows with status 9, the value AddInterruption writes, are kept. A
                        // NULL status converts to an empty string, so short.Parse throws a
                        // FormatException; that exception is not caught here, and GetInterruptions
                        // wraps it.
                        if (short.Parse(dr["interruption_status"].ToString(), CultureInfo.InvariantCulture) == 9)
                        {
                            collection.Add(ExecuteInterruptionMapping(dr));
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            return collection;
        }

        /// <summary>
        /// Excutes the mapping for getting levels
        /// </summary>
        /// <param name="dv">DataView</param>
        /// <param name="requiredLanguages">Required languages for texts</param>
        /// <returns>List of levels</returns>
        private static Dictionary<SelvivikId, Collection<LocalizedTextDictionary>> ExecuteLevelsMapping(DataView dv, Collection<String> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering ExecuteLevelsMapping for a DataView");
            // Each included level id maps to the localized texts of that level's
            // localized_stringID, in the requested languages.
            Dictionary<SelvivikId, Collection<LocalizedTextDictionary>> dico = new Dictionary<SelvivikId, Collection<LocalizedTextDictionary>>();
            try
            {
                // The text lookup goes through a separate data-access object created for this
                // call.
                IDaLocalizedString daLS = new DaLocalizedString();
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        Collection<LocalizedTextDictionary> texts = new Collection<LocalizedTextDictionary>();
                        // FillInLocalizedString fills texts for the requested languages. The list
                        // is created fresh for each row so levels do not share texts.
                        daLS.FillInLocalizedString(texts, new SelvivikId(dr["localized_stringID"].ToString()), requiredLanguages);
                        if (texts.Count > 0)
                        {
                            // Dictionary.Add throws ArgumentException when the same level id is
                            // added twice. Such a row reaches here when a level is linked to the
                            // pupil's project more than once, and GetPupilLevels wraps the
                            // exception.
                            dico.Add(new SelvivikId(dr["learning_levelID"].ToString()), texts);
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            return dico;
        }
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DaLearningProject(bool needTransaction) : base(needTransaction) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reusableTransaction">Reusable transaction.</param>
        public DaLearningProject(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DaLearningProject() { }

        #endregion
    }
}
