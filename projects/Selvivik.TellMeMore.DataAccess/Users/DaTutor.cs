/*
 * Reads and writes tutor records for the data access layer: a tutor is a row in j_users_actors
 * with actor type Tutor, plus one row of permission flags in t_parameters_tutors, tied to a host
 * through j_users_actors_objects. Each operation opens a connection from the DaTool base, runs one
 * parameterised command, maps result rows to Tutor objects and closes the connection in a finally
 * block. Actor rows, host links and the active flag are written through a DaUserAccount. That
 * DaUserAccount is built on the current transaction when there is one, so Add, Change and Delete
 * combine its calls with the parameter-row command. Unexpected exceptions are wrapped in
 * DataAccessException, while the layer's own exception types pass through unchanged.
 */
#region Namespaces

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Class to manage a tutor
    /// </summary>
    internal sealed class DaTutor : DaTool, IDaTutor
    {
        #region Private constant strings

        /// <summary>
        /// Insert query
        /// </summary>
        private const string INSERT =
            "INSERT INTO t_parameters_tutors(parameterID, user_actorID, enable_all_pupil_account, " +
                "enable_burn_licences, description, enable_additional_tasks, enable_content_and_printing, " +
                "enable_pupil_tracking, enable_service_tracking, enable_system_event, enable_legal_infos, " +
                "enable_help_tools, tutor_creation_simple_listID) " +
                "VALUES (@parameterID, @user_actorID, " +
                "@enable_all_pupil_account, @enable_burn_licences, @description, @enable_additional_tasks, " +
                "@enable_content_and_printing, @enable_pupil_tracking, @enable_service_tracking, " +
                "@enable_system_event, @enable_legal_infos, @enable_help_tools, @tutor_creation_simple_listID)";

        /// <summary>
        /// Query to add the link between the user actor and the host
        /// </summary>
        private const string INSERT_TO_HOST =
            "INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) " +
            "VALUES (@user_actor_objectID, @user_actorID, @objectID, 0)";

        /// <summary>
        /// Delete the tutor parameters
        /// </summary>
        private const string DELETE = "DELETE FROM t_parameters_tutors WHERE user_actorID = @user_actorID";

        /// <summary>
        /// The update query
        /// </summary>
        private const string UPDATE =
            "UPDATE t_parameters_tutors " +
            "SET enable_all_pupil_account = @enable_all_pupil_account, enable_burn_licences = @enable_burn_licences, " +
                "description = @description, enable_additional_tasks = @enable_additional_tasks, " +
                "enable_content_and_printing = @enable_content_and_printing, enable_pupil_tracking = @enable_pupil_tracking, " +
                "enable_service_tracking = @enable_service_tracking, enable_system_event = @enable_system_event, " +
                "enable_legal_infos = @enable_legal_infos, enable_help_tools = @enable_help_tools, " +
                "tutor_creation_simple_listID = @tutor_creation_simple_listID " +
            "WHERE user_actorID = @user_actorID";

        /// <summary>
        /// The select query
        /// </summary>
        private const string SELECT = 
            "SELECT T.*, A.active_user " +
                "FROM t_parameters_tutors AS T, j_users_actors AS A " +
                "WHERE A.user_actorID = T.user_actorID AND A.user_actorID = @user_actorID";

        /// <summary>
        /// The query to count the number of pupils for a tutor
        /// </summary>
        private const string COUNT_PUPILS = 
            "SELECT COUNT(*) As Nb FROM (SELECT JLPP.user_actorID "
            + "FROM j_learning_projects_pupils AS JLPP "
            + "INNER JOIN j_pupils_tutors_projects AS JPTP "
            + "ON JPTP.learning_project_pupilID = JLPP.learning_project_pupilID "
            + "INNER JOIN j_teaching_projects_tutors AS JTPT "
            + "ON JTPT.teaching_project_tutorID = JPTP.teaching_project_tutorID AND JTPT.user_actorID = @tutorID "
            + "GROUP BY JLPP.user_actorID) AS P";

        /// <summary>
        /// The select all tutors of a host query
        /// </summary>
        private const string SELECT_ALL_BY_HOST =
            "SELECT T.*, A.active_user " +
            "FROM t_parameters_tutors AS T " +
            "INNER JOIN j_users_actors AS A " +
            "ON A.actorID = 'Tutor' AND A.user_actorID = T.user_actorID " +
            "INNER JOIN j_users_actors_objects AS O " +
            "ON O.user_actorID = A.user_actorID AND O.objectID = @hostID";

        /// <summary>
        /// Checks only j_users_actors for an actor of type Tutor, so an id counts as a tutor even
        /// when it has no t_parameters_tutors row; SELECT and SELECT_ALL_BY_HOST, by joining that
        /// table, also require the parameter row.
        /// </summary>
        private const string SELECT_EXIST = "SELECT * FROM j_users_actors WHERE actorID = 'Tutor' AND user_actorID = @user_actorID";

        #endregion

        #region Private file methods

        /// <summary>
        /// Each of these accessors returns its constant unchanged; the methods below build their
        /// commands through them.
        /// </summary>
        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string UpdateQuery()
        {
            return UPDATE;
        }

        private static string DeleteQuery()
        {
            return DELETE;
        }

        private static string InsertQuery()
        {
            return INSERT;
        }

        private static string CountPupilsQuery()
        {
            return COUNT_PUPILS;
        }

        private static string SelectAllByHostQuery()
        {
            return SELECT_ALL_BY_HOST;
        }

        private static string SelectExistQuery()
        {
            return SELECT_EXIST;
        }

        /// <summary>
        /// Loads one tutor by its actor id, joining the parameter row with the actor row that holds
        /// the active flag; a missing row in either table gives DataAccessRecordNotFoundException
        /// rather than null.
        /// </summary>
        Tutor IDaDataReader<Tutor>.LoadById(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Starting method IDataReader.LoadById");
            DbConnection dbConn = null;

            try
            {
				dbConn = SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(dbConn, SelectQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));

					LogDAFactory.Current.Debug("Db query to find the tutor");
					// A null row is the not-found case handled below; any returned row is mapped
					// into a Tutor.
					DataRow dr = ExecuteDataRow(dbCmd);

					if (dr != null)
					{
						return ExecuteMapping(dr);
					}
					// Thrown inside the try, this is caught by the first catch below and rethrown,
					// so it reaches the caller unwrapped.
					throw new DataAccessRecordNotFoundException("Unable to get data for this tutorID : " + tutorId);
				}
            }
            catch (DataAccessRecordNotFoundException)
            {
                // The layer's own exception types are rethrown as they are so callers keep the
                // original type; only other exceptions reach the last catch and are wrapped with
                // the cause attached.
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
                throw new DataAccessException("Error while retreiving a single tutor", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending method IDataReader.LoadById");
                // Runs on every exit, including the return and every throw, so the connection
                // opened above is released whichever way the method ends.
                CloseDBConnection(dbConn);
            }
        }

        Collection<Tutor> IDaDataReader<Tutor>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Tutor>.Add(Tutor tutor)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<Tutor>.Add(Collection<Tutor> tutors)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Updates the parameter row of an existing tutor, then the active flag, which lives in
        /// j_users_actors and so is written through DaUserAccount.
        /// </summary>
        void IDaDataAccess<Tutor>.Change(Tutor tutor)
        {
            LogDAFactory.Current.Debug("Entering in IDataAccess.Change");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();

                using (DbCommand dbCmd = DefineQuery(dbConn, UpdateQuery()))
                {
                    // TrueOrFalse from the base class turns each bool flag into the Int16 value
                    // the column takes.
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_all_pupil_account", DbType.Int16, TrueOrFalse(tutor.AccessAllPupilAccounts)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_burn_licences", DbType.Int16, TrueOrFalse(tutor.CanBurnLicenses)));
                    dbCmd.Parameters.Add(BuildSqlParameter("description", DbType.String, tutor.Description));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_additional_tasks", DbType.Int16, TrueOrFalse(tutor.EnableAdditionalTasksAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_content_and_printing", DbType.Int16, TrueOrFalse(tutor.EnableContentAndPrintingParameters)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_pupil_tracking", DbType.Int16, TrueOrFalse(tutor.EnablePupilTrackingAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_service_tracking", DbType.Int16, TrueOrFalse(tutor.EnableServiceTrackingAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_system_event", DbType.Int16, TrueOrFalse(tutor.EnableSystemEventsAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutor.Id.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_legal_infos", DbType.Int16, TrueOrFalse(tutor.ShowLegalInformation)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_help_tools", DbType.Int16, TrueOrFalse(tutor.ShowHelpTools)));
				    // The enum is stored by its name, which is what ExecuteMapping parses back
				    // with Enum.Parse.
				    dbCmd.Parameters.Add(BuildSqlParameter("tutor_creation_simple_listID", DbType.String, tutor.TutorCreationMode.ToString()));

                    LogDAFactory.Current.Debug("Executing SQL query updating the Tutor");
                    int nbRow = ExecuteNonQuery(dbCmd);
                    // Exactly one row must change: an id without a t_parameters_tutors row gives
                    // zero and fails here, before the active flag is touched.
                    if (nbRow != 1)
                    {
                        throw new DataAccessException("Unable to update a tutor");
                    }
                }
                
                IDaUserAccount userAccount = null;
                // Handing DaUserAccount the current transaction makes its write part of the same
                // transaction as the update above; without one it works on its own.
                if (CurrentTransaction != null)
                {
                    userAccount = new DaUserAccount(CurrentTransaction);
                }
                else
                {
                    userAccount = new DaUserAccount();
                }

                // Active is saved separately because the select queries read it from
                // j_users_actors.active_user, not from the parameter table.
                userAccount.ChangeActorStatus(tutor.Id, tutor.Active);
				userAccount = null;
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
                throw new DataAccessException("Error while updating a tutor", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDataAccess.Change");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Removes a tutor in three steps: its parameter row, then its actor-object links, then the
        /// actor itself.
        /// </summary>
        void IDaDataAccess<Tutor>.Delete(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering method IDaDataAccess.Delete");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();

                using (DbCommand dbCmd = DefineQuery(dbConn, DeleteQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));

                    LogDAFactory.Current.Debug("Deleting the Tutor parameters");
                    int nbRows = ExecuteNonQuery(dbCmd);
                    // A tutor without a parameter row fails here, before any link or actor is
                    // removed.
                    if (nbRows != 1)
                    {
                        throw new DataAccessException("Unable to delete the tutor parameters.");
                    }
                }
                
                IDaUserAccount userAccount = null;
                if (CurrentTransaction != null)
                {
                    userAccount = new DaUserAccount(CurrentTransaction);
                }
                else
                {
                    userAccount = new DaUserAccount();
                }
                // Links between the actor and its objects are removed before the actor they point
                // to.
                userAccount.DeleteActorObject(tutorId);
				// The user id is looked up from the actor while it still exists, because
				// DeleteActor below is keyed by that user id and the actor type.
				var userId = userAccount.GetUserIdFromActor(tutorId, ActorType.Tutor);
				userAccount.DeleteActor(userId, ActorType.Tutor);
				userAccount = null;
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
                throw new DataAccessException("Error while deleting the tutor", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting method IDaDataAccess.Delete");
                CloseDBConnection(dbConn);
            }
        }
        
        /// <summary>
        /// Creates the actor for userId, links it to hostId and makes that host its default, then
        /// inserts the parameter row for the new actor. tutor.Id is overwritten with the id
        /// returned by InsertActor, so the caller's object carries the new id afterwards and any id
        /// it held before is ignored.
        /// </summary>
        void IDaTutor.Add(Tutor tutor, SelvivikId userId, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaTutor.Add");
            DbConnection dbConn = null;
            try
            {
				// The connection is opened first but is only used by the insert command, after the
				// DaUserAccount calls.
				dbConn = SelectAndOpenConnection();
				IDaUserAccount userAccount = null;
				if (CurrentTransaction != null)
				{
					userAccount = new DaUserAccount(CurrentTransaction);
				}
				else
				{
					userAccount = new DaUserAccount();
				}

				tutor.Id = userAccount.InsertActor(userId, ActorType.Tutor);
				userAccount.InsertActorObject(tutor.Id, hostId);
				// InsertActorObject writes the link, and SetDefaultObjectForActor then marks this
				// host as the actor's default object.
				userAccount.SetDefaultObjectForActor(tutor.Id, hostId);
				userAccount = null;

                using (DbCommand dbCmd = DefineQuery(dbConn, InsertQuery()))
                {
                    // The parameter row gets its own fresh GUID as key, distinct from the actor id
                    // stored in user_actorID.
                    dbCmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, Guid.NewGuid().ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutor.Id.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_all_pupil_account", DbType.Int16, TrueOrFalse(tutor.AccessAllPupilAccounts)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_burn_licences", DbType.Int16, TrueOrFalse(tutor.CanBurnLicenses)));
                    dbCmd.Parameters.Add(BuildSqlParameter("description", DbType.String, tutor.Description));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_additional_tasks", DbType.Int16, TrueOrFalse(tutor.EnableAdditionalTasksAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_content_and_printing", DbType.Int16, TrueOrFalse(tutor.EnableContentAndPrintingParameters)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_pupil_tracking", DbType.Int16, TrueOrFalse(tutor.EnablePupilTrackingAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_service_tracking", DbType.Int16, TrueOrFalse(tutor.EnableServiceTrackingAccess)));
                    dbCmd.Parameters.Add(BuildSqlParameter("enable_system_event", DbType.Int16, TrueOrFalse(tutor.EnableSystemEventsAccess)));
				    dbCmd.Parameters.Add(BuildSqlParameter("enable_legal_infos", DbType.Int16, TrueOrFalse(tutor.ShowLegalInformation)));
				    dbCmd.Parameters.Add(BuildSqlParameter("enable_help_tools", DbType.Int16, TrueOrFalse(tutor.ShowHelpTools)));
				    dbCmd.Parameters.Add(BuildSqlParameter("tutor_creation_simple_listID", DbType.String, tutor.TutorCreationMode.ToString()));

                    LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new tutor");
                    int rowsWrote = ExecuteNonQuery(dbCmd);
				    // Any count other than one row raises DataAccessException with the SQL text in
				    // its message; the actor and host link written above are not removed by this
				    // method.
				    if (rowsWrote != 1)
				    {
					    throw new DataAccessException("Error while adding parameters for a new tutor. Query failed : " + InsertQuery());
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
                throw new DataAccessException("Error while adding parameters for a new tutor.", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaTutor.Add");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Counts distinct pupils attached to any teaching project of the tutor, following
        /// j_teaching_projects_tutors to j_pupils_tutors_projects to j_learning_projects_pupils.
        /// Grouping by the pupil's actor id before counting means that a pupil reached through two
        /// projects of the same tutor, giving two joined rows, still counts once; a tutor with no
        /// pupils gives 0.
        /// </summary>
        int IDaTutor.CountPupils(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaTutor.CountPupils");
            // Int32.MinValue is only the starting value; the scalar result replaces it before the
            // return.
            int nbPupils = Int32.MinValue;
            DbConnection dbConn = null;

            try
            {
				dbConn = SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(dbConn, CountPupilsQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("tutorID", DbType.String, tutorId.ToString()));

					LogDAFactory.Current.Debug("Calculating number of pupils for the selected tutorId");
					// ExecuteScalar from the base yields the single Nb column of the single result
					// row.
					nbPupils = ExecuteScalar(dbCmd); 
				}
				
                return nbPupils;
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
                throw new DataAccessException("Error while counting Pupils for a selected Tutor.", e);
            }
            finally
            {
                CloseDBConnection(dbConn);
				LogDAFactory.Current.Debug("Ending DaTutor.CountPupils");
            }
        }

        /// <summary>
        /// Returns every tutor linked to hostId through j_users_actors_objects. The host is checked
        /// first, so an unknown host raises DataAccessRecordNotFoundException while a known host
        /// with no tutors gives an empty collection.
        /// </summary>
        Collection<Tutor> IDaTutor.SelectAllByHost(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaTutor.SelectAllByHost");
            // The host check uses a separate IDaHost from DaHostFactory and runs before the try
            // block, so its exceptions are not wrapped by the catches below.
            IDaHost daHost = DaHostFactory.CreateFactory();
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId);
            }
			
            DbConnection dbConn = null;
            try
            {
				dbConn = SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(dbConn, SelectAllByHostQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectAllByHostQuery");
					DataView dv = ExecuteDataView(dbCmd);
					// A row that cannot be mapped makes the whole call fail rather than being
					// skipped.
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while retreiving all Tutor of a host", e);
            }
            finally
            {
                CloseDBConnection(dbConn);
				LogDAFactory.Current.Debug("Ending DaTutor.SelectAllByHost");
            }
        }

        /// <summary>
        /// Returns true when any j_users_actors row of type Tutor has this id; see SELECT_EXIST for
        /// what this does not check.
        /// </summary>
        bool IDaTutor.TutorExists(SelvivikId tutorId)
        {
            bool exist = false;
            LogDAFactory.Current.Debug("Entering method TutorExists");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectExistQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));
                    LogDAFactory.Current.Debug("Executing the test query of existence");
                    // Only whether a row came back matters; its columns are not read.
                    DataRow dr = ExecuteDataRow(dbCmd);
                    if (dr != null)
                    {
                        exist = true;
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while testing the existence of a Tutor.", e);
            }
            finally
            {
                CloseDBConnection(dbConn);
                LogDAFactory.Current.Debug("Ending method TutorExists");
            }
            // Reached only when no exception was thrown, after finally has closed the connection.
            return exist;

        }

        #endregion

        #region Other Private Methods

        /// <summary>
        /// Execute the mapping between the database response and the Tutor
        /// </summary>
        /// <param name="dr">the database response as a DataRow</param>
        /// <returns>a tutor</returns>
        private static Tutor ExecuteMapping(DataRow dr)
        {
            // Builds a Tutor from one row of SELECT or SELECT_ALL_BY_HOST; a null row gives null.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            if (dr != null)
            {
                Tutor tutor = null;
                try
                {
                    // Every column is read through ToString, the flags are turned back into bools
                    // with TrueOrFalse, and the creation mode is parsed by name with Enum.Parse,
                    // which is why Add and Change store it with ToString. A missing column or a
                    // value Enum.Parse cannot match throws and is wrapped below.
                    tutor = new Tutor(new SelvivikId(dr["user_actorID"].ToString()), TrueOrFalse(dr["active_user"].ToString()), TrueOrFalse(dr["enable_service_tracking"].ToString()), TrueOrFalse(dr["enable_all_pupil_account"].ToString()), TrueOrFalse(dr["enable_burn_licences"].ToString()), dr["description"].ToString(), TrueOrFalse(dr["enable_legal_infos"].ToString()), TrueOrFalse(dr["enable_additional_tasks"].ToString()), TrueOrFalse(dr["enable_content_and_printing"].ToString()), TrueOrFalse(dr["enable_pupil_tracking"].ToString()), TrueOrFalse(dr["enable_system_event"].ToString()), TrueOrFalse(dr["enable_help_tools"].ToString()), (BusinessData.Administration.Types.TutorCreationMode)Enum.Parse(typeof(BusinessData.Administration.Types.TutorCreationMode), dr["tutor_creation_simple_listID"].ToString()));
                }
                catch (Exception e)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
                }
                
                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
                return tutor;
            }
            return null;
        }

        /// <summary>
        /// Execute the mapping between the database response and the Tutor
        /// </summary>
        /// <param name="dv">the database response as a DataView</param>
        /// <returns>a list of tutors</returns>
        private static Collection<Tutor> ExecuteMapping(DataView dv)
        {
            // Maps each row of the view's underlying table, so the result follows the table's row
            // order; a null view or table gives an empty collection.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<Tutor> tutors = new Collection<Tutor>();
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dataRow in dv.Table.Rows)
                    {
                        tutors.Add(ExecuteMapping(dataRow));
                    }
                }
            }
            catch (DataAccessException)
            {
                // Mapping failures already arrive as DataAccessException and are passed up
                // unchanged.
                throw;
            }
            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");
            return tutors;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Regular constructor. Creates a transaction if there's not one created.
        /// </summary>
        /// <param name="needTransaction">boolean that indicates whether or not we need to create a transaction</param>
        public DaTutor(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Constructor with a given reusable transaction to execute in.
        /// </summary>
        /// <param name="reusableTransaction">the reusable transaction</param>
        public DaTutor(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Default constructor. Does not create a transaction or lookup for an existing one.
        /// </summary>
        public DaTutor()
            : base()
        {
        }

        #endregion
    }
}
