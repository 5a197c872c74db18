/*
 * Maps rows of the t_classrooms table to Classroom business objects and back, using parameterized
 * SQL held in constant strings. Each interface method opens its own connection through the
 * inherited helpers and builds a command from one of the small query accessor methods. It then
 * adds named parameters, executes the command, and turns the resulting DataRow or DataView into
 * objects with the static ExecuteMapping overloads. The connection is closed in a finally block.
 * Exceptions of the data-access family pass through unchanged, while other exceptions are wrapped
 * in a DataAccessException that keeps the original as inner exception. Some lookups first ask
 * other data-access objects, obtained from their factories, whether a host or group exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Class that implements the Data access to classroom structures.<br/>
    /// Permits to retrieve, update, delete Classroom for internal system usage.<br/>
    /// It is permited to connect, open and close
    /// data connections for the server.
    /// </summary>
    internal sealed class DaClassroom : DaTool, IDaClassroom
    {
        /// <summary>
        /// Insert a classroom structure
        /// </summary>
        private const string INSERT = "INSERT INTO t_classrooms(classroomID, hostID, teaching_project_tutorID, objective_gridID, template_libraryID, working_reminder_delay, disciplineID, name, description, active) VALUES (@classroomID, @hostID, @teaching_project_tutorID, @objective_gridID, @template_libraryID, @working_reminder_delay, @disciplineID, @name, @description, @active)";
        
        /// <summary>
        /// Delete a classroom
        /// </summary>
        private const string DELETE = "DELETE FROM t_classrooms WHERE classroomID = @classroomID";

        /// <summary>
        /// Update a classroom structure in terms of ID
        /// </summary>
        private const string UPDATE = "UPDATE t_classrooms SET teaching_project_tutorID=@teaching_project_tutorID, objective_gridID=@objective_gridID, template_libraryID=@template_libraryID, working_reminder_delay=@working_reminder_delay, disciplineID=@disciplineID, name=@name, description=@description, active = @active WHERE classroomID = @classroomID";

        /// <summary>
        /// Select all classroom
        /// </summary>
        private const string SELECT_ALL = "SELECT * FROM t_classrooms";

        /// <summary>
        /// Select a classroom structure in terms of ID
        /// </summary>
        private const string SELECT = "SELECT * FROM t_classrooms WHERE classroomID = @classroomID";

        /// <summary>
        /// Select a classroom to check its existance
        /// </summary>
        private const string SELECT_CHECK_CLASSROOM = "SELECT classroomID AS Id from t_classrooms WHERE classroomID = @objectID";

        /// <summary>
        /// Select all classrooms in terms of the host ID
        /// </summary>
        private const string SELECT_ALL_BY_HOSTID = "SELECT c.* FROM t_classrooms AS c WHERE c.hostID = @hostID";

        /// <summary>
        /// Counts the group learning projects
        /// </summary>
        private const string COUNT_LEARNING_PROJECTS = "SELECT COUNT(learning_teaching_projectID) AS Nb FROM j_pupils_tutors_projects WHERE group_objectID = @group_objectID";

        /// <summary>
        /// Selects the classrooms containing a learning project
        /// </summary>
        private const string SELECT_FROM_LEARNINGPROJECT = "SELECT A.* FROM t_classrooms AS A INNER JOIN j_pupils_tutors_projects AS B ON A.classroomID = B.group_objectID WHERE B.learning_project_pupilID=@learning_project_pupilID";


        #region methods used to perform a query

        /// <summary>
        /// Provide the generic select "check if classroom exists" query 
        /// </summary>
        string SelectCheckClassroomQuery()
        {
            // Aliases the column as Id and uses the placeholder @objectID rather than
            // @classroomID, so a caller of this query must add a parameter named objectID, as
            // GroupIsACorrectClassroom does.
            return (SELECT_CHECK_CLASSROOM);
        }

        /// <summary>
        /// Provide the generic select all query 
        /// </summary>
        string SelectAllQuery()
        {
            return (SELECT_ALL);
        }

        /// <summary>
        /// Provide the generic select from learning project 
        /// </summary>
        string SelectFromLearningProjectQuery()
        {
            // The inner join gives one result row per matching j_pupils_tutors_projects row, and
            // GetClassroomFromLearningProject maps only the single DataRow it gets back from this
            // result.
            return (SELECT_FROM_LEARNINGPROJECT);
        }
        /// <summary>
        /// Provide the generic select query
        /// </summary>
        string SelectQuery()
        {
            return (SELECT);
        }

        /// <summary>
        /// Provide the generic update query
        /// </summary>
        string UpdateQuery()
        {
            // The SET list has no hostID, so Change can never move a classroom to another host;
            // the host is written only by the insert.
            return (UPDATE);
        }

        /// <summary>
        /// Provide the generic delete query
        /// </summary>
        string DeleteQuery()
        {
            return (DELETE);
        }

        /// <summary>
        /// Provide the generic insert query
        /// </summary>
        string InsertQuery()
        {
            // The INSERT names ten columns, and the method that runs it must add a parameter for
            // each of the ten placeholders.
            return (INSERT);
        }

        /// <summary>
        /// Provide the select all by host ID query
        /// </summary>
        string SelectAllByHostIdQuery()
        {
            // Filters only on hostID and selects c.*, so the rows have the same columns as
            // SELECT_ALL and can go through the same DataView mapping.
            return (SELECT_ALL_BY_HOSTID);
        }

        /// <summary>
        /// Provide the generic query to count the learning projects
        /// </summary>
        string CountLearningProjectsQuery()
        {
            // COUNT over a column skips rows where learning_teaching_projectID is NULL. The filter
            // is group_objectID, which CountLearningProjects fills with the classroom id.
            return (COUNT_LEARNING_PROJECTS);
        }
        #endregion


        #region IDaDataReader
        /// <summary>
        /// Loads one classroom by id. When no row comes back it throws
        /// DataAccessRecordNotFoundException instead of returning null, so a caller never receives
        /// null from this method.
        /// </summary>
        Classroom IDaDataReader<Classroom>.LoadById(SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.LoadById");
            // Declared outside the try so the finally block can reach it; if opening the
            // connection fails it is still null when CloseDBConnection is called.
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                // The using block disposes the command before the finally block closes the
                // connection, on every exit path.
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectQuery()))
                {
                    //Define the command
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("classroomID", DbType.String, classroomId.ToString()));

                    //Execute the command
                    DataRow dr = this.ExecuteDataRow(myCommand);

                    LogDAFactory.Current.Debug("Executing the SelectQuery.");

                    //Get data
                    if (dr != null)
                    {
                        // The row is known to be non-null here, so ExecuteMapping returns a built
                        // Classroom rather than its null-input result.
                        return (ExecuteMapping(dr));
                    }
                    else /* Exception */
                    {
                        // Thrown inside the try, then rethrown as is by the first catch clause, so
                        // it does not reach the generic handler that would wrap it.
                        throw new DataAccessRecordNotFoundException("Unable to get data for this ClassroomID.");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Each specific catch clause rethrows with a bare throw, which keeps the stack
                // trace; only exceptions of no listed type reach the last clause.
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
                // Any other failure, such as one raised while building the command, becomes a
                // DataAccessException, with the cause kept as inner exception.
                throw new DataAccessException("Error while retreiving a class room", ex);
            }
            finally
            {
                // The finally block runs on a normal return, a not-found throw or a wrapped error
                // alike, so the connection is always handed to CloseDBConnection.
                LogDAFactory.Current.Debug("Ending DaClassroom.LoadById");

                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Returns every row of t_classrooms as a Classroom. An empty table gives an empty
        /// collection, because the DataView mapping always creates a new collection.
        /// </summary>
        Collection<Classroom> IDaDataReader<Classroom>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.SelectAll");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectAllQuery()))
                {
                    //Execute the command
                    LogDAFactory.Current.Debug("Executing the SelectAllQuery.");

                    DataView dr = this.ExecuteDataView(myCommand);

                    // The mapping builds all objects before returning, so the data is fully read
                    // before the using block and the finally block close the command and
                    // connection.
                    return (ExecuteMapping(dr));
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
                throw new DataAccessException("Error while retreiving a list of Classroom", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.SelectAll");
                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }
        #endregion

        #region IDaDataAccess

        void IDaDataAccess<Classroom>.Add(Classroom classroom)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Classroom>.Add(Collection<Classroom> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Updates the row whose classroomID equals classroom.Id. Only name, description,
        /// discipline and the active flag come from the object.
        /// </summary>
        void IDaDataAccess<Classroom>.Change(Classroom classroom)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.Change");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.UpdateQuery()))
                {
                    // Parameter names are passed without the @ prefix that the UPDATE text uses
                    // for its placeholders.
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("classroomID", DbType.String, classroom.Id.ToString()));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("name", DbType.String, classroom.Name));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("description", DbType.String, classroom.Description));
                    // teaching_project_tutorID, objective_gridID and template_libraryID are
                    // written as empty strings and working_reminder_delay as 0 on every update, so
                    // any values stored earlier in those columns are overwritten.
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("teaching_project_tutorID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("disciplineID", DbType.String, classroom.DisciplineId.ToString()));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("objective_gridID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("template_libraryID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("working_reminder_delay", DbType.Int64, 0));
                    // The flag is stored as a 16-bit integer, 1 for true and 0 for false.
                    // ExecuteMapping reads it back from its string form through TrueOrFalse.
                    if (classroom.Active)
                        myCommand.Parameters.Add(DaTool.BuildSqlParameter("active", DbType.Int16, 1));
                    else
                        myCommand.Parameters.Add(DaTool.BuildSqlParameter("active", DbType.Int16, 0));
                    LogDAFactory.Current.Debug("Executing the UpdateQuery");
                    this.ExecuteNonQuery(myCommand);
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
                throw new DataAccessException("Error while updating a Classroom", ex);
            }
            finally
            {
                //Close the data connection
                this.CloseDBConnection(myConnection);
                LogDAFactory.Current.Debug("Ending DaClassroom.Change");
            }
        }

        /// <summary>
        /// Deletes one classroom by id and treats any affected-row count other than exactly one as
        /// a failure.
        /// </summary>
        void IDaDataAccess<Classroom>.Delete(SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.Delete");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.DeleteQuery()))
                {
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("classroomID", DbType.String, classroomId.ToString()));
                    LogDAFactory.Current.Debug("Executing the DeleteQuery");
                    // For example, deleting an id that is not in the table makes ExecuteNonQuery
                    // return 0. The method then throws a DataAccessException, which the
                    // DataAccessException clause rethrows unchanged.
                    if (this.ExecuteNonQuery(myCommand) != 1)
                        throw new DataAccessException("Impossible to delete a Classroom object");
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
                throw new DataAccessException("Error while deleting the Classroom object", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.Delete");
                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }
        #endregion

        #region IDaClassroom
        /// <summary>
        /// Returns true when the check query finds a row with this id and false otherwise. It does
        /// the same lookup as ClassroomExists, but through the query that fetches only the id
        /// column.
        /// </summary>
        bool IDaClassroom.GroupIsACorrectClassroom(SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering IDaClassroom.GroupIsACorrectClassroom");
            // Starts as false, so a missing row leaves the result false. Errors are not turned
            // into false; they leave the method as exceptions.
            bool bGroupId = false;
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();

                DataRow dr = null;

                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectCheckClassroomQuery()))
                {
                    //Build parameter for the command request"
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, classroomId.ToString()));

                    //Execute the command
                    LogDAFactory.Current.Debug("Get the groupId.");

                    dr = this.ExecuteDataRow(myCommand);

                    if (dr != null)
                        bGroupId = true;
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
                throw new DataAccessException("Error while trying to find the ClassroomId", ex);
            }
            finally
            {
                //Close the data connection
                this.CloseDBConnection(myConnection);
                LogDAFactory.Current.Debug("Ending IDaClassroom.GroupIsACorrectClassroom");
            }

            // Reached only when no exception was raised, since every catch clause throws.
            return bGroupId;
        }

        /// <summary>
        /// Inserts a new classroom under hostId. The identifier is generated here from a new GUID
        /// rather than by the database, and is written into the caller's object.
        /// </summary>
        void IDaClassroom.Add(Classroom classroom, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.Add");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.InsertQuery()))
                {
                    //Assign the new identifier
                    classroom.Id = new SelvivikId(Guid.NewGuid().ToString());

                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("classroomID", DbType.String, classroom.Id.ToString()));
                    // The host comes from the argument, not from the classroom object. This insert
                    // is the only place hostID is written, since UPDATE leaves it untouched.
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("name", DbType.String, classroom.Name));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("description", DbType.String, classroom.Description));
                    // These three columns and working_reminder_delay get the same fixed values as
                    // in Change: empty strings and 0.
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("teaching_project_tutorID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("disciplineID", DbType.String, classroom.DisciplineId.ToString()));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("objective_gridID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("template_libraryID", DbType.String, string.Empty));
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("working_reminder_delay", DbType.Int64, 0));

                    if (classroom.Active)
                        myCommand.Parameters.Add(DaTool.BuildSqlParameter("active", DbType.Int16, 1));
                    else
                        myCommand.Parameters.Add(DaTool.BuildSqlParameter("active", DbType.Int16, 0));
                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // Exactly one inserted row counts as success; any other count throws a
                    // DataAccessException that passes through the catch clauses unchanged.
                    if (this.ExecuteNonQuery(myCommand) != 1)
                        throw new DataAccessException("Impossible to add a Classroom");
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
                throw new DataAccessException("Error while adding a Classroom", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.Add");
                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Lists the classrooms of one host. An unknown host throws
        /// DataAccessRecordNotFoundException, while a known host with no classrooms gives an empty
        /// collection.
        /// </summary>
        Collection<Classroom> IDaClassroom.SelectAllByHostId(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.SelectAllByHostId");
            // The host check uses a separate IDaHost from DaHostFactory and runs before the try
            // block. Its exceptions therefore propagate unwrapped, and this object's connection is
            // not yet open while it runs.
            IDaHost daHost = DaHostFactory.CreateFactory();

            if (!daHost.HostExists(hostId) )
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());

            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectAllByHostIdQuery()))
                {
                    //Build parameter for the command request"
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    //Execute the command
                    LogDAFactory.Current.Debug("Executing the SelectAllByHostIdQuery.");
                    // Same mapping path as SelectAll: every row of the returned view becomes one
                    // Classroom.
                    DataView dr = this.ExecuteDataView(myCommand);

                    return (ExecuteMapping(dr));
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
                throw new DataAccessException("Error while retreiving a list of Classroom", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.SelectAllByHostId");
                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Finds the classroom linked to a learning project through the j_pupils_tutors_projects
        /// join. If no classroom is linked, it throws DataAccessRecordNotFoundException instead of
        /// returning null.
        /// </summary>
        Classroom IDaClassroom.GetClassroomFromLearningProject(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.GetClassroomFromLearningProject");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectFromLearningProjectQuery()))
                {
                    //Define the command
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    //Execute the command
                    DataRow dr = this.ExecuteDataRow(myCommand);

                    LogDAFactory.Current.Debug("Executing the SelectFromLearningProjectQuery.");

                    //Get data
                    if (dr != null)
                    {
                        return (ExecuteMapping(dr));
                    }
                    else /* Exception */
                    {
                        // Thrown inside the try, then rethrown unchanged by the first catch
                        // clause, as in LoadById.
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
                throw new DataAccessException("Error while retreiving a class room", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.GetClassroomFromLearningProject");

                //Close the data connection
                this.CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Validates the group and then delegates to CountLearningProjects. This method has no try
        /// or finally of its own, since the counting method opens and closes its own connection.
        /// </summary>
        int IDaClassroom.CountLearningProjectsInClassroom(SelvivikId classroomId)
        {
            // The classroom check comes from the IDaPupilGroupParameters object's
            // GroupIsAClassroom, not from this class's GroupIsACorrectClassroom.
            IDaPupilGroupParameters daPupilGroupParameters = DaPupilGroupParametersFactory.CreateFactory();

            if (!daPupilGroupParameters.GroupIsAClassroom(classroomId))
                throw new DataAccessException("The selected group is not a class room.");

            return CountLearningProjects(classroomId);
        }

        /// <summary>
        /// Tests for presence with the full SELECT, so the whole row is fetched only to check that
        /// it is non-null. Unknown ids give false; other failures throw.
        /// </summary>
        bool IDaClassroom.ClassroomExists(SelvivikId classroomId)
        {
            bool bClassRoomExists = false;
            LogDAFactory.Current.Debug("Entering method ClassRoomExists");
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.SelectQuery()))
                {
                    //Build parameter for the command request"
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("classroomID", DbType.String, classroomId.ToString()));

                    //Execute the command
                    LogDAFactory.Current.Debug("Executing the test query of existence");

                    // A non-null row means the id is present; the row's contents are not used.
                    DataRow drClassRoom = this.ExecuteDataRow(myCommand);

                    if (drClassRoom != null)
                        bClassRoomExists = true;
                    drClassRoom = null;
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
                throw new DataAccessException("Error while testing the existence of a Classroom.", ex);
            }
            finally
            {
                //Close the data connection
                this.CloseDBConnection(myConnection);
                LogDAFactory.Current.Debug("Ending method ClassRoomExists");
            }
            // Reached only when no exception was raised, since every catch clause throws.
            return bClassRoomExists;
        }
        #endregion


        #region "Methods"
        /// <summary>
        /// Counts the learning projects for the selected group
        /// </summary>
        /// <param name="groupId">Group Id</param>
        /// <returns>The number of project learing in the selected group</returns>
        private int CountLearningProjects(SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering DaClassroom.CountLearningProjects");
            // int.MinValue is only a starting value. The method either returns the value read at
            // the ExecuteScalar call or throws, so callers never see it.
            int NbLearningProjects = int.MinValue;
            DbConnection myConnection = null;
            try
            {
                //Open connection with the database
                myConnection = this.SelectAndOpenConnection();
                using (DbCommand myCommand = DaTool.DefineQuery(myConnection, this.CountLearningProjectsQuery()))
                {
                    //Build parameter for the command request"
                    myCommand.Parameters.Add(DaTool.BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));
                    //Execute the command
                    LogDAFactory.Current.Debug("Calculating number of learning projects for the selected classroomID");

                    // For example, three j_pupils_tutors_projects rows with this group_objectID
                    // and a non-null learning_teaching_projectID give Nb = 3, which is returned
                    // here.
                    NbLearningProjects = this.ExecuteScalar(myCommand);
                }
                return (NbLearningProjects);
            }
            catch (DataAccessException)
            {
                // Only two clauses here: every DataAccessException, whatever its subtype, is
                // rethrown as one group, and anything else is wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while counting Learning Projects for a selected group.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaClassroom.CountLearningProjects");
                // Runs after the return value is computed and also after a failure, so the
                // connection is closed in both cases.
                this.CloseDBConnection(myConnection);
            }
        }
        #endregion


        #region ExecuteMapping for DataView and DataRow
        /// <summary>
        /// Transform a row into an objet of type T
        /// </summary>
        /// <param name="dr">Data row to be mapped</param>
        /// <returns>Classroom object</returns>
        private static Classroom ExecuteMapping(DataRow dr)
        {
            // Builds a Classroom from five columns: classroomID, active, disciplineID, name and
            // description. hostID and the other stored columns are not read, and a null row maps
            // to null.
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
                Classroom objClassroom = null;
                try
                {
                     // A database NULL read through ToString gives an empty string, so a NULL name
                     // or description becomes "" rather than null. A column missing from the row
                     // makes the indexer throw, and that exception is wrapped below.
                     objClassroom = new
                        Classroom(new SelvivikId(dr["classroomID"].ToString()),
                                                            TrueOrFalse(dr["active"].ToString()),
                                                            new SelvivikId(dr["disciplineID"].ToString()),
                                                            dr["name"].ToString(),
                                                            dr["description"].ToString());
                }
                catch (Exception ex)
                {
                    // Every failure while reading columns or building the object leaves as a
                    // DataAccessException carrying the cause.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }
                LogDAFactory.Current.Debug("Exiting ExecuteMapping for a DataRow");
                return (objClassroom);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// Transform a data view into a collection
        /// </summary>
        /// <param name="dv">Data view to be mapped</param>
        /// <returns>Collection of Classroom objects</returns>
        private static Collection<Classroom> ExecuteMapping(DataView dv)
        {
            // Maps every row of the view's underlying table. A null view or table gives an empty
            // collection, never null.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<Classroom> list = new Collection<Classroom>();
            try
            {
                if (dv != null)
                {
                    if (dv.Table != null)
                    {
                        if (dv.Table.Rows != null)
                        {
                            // Iterates dv.Table.Rows rather than the view itself, so a RowFilter
                            // or Sort set on the view does not change which rows are mapped or in
                            // what order.
                            foreach (DataRow dr in dv.Table.Rows)
                            {
                                // A DataRowCollection yields no null rows, so each call here adds
                                // a built Classroom rather than a null entry.
                                list.Add(ExecuteMapping(dr));
                            }
                        }
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only DataAccessException is caught and rethrown here. Other exception types also
                // propagate unchanged, since there is no further clause, and the calling method's
                // generic handler wraps them.
                throw;
            }
            LogDAFactory.Current.Debug("Exiting ExecuteMapping for a DataView");
            return (list);
        }
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="needTransaction">Is this action will be part of a reusable transaction? (true) or an implicit one (false)?</param>
        public DaClassroom(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reusableTransaction">Reusable transaction</param>
        public DaClassroom(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DaClassroom()
        {
        }
        #endregion
    }
}
