/*
 * Loads and writes teaching-project records in the j_teaching_projects_tutors table, and manages
 * the link rows in j_pupils_tutors_projects that tie a learning project to a teaching project.
 * Each implemented operation follows the same path: it opens a connection through the inherited
 * SelectAndOpenConnection, builds a command with DefineQuery from a constant SQL string returned
 * by a private accessor, binds every id as a string, executes it, and maps any rows to
 * TeachingProject through the ExecuteMapping overloads. The connection is closed in a finally
 * block. Known DataAccess exceptions pass through unchanged, and any other exception is wrapped in
 * a DataAccessException. AttachLearningProject and DetachLearningProject first run the private
 * attachment check on its own short-lived connection, and only then open the connection used for
 * the write. The public factory builds instances through three constructors that pass the caller's
 * transaction choice on to the DaTool base.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Provides data access methods for TeachingProject
    /// </summary>
    internal sealed class DaTeachingProject : DaTool, IDaTeachingProject
    {
        #region Sql query definitions
        /// <summary>
        /// All ids are bound as strings. SelvivikId values are written through ToString and read
        /// back with the SelvivikId string constructor.
        /// </summary>
        private const string INSERT = "INSERT INTO j_teaching_projects_tutors (teaching_project_tutorID, user_actorID, disciplineID) VALUES (@teaching_project_tutorID, @user_actorID, @disciplineID)";
        /// <summary>
        /// Matches on the primary id only. Delete treats any affected-row count other than exactly
        /// one as an error.
        /// </summary>
        private const string DELETE = "DELETE FROM j_teaching_projects_tutors WHERE teaching_project_tutorID=@teaching_project_tutorID";
        /// <summary>
        /// Only disciplineID is rewritten. The tutor stored in user_actorID is set once by the
        /// insert and cannot be changed through Change.
        /// </summary>
        private const string UPDATE = "UPDATE j_teaching_projects_tutors SET disciplineID=@disciplineID WHERE teaching_project_tutorID=@teaching_project_tutorID";
        /// <summary>
        /// Used by SelectByTutorId. The tutor's id is the value stored in the user_actorID column.
        /// </summary>
        private const string SELECT_BY_USERACTOR = "SELECT * FROM j_teaching_projects_tutors WHERE user_actorID=@user_actorID";
        /// <summary>
        /// Shared by LoadById and TeachingProjectExists, so both look rows up by the same primary
        /// id column.
        /// </summary>
        private const string SELECT = "SELECT * FROM j_teaching_projects_tutors WHERE teaching_project_tutorID=@teaching_project_tutorID";
        /// <summary>
        /// DISTINCT collapses repeated teaching-project rows when several link rows join the same
        /// teaching project to the learning project. The caller then maps a single row from
        /// ExecuteDataRow.
        /// </summary>
        private const string SELECT_FROM_LEARNINGPROJECT = "SELECT DISTINCT B.* FROM j_teaching_projects_tutors AS B INNER JOIN j_pupils_tutors_projects AS D ON B.teaching_project_tutorID=D.teaching_project_tutorID WHERE D.learning_project_pupilID=@learning_project_pupilID";
        /// <summary>
        /// Creates one link row per call. AttachLearningProject checks for an existing link for the
        /// same pair before running this insert.
        /// </summary>
        private const string ATTACH_LEARNINGPROJECT = "INSERT INTO j_pupils_tutors_projects(learning_project_pupilID, teaching_project_tutorID, group_objectID) VALUES (@learning_project_pupilID, @teaching_project_tutorID, @group_objectID)";
        /// <summary>
        /// Removes every link row for the given pair, not just one. DetachLearningProject requires
        /// the affected count to be exactly one.
        /// </summary>
        private const string DETACH_LEARNINGPROJECT = "DELETE FROM j_pupils_tutors_projects WHERE learning_project_pupilID = @learning_project_pupilID AND teaching_project_tutorID = @teaching_project_tutorID";
        /// <summary>
        /// Only whether a row comes back matters. The selected column value is never read.
        /// </summary>
        private const string LEARNINGPROJECT_ATTACHED = "SELECT learning_project_pupilID FROM j_pupils_tutors_projects WHERE learning_project_pupilID = @learning_project_pupilID AND teaching_project_tutorID = @teaching_project_tutorID";

        #endregion

        #region Private factory & reducer methods

        /// <summary>
        /// Get a SelectByUserActor query
        /// </summary>
        /// <returns></returns>
        private static string SelectByUserActor()
        {
            // These accessors return the constants unchanged. Every command in the class is built
            // from them, and some error messages embed the returned SQL text.
            return SELECT_BY_USERACTOR;
        }

        /// <summary>
        /// Get a Select query
        /// </summary>
        /// <returns></returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// Get a query to select teaching project used in a specific learning project
        /// </summary>
        /// <returns></returns>
        private static string SelectFromLearningProjectQuery()
        {
            return SELECT_FROM_LEARNINGPROJECT;
        }

        /// <summary>
        /// Get an Update query
        /// </summary>
        /// <returns></returns>
        private static string UpdateQuery()
        {
            return UPDATE;
        }

        /// <summary>
        /// Get a query to delete a specified teaching_project
        /// </summary>
        /// <returns></returns>
        private static string DeleteQuery()
        {
            return DELETE;
        }

        /// <summary>
        /// Get an Insert query
        /// </summary>
        /// <returns></returns>
        private static string InsertQuery()
        {
            return INSERT;
        }

        /// <summary>
        /// Get a AttachLearningProject query
        /// </summary>
        /// <returns></returns>
        private static string AttachLearningProjectQuery()
        {
            return ATTACH_LEARNINGPROJECT;
        }

        /// <summary>
        /// Get a DetachLearningProject query
        /// </summary>
        /// <returns></returns>
        private static string DetachLearningProjectQuery()
        {
            return DETACH_LEARNINGPROJECT;
        }

        /// <summary>
        /// Get a LearningProjectAttachedTo query
        /// </summary>
        /// <returns></returns>
        private static string LearningProjectAttachedQuery()
        {
            return LEARNINGPROJECT_ATTACHED;
        }

        #region IDaDataReader implementation

        /// <summary>
        /// Select a TeachingProject in data store trough its Id.
        /// </summary>
        /// <param name="teachingProjectId">TeachingProject's Id</param>
        /// <returns>Selected TeachingProject</returns>
        TeachingProject IDaDataReader<TeachingProject>.LoadById(SelvivikId teachingProjectId)
        {
            // Returns exactly one mapped TeachingProject, or throws
            // DataAccessRecordNotFoundException when no row has this id.
            LogDAFactory.Current.Debug("Entering DaTeachingProject.LoadById");

            // Starts as null so the finally block can always pass it to CloseDBConnection, even
            // when opening the connection throws before it is assigned.
            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                // The using block disposes the command. The connection is not closed here; that
                // happens separately in the finally block.
                using (DbCommand selectCommand = DefineQuery(dbConnection, SelectQuery()))
                {
                    // Parameters
                    selectCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    // operation
                    LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    // A null row is the no-match case. It is turned into a not-found exception
                    // below instead of being passed to ExecuteMapping, which would return null for
                    // it.
                    DataRow dataRow = ExecuteDataRow(selectCommand);

                    // if a teaching project is found
                    if (dataRow != null)
                    {
                        return ExecuteMapping(dataRow);
                    }
                    else
                    {
                        // Thrown inside the try, so the first catch clause rethrows it as is, and
                        // it reaches the caller unwrapped.
                        throw new DataAccessRecordNotFoundException("Unable to get data for this teaching project id.");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The rethrow clauses keep each DataAccess exception type unchanged, so callers
                // can tell a missing record apart from connection or transaction failures. Only
                // the final clause wraps.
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
                // Wraps any other failure, such as a provider or mapping error, and keeps it as
                // the inner exception.
                throw new DataAccessException("Error while retreiving a teaching project", ex);
            }
            finally
            {
                // The finally block runs after the return inside the try as well, so the
                // connection is released both after a successful mapping and after any exception.
                LogDAFactory.Current.Debug("Ending DaTeachingProject.LoadById");
                CloseDBConnection(dbConnection);
            }
        }

        Collection<TeachingProject> IDaDataReader<TeachingProject>.SelectAll()
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not yet implemented");
        }

        #endregion

        #region IDaDataAccess implementation

        /// <summary>
        /// Add a new TeachingProject in the datastore.
        /// </summary>
        /// <param name="myObject">TeachingProject to add</param>
        void IDaDataAccess<TeachingProject>.Add(TeachingProject myObject)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.Add(TeachingProject)");

            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Add a set of TeachingProjects in the datastore.
        /// </summary>
        /// <param name="myObjects">Collection of TeachingProjects to add</param>
        void IDaDataAccess<TeachingProject>.Add(Collection<TeachingProject> myObjects)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.Add(Collection)");

            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Change a TeachingProject in the datastore.
        /// </summary>
        /// <param name="teachingProject">TeachingProject to change</param>
        void IDaDataAccess<TeachingProject>.Change(TeachingProject teachingProject)
        {
            // Updates the discipline of an existing row identified by teachingProject.Id. The id
            // must already exist in the table.
            LogDAFactory.Current.Debug("Entering DaTeachingProject.Change");

            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand toolCommand = DefineQuery(dbConnection, UpdateQuery()))
                {
                    // Parameter
                    toolCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProject.Id.ToString()));
                    // DisciplineId is stored through ToString, matching how ExecuteMapping reads
                    // it back with the SelvivikId string constructor.
                    toolCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, teachingProject.DisciplineId.ToString()));

                    // operation
                    LogDAFactory.Current.Debug("Executing the UpdateQuery");
                    // Exactly one row must change. For an unknown id the count is 0, and the
                    // DataAccessException thrown here is rethrown unchanged by the
                    // DataAccessException clause.
                    if (ExecuteNonQuery(toolCommand) != 1)
                        throw new DataAccessException("Error while updating a teaching project. Query failed : " + UpdateQuery());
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
                throw new DataAccessException("Error while updating a user. Query failed : " + UpdateQuery(), ex);
            }
            finally
            {
                // The connection is closed before the end is logged; the order is the reverse of
                // LoadById.
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending DaTeachingProject.Change");
            }
        }

        /// <summary>
        /// Delete a TeachingProject.
        /// </summary>
        /// <param name="teachingProjectId">Id of the TeachingProject to delete</param>
        void IDaDataAccess<TeachingProject>.Delete(SelvivikId teachingProjectId)
        {
            // Deletes the single row with this id and fails when the id does not match a row.
            LogDAFactory.Current.Debug("Entering DaTeachingProject.Delete");

            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand toolCommand = DefineQuery(dbConnection, DeleteQuery()))
                {
                    // The id is bound as a string, like the other ids in this class.
                    toolCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    // operation
                    LogDAFactory.Current.Debug("Executing the DeleteQuery");
                    // A count of 0, for example when the id was already deleted or never existed,
                    // raises "Impossible to delete a row". The DataAccessException clause passes
                    // it through unwrapped.
                    if (ExecuteNonQuery(toolCommand) != 1)
                    {
                        throw new DataAccessException("Impossible to delete a row");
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
                throw new DataAccessException("Error while deleting the teaching project", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaTeachingProject.Delete");
                CloseDBConnection(dbConnection);
            }
        }

        #endregion

        #endregion

        #region IDaTeachingProject Members

        /// <summary>
        /// Inserts a new teaching project owned by tutorId. It gives the object a fresh id and
        /// stores that tutor in user_actorID.
        /// </summary>
        void IDaTeachingProject.Add(TeachingProject teachingProject, SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.Add(TeachingProject,SelvivikId)");

            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand toolCommand = DefineQuery(dbConnection, InsertQuery()))
                {
                    // set the id for this new teaching project
                    teachingProject.Id = new SelvivikId(Guid.NewGuid().ToString());
                    
                    // Parameters
                    toolCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProject.Id.ToString()));
                    // Parameters are added in a different order from the column list in INSERT.
                    // Each one carries its own parameter name.
                    toolCommand.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, teachingProject.DisciplineId.ToString()));
                    toolCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // A successful insert affects exactly one row. Any other count raises a
                    // DataAccessException that names the query.
                    if (ExecuteNonQuery(toolCommand) != 1)
                        throw new DataAccessException("Error while adding a new teaching project. Query failed : " + InsertQuery());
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
                throw new DataAccessException("Error while adding a teaching project", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaTeachingProject.Add(TeachingProject,SelvivikId)");
                CloseDBConnection(dbConnection);
            }
        }

        /// <summary>
        /// Returns all teaching projects whose user_actorID equals tutorId. When nothing matches,
        /// the result is an empty collection, not an exception.
        /// </summary>
        Collection<TeachingProject> IDaTeachingProject.SelectByTutorId(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering IDaTeachingProject.SelectByTutorId");

            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(dbConnection, SelectByUserActor()))
                {
                    selectCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));

                    // operation
                    LogDAFactory.Current.Debug("Executing SelectByUserActorQuery");
                    // The view's rows are converted by the DataView overload of ExecuteMapping,
                    // which returns an empty collection for a null or empty view.
                    DataView dv = ExecuteDataView(selectCommand);
                    return ExecuteMapping(dv);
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
                throw new DataAccessException("Error while retreiving a list of teaching projects", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTeachingProject.SelectByTutorId");
                CloseDBConnection(dbConnection);
            }
        }

        /// <summary>
        /// Finds the teaching project linked to a learning project through
        /// j_pupils_tutors_projects. Unlike SelectByTutorId, no match throws
        /// DataAccessRecordNotFoundException.
        /// </summary>
        TeachingProject IDaTeachingProject.GetTeachingProjectFromLearningProject(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.GetTeachingProjectFromLearningProject");

            DbConnection dbConnection = null;

            try
            {
                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(dbConnection, SelectFromLearningProjectQuery()))
                {
                    // Parameters
                    selectCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    // operation
                    DataRow dataRow = ExecuteDataRow(selectCommand);

                    LogDAFactory.Current.Debug("Executing the SelectFromLearningProjectQuery.");
                    // if a learningProject is found
                    if (dataRow != null)
                    {
                        // Only a single row is mapped, even though the SQL could match rows for
                        // more than one teaching project.
                        return ExecuteMapping(dataRow);
                    }
                    else
                    {
                        // Rethrown unchanged by the first catch clause, so the caller sees the
                        // not-found type.
                        throw new DataAccessRecordNotFoundException("Unable to get data for this LearningProjectID.");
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
                throw new DataAccessException("Error while retreiving a teaching project", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaTeachingProject.GetTeachingProjectFromLearningProject");
                CloseDBConnection(dbConnection);
            }
        }

        /// <summary>
        /// Links a learning project to a teaching project. The private check runs first and refuses
        /// a second link for the same pair.
        /// </summary>
        void IDaTeachingProject.AttachLearningProject(SelvivikId learningProjectId, SelvivikId teachingProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.AttachLearningProject");

            DbConnection dbConnection = null;

            try
            {
                // The check opens and closes its own connection before this method opens one. For
                // example, a pair that is already linked fails here before any insert.
                if (LearningProjectAttachedToTeachingProject(learningProjectId, teachingProjectId))
                {
                    // Thrown inside the try, so it passes through the DataAccessException clause
                    // unwrapped. dbConnection is still null when the finally block runs.
                    throw new DataAccessException("This LearningProject is already linked to this teaching project.");
                }

                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand attachCommand = DefineQuery(dbConnection, AttachLearningProjectQuery()))
                {
                    attachCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    attachCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));
                    // group_objectID is always bound to string.Empty by this method. It takes no
                    // group value from the caller.
                    attachCommand.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, string.Empty));

                    LogDAFactory.Current.Debug("Executing the AttachLearningProjectQuery");
                    ExecuteNonQuery(attachCommand);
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
                throw new DataAccessException("Error while attaching a LearningProject to a teaching project", ex);
            }
            finally
            {
                // Reached even when the precondition check threw, in which case dbConnection was
                // never assigned and is still null.
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending DaTeachingProject.AttachLearningProject");
            }
        }

        /// <summary>
        /// Removes the link for the pair. This is the mirror of AttachLearningProject: the pair
        /// must already be linked, or the call fails before any delete.
        /// </summary>
        void IDaTeachingProject.DetachLearningProject(SelvivikId learningProjectId, SelvivikId teachingProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaTeachingProject.DetachLearningProject");

            DbConnection dbConnection = null;

            try
            {
                // Runs on a separate connection, the same as in AttachLearningProject, so the
                // check and the delete do not share a command.
                if (!LearningProjectAttachedToTeachingProject(learningProjectId, teachingProjectId))
                {
                    throw new DataAccessException("Cannot detach this LearningProject to the teaching project. It's not linked.");
                }

                // connection to db
                dbConnection = SelectAndOpenConnection();

                using (DbCommand detachCommand = DefineQuery(dbConnection, DetachLearningProjectQuery()))
                {
                    detachCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    detachCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing the DetachLearningProjectQuery");
                    // DETACH_LEARNINGPROJECT deletes every row for the pair. One row gives a count
                    // of 1 and succeeds. If two rows existed, both would be deleted and the count
                    // of 2 would still raise this exception.
                    if (ExecuteNonQuery(detachCommand) != 1)
                        throw new DataAccessException(String.Format(CultureInfo.InvariantCulture, "Could not detach the LearningProject {0} from the teaching project {1}", learningProjectId.ToString(), teachingProjectId.ToString()));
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
                throw new DataAccessException("Error while detaching a LearningProject from a teaching project", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending DaTeachingProject.DetachLearningProject");
            }
        }

        /// <summary>
        /// Test the existence of a teaching project in the data store. 
        /// </summary>
        /// <param name="teachingProjectId">Id of the teaching project</param>
        /// <returns></returns>
        bool IDaTeachingProject.TeachingProjectExists(SelvivikId teachingProjectId)
        {
            // Starts false and becomes true only when the lookup finds a row. It reuses the same
            // SELECT as LoadById but does not map the row.
            bool result = false;

            LogDAFactory.Current.Debug("Entering method TeachingProjectExists");

            DbConnection dbConnection = null;

            try
            {
                // Opened without a preceding null check on the id. Any failure in ToString or the
                // query falls into the wrapping catch.
                dbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(dbConnection, SelectQuery()))
                {
                    selectCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing the test query of existence");
                    DataRow dr = ExecuteDataRow(selectCommand);
                    
                    // A non-null row is the only case that makes the result true. An exception
                    // means no value is returned at all.
                    if (dr != null)
                    {
                        result = true;
                    }

                    dr = null;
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
                throw new DataAccessException("Error while testing the existence of a TeachingProject.", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending method TeachingProjectExists");
            }

            // Returned after the finally block, so the connection has already been closed when the
            // caller gets the answer.
            return result;
        }

        /// <summary>
        /// Test the attachment of a learningProject with a teachingProject.
        /// </summary>
        /// <param name="learningProjectId"></param>
        /// <param name="teachingProjectId"></param>
        /// <returns></returns>
        private bool LearningProjectAttachedToTeachingProject(SelvivikId learningProjectId, SelvivikId teachingProjectId)
        {
            // Starts true, the opposite default from TeachingProjectExists, and is set to false
            // only when the lookup returns no row.
            bool result = true;

            LogDAFactory.Current.Debug("Entering private method LearningProjectAttachedToTeachingProject");

            DbConnection dbConnection = null;

            try
            {
                // Each call opens and closes its own connection. Attach and Detach therefore hold
                // no connection of their own while this check runs.
                dbConnection = SelectAndOpenConnection();

                using (DbCommand selectCommand = DefineQuery(dbConnection, LearningProjectAttachedQuery()))
                {
                    selectCommand.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    selectCommand.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, teachingProjectId.ToString()));

                    LogDAFactory.Current.Debug("Executing the test query of attachment");
                    DataRow dr = ExecuteDataRow(selectCommand);

                    // No row means the pair is not linked. Any returned row, whatever its value,
                    // counts as linked.
                    if (dr == null)
                    {
                        result = false;
                    }

                    dr = null;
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
                throw new DataAccessException("Error while testing the link between an TeachingProject and a LearningProject.", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending private method LearningProjectAttachedToTeachingProject");
            }

            // True means the pair is linked. AttachLearningProject treats true as an error, and
            // DetachLearningProject treats false as an error.
            return result;
        }

        #endregion

        #region Mapping methods

        /// <summary>
        /// Maps a datarow into a TeachingProject.
        /// </summary>
        /// <param name="dr">DataRow to map</param>
        /// <returns>Mapped teaching project</returns>
        private static TeachingProject ExecuteMapping(DataRow dr)
        {
            // Builds a TeachingProject from the primary id and disciplineID columns only. Other
            // columns in the row, such as user_actorID, are not mapped.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

            // Stays null only on the null-row path; a non-null row either maps or throws.
            TeachingProject teachingProject = null;

            // It's possible that row is null if nothing has been found
            if (dr != null)
            {
                try
                {
                    // Both ids are read as strings, so a DBNull column becomes an empty string
                    // inside a SelvivikId rather than raising an error here.
                    teachingProject = new TeachingProject(new SelvivikId(dr["teaching_project_tutorID"].ToString()), new SelvivikId(dr["disciplineID"].ToString()));
                } // end try
                catch (Exception ex)
                {
                    // Errors such as a missing column name are wrapped with the original as the
                    // inner exception. The DataView overload rethrows this unchanged.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                } // end catch

                return teachingProject;
            }
            else
            {
                // Returned for a null row. LoadById and GetTeachingProjectFromLearningProject
                // check for null before calling, so they never receive this value.
                return null;
            }
        }

        /// <summary>
        /// Maps a dataview into a collection of teaching projects.
        /// </summary>
        /// <param name="dv">DataView to map.</param>
        /// <returns>Collection of mapped teaching projects.</returns>
        private static Collection<TeachingProject> ExecuteMapping(DataView dv)
        {
            // Maps every row of the view's underlying table, in table order, into a new
            // collection. It returns that collection even when no row was mapped.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<TeachingProject> tools = new Collection<TeachingProject>();

            try
            {
                // A null view, table or row collection skips the loop, so the caller gets an empty
                // collection instead of an error.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // Iterates dv.Table.Rows, the rows of the underlying table, not the rows
                    // exposed through the view.
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Each row here is non-null, so the row overload always returns a
                        // TeachingProject or throws, and never adds a null entry.
                        tools.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                // Mapping errors already wrapped by the row overload are rethrown as is, so they
                // are not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while mapping collection of values between DAL and Business Layer.", ex);
            }

            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");
            return tools;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that creates a transaction if needed.
        /// </summary>
        public DaTeachingProject(bool needTransaction)
            : base(needTransaction)
        {

        }

        /// <summary>
        /// Constructor that takes a transaction as an argument. It will allow to build a transaction at upper level.
        /// </summary>
        /// <param name="reusableTransaction">Transaction to reuse if not null</param>
        public DaTeachingProject(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {

        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public DaTeachingProject()
            : base()
        {

        }

        #endregion
    }

    /// <summary>
    /// Provides you  with TeachingProject DA classes.
    /// </summary>
    public static class DaTeachingProjectFactory
    {
        /// <summary>
        /// Create a DaTeachingProject without transactons.
        /// </summary>
        /// <returns>An instance of DaTeachingProject</returns>
        public static IDaTeachingProject CreateFactory()
        {
            // The instance is built with the parameterless constructor and returned as
            // IDaTeachingProject, so callers reach only the interface members.
            return new DaTeachingProject();
        }

        /// <summary>
        /// Create a DaTeachingProject with or without transaction.
        /// </summary>
        /// <returns>An instance of DaTeachingProject</returns>
        public static IDaTeachingProject CreateFactory(bool needTransaction)
        {
            // needTransaction is passed on to the DaTool base through the matching constructor.
            return new DaTeachingProject(needTransaction);
        }

        /// <summary>
        /// Create a DaTeachingProject with an existing transaction.
        /// </summary>
        /// <returns>An instance of DaTeachingProject</returns>
        public static IDaTeachingProject CreateFactory(DbTransaction reusableTransaction)
        {
            // The given transaction goes to the DaTool base, letting this instance run within a
            // transaction that the caller manages.
            return new DaTeachingProject(reusableTransaction);
        }
    }
}
