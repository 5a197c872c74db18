using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// This class provides access to the pedagogic group of the database.
    /// </summary>
    sealed class DaPedagogicGroup
        : DaTool, IDaPedagogicGroup
    {
        #region Inner Queries

        #region INSERT

        /// <summary>
        /// The above SQL query is an INSERT statement. It is used to add new data entries to an existing table,
        /// but only at the locations specified by the columns.
        /// </summary>
        private const string INSERT
           = "INSERT INTO t_pedagogic_groups"
           + "(pedagogic_groupID, hostID, name, description, comment, test_number, disciplineID, active) "
           + "VALUES "
           + "(@pedagogic_groupID, @hostID, @name, @description, @comment, @test_number, @disciplineID, 1)";

        #endregion
        #region DELETE

        /// <summary>
        /// The above SQL query is a DELETE statement. It deletes one or more data rows from a database table.
        /// </summary>
        private const string DELETE
           = "DELETE FROM t_pedagogic_groups "
           + "WHERE pedagogic_groupID = @pedagogic_groupID";

        #endregion
        #region UPDATE
        /// <summary>
        /// The above SQL query is an UPDATE statement. It is used to modify the data of one or more rows in a table,
        /// depending on whether certain conditions are satisfied.
        /// </summary>
        private const string UPDATE
           = "UPDATE t_pedagogic_groups "
           + "SET name=@name, "
           + "description=@description, "
           + "comment=@comment, "
           + "test_number=@test_number, "
           + "disciplineID=@disciplineID, "
           + "active = @active "
           + "WHERE pedagogic_groupID = @pedagogic_groupID";
        #endregion

        #region SELECT
        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT_ALL
           = "SELECT * "
           + "FROM t_pedagogic_groups";

        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT
           = "SELECT * "
           + "FROM t_pedagogic_groups "
           + "WHERE pedagogic_groupID = @pedagogic_groupID";

        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT_CHECK_PEDAGOGIC_GROUP
           = "SELECT pedagogic_groupID AS Id "
           + "from t_pedagogic_groups "
           + "WHERE pedagogic_groupID = @objectID";

        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT_ALL_BY_HOSTID
           = "SELECT c.* "
           + "FROM t_pedagogic_groups AS c "
           + "WHERE c.hostID = @hostID";
        #endregion

        #region COUNT

        /// <summary>
        /// The COUNT() function returns the number of rows that matches a specified criteria.
        /// </summary>
        private const string COUNT_LEARNING_PROJECTS
            = "SELECT COUNT(learning_teaching_projectID) AS Nb "
            + "FROM j_pupils_tutors_projects "
            + "WHERE group_objectID = @group_objectID";
        #endregion

        #region SELECT FROM LEARNINGPROJECT
        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT_FROM_LEARNINGPROJECT
            = "SELECT A.* "
            + "FROM t_pedagogic_groups AS A "
            + "INNER JOIN j_pupils_tutors_projects AS B "
            + "ON A.pedagogic_groupID = B.group_objectID "
            + "WHERE B.learning_project_pupilID=@learning_project_pupilID";
        #endregion

        #region INSERT/DELETE relation

        /// <summary>
        /// The above SQL query is an INSERT statement. It is used to add new data entries to an existing table,
        /// but only at the locations specified by the columns.
        /// </summary>
        private const string ATTACH_LEARNINGPROJECT
            = "INSERT INTO j_pupils_tutors_projects"
            + "(learning_project_pupilID, teaching_project_tutorID, group_objectID) "
            + "VALUES "
            + "(@learning_project_pupilID, @teaching_project_tutorID, @group_objectID)";

        /// <summary>
        /// The above SQL query is a DELETE statement. It deletes one or more data rows from a database table.
        /// </summary>
        private const string DETACH_LEARNINGPROJECT
            = "DELETE "
            + "FROM j_pupils_tutors_projects "
            + "WHERE "
            + "learning_project_pupilID = @learning_project_pupilID AND "
            + "group_objectID = @group_objectID";

        /// <summary>
        /// The above SQL query is a SELECT statement. SELECT statements are one of the ways SQL retrieves data from a database.
        /// The SELECT statement is the most widely used SQL query to retrieve data from a relational database.
        /// </summary>
        private const string SELECT_EXIST
            = "SELECT learning_project_pupilID "
            + "FROM j_pupils_tutors_projects "
            + "WHERE "
            + "learning_project_pupilID = @learning_project_pupilID AND "
            + "group_objectID = @group_objectID";

        #endregion
        #endregion

        #region Inner functions

        #region select query functions
        /// <summary>
        /// This function returns the SelectCheckPedagogicGroup SQL query.
        /// </summary>
        /// <returns>The SELECT_CHECK_PEDAGOGIC_GROUP SQL query.</returns>
        private static string SelectCheckPedagogicGroupQuery()
        {
            return SELECT_CHECK_PEDAGOGIC_GROUP;
        }

        /// <summary>
        /// This function returns the SelectAll SQL query.
        /// </summary>
        /// <returns>The SELECT_ALL SQL query.</returns>
        private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        /// <summary>
        /// This function returns the Select SQL query.
        /// </summary>
        /// <returns>The SELECT SQL query.</returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// This function returns the Update SQL query.
        /// </summary>
        /// <returns>The UPDATE SQL query.</returns>
        private static string UpdateQuery()
        {
            return UPDATE;
        }

        /// <summary>
        /// This function returns the Delete SQL query.
        /// </summary>
        /// <returns>The DELETE SQL query.</returns>
        private static string DeleteQuery()
        {
            return DELETE;
        }

        /// <summary>
        /// This function returns the SelectFromLearningProjectQuery SQL query.
        /// </summary>
        /// <returns>The SELECT_FROM_LEARNINGPROJECT SQL query.</returns>
        private static string SelectFromLearningProjectQuery()
        {
            return SELECT_FROM_LEARNINGPROJECT;
        }
        #endregion

        #region insert query functions
        /// <summary>
        /// This function returns the Insert SQL query.
        /// </summary>
        /// <returns>The INSERT SQL query.</returns>
        private static string InsertQuery()
        {
            return INSERT;
        }

        /// <summary>
        /// This function returns the SelectAllByHostId SQL query.
        /// </summary>
        /// <returns>The SELECT_ALL_BY_HOSTID SQL query.</returns>
        private static string SelectAllByHostIdQuery()
        {
            return SELECT_ALL_BY_HOSTID;
        }
        #endregion

        #region receiptDocument query functions
        /// <summary>
        /// This function returns the CountLearningProjectsQuery SQL query.
        /// </summary>
        /// <returns>The COUNT_LEARNING_PROJECTS SQL query.</returns>
        private static string CountLearningProjectsQuery()
        {
            return COUNT_LEARNING_PROJECTS;
        }

        /// <summary>
        /// This function returns the SelectExistAttachementQuery SQL query.
        /// </summary>
        /// <returns>The SELECT_EXIST SQL query.</returns>
        private static string SelectExistAttachmentQuery()
        {
            return SELECT_EXIST;
        }

        /// <summary>
        /// This function returns the AttachLearningProjectQuery SQL query.
        /// </summary>
        /// <returns>The ATTACH_LEARNINGPROJECT SQL query.</returns>
        private static string AttachLearningProjectQuery()
        {
            return ATTACH_LEARNINGPROJECT;
        }

        /// <summary>
        /// This function returns the DetachLearningProjectQuery SQL query.
        /// </summary>
        /// <returns>The DETACH_LEARNINGPROJECT SQL query.</returns>
        private static string DetachLearningProjectQuery()
        {
            return DETACH_LEARNINGPROJECT;
        }
        #endregion
        #endregion


        #region LoadById

        /// <summary>
        /// The LoadById function which allows to load a Pedagogic Group in the database using its unique ID.
        /// </summary>
        /// <param name="groupId">The group ID.</param>
        /// <returns>The Group object.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">Thrown when no  group have been found with this ID.</exception>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        PedagogicGroup IDaDataReader<PedagogicGroup>.LoadById(SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.LoadById");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, SelectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, groupId.ToString()));

                    DataRow dr = ExecuteDataRow(cmd);

                    LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    if (dr != null)
                        return ExecuteMapping(dr);

                    // A missing row is reported as DataAccessRecordNotFoundException. It is
                    // rethrown as is and not wrapped by the general clause.
                    throw new DataAccessRecordNotFoundException("Unable to get data for this PedagogicGroupID.");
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while retreiving a Pedagogic Group", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.LoadById");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #region SelectAll

        /// <summary>
        /// This function recovers all the PedagogicGroup in the database.
        /// </summary>
        /// <returns>A collection of PedagogicGroup</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        Collection<PedagogicGroup> IDaDataReader<PedagogicGroup>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.SelectAll");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(conn, SelectAllQuery()))
                {
                    LogDAFactory.Current.Debug("Executing the SelectAllQuery.");
                    DataView dv = ExecuteDataView(cmd);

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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while retreiving a list of PedagogicGroup", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.SelectAll");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #region IDaDataAccess<T> Members

        #region Add

        /// <summary>
        /// Not implemented function.
        /// </summary>
        void IDaDataAccess<PedagogicGroup>.Add(PedagogicGroup group)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Not implemented function.
        /// </summary>
        void IDaDataAccess<PedagogicGroup>.Add(Collection<PedagogicGroup> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region Change

        /// <summary>
        /// The Change function which allows to change a Pedagogic Group in the database.
        /// </summary>
        /// <param name="group">the Pedagogic Group object which contains the values to be changed.</param>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        void IDaDataAccess<PedagogicGroup>.Change(PedagogicGroup group)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.Change");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, UpdateQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, group.Id.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("name", DbType.String, group.Name));
                    cmd.Parameters.Add(BuildSqlParameter("description", DbType.String, group.Description));
                    cmd.Parameters.Add(BuildSqlParameter("comment", DbType.String, group.Comment));
                    // test_number is always written as 0 here, so any value already stored in that
                    // column is overwritten.
                    cmd.Parameters.Add(BuildSqlParameter("test_number", DbType.Int64, 0));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, group.DisciplineId.ToString()));
                    // The Active flag is stored as the integer 1 or 0, and the active column is
                    // always included in the UPDATE.
                    if (group.Active)
                    {
                        cmd.Parameters.Add(BuildSqlParameter("active", DbType.Int16, 1));
                    }
                    else
                    {
                        cmd.Parameters.Add(BuildSqlParameter("active", DbType.Int16, 0));
                    }

                    LogDAFactory.Current.Debug("Executing the UpdateQuery");
                    base.ExecuteNonQuery(cmd);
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while updating a PedagogicGroup", exc);
            }
            finally
            {
                this.CloseDBConnection(conn);
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.Change");
            }
        }
        #endregion

        #region Delete

        /// <summary>
        /// The Delete function which allows to delete a Pedagogic Group in the database using the Pedagogic Group ID.
        /// </summary>
        /// <param name="groupId">The Group identifier.</param>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        void IDaDataAccess<PedagogicGroup>.Delete(SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.Delete");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, groupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the DeleteQuery");
                    int count = base.ExecuteNonQuery(cmd);
                    // A count of zero means no row had this id. That case is reported through this
                    // same exception, not through DataAccessRecordNotFoundException.
                    if (count != 1) // we should delete only one row
                    {
                        throw new DataAccessException("Impossible to delete a PedagogicGroup object");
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while deleting the PedagogicGroup object", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.Delete");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #endregion

        #region IDaPedagogic Members

        /// <summary>
        /// Check if the corresponding group is a Pedagogic Group.
        /// </summary>
        /// <param name="pedagogicGroupId">The PedagogicGroup ID.</param>
        /// <returns>Return true if the group is a Pedagogic Group, else false</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        bool IDaPedagogicGroup.GroupIsACorrectPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaPedagogicGroup.GroupIsACorrectPedagogicGroup");
            bool isAPedagogicGroup = false;

            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                DataRow dr = null;
                using (DbCommand cmd = DefineQuery(conn, SelectCheckPedagogicGroupQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, pedagogicGroupId.ToString()));

                    LogDAFactory.Current.Debug("Get the groupId.");
                    // Any returned row means the id exists in t_pedagogic_groups. No row leaves
                    // the result false.
                    dr = ExecuteDataRow(cmd);

                    if (dr != null)
                    {
                        isAPedagogicGroup = true;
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while trying to find the PedagogicGroupId", exc);
            }
            finally
            {
                this.CloseDBConnection(conn);
                LogDAFactory.Current.Debug("Ending IDaPedagogicGroup.GroupIsACorrectPedagogicGroup");
            }

            return isAPedagogicGroup;
        }

        #region Add

        /// <summary>
        /// The Add function which allows to add a Group in the database.
        /// </summary>
        /// <param name="group">the Pedagogic Group object to be added</param>
        /// <param name="hostId">The Host ID.</param>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        void IDaPedagogicGroup.Add(PedagogicGroup group, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.Add");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, InsertQuery()))
                {
                    // The new GUID is written into the caller's object before the INSERT runs. If
                    // the insert fails, the caller still holds an Id that was never stored. The
                    // INSERT text always sets active to 1, whatever group.Active says.
                    group.Id = new SelvivikId(Guid.NewGuid().ToString());
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, group.Id.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("name", DbType.String, group.Name));
                    cmd.Parameters.Add(BuildSqlParameter("description", DbType.String, group.Description));
                    cmd.Parameters.Add(BuildSqlParameter("comment", DbType.String, group.Comment));
                    cmd.Parameters.Add(BuildSqlParameter("test_number", DbType.Int64, 0));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, group.DisciplineId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("default_pedagogic_group", DbType.Int16, 0));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    int count = base.ExecuteNonQuery(cmd);
                    // Any affected-row count other than one is treated as failure and is raised as
                    // a DataAccessException. The catch clause below rethrows it unchanged.
                    if (count != 1) // we should insert only one row
                    {
                        throw new DataAccessException("Impossible to add a PedagogicGroup");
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while adding a PedagogicGroup", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.Add");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #region GetPedagogicGroupFromLearningProject
        /// <summary>
        /// This function returns a PedagogicGroup corresponding to a selected learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project ID.</param>
        /// <returns>The PedagogicGroup object.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">Thrown when no group have been found with this learning project ID.</exception>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        PedagogicGroup IDaPedagogicGroup.GetPedagogicGroupFromLearningProject(SelvivikId learningProjectId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.GetPedagogicGroupFromLearningProject");
            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, SelectFromLearningProjectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

                    DataRow dr = ExecuteDataRow(cmd);

                    LogDAFactory.Current.Debug("Executing the SelectFromLearningProjectQuery.");
                    if (dr != null)
                        return ExecuteMapping(dr);
                }

                // This is reached only when no group row is joined to the learning project.
                throw new DataAccessRecordNotFoundException("Unable to get data for this LearningProjectID.");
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while retreiving a pedagogic group", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.GetPedagogicGroupFromLearningProject");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #region GetGroupOfPupilsByHostId
        /// <summary>
        /// Retrieve all the PedagogicGroup linking to an Host.
        /// </summary>
        /// <param name="hostId">The Host ID.</param>
        /// <returns>The collection of corresponding PedagogicGroup.</returns>
        /// <exception cref="DataAccessRecordNotFoundException">Thrown when no host have been found with this ID.</exception>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        Collection<PedagogicGroup> IDaPedagogicGroup.SelectAllByHostId(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.SelectAllByHostId");
            // The host check runs before the try block and on its own connection. Exceptions
            // thrown here, including the not-found one, reach the caller without the wrapping that
            // the catch clauses below apply.
            IDaHost daHost = DaHostFactory.CreateFactory();
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            }

            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(conn, SelectAllByHostIdQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectAllByHostIdQuery.");
                    DataView dv = ExecuteDataView(cmd);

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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while retreiving a list of PedagogicGroup", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.SelectAllByHostId");
                this.CloseDBConnection(conn);
            }
        }
        #endregion

        #region CountLearningProjectsInPedagogicGroup

        /// <summary>
        /// This function returns the number of learning projects present in a selected pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group ID.</param>
        /// <returns>The number of learning projects.</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        int IDaPedagogicGroup.CountLearningProjectsInPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            // The existence check runs through a separate default instance, so it uses its own
            // connection and not a transaction this instance may hold. The count then runs only
            // once the group has been confirmed.
            IDaPedagogicGroup daPedagogicGroup = new DaPedagogicGroup();
            if (!daPedagogicGroup.GroupIsACorrectPedagogicGroup(pedagogicGroupId))
            {
                throw new DataAccessException("The selected group is not a pedagogic group.");
            }

            daPedagogicGroup = null;
            return CountLearningProjects(pedagogicGroupId);
        }
        #endregion

        #region CountLearningProjectsInClassroom

        /// <summary>
        /// This function returns the number of learning projects present in a selected classroom.
        /// </summary>
        /// <param name="classroomId">The classroom ID.</param>
        /// <returns>The number of learning projects.</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        int IDaPedagogicGroup.CountLearningProjectsInClassroom(SelvivikId classroomId)
        {
            // Only a group recognised as a classroom is counted. Any other id fails before the
            // database count is run.
            if (!DaPupilGroupParametersFactory.CreateFactory().GroupIsAClassroom(classroomId))
            {
                throw new DataAccessException("The selected group is not a classroom.");
            }
            return CountLearningProjects(classroomId);
        }
        #endregion

        #region AttachLearningProject

        /// <summary>
        /// This function links a learning project to a pedagogic group.
        /// </summary>
        /// <param name="learningProjectId">The learning project ID.</param>
        /// <param name="pedagogicGroupId">The pedagogic group ID.</param>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        void IDaPedagogicGroup.AttachLearningProject(SelvivikId learningProjectId, SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.AttachLearningProject");
            DbConnection conn = null;

            try
            {
                // The existence check and the insert below each open their own connection. A link
                // that already exists is rejected before the insert is attempted.
                if (LearningProjectAttachedToPedagogicGroup(learningProjectId, pedagogicGroupId))
                {
                    throw new DataAccessException("This LearningProject is already linked to this pedagogic Group.");
                }

                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, AttachLearningProjectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, pedagogicGroupId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("teaching_project_tutorID", DbType.String, string.Empty));

                    LogDAFactory.Current.Debug("Executing the AttachLearningProjectQuery");
                    base.ExecuteNonQuery(cmd);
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while attaching a LearningProject to an pedagogic Group", exc);
            }
            finally
            {
                this.CloseDBConnection(conn);
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.AttachLearningProject");
            }
        }
        #endregion

        #region DetachLearningProject

        /// <summary>
        /// This function deletes the link between a learning project to a pedagogic group.
        /// </summary>
        /// <param name="learningProjectId">The learning project ID.</param>
        /// <param name="pedagogicGroupId">The pedagogic group ID.</param>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        void IDaPedagogicGroup.DetachLearningProject(SelvivikId learningProjectId, SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.DetachLearningProject");
            DbConnection conn = null;

            try
            {
                // Detaching a link that does not exist is rejected before any DELETE is sent.
                if (!LearningProjectAttachedToPedagogicGroup(learningProjectId, pedagogicGroupId))
                {
                    throw new DataAccessException("Cannot detach this LearningProject to the pedagogic group. He's not linked.");
                }

                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, DetachLearningProjectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, pedagogicGroupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the DetachLearningProjectQuery");
                    int count = base.ExecuteNonQuery(cmd);

                    // The DELETE matches on both ids, so more than one row is affected only if the
                    // same pair was linked more than once. Any count other than one is raised as a
                    // failure.
                    if (count != 1) // we should detach only one row
                    {
                        throw new DataAccessException(String.Format(CultureInfo.InvariantCulture, "Could not detach the LearningProject {0} from the pedagogic group {1}", learningProjectId.ToString(), pedagogicGroupId.ToString()));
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while detaching a LearningProject from an pedagogic Group", exc);
            }
            finally
            {
                this.CloseDBConnection(conn);
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.DetachLearningProject");
            }
        }
        #endregion

        #region PedagogicGroupExists
        /// <summary>
        /// This function checks if the selected pedagogic group exists in the database.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group ID.</param>
        /// <returns>True if exists else false.</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        bool IDaPedagogicGroup.PedagogicGroupExists(SelvivikId pedagogicGroupId)
        {
            bool result = false;
            LogDAFactory.Current.Debug("Entering method PedagogicGroupExists");
            DbConnection dbCon = null;
            try
            {
                dbCon = SelectAndOpenConnection();

                // Existence is tested with the full group SELECT. A returned row means true, and
                // no row means false.
                using (DbCommand cmd = DefineQuery(dbCon, SelectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the test query of existence");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                        result = true;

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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while testing the existence of a PedagogicGroup.", exc);
            }
            finally
            {
                this.CloseDBConnection(dbCon);
                LogDAFactory.Current.Debug("Ending method PedagogicGroupExists");
            }

            return result;
        }
        #endregion

        #endregion

        #region DaPedagogicGroup: private functions

        #region CountLearningProjects
        /// <summary>
        /// This function returns the number of learning projects present in a selected group.
        /// </summary>
        /// <param name="groupId">The group ID.</param>
        /// <returns>The number of learning projects.</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        private int CountLearningProjects(SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering DaPedagogicGroup.CountLearningProjects");

            // ExecuteScalar overwrites this placeholder before it is returned. If the query fails,
            // the exception leaves the method and the placeholder is never returned.
            int count = int.MinValue;

            DbConnection conn = null;

            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, CountLearningProjectsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));

                    LogDAFactory.Current.Debug("Calculating number of learning projects for the selected group_objectID");

                    // The count is taken from the junction table by group_objectID. A group with
                    // no linked projects gives 0.
                    count = ExecuteScalar(cmd);
                }
                return count;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new DataAccessException("Error while counting Learning Projects for a selected group.", exc);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaPedagogicGroup.CountLearningProjects");
                this.CloseDBConnection(conn);
            }

        }
        #endregion

        #region LearningProjectAttachedToPedagogicGroup
        /// <summary>
        /// This function checks if there is a link between a learning project and a pedagogic group.
        /// </summary>
        /// <param name="learningProjectId">The learning project ID.</param>
        /// <param name="pedagogicGroupId">The pedagogic group ID.</param>
        /// <returns>True if the link exists else false</returns>
        /// <exception cref="DataAccessConnectionException">Thrown when an error happens during the connection to the database.</exception>
        /// <exception cref="DataAccessException">Thrown when an error happens in this function which cannot be identified or classified.</exception>
        private bool LearningProjectAttachedToPedagogicGroup(SelvivikId learningProjectId, SelvivikId pedagogicGroupId)
        {
            // The value starts as true and becomes false only when the query returns no row. Any
            // error is thrown rather than returned as false.
            bool isAttached = true;
            LogDAFactory.Current.Debug("Entering private method LearningProjectAttachedToPedagogicGroup");
            DbConnection dbCon = null;

            try
            {
                dbCon = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(dbCon, SelectExistAttachmentQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("group_objectID", DbType.String, pedagogicGroupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the test query of attachment");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr == null)
                        isAttached = false;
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
            catch (Exception exc)
            {
                throw new DataAccessException("Error while testing the link between an pedagogic group and a LearningProject.", exc);
            }
            finally
            {
                this.CloseDBConnection(dbCon);
                LogDAFactory.Current.Debug("Ending private method LearningProjectAttachedToPedagogicGroup");
            }
            return isAttached;
        }
        #endregion

        #region ExecuteMapping
        /// <summary>
        /// This function allows to fill an PedagogicGroup object with the values of a DataRow.
        /// </summary>
        /// <param name="dr">The row containing PedagogicGroup values.</param>
        /// <returns>The corresponding PedagogicGroup.</returns>
        /// <exception cref="DataAccessException">If a field of the row doesn't exist or the value cannot be convert.</exception>
        private static PedagogicGroup ExecuteMapping(DataRow dr)
        {
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

                PedagogicGroup pedagogicGroup = null;

                try
                {
                    // A DBNull column turns into an empty string through ToString, so a null name,
                    // description or comment reaches the business object as "" rather than null.
                    // Any other failure while building the object, such as a missing column, is
                    // wrapped in a DataAccessException.
                    pedagogicGroup = new PedagogicGroup(
                                         new SelvivikId(dr["pedagogic_groupID"].ToString()),
                                         DaTool.TrueOrFalse(dr["active"].ToString()),
                                         new SelvivikId(dr["disciplineID"].ToString()),
                                         dr["name"].ToString(),
                                         dr["description"].ToString(),
                                         dr["comment"].ToString());
                }
                catch (Exception exc)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", exc);
                }

                LogDAFactory.Current.Debug("Exiting ExecuteMapping for a DataRow");
                return pedagogicGroup;
            }

            return null;
        }
        #endregion

        #region ExecuteMapping Collection<PedagogicGroup>
        /// <summary>
        /// This function allows to fill a collection of PedagogicGroup with the values of a DataView.
        /// </summary>
        /// <param name="dv">The view containing the list of PedagogicGroup values.</param>
        /// <returns>The corresponding collection of PedagogicGroup.</returns>
        /// <exception cref="DataAccessException">If a field of the view doesn't exist.</exception>
        private static Collection<PedagogicGroup> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            Collection<PedagogicGroup> collectionPedagogicGroup = new Collection<PedagogicGroup>();

            try
            {
                // A null view or table gives an empty collection, not an exception.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // This walks dv.Table.Rows, the rows of the underlying table, not the rows of
                    // the view. Any RowFilter or Sort set on the view is therefore ignored, and
                    // the result keeps the table's order.
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        collectionPedagogicGroup.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            LogDAFactory.Current.Debug("Exiting ExecuteMapping for a DataView");
            return collectionPedagogicGroup;
        }
        #endregion

        #endregion

        #region DaPedagogicGroup: constructors

        /// <summary>
        /// Initializes a new instance of the class DaPedagogicGroup.
        /// </summary>
        /// <param name="needTransaction">If needTransaction is TRUE, it's possible after the object DAL constructor to
        /// access to the methods BeginTransaction, CommitTransaction and RollbackTransaction. Otherwise, trying to
        /// access these methods will throw an previously explained DataAccessTransactionException exception.</param>
        public DaPedagogicGroup(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class DaPedagogicGroup.
        /// The reusable transaction I send grants that system will reuse this transaction
        /// instead of creating another one.
        /// </summary>
        /// <param name="reusableTransaction">The transaction that other DALs multiplexed data their access data layer.</param>
        public DaPedagogicGroup(System.Data.Common.DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class DaPedagogicGroup.
        /// </summary>
        public DaPedagogicGroup()
            : base()
        {
        }
        #endregion
    }
}
