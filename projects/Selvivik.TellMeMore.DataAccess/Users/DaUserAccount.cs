/*
 * Reads and writes user accounts in t_users, and the links between users, actor types and objects
 * in j_users_actors and j_users_actors_objects. Every operation is an explicit interface member
 * and follows one shape. It opens a connection with the inherited SelectAndOpenConnection, builds
 * a command from one of the SQL constants with DefineQuery, and adds named parameters with
 * BuildSqlParameter. It then runs one of the inherited Execute helpers and closes the connection
 * in a finally block. Rows from t_users become UserAccount objects through the two ExecuteMapping
 * overloads. The actor methods use GetActorIdFromUser, which returns null when no link exists, as
 * their existence test.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// Data Access to the UserAccount.
	/// </summary>
	internal sealed class DaUserAccount : DaTool, IDaUserAccount
	{
		#region SQLQueries
		
		// Queries
		private const string INSERT = "INSERT INTO t_users(userID, applicationID, user_name, user_password, first_name, last_name, creation_date, time_zoneID, languageID, email_address, phone_number, instant_messagingID, instant_messaging_applicationID, password_modified, connection_parameter_sent, registration_status) VALUES (@userID, @applicationID, @user_name, @user_password, @first_name, @last_name, @creation_date, @time_zoneID, @languageID, @email_address, @phone_number, @instant_messagingID, @instant_messaging_applicationID, @password_modified, @connection_parameter_sent, @registration_status)";
		/// <summary>
		/// Removes only the t_users row. Rows in j_users_actors and j_users_actors_objects that
		/// refer to the same user are not touched by this statement. Delete treats any affected-row
		/// count other than one as an error.
		/// </summary>
		private const string DELETE = "DELETE FROM t_users WHERE userID = @userID";		
		/// <summary>
		/// Rewrites every column except userID and applicationID. Change must therefore supply all
		/// fourteen values, not only the changed ones. A property left at its default on the
		/// UserAccount overwrites the stored value. The WHERE clause matches on userID alone, so
		/// the application setting plays no part in which row is updated.
		/// </summary>
		private const string UPDATE = "UPDATE t_users SET user_name=@user_name, user_password=@user_password, first_name=@first_name, last_name=@last_name, creation_date=@creation_date, time_zoneID=@time_zoneID, languageID=@languageID, email_address=@email_address, phone_number=@phone_number, instant_messagingID=@instant_messagingID, instant_messaging_applicationID=@instant_messaging_applicationID, password_modified=@password_modified, connection_parameter_sent=@connection_parameter_sent, registration_status = @registration_status WHERE userID=@userID";
        /// <summary>
        /// Changes languageID alone, so SaveUserInterfaceLanguage does not need to load and rewrite
        /// the whole account the way Change would.
        /// </summary>
        private const string UPDATE_INTERFACE_LANGUAGE = "UPDATE t_users SET languageID = @languageID WHERE userID = @userID";
        /// <summary>
        /// Newest accounts come first. SelectAll keeps this order because ExecuteMapping(DataView)
        /// walks the table rows in the order the query returned them. There is no applicationID
        /// filter, so accounts of every application are listed.
        /// </summary>
        private const string SELECT_ALL = "SELECT U.* FROM t_users U ORDER BY creation_date DESC";
		/// <summary>
		/// Shared by LoadById and UserAccountExists. It is keyed on userID only, so neither method
		/// restricts its result to the current application.
		/// </summary>
		private const string SELECT = "SELECT U.* FROM t_users U WHERE U.userID = @userID";
        /// <summary>
        /// Used only as a presence test. UserByTypeExists checks whether any row came back and
        /// never reads the selected userID value.
        /// </summary>
        private const string SELECT_BY_TYPE = "SELECT userID FROM j_users_actors WHERE userID = @userID AND actorID = @actorID";
        /// <summary>
        /// The user name is matched together with applicationID, so the same name can belong to
        /// different accounts under different applications. Every caller must add both parameters.
        /// </summary>
        private const string SELECT_BY_USERNAME = "SELECT U.* FROM t_users U WHERE U.user_name = @user_name AND U.applicationID = @applicationID";
        /// <summary>
        /// Returns the number of matching rows. UserNameExists turns that number into a bool by
        /// comparing it with zero.
        /// </summary>
        private const string COUNT_BY_USERNAME = "SELECT COUNT(*) FROM t_users WHERE user_name = @user_name AND applicationID = @applicationID";
		/// <summary>
		/// The password is compared in SQL against the parameter exactly as given. Neither this
		/// class's Add and Change nor GetUser transforms it, so the value passed to GetUser must be
		/// in the same form as the value that was stored.
		/// </summary>
		private const string SELECT_BY_NAME_PASSWORD = "SELECT U.* FROM t_users U WHERE U.user_name = @user_name AND U.user_password = @user_password AND U.applicationID = @applicationID";
        /// <summary>
        /// Matched within the current application. GetUser(string email) accepts the result only
        /// when exactly one row comes back.
        /// </summary>
        private const string SELECT_BY_EMAIL = "SELECT U.* FROM t_users U WHERE U.email_address = @email_address AND U.applicationID = @applicationID";
        /// <summary>
        /// Reverse lookup from a j_users_actors row id back to the owning user. The join to t_users
        /// means that a link whose user row is gone yields no row. The extra actorID filter means
        /// that a right id paired with the wrong actor type also yields no row.
        /// </summary>
        private const string SELECT_BY_ACTOR = "SELECT U.userID FROM t_users AS U, j_users_actors AS JUA WHERE U.userID = JUA.userID AND JUA.actorID = @actorID AND JUA.user_actorID = @user_actorID";
	    /// <summary>
	    /// Has the same filter as FIND_ACTOR and returns the same column. GetUserActorId runs it on
	    /// this instance's own connection.
	    /// </summary>
	    private const string SELECT_USER_ACTORID_BY_TYPE = "SELECT user_actorID FROM j_users_actors WHERE userID = @userID and actorID = @actorID";

        // Queries used for the functions Actor
        private const string INSERT_ACTOR = "INSERT INTO j_users_actors(user_actorID, userID, actorID, active_user) VALUES(@user_actorID, @userID, @actorID, DEFAULT)";
        /// <summary>
        /// The lookup behind GetActorIdFromUser. InsertActor, DeleteActor and AddUserInActor use it
        /// to decide whether a user already has a link for a given actor type.
        /// </summary>
        private const string FIND_ACTOR = "SELECT user_actorID FROM j_users_actors WHERE userID = @userID AND actorID = @ActorID";
        /// <summary>
        /// Matches on both user_actorID and userID, so a user_actorID that belongs to a different
        /// user deletes nothing.
        /// </summary>
        private const string DELETE_ACTOR = "DELETE FROM j_users_actors WHERE user_actorID = @user_actorID AND userID = @userID";
        /// <summary>
        /// active_user receives the Int16 value that ChangeActorStatus builds from its bool
        /// argument. Only the link row is changed; the user row is not.
        /// </summary>
        private const string UPDATE_STATUS_ACTOR = "UPDATE j_users_actors SET active_user = @active_user WHERE user_actorID = @user_actorID";
        /// <summary>
        /// Existence check for one object link. InsertActorObject uses it to skip duplicates, and
        /// SetDefaultObjectForActor uses it to ignore objects that are not attached.
        /// </summary>
        private const string FIND_ACTOR_OBJECT = "SELECT user_actorID FROM j_users_actors_objects WHERE user_actorID = @user_actorID AND objectID = @objectID";
        /// <summary>
        /// New object links always start with default_object set to 0. Only
        /// SET_DEFAULT_OBJECT_FOR_ACTOR ever sets the column to 1.
        /// </summary>
        private const string INSERT_ACTOR_OBJECT = "INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) VALUES (@user_actor_objectID, @user_actorID, @objectID, 0)";
        /// <summary>
        /// Removes every object link of one actor. DETACH_ACTOR_OBJECT below removes a single link
        /// by objectID instead.
        /// </summary>
        private const string DELETE_ACTOR_OBJECT = "DELETE FROM j_users_actors_objects WHERE user_actorID = @user_actorID";
        private const string DETACH_ACTOR_OBJECT = "DELETE FROM j_users_actors_objects WHERE user_actorID = @user_actorID AND objectID = @objectID";
        /// <summary>
        /// Runs before SET_DEFAULT_OBJECT_FOR_ACTOR. Together, the pair leaves at most one row per
        /// actor with default_object set to 1.
        /// </summary>
        private const string CLEAR_DEFAULT_OBJECT_FOR_ACTOR = "UPDATE j_users_actors_objects SET default_object = 0 WHERE default_object = 1 AND user_actorID = @user_actorID";
        /// <summary>
        /// Marks one attached object as the default. It changes nothing when the object is not
        /// linked to the actor, and the caller checks for that with an affected-row count of one.
        /// </summary>
        private const string SET_DEFAULT_OBJECT_FOR_ACTOR = "UPDATE j_users_actors_objects SET default_object = 1 WHERE user_actorID = @user_actorID AND objectID = @objectID";

        /// <summary>
        /// Joins the user's time_zoneID to p_time_zones and returns that zone's time_zone value. A
        /// user whose time_zoneID has no matching zone row produces no row at all.
        /// </summary>
        private const string SELECT_TIME_ZONE_DIFFERENTIAL = "SELECT time_zone FROM t_users U, p_time_zones TZ WHERE U.time_zoneID = TZ.time_zoneID AND U.userID = @userID";

		#endregion

        #region MethodsSqlQuery
        /// <summary>
        /// Each of these helpers only returns its constant. The error messages also call them, so
        /// the text of the failing SQL is carried inside the thrown DataAccessException.
        /// </summary>
        private string UpdateUserLanguageQuery() { return UPDATE_INTERFACE_LANGUAGE; }
        private static string SelectActorIdForUserIdQuery() { return SELECT_BY_ACTOR; }
        private static string InsertActorQuery() { return INSERT_ACTOR; }
        private static string FindActorQuery() { return FIND_ACTOR; }
        #endregion
        #region SqlQuery
        /// <summary>
        /// SelectAllQuery is used by SelectAll alone. SelectQuery is shared by LoadById and
        /// UserAccountExists.
        /// </summary>
        private static string SelectAllQuery() { return SELECT_ALL; }
		private static string SelectQuery() { return SELECT; }
		private static string UpdateQuery() { return UPDATE; }
		private static string DeleteQuery() { return DELETE; }
		private static string InsertQuery() { return INSERT; }
        private static string SelectByTypeQuery() { return SELECT_BY_TYPE; }
        private static string SelectUserActorIdByTypeQuery() { return SELECT_USER_ACTORID_BY_TYPE; }
        private static string SelectByUserName() { return SELECT_BY_USERNAME; }
        private static string CountByUserNameQuery() { return COUNT_BY_USERNAME; }        
        private static string SelectByNameAndPassword() { return SELECT_BY_NAME_PASSWORD; }
        private static string SelectByEmail() { return SELECT_BY_EMAIL; }
        private static string DeleteActorQuery() { return DELETE_ACTOR; }
        private static string UpdateStatusQuery() { return UPDATE_STATUS_ACTOR; }
        private static string FindActorObjectQuery() { return FIND_ACTOR_OBJECT; }
        private static string InsertActorObjectQuery() { return INSERT_ACTOR_OBJECT; }
        private static string DeleteActorObjectQuery() { return DELETE_ACTOR_OBJECT; }
        private static string DetachActorObjectQuery() { return DETACH_ACTOR_OBJECT; }
        private static string ClearDefaultObjectForActorQuery() { return CLEAR_DEFAULT_OBJECT_FOR_ACTOR; }
        private static string SetDefaultObjectForActorQuery() { return SET_DEFAULT_OBJECT_FOR_ACTOR; }
        #endregion
        /// <summary>
        /// Used only by GetUserTimeZoneDifferential.
        /// </summary>
        private static string SelectTimeZoneDifferentialQuery() { return SELECT_TIME_ZONE_DIFFERENTIAL; }

		#region IDaDataReader<UserAccount> Members

		/// <summary>
		/// Loads an UserAccount from its physical location.
		/// </summary>
		/// <param name="userId">The identifier of the user Account.</param>
		/// <returns>An instance of an UserAccount.</returns>
		UserAccount IDaDataReader<UserAccount>.LoadById(SelvivikId userId)
		{
            // Loads one account by id and maps it. A missing row raises
            // DataAccessRecordNotFoundException instead of returning null, so code that only wants
            // to test existence should call UserAccountExists.
            LogDAFactory.Current.Debug("Entering DaUserAccount.LoadById");
			// Declared outside the try block so that the finally block can reach it. It is still
			// null there if SelectAndOpenConnection throws, and CloseDBConnection then receives
			// null.
			DbConnection connection = null;

            // The catch clauses below rethrow each listed data-access exception type with a bare
            // throw, which keeps the original type and stack trace. Any other exception is wrapped
            // in a DataAccessException with the original as the inner exception. Every method of
            // this class repeats this pattern, so callers only ever see data-access exception
            // types.
            try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, SelectQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
							userId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    // A null result is the only signal for no match that this method checks. In
                    // that case the else branch raises the not-found exception carrying the
                    // requested id.
                    DataRow dr = this.ExecuteDataRow(command);

					// Execute the query.
					if (dr != null)
					{
						// This returns from inside both the using block and the try block. The
						// command is disposed and the finally block closes the connection only
						// after the UserAccount has been built from the already-read DataRow.
						return ExecuteMapping(dr);
					}
					else
					{
						// A DA exception is logged in the by the DataRow method.
						throw new DataAccessRecordNotFoundException("Unable to get data for the user : " + userId.ToString());
					}
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				// The not-found exception raised just above lands here and leaves the method
				// unchanged, so callers can tell a missing account apart from a database failure.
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
				// Anything outside the data-access types ends up here, such as a mapping failure
				// that was not already wrapped or an error in BuildSqlParameter. It is reported
				// with the original exception as the inner one.
				throw new DataAccessException("Error while retreiving a single user", e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                // Logged after the connection has been closed, on every exit path including
                // exceptions.
                LogDAFactory.Current.Debug("Ending DaUserAccount.LoadById");
			}
		}

		/// <summary>
		/// Selects all the users.
		/// </summary>
		/// <returns>A collection of users.</returns>
		Collection<UserAccount> IDaDataReader<UserAccount>.SelectAll()
		{
            // Returns every account in t_users, across all applications, newest first. An empty
            // table gives an empty collection rather than null, because ExecuteMapping(DataView)
            // always starts from a new collection.
            LogDAFactory.Current.Debug("Entering DaUserAccount.SelectAll");
			DbConnection connection = null;

			try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, SelectAllQuery()))
				{
                    LogDAFactory.Current.Debug("Executing the SelectAllQuery");
                    // The view goes straight to the mapping overload. A null view also produces an
                    // empty collection there.
                    DataView dv = this.ExecuteDataView(command);

					// Returned from inside the try block. The finally block still closes the
					// connection before control reaches the caller.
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
				throw new DataAccessException("Error while retreiving a list of users", e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.SelectAll");
			}
		}

		#endregion

		#region IDaDataAccess<UserAccount> Members

		/// <summary>
		/// Adds an UserAccount in the database.
		/// </summary>
		/// <param name="userAccount">A new user.</param>
		void IDaDataAccess<UserAccount>.Add(UserAccount userAccount)
		{
            // Inserts a new t_users row. The id is generated here and written into userAccount.Id
            // before any parameter is built, so the caller's object carries the new id afterwards.
            // This happens even when the insert then fails.
            LogDAFactory.Current.Debug("Entering DaUserAccount.Add");
			DbConnection connection = null;

			try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the insert query.
				using (DbCommand command = DefineQuery(connection, InsertQuery()))
				{
                    // Creation of the id.					
                    userAccount.Id = new SelvivikId(Guid.NewGuid().ToString());
					
                    // Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
                            userAccount.Id.ToString()));
					// applicationID comes from the ApplicationName app setting, and AppSettings
					// returns null when that key is absent. GetUserFromUserName, GetUser and
					// UserNameExists filter on the same setting, so an account added under one
					// value is found by those lookups only under that same value.
					command.Parameters.Add(
						BuildSqlParameter(
							"applicationID",
							DbType.String,
							ConfigurationManager.AppSettings["ApplicationName"]));
					// Each parameter name matches a placeholder in INSERT without its @ prefix.
					// Adding a column to the statement needs a matching parameter here, or the
					// command fails at execution time and is wrapped below.
					command.Parameters.Add(
						BuildSqlParameter(
							"user_name",
							DbType.String,
							userAccount.UserName));
					// The password goes into user_password exactly as it is on the object. GetUser
					// later compares against this stored text.
					command.Parameters.Add(
						BuildSqlParameter(
							"user_password",
							DbType.String,
							userAccount.Password));
					command.Parameters.Add(
						BuildSqlParameter(
							"first_name",
							DbType.String,
							userAccount.FirstName));
					command.Parameters.Add(
						BuildSqlParameter(
							"last_name",
							DbType.String,
							userAccount.LastName));
					// The creation date comes from DateTime.Now, the local clock of this process,
					// at insert time. userAccount.CreationDate is neither read nor updated here,
					// so the caller's object can differ from the stored value until it is
					// reloaded.
					command.Parameters.Add(
						BuildSqlParameter(
							"creation_date",
							DbType.DateTime,
							DateTime.Now));
					// Stored as the string form of the SelvivikId. ExecuteMapping wraps the text
					// back into a SelvivikId when it reads the row.
					command.Parameters.Add(
						BuildSqlParameter(
							"time_zoneID",
							DbType.String,
							userAccount.TimeZoneId.ToString()));
					command.Parameters.Add(
						BuildSqlParameter(
							"languageID",
							DbType.String,
							userAccount.InterfaceLanguageId));
					command.Parameters.Add(
						BuildSqlParameter(
							"email_address",
							DbType.String,
							userAccount.EmailAddress));
					command.Parameters.Add(
						BuildSqlParameter(
							"phone_number",
							DbType.String,
							userAccount.PhoneNumber));
					command.Parameters.Add(
						BuildSqlParameter(
							"instant_messagingID",
							DbType.String,
							userAccount.InstantMessagingId));
					command.Parameters.Add(
						BuildSqlParameter(
							"instant_messaging_applicationID",
							DbType.String,
							userAccount.InstantMessagingApplication));
					// Both flags are passed with DbType.Int16. When mapping a row, ExecuteMapping
					// treats a column as true only when its value renders as the text "1".
					command.Parameters.Add(
						BuildSqlParameter(
							"password_modified",
							DbType.Int16,
							userAccount.PasswordModified));
					command.Parameters.Add(
						BuildSqlParameter(
							"connection_parameter_sent",
							DbType.Int16,
							userAccount.ConnectionParametersSent));
					// The column holds the enum value's ToString() text. ExecuteMapping passes
					// that text to StringToEnum<RegistrationStatus> when the row is read back.
					command.Parameters.Add(
						BuildSqlParameter(
							"registration_status",
							DbType.String,
							userAccount.OnlineRegistrationStatus.ToString()));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // Exactly one inserted row counts as success. Any other count raises a
                    // DataAccessException that names the statement, and the DataAccessException
                    // catch clause below passes it on unchanged.
                    if (this.ExecuteNonQuery(command) != 1)
					{
						// A DA exception is logged in method.
						throw new DataAccessException("Error while adding a new user. Query failed : " + InsertQuery());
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
				// The generic wrap also includes the insert statement text. A duplicate key or a
				// conversion failure in the provider therefore shows which query was running.
				throw new DataAccessException("Error while adding a new user. Query failed : " + InsertQuery(), e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.Add");
			}
		}

		/// <summary>
		/// Adds a collection of UserAccounts in the database.
		/// </summary>
		/// <param name="myObjects">A collection of UserAccount.</param>
		void IDaDataAccess<UserAccount>.Add(Collection<UserAccount> myObjects)
		{
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Changes an UserAccount in the database.
		/// </summary>
		/// <param name="userAccount">An UserAccount.</param>
		void IDaDataAccess<UserAccount>.Change(UserAccount userAccount)
		{
            // Overwrites every stored column of the account identified by userAccount.Id with the
            // values on the object. Exactly one row must be affected, so an id with no row raises
            // DataAccessException rather than silently doing nothing.
            LogDAFactory.Current.Debug("Entering DaUserAccount.Change");
			DbConnection connection = null;

            try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the update query.
				using (DbCommand command = DefineQuery(connection, UpdateQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
                            userAccount.Id.ToString()));

					// Only userID, from the object's Id, selects the row. The remaining parameters
					// are the new column values, and their names must match the placeholders in
					// UPDATE.
					command.Parameters.Add(
						BuildSqlParameter(
							"user_name",
							DbType.String,
							userAccount.UserName));
					command.Parameters.Add(
						BuildSqlParameter(
							"user_password",
							DbType.String,
							userAccount.Password));
					command.Parameters.Add(
						BuildSqlParameter(
							"first_name",
							DbType.String,
							userAccount.FirstName));
					command.Parameters.Add(
						BuildSqlParameter(
							"last_name",
							DbType.String,
							userAccount.LastName));
					// Unlike Add, this writes the object's own CreationDate. An account object
					// built from scratch rather than loaded can therefore overwrite the stored
					// creation date.
					command.Parameters.Add(
						BuildSqlParameter(
							"creation_date",
							DbType.DateTime,
							userAccount.CreationDate));
					command.Parameters.Add(
						BuildSqlParameter(
							"time_zoneID",
							DbType.String,
							userAccount.TimeZoneId.ToString()));
					command.Parameters.Add(
						BuildSqlParameter(
							"languageID",
							DbType.String,
							userAccount.InterfaceLanguageId));
					command.Parameters.Add(
						BuildSqlParameter(
							"email_address",
							DbType.String,
							userAccount.EmailAddress));
					command.Parameters.Add(
						BuildSqlParameter(
							"phone_number",
							DbType.String,
							userAccount.PhoneNumber));
					command.Parameters.Add(
						BuildSqlParameter(
							"instant_messagingID",
							DbType.String,
							userAccount.InstantMessagingId));
					command.Parameters.Add(
						BuildSqlParameter(
							"instant_messaging_applicationID",
							DbType.String,
							userAccount.InstantMessagingApplication));
					command.Parameters.Add(
						BuildSqlParameter(
							"password_modified",
							DbType.Int16,
							userAccount.PasswordModified));
					command.Parameters.Add(
						BuildSqlParameter(
							"connection_parameter_sent",
							DbType.Int16,
							userAccount.ConnectionParametersSent));
					command.Parameters.Add(
						BuildSqlParameter(
							"registration_status",
							DbType.String,
							userAccount.OnlineRegistrationStatus.ToString()));

                    LogDAFactory.Current.Debug("Executing the UpdateQuery"); 
                    // An affected-row count other than one covers both an unknown id and a
                    // statement that matched several rows. Either case raises the
                    // DataAccessException below.
                    if (this.ExecuteNonQuery(command) != 1)
					{
						// A DA exception is logged in the mntod.
						throw new DataAccessException("Error while updating a user. Query failed : " + UpdateQuery());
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
				// The wrapped message names the UPDATE text, not the account, so the id has to be
				// taken from the caller's context when diagnosing.
				throw new DataAccessException("Error while updating a user. Query failed : " + UpdateQuery(), e);
			}
			finally
			{
                // Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.Change");
			}
		}

		/// <summary>
		/// Deletes an UserAccount of the database.
		/// </summary>
		/// <param name="userId">An UserAccount.</param>
		void IDaDataAccess<UserAccount>.Delete(SelvivikId userId)
		{
            // Deletes the t_users row for the id. Zero affected rows, for example from an id that
            // was already deleted, raises DataAccessException. The user's actor and object links
            // are left in place.
            LogDAFactory.Current.Debug("Entering DaUserAccount.Delete");
			DbConnection connection = null;

            try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the delete query.
				using (DbCommand command = DefineQuery(connection, DeleteQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
							userId.ToString()));

                    LogDAFactory.Current.Debug("Executing the DeleteQuery"); 
                    // Execute the query.
					if (this.ExecuteNonQuery(command) != 1)
					{
						// The message carries both the id and the statement. The
						// DataAccessException clause below rethrows it without a second wrap.
						throw new DataAccessException("Error while deleting the user " + userId.ToString() + " with query " + DeleteQuery());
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
				throw new DataAccessException("Error while deleting the user " + userId.ToString() + " with query " + DeleteQuery(), e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.Delete");
			}
		}

		#endregion

        #region IDaUserAccount Members

        /// <summary>
        /// Update the user interface language
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="interfaceLanguage">Language Id</param>
        void IDaUserAccount.SaveUserInterfaceLanguage(SelvivikId userId, string interfaceLanguage)
        {
            // Writes a new languageID for one user and nothing else. The language id string is
            // stored as given, and ExecuteMapping later returns it unchanged as the account's
            // interface language.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.SaveUserInterfaceLanguage");
            DbConnection connectionDA = null;

            try
            {
                connectionDA = this.SelectAndOpenConnection();
                using (DbCommand commandDA = DefineQuery(connectionDA, UpdateUserLanguageQuery()))
                {
                    commandDA.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    commandDA.Parameters.Add(BuildSqlParameter("languageID", DbType.String, interfaceLanguage));
                        
                    // Exactly one row must change. An unknown userId gives a count of zero and
                    // raises the DataAccessException below, which names both the language and the
                    // user.
                    if(1 != this.ExecuteNonQuery(commandDA))
                    {
                        throw new DataAccessException("Unable to save the interface Language " + interfaceLanguage + " for user " + userId.ToString());
                    }
                }
            }
            catch(DataAccessTransactionException)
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
                throw new DataAccessException("Unhandled exception while saving the interface Language " + interfaceLanguage + " for user " + userId.ToString(), ex);
            }
            finally
            {
                // Unlike most methods here, this one logs before closing the connection. The order
                // has no effect on the result.
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.SaveUserInterfaceLanguage method");
                this.CloseDBConnection(connectionDA);
            }
        }

		/// <summary>
		/// Provides the user that has a particular Actor Id.
		/// </summary>
		/// <param name="userActorId">User Identifier.</param>
		/// <param name="actorType">Actor type.</param>
		/// <returns>User identifier.</returns>
		SelvivikId IDaUserAccount.GetUserIdFromActor(SelvivikId userActorId, ActorType actorType)
		{
            // Finds the user that owns the j_users_actors row identified by userActorId, provided
            // that row's actorID also equals actorType.ToString(). When no row matches, this
            // method raises a plain DataAccessException, not DataAccessRecordNotFoundException.
            SelvivikId userId = new SelvivikId("");
            LogDAFactory.Current.Debug("Entering IDaUserAccount.GetUserIdFromActor");
			DbConnection connectionDataAccess = null;

			try
			{
				// Opening the connection.
				connectionDataAccess = this.SelectAndOpenConnection();

				// Execute the search query.
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, SelectActorIdForUserIdQuery()))
				{
					// Parameters to filter.
					commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
					// The actor type is sent as its ToString() text. InsertActor and
					// AddUserInActor store the actorID with the same ToString() call, so they
					// produce the same text.
					commandDataAccess.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actorType.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the search query");
					// Execute the select query.
					DataRow dr = ExecuteDataRow(commandDataAccess);
						
					if (dr != null)
					{
                        // Replaces the initial value with the user id read from the joined row.
                        userId = new SelvivikId(dr["userID"].ToString());
					}
					else
					{
						// If no row is found this exception will be raised.
                        throw new DataAccessException("Unable to find the userID for the selected userActorID " + userActorId.ToString() + " AND the actor type " + actorType.ToString());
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
                throw new DataAccessException("Unable to find the userID for the selected Actor.", ex);
            }
			finally
			{
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.GetUserIdFromActor method");
				// Close connection.
				this.CloseDBConnection(connectionDataAccess);
			}
			// Reached only after the try block completed normally, which means a row was found.
			// The no-row path always throws before this point.
			return userId;
		}

        /// <summary>
        /// Insert an actor to the specified user.
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="actor">Actor type</param>
        /// <returns>Actor Id</returns>
        SelvivikId IDaUserAccount.InsertActor(SelvivikId userId, ActorType actor)
        {
            // Insert-if-absent for a user's actor link. If the user already has a link of this
            // actor type, its existing user_actorID is returned and nothing is written. Otherwise
            // a new link with a fresh GUID id is inserted and that id is returned. AddUserInActor
            // does the same insert but throws when the link exists.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.InsertActor");
            DbConnection connectionDataAccess = null;
            SelvivikId user_actorId;

            try
            {
                // Checking for the existence of the user.
                IDaUserAccount DA_userAccount = new DaUserAccount();
                // The lookup runs on a separate DaUserAccount built with the parameterless
                // constructor. It does not go through this instance or the constructor arguments
                // given to it, and it opens and closes its own connection before this method opens
                // one.
                SelvivikId user_actorId_rtn = DA_userAccount.GetActorIdFromUser(userId, actor);

                // A null result is GetActorIdFromUser's signal that no link exists. Only in that
                // case is a connection opened here, so on the existing-link path
                // connectionDataAccess is still null when the finally block runs.
                if (user_actorId_rtn == null)
                {
                    // Opening connection.
                    connectionDataAccess = this.SelectAndOpenConnection();

                    // Creation of the actorId.					
                    user_actorId = new SelvivikId(Guid.NewGuid().ToString()); ;

                    // Execute the insert query.
                    using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, InsertActorQuery()))
                    {
                        // Parameters to filter.
                        commandDataAccess.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                        // The new link id is the GUID string created just above, and it is what
                        // the method returns on this path.
                        commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, user_actorId.ToString()));
                        commandDataAccess.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actor.ToString()));

                        LogDAFactory.Current.Debug("Ready to execute the insert query");
                        // Exactly one inserted row is required before the new id is handed back.
                        // Any other count raises a DataAccessException naming the user.
                        if (this.ExecuteNonQuery(commandDataAccess) != 1)
                        {
                            // A DA exception is logged in the by the ExecuteNonQuery method.
                            throw new DataAccessException("Error while inserting an actor to the user " + userId.ToString());
                        }
                    }
                }
                else
                {
                    // Set user_actorId local variable default value
                    user_actorId = user_actorId_rtn; 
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
                throw new DataAccessException("unable to insert an actor to a user.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.InsertActor method");
                // Close connection.
                this.CloseDBConnection(connectionDataAccess);
            }
            // Both branches assign user_actorId before this point. On the insert branch it is only
            // reached after the insert succeeded, because every failure leaves the method through
            // an exception.
            return user_actorId;
        }

        /// <summary>
        /// Deletes an actor of a specified user.
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="actor">Actor type</param>
        void IDaUserAccount.DeleteActor(SelvivikId userId, ActorType actor)
        {
            // Deletes a user's link for one actor type after resolving its user_actorID through
            // GetActorIdFromUser. Links in j_users_actors_objects that carry the same user_actorID
            // are not removed here; DeleteActorObject removes those.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.DeleteActor");
            DbConnection connectionDataAccess = null;

            try
            {
                IDaUserAccount DA_userAccount = new DaUserAccount();
                // As in InsertActor, the lookup uses its own DaUserAccount and its own connection.
                SelvivikId user_actorId_rtn = DA_userAccount.GetActorIdFromUser(userId, actor);

                // Testing for an existing actor.
                if (user_actorId_rtn == null)
                {
                    // A missing link is reported as a DataAccessException before any connection is
                    // opened here. It passes through the DataAccessException catch clause
                    // unchanged.
                    throw new DataAccessException("Unable to delete an actor to a user. It doesn't exist.");
                }

                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                // Execute the delete query.
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, DeleteActorQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    // The id resolved above is paired with userId in the WHERE clause, so only
                    // that user's row can match.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, user_actorId_rtn.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the delete query");
                    // The affected-row count is ignored. After the existence check, a delete that
                    // removes nothing is not reported.
                    this.ExecuteNonQuery(commandDataAccess);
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
                throw new DataAccessException("unable to delete an actor to a user.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.DeleteActor method");
                // Close connection.
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        /// <summary>
        /// Attach an object to an actor by defining the user actor id
        /// </summary>
        /// <param name="userActorId">Actor Id (as defined in the database)</param>
        void IDaUserAccount.InsertActorObject(SelvivikId userActorId, SelvivikId objectId)
        {
            // Attaches an object to an actor unless the pair is already linked. A duplicate
            // request does nothing and raises nothing. The existence check and the insert run as
            // two commands on the single connection opened at the start.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.InsertActorObject");
            DbConnection connectionDataAccess = null;

            try
            {
                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                /* Checking of the objectId is not already attach */
                bool Attach_Check = false;
                
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, FindActorObjectQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                    // Both ids are sent as strings, and the query must match both of them for the
                    // pair to count as attached.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the search query");
                    // Execute the query.
                    DataRow drr = this.ExecuteDataRow(commandDataAccess);

                    // Any returned row means the pair is already linked. The value of the row
                    // itself is never read.
                    if (drr != null)
                        Attach_Check = true;
                    else
                        Attach_Check = false;

                    drr = null;
                }                
               
                /* Checking done */

               if (Attach_Check == false)
               {
                    // Runs only when the check found no link. The new link's own id is a fresh
                    // GUID that is not returned, so later calls address the link by the
                    // user_actorID and objectID pair.
                    using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, InsertActorObjectQuery()))
                    {
                        // Parameters to filter.
                        commandDataAccess.Parameters.Add(BuildSqlParameter("user_actor_objectID", DbType.String, Guid.NewGuid().ToString()));
                        commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                        commandDataAccess.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));

                        LogDAFactory.Current.Debug("Ready to execute the insert query");
                        // Exactly one inserted row is required. Any other count raises a
                        // DataAccessException naming the actor.
                        if (this.ExecuteNonQuery(commandDataAccess) != 1)
                        {
                            // A DA exception is logged in the by the ExecuteNonQuery method.
                            throw new DataAccessException("Error while attaching an object to the actor " + userActorId.ToString());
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
                // The wrapped message covers failures in either the check or the insert. Both use
                // the same connection, so they cannot be told apart from the message alone.
                throw new DataAccessException("Cannot attach an object to an actor.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.InsertActorObject method");
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        /// <summary>
        /// Deletes all the objects attached to an actor
        /// </summary>
        /// <param name="userActorId">Actor Id (as defined in the database)</param>
        void IDaUserAccount.DeleteActorObject(SelvivikId userActorId)
        {
            // Removes every object link of one actor in a single statement. The affected-row count
            // is ignored, so an actor with no attached objects, or an unknown id, completes
            // without error.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.DeleteActorObject");
            DbConnection connectionDataAccess = null;

            try
            {
                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, DeleteActorObjectQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the delete query");
                    this.ExecuteNonQuery(commandDataAccess);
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
                // Shares its message with DetachActorObject, so the stack trace is what shows
                // which of the two failed.
                throw new DataAccessException("Cannot detach an object from an actor.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.DeleteActorObject method");
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        /// <summary>
        /// Deletes one objectId attached to a user actor ID
        /// </summary>
        /// <param name="userActorId">Actor Id (as defined in the database)</param>
        /// <param name="objectId">Object Id</param>
        void IDaUserAccount.DetachActorObject(SelvivikId userActorId, SelvivikId objectId)
        {
            // Removes the link between one actor and one object without checking first whether it
            // exists. The count is ignored, so detaching an object that was never attached
            // completes silently. If the removed link was the default, the actor is left with no
            // default object.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.DetachActorObject");
            DbConnection connectionDataAccess = null;

            try
            {
                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, DetachActorObjectQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                    commandDataAccess.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the Detach query");
                    this.ExecuteNonQuery(commandDataAccess);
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
                throw new DataAccessException("Cannot detach an object from an actor.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.DetachActorObject method");
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        /// <summary>
        /// Connect or disconnect an actor
        /// </summary>
        /// <param name="userActorId">Actor Id (as defined in the database)</param>
        /// <param name="active">true = connect / false = disconnect</param>
        void IDaUserAccount.ChangeActorStatus(SelvivikId userActorId, bool active)
        {
            // Stores the active flag of one actor link. The bool goes through TrueOrFalse and is
            // sent as Int16. The count is ignored, so an unknown userActorId changes nothing and
            // reports nothing.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.ChangeActorStatus");
            DbConnection connectionDataAccess = null;

            try
            {
                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                // Execute the update query.
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, UpdateStatusQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("active_user", DbType.Int16, TrueOrFalse(active)));
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the update query");
                    this.ExecuteNonQuery(commandDataAccess);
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
                throw new DataAccessException("Unable to change the status of the user actor.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.ChangeActorStatus method");
                // Close connection.
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        
		/// <summary>
		/// Get the actor Id from a userId
		/// </summary>
		/// <param name="userId">User Id</param>
		/// <param name="actor">Actor type</param>
		/// <returns>Actor Id</returns>
		SelvivikId IDaUserAccount.GetActorIdFromUser(SelvivikId userId, ActorType actor)
		{
            // Returns the user_actorID of the user's link for the given actor type, or null when
            // there is none. InsertActor, DeleteActor and AddUserInActor depend on that null as
            // their no-link signal. Its debug lines use the name ActorTypeForUserExists, so the
            // log must be searched under that name.
            LogDAFactory.Current.Debug("Entering ActorTypeForUserExists method");
			DbConnection connectionDataAccess = null;

			try
			{
				// Opening the connection.
				connectionDataAccess = this.SelectAndOpenConnection();

				// Execute the search query.
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, FindActorQuery()))
				{
					// Parameters to filter.
					commandDataAccess.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
					// The actor type is matched as its ToString() text, the same form the insert
					// methods write.
					commandDataAccess.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actor.ToString()));

                    LogDAFactory.Current.Debug("Ready to execute the search query");
					// Execute the query.
					DataRow dr = this.ExecuteDataRow(commandDataAccess);

					if (dr != null)
					{
						// Returns from inside the using and try blocks. The command is disposed
						// and the finally block closes the connection before the caller receives
						// the id.
						return new SelvivikId(dr["user_actorID"].ToString());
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
				throw new DataAccessException("unable to execute the search query of an actor ", ex);
			}
			finally
			{
                LogDAFactory.Current.Debug("Exiting ActorTypeForUserExists method");
				// Close connection.
				this.CloseDBConnection(connectionDataAccess);
			}
			// Reached only when no row was found. Unlike LoadById, a miss here produces null
			// rather than an exception.
			return null;
		}

        /// <summary>
		/// Check if a user has already an actor of the specified type and 
		/// if not, job creates one.
		/// </summary>
		/// <param name="userId">User Id</param>
		/// <param name="actor">Actor type</param>
		/// <returns>Actor Id</returns>
		SelvivikId IDaUserAccount.AddUserInActor(SelvivikId userId, ActorType actor)
		{
            // Creates a link between a user and an actor type and returns the new user_actorID.
            // Unlike InsertActor, an existing link is treated as an error and raises
            // DataAccessException instead of returning the existing id.
            LogDAFactory.Current.Debug("Entering AddUserInActor method");
			DbConnection connectionDataAccess = null;
			
			try
			{
				// The existence check again goes through a separate DaUserAccount with its own
				// connection, opened and closed before this method opens one.
				IDaUserAccount DA_userAccount = new DaUserAccount();
                SelvivikId user_actorId = DA_userAccount.GetActorIdFromUser(userId, actor);

				if (user_actorId != null)
				{
					// Thrown inside the try block, so the DataAccessException catch clause
					// rethrows it unchanged. The finally block then runs with connectionDataAccess
					// still null.
					throw new DataAccessException("Cannot add this user to this actor. It already exists.");
				}

				// The new id is generated before the connection opens and is bound as user_actorID
				// in the insert below.
				user_actorId = new SelvivikId(Guid.NewGuid().ToString());

				// Opening the connection.
				connectionDataAccess = this.SelectAndOpenConnection();
				
				// Execute the insert query.
				using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, InsertActorQuery()))
				{
					// Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, user_actorId.ToString()));
					commandDataAccess.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
					commandDataAccess.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actor.ToString()));
					
                    LogDAFactory.Current.Debug("Ready to execute insert query");
					
                    if (this.ExecuteNonQuery(commandDataAccess) != 1)
					{
						// A DA exception is logged in the by the ExecuteNonQuery method.
						throw new DataAccessException("Unable to link user to actor");
					}
				}
                // Returned only after the insert affected exactly one row. The finally block
                // closes the connection afterwards.
                return user_actorId;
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
				throw new DataAccessException("Unable to link user to actor", ex);
			}
			finally
			{
                LogDAFactory.Current.Debug("Exiting AddUserInActor method");
				// Close connection.
				this.CloseDBConnection(connectionDataAccess);
			}
		}

        /// <summary>
        /// Returns the user_actorId corresponding to the actorType and user Account passed in parameter.
        /// </summary>
        /// <param name="userId">Id of the user Account.</param>
        /// <param name="actorType">Actor Type.</param>
        /// <returns>user_actorId.</returns>
        SelvivikId IDaUserAccount.GetUserActorId(SelvivikId userId, ActorType actorType)
        {
            // Looks up the same user_actorID as GetActorIdFromUser and also returns null when no
            // link exists. The difference is that it runs on this instance's own connection rather
            // than through a new DaUserAccount.
            LogDAFactory.Current.Debug("Entering DaUserAccount.GetUserActorId");
            DbConnection connection = null;

            try
            {
                // Opening the connection.
                connection = this.SelectAndOpenConnection();

                // Execute the select query.
                using (DbCommand command = DefineQuery(connection, SelectUserActorIdByTypeQuery()))
                {
                    // Parameters to filter.
                    command.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    command.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actorType.ToString()));

                    LogDAFactory.Current.Debug("Executing Query to find the user_actorID");
                    // A null row means the user has no link of this actor type. The else branch
                    // turns that into a null return, not an exception.
                    DataRow dr = this.ExecuteDataRow(command);

                    if(dr != null)
                    {
                        return new SelvivikId(dr["user_actorID"].ToString());
                    }
                    else
                    {
                        // Null here means no link, which is the same signal GetActorIdFromUser
                        // gives.
                        return null;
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
                throw new DataAccessException("Error while getting the user_actorID for user " + userId.ToString() + " and ActorID " + actorType.ToString(), e);
            }
            finally
            {
                // Close connection.
                LogDAFactory.Current.Debug("Ending DaUserAccount.GetUserActorId");
                this.CloseDBConnection(connection);
            }
        }

		/// <summary>
		/// Checks if a specific user is of a particular type.
		/// </summary>
		/// <param name="userId">Id of the user Account.</param>
		/// <param name="actorType">Actor Id.</param>
		/// <returns>True of the user is of this type otherwise false.</returns>
		bool IDaUserAccount.UserByTypeExists(SelvivikId userId, ActorType actorType)
		{
            // Reports whether the user has a j_users_actors link of the given type. The type and
            // the id are both logged before the query runs, so failed checks can be traced from
            // the log.
            LogDAFactory.Current.Debug("Entering DaUserAccount.UserByTypeExists");
            LogDAFactory.Current.Debug("Type is " + actorType.ToString());
            LogDAFactory.Current.Debug("UserId is " + userId.ToString());
            DbConnection connection = null;

			try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, SelectByTypeQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
							userId.ToString()));
					command.Parameters.Add(
						BuildSqlParameter(
							"actorID",
							DbType.String,
							actorType.ToString()));

					// Execute the query.
                    LogDAFactory.Current.Debug("Executing the SelectByTypeQuery");
                    // Only the presence of a row matters. A row yields true and a null result
                    // yields false, and neither case throws.
                    DataRow dr = this.ExecuteDataRow(command);

					if (dr != null)
					{
						return true;
					}
					else
					{
						return false;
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
				throw new DataAccessException("Error while retreiving a single object", e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.UserByTypeExists");
			}
		}

        /// <summary>
        /// Returns an UserAccount object corresponding to a particular user name.
        /// </summary>
        /// <param name="userName">User name of the user.</param>
        /// <returns>UserAccount object associated to the user name.</returns>
        UserAccount IDaUserAccount.GetUserFromUserName(string userName)
        {
            // Loads the account for a user name within the current application. Exactly one match
            // is required: no match or several matches both raise
            // DataAccessRecordNotFoundException. The debug lines use the name GetUser.
            LogDAFactory.Current.Debug("Entering DaUserAccount.GetUser");
            UserAccount returnValue = null;
            DbConnection connection = null;

            try
            {
                // Opening the connection.
                connection = this.SelectAndOpenConnection();

                // Execute the select query.
                using (DbCommand command = DefineQuery(connection, SelectByUserName()))
                {
                    // Parameters to filter.
                    command.Parameters.Add(
                        BuildSqlParameter(
                            "user_name",
                            DbType.String,
                            userName));
                    command.Parameters.Add(
                      BuildSqlParameter(
                          "applicationID",
                          DbType.String,
                          ConfigurationManager.AppSettings["ApplicationName"]));

                    // Execute the query.
                    LogDAFactory.Current.Debug("Executing the query SelectByUserName");
                    // A view is used instead of a single row so that the number of matches can be
                    // checked below.
                    DataView dv = this.ExecuteDataView(command);

                    if (dv != null)
                    {
                        // Any row count other than one is treated as not found. With 0 rows it
                        // throws; with 2 rows sharing the name it also throws rather than picking
                        // one; with exactly 1 row it falls through to the mapping.
                        if (dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count != 1)
                        {
                            throw new DataAccessRecordNotFoundException("Unable to find the account of user " + userName);
                        }
                        // The single remaining row is mapped into the returned account.
                        returnValue = ExecuteMapping(dv.Table.Rows[0]);
                    }
                    else
                    {
                        // A null view is reported with the same not-found exception as a wrong row
                        // count, so callers cannot tell these cases apart.
                        throw new DataAccessRecordNotFoundException("Unable to find the account of user " + userName); 
                    }
                }

                return returnValue;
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
                throw new DataAccessException("Error while retreiving a single UserAccount", e);
            }
            finally
            {
                // Close connection.
                LogDAFactory.Current.Debug("Ending DaUserAccount.GetUser");
                this.CloseDBConnection(connection);
            }
        }

		/// <summary>
		/// Returns an UserAccount object corresponding to a particular user name and password.
		/// </summary>
		/// <param name="userName">User name of the user.</param>
		/// <param name="password">User password of the user.</param>
		/// <returns>UserAccount object associated to the user name and password.</returns>
		UserAccount IDaUserAccount.GetUser (string userName, string password)
		{
            // Loads the account whose user name, password and application all match. A wrong
            // password and an unknown user raise the same DataAccessRecordNotFoundException, whose
            // message names only the user.
            LogDAFactory.Current.Debug("Entering DaUserAccount.GetUser");
			UserAccount returnValue = null;
			DbConnection connection = null;

            try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, SelectByNameAndPassword()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"user_name",
							DbType.String,
							userName));
					command.Parameters.Add(
						BuildSqlParameter(
							"user_password",
							DbType.String,
							password));
					command.Parameters.Add(
						BuildSqlParameter(
							"applicationID",
							DbType.String,
							ConfigurationManager.AppSettings["ApplicationName"]));
                    
                    // Execute the query.
                    LogDAFactory.Current.Debug("Executing the query SelectByLoginPassword");
                    // As in GetUserFromUserName, a view is read so that the number of matches can
                    // be checked before mapping.
                    DataView dv = this.ExecuteDataView(command);

					if (dv != null)
					{
						// Only a single match is accepted. For example, two accounts in one
						// application with the same name and password would cause a not-found
						// exception rather than a login.
						if (dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count != 1)
						{
							throw new DataAccessRecordNotFoundException("Unable to find the account of user " + userName);
						}
						returnValue = ExecuteMapping(dv.Table.Rows[0]);
					}
					else
					{
						throw new DataAccessRecordNotFoundException("Unable to find the account of user " + userName);
					}
				}

				return returnValue;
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
				throw new DataAccessException("Error while retreiving a single UserAccount", e);
			}
			finally
			{
				// Close connection.
                LogDAFactory.Current.Debug("Ending DaUserAccount.GetUser");
				this.CloseDBConnection(connection);
			}
		}


        /// <summary>
        /// Returns an UserAccount object corresponding to a particular user email.
        /// </summary>
        /// <param name="email">User email of the user.</param>
        /// <returns>UserAccount object associated to the user email.</returns>
        UserAccount IDaUserAccount.GetUser(string email)
        {
            // Loads the account for an email address within the current application. It is told
            // apart from GetUser(name, password) only by its single parameter, and it requires
            // exactly one match.
            LogDAFactory.Current.Debug("Entering DaUserAccount.GetUserFromEmail");
            UserAccount returnValue = null;
            DbConnection connection = null;

            try
            {
                // Opening the connection.
                connection = this.SelectAndOpenConnection();

                // Execute the select query.
                using (DbCommand command = DefineQuery(connection, SelectByEmail()))
                {
                    // Parameters to filter.
                    command.Parameters.Add(
                        BuildSqlParameter(
                            "email_address",
                            DbType.String,
                            email));
                    command.Parameters.Add(
                        BuildSqlParameter(
                            "applicationID",
                            DbType.String,
                            ConfigurationManager.AppSettings["ApplicationName"]));

                    // Execute the query.
                    LogDAFactory.Current.Debug("Executing the query SelectByEmail");
                    DataView dv = this.ExecuteDataView(command);

                    if (dv != null)
                    {
                        // Written as a positive test for exactly one row, so zero rows, several
                        // rows or a missing table all reach the not-found branch instead of
                        // reading Rows[0].
                        if (dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count == 1)
                        {
                            returnValue = ExecuteMapping(dv.Table.Rows[0]);
                        }
                        else
                        {
                            throw new DataAccessRecordNotFoundException("Unable to find the account of email " + email); 
                        }
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the account of email " + email);
                    }
                }

                // Reached only when one row was mapped, because every other path has already
                // thrown.
                return returnValue;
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
                throw new DataAccessException("Error while retreiving a single UserAccount from its email", e);
            }
            finally
            {
                // Close connection.
                LogDAFactory.Current.Debug("Ending DaUserAccount.GetUserFromEmail");
                this.CloseDBConnection(connection);
            }
        }

        /// <summary>
		/// Checks if an user name is already in used.
		/// </summary>
		/// <param name="userName">User name of the user.</param>
		/// <returns>True if the user name exists otherwise false.</returns>
		bool IDaUserAccount.UserNameExists(string userName)
		{
            // Reports whether a user name is already taken within the current application. Names
            // used under other applications are not counted.
            LogDAFactory.Current.Debug("Entering DaUserAccount.UserNameExists");
            DbConnection connection = null;

			try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, CountByUserNameQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"user_name",
							DbType.String,
							userName));
					command.Parameters.Add(
						BuildSqlParameter(
							"applicationID",
							DbType.String,
							ConfigurationManager.AppSettings["ApplicationName"]));
                    
                    // Execute the query.
                    LogDAFactory.Current.Debug("Executing the query CountByUserNameQuery");
                    // The count is compared with zero: 0 gives false, while 1, or 2 for a name
                    // stored twice, gives true.
                    return this.ExecuteScalar(command) > 0;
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
				throw new DataAccessException("Error while checking if a user name exists", e);
			}
			finally
			{
				// Close connection.
                LogDAFactory.Current.Debug("Ending DaUserAccount.UserNameExists");
				this.CloseDBConnection(connection);
			}
		}

		/// <summary>
		/// Checks if an UserAccount exists.
		/// </summary>
		/// <param name="userId">Id of a user.</param>
		/// <returns>True if the user exists otherwise false.</returns>
		bool IDaUserAccount.UserAccountExists (SelvivikId userId)
		{
            // Reports whether an account with this id exists, using the same query as LoadById. It
            // returns false instead of throwing when the row is absent, and it does not filter on
            // applicationID.
            LogDAFactory.Current.Debug("Entering DaUserAccount.UserAccountExists");
			bool returnValue = false;
			DbConnection connection = null;

			try
			{
				// Opening the connection.
				connection = this.SelectAndOpenConnection();

				// Execute the select query.
				using (DbCommand command = DefineQuery(connection, SelectQuery()))
				{
					// Parameters to filter.
					command.Parameters.Add(
						BuildSqlParameter(
							"userID",
							DbType.String,
							userId.ToString()));

					// Execute the search query.
                    LogDAFactory.Current.Debug("Executing the test query of existence");
					// A non-null row is the only condition that sets the result to true. Every
					// other normal outcome keeps the initial false.
					DataRow dr = this.ExecuteDataRow(command);
					
					if (dr != null)
					{
						returnValue = true;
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
				throw new DataAccessException("Error while testing if a user exists.", e);
			}
			finally
			{
				// Close connection.
				this.CloseDBConnection(connection);
                LogDAFactory.Current.Debug("Ending DaUserAccount.UserAccountExists");
			}
			// Returned after the finally block has closed the connection. Failures never reach
			// this line, because they leave through the catch clauses.
			return returnValue;
		}

        /// <summary>
        /// Set an Object as default for an actor (based on userActorId).
        /// </summary>
        /// <param name="userActorId">As defined in the table j_users_actors in the column user_actorID</param>
        /// <param name="objectId">The objectId associated to the actor (based on the userActorId).</param>
        void IDaUserAccount.SetDefaultObjectForActor(SelvivikId userActorId, SelvivikId objectId)
        {
            // Makes one attached object the actor's default in three steps on one connection: it
            // confirms the object is attached, clears any current default, and then marks the
            // chosen object. If the object is not attached, nothing is changed and no exception is
            // raised.
            LogDAFactory.Current.Debug("Entering IDaUserAccount.SetDefaultObjectForActor");
            DbConnection connectionDataAccess = null;
            try
            {
                connectionDataAccess = this.SelectAndOpenConnection();
                // Stays false unless the lookup below returns a row. A false value skips both
                // updates.
                bool Attach_Exist = false;
                // Check if the objectId is attach to the user_actorId to avoid FK errors.
                using (DbCommand cmdDa = DefineQuery(connectionDataAccess, FindActorObjectQuery()))
                {
                    cmdDa.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                    cmdDa.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
                    LogDAFactory.Current.Debug("Ready to execute the search query");
                    // Execute the query.
                    DataRow drDa = this.ExecuteDataRow(cmdDa);

                    if (drDa != null)
                        Attach_Exist = true;
                    drDa = null;
                }

                // Both updates run only for an attached object, so a call with an unattached
                // object never clears the existing default.
                if(Attach_Exist == true)
                {
                    // if the objectId is attach to the userActorId 
                    // first remove the value 1 in table j_users_actors_objects (default_object_column).
                    using (DbCommand cmdDa = DefineQuery(connectionDataAccess, ClearDefaultObjectForActorQuery()))
                    {
                        cmdDa.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                        LogDAFactory.Current.Debug("Execute the ClearDefaultObjectForActorQuery");
                        // Clears the current default first and ignores the count, so zero cleared
                        // rows is normal for an actor that had no default. For example, with
                        // objects A (default) and B, setting B first turns A to 0.
                        this.ExecuteNonQuery(cmdDa);
                    }
               
                    /* Finally set the 1 value in table j_users_actors_objects (default_object_column) for the 
                     * object who is attached to the actorId.
                     */
                    using (DbCommand cmdDa = DefineQuery(connectionDataAccess, SetDefaultObjectForActorQuery()))
                    {
                        cmdDa.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, userActorId.ToString()));
                        cmdDa.Parameters.Add(BuildSqlParameter("objectID", DbType.String, objectId.ToString()));

                        LogDAFactory.Current.Debug("Execute the SetDefaultObjectForActorQuery");
                        // Continuing the example, this step turns B to 1 and affects exactly one
                        // row. Any other count raises DataAccessException after the clear has
                        // already run.
                        if (this.ExecuteNonQuery(cmdDa) != 1) // If one result has been inserted.
                        {
                            // Else log an error.
                            throw new DataAccessException("Error while setting the default object to the actor " + userActorId.ToString());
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
                throw new DataAccessException("Cannot set the default object to an actor.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.SetDefaultObjectForActor.");
                this.CloseDBConnection(connectionDataAccess);
            }
        }

        /// <summary>
        /// Get the time zone differential of the specified user
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <returns>An int with the time zone differential</returns>
        int IDaUserAccount.GetUserTimeZoneDifferential(SelvivikId userId)
        {
            // Starts at 0. The value returned is whatever ExecuteScalar produced for the time_zone
            // column of the user's zone.
            int timezone = 0;
            LogDAFactory.Current.Debug("Entering IDaUserAccount.GetUserTimeZoneDifferential");
            DbConnection connectionDataAccess = null;

            try
            {
                // Opening the connection.
                connectionDataAccess = this.SelectAndOpenConnection();

                // Execute the search query.
                using (DbCommand commandDataAccess = DefineQuery(connectionDataAccess, SelectTimeZoneDifferentialQuery()))
                {
                    // Parameters to filter.
                    commandDataAccess.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
               
                    // ExecuteScalar's int result is taken as the differential as is, with no
                    // further conversion in this method.
                    timezone = ExecuteScalar(commandDataAccess);     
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
                throw new DataAccessException("Cannot get the timezone differential for a userId.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting IDaUserAccount.GetUserTimeZoneDifferential.");
                this.CloseDBConnection(connectionDataAccess);
            }
            // Returned after the connection is closed. Failures leave earlier through the catch
            // clauses.
            return timezone;
        }
        #endregion

		#region Private Methods

		/// <summary>
		/// Maps a DataRow coming from the DataBase into an UserAccount.
		/// </summary>
		/// <param name="dr">Row coming from the DataBase.</param>
		/// <returns>An instance of UserAccount built from row.</returns>
		private static UserAccount ExecuteMapping(DataRow dr)
		{
			// A null row maps to null rather than raising. Only the two lookup paths in this class
			// that have already checked for a row call this overload directly.
			if (dr != null)
			{
                LogDAFactory.Current.Debug("Entering DaUserAccount.ExecuteMapping(DataRow)");
				UserAccount userAccount = null;

				try
				{
					// The arguments follow the UserAccount constructor's parameter order, not the
					// column order of the query. The two flags are true only when the column
					// renders as "1", so 0 or a database null gives false. A database null in
					// creation_date fails the DateTime cast and is wrapped below.
					userAccount = new UserAccount(
						new SelvivikId(dr["userId"].ToString()),
						dr["user_name"].ToString(),
						dr["user_password"].ToString(),
						dr["first_name"].ToString(),
						dr["last_name"].ToString(),
						(DateTime) dr["creation_date"],
						new SelvivikId(dr["time_zoneID"].ToString()),
						dr["languageID"].ToString(),
						dr["email_address"].ToString(),
						dr["phone_number"].ToString(),
						dr["instant_messagingID"].ToString(),
                        dr["instant_messaging_applicationID"].ToString(),
                        dr["password_modified"].ToString() == "1",
						dr["connection_parameter_sent"].ToString() == "1",
						StringToEnum<RegistrationStatus>(dr["registration_status"].ToString(), true));
				}
				catch (Exception e)
				{
					// Any conversion failure, such as a bad cast, a missing column or a
					// registration status StringToEnum rejects, becomes a DataAccessException.
					// Callers then handle it like any other data-access error.
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
				}
                LogDAFactory.Current.Debug("Ending DaUserAccount.ExecuteMapping(DataRow)");
				return userAccount;
			}
			return null;
		}

		/// <summary>
		/// Maps a DataView coming from the DataBase into a collection.
		/// </summary>
		/// <param name="dv">Row coming from the DataBase.</param>
		/// <returns>A collection of UserAccount built from row.</returns>
		public static Collection<UserAccount> ExecuteMapping(DataView dv)
		{
            // Maps every row of the view's underlying table into a new collection. It walks
            // dv.Table.Rows rather than the view's own rows, so a RowFilter or Sort set on the
            // view is not applied. The order is the query's order.
            LogDAFactory.Current.Debug("Entering DaUserAccount.ExecuteMapping(DataView)");
			Collection<UserAccount> collection = new Collection<UserAccount>();

			try
			{
				// A null view, a null table or a null row collection all leave the collection
				// empty rather than raising.
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						// The first row that fails to map aborts the whole call. A partially
						// filled collection is never returned.
						collection.Add(ExecuteMapping(dr));
					}
				}
			}
			catch (DataAccessException)
			{
				// Only DataAccessException is caught, and it is rethrown unchanged. Other
				// exception types also leave this method unwrapped.
				throw;
			}
            LogDAFactory.Current.Debug("Ending DaUserAccount.ExecuteMapping(DataView)");
			// An empty table gives an empty collection, never null, so SelectAll can return the
			// result directly.
			return collection;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor with the transaction setting.
		/// </summary>
		/// <param name="needTransaction">The transaction setting.</param>
		public DaUserAccount(bool needTransaction) : base(needTransaction)
		{}

		/// <summary>
		/// Constructor with the transaction setting.
		/// </summary>
		/// <param name="reusableTransaction">An existing Db transaction.</param>
		public DaUserAccount(DbTransaction reusableTransaction) : base(reusableTransaction)
		{}

		/// <summary>
		/// Contructor.
		/// </summary>
		public DaUserAccount() : base()
		{}

        #endregion
    }
}
