/*
 * Reads and writes pupil records for the data layer: the parameters row in t_parameters_pupils,
 * the options row in t_pupil_options and, through a user-account accessor, the pupil's actor row
 * in j_users_actors and its link rows in j_users_actors_objects. Each implemented operation opens
 * a connection through the DaTool base, binds ids as strings into parameterised SQL, runs it, and
 * closes the connection in a finally block. Results come back through mapping helpers that turn a
 * DataRow into a Pupil or an options object. A pupil is created only through IDaPupil.Add, which
 * inserts the actor first and then the rows keyed by the new actor id; Delete removes the same
 * rows in reverse order. Data-access exceptions pass through unchanged, and any other exception is
 * wrapped in a DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Text;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

using IDaAdministrativeGroup = Selvivik.TellMeMore.DataAccess.SystemCore.IDaAdministrativeGroup;
using IDaClassroom = Selvivik.TellMeMore.DataAccess.SystemCore.IDaClassroom;
using IDaClient = Selvivik.TellMeMore.DataAccess.SystemCore.IDaClient;
using IDaDataAccess = Selvivik.TellMeMore.DataAccess.Core.IDaDataAccess<Selvivik.TellMeMore.BusinessData.Administration.Hosts.Pupil>;
using IDaDataReader = Selvivik.TellMeMore.DataAccess.Core.IDaDataReader<Selvivik.TellMeMore.BusinessData.Administration.Hosts.Pupil>;
using IDaHost = Selvivik.TellMeMore.DataAccess.SystemCore.IDaHost;
using IDaPedagogicGroup = Selvivik.TellMeMore.DataAccess.SystemCore.IDaPedagogicGroup;
using IDaTransaction = Selvivik.TellMeMore.DataAccess.Core.IDaTransaction;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	using Exceptions = Core.Exceptions;
	using SystemCore;
	using TellMeMore.Types;
	using Selvivik.Types;

	/// <summary>
	/// Data-access object for pupils, built on DaTool for connections, query execution and
	/// transactions. Its IDaDataReader, IDaDataAccess and IDaPupil members are explicit interface
	/// implementations, so callers reach them only through those interfaces.
	/// </summary>
	internal sealed class DaPupil : Core.DaTool, IDaPupil
	{
		#region SQL Queries

		/// <summary>
		/// Columns of the per-pupil options row. The three boolean options are bound through
		/// TrueOrFalse, and every option value is bound as Int16.
		/// </summary>
		private const string INSERT_PUPIL_OPTIONS = @"INSERT INTO t_pupil_options (user_actorID,chronometer_duration, play_background_sounds, speech_recognition_threshold, user_chronometer, written_expression_tolerance, discovery_mode) VALUES " +
		                                            @"(@user_actorID,@chronometer_duration, @play_background_sounds, @speech_recognition_threshold, " +
		                                            "@user_chronometer, @written_expression_tolerance, @discovery_mode)";

		/// <summary>
		/// Keyed on the pupil's actor id. Delete expects exactly one row to match.
		/// </summary>
		private const string DELETE_PUPIL_OPTIONS = @"DELETE t_pupil_options WHERE user_actorID = @user_actorID";

		/// <summary>
		/// Looks up options by user id rather than actor id: j_users_actors maps the user to its
		/// 'Pupil' actor, and that actor's id keys t_pupil_options.
		/// </summary>
		private const string SELECT_PUPIL_OPTIONS =
			@"SELECT PO.* from t_pupil_options PO, j_users_actors UA WHERE UA.actorID ='Pupil' AND UA.userID = @userID AND UA.user_actorID = PO.user_actorID";

		/// <summary>
		/// Walks from a working-session tracking row through the tracked activity item, the
		/// tracking record and the learning-project link to the pupil's options. DISTINCT collapses
		/// identical option rows that several join paths could produce.
		/// </summary>
		private const string SELECT_PUPIL_OPTIONS_TRACKING =
            @"SELECT DISTINCT PO.* FROM t_pupil_options PO, " +
            @"j_tracking_activities_items TAI, " +
            @"t_tracking T, j_learning_projects_pupils LPP, t_tracking_working_sessions TWS "+ 
            @"WHERE TAI.tracking_activity_itemID = TWS.tracking_activity_itemID "+
            @"AND TWS.tracking_working_sessionID = @tracking_working_sessionID "+
            @"AND TAI.trackingID = T.trackingID "+
            @"AND  T.learning_projectID = LPP.learning_project_pupilID "+
            @"AND LPP.user_actorID = PO.user_actorID";

		private const string UPDATE_PUPIL_OPTIONS =
			@"UPDATE t_pupil_options SET chronometer_duration = @chronometer_duration, " +
			@"play_background_sounds = @play_background_sounds, " +
			@"speech_recognition_threshold = @speech_recognition_threshold, user_chronometer = @user_chronometer, " +
			@"written_expression_tolerance = @written_expression_tolerance, discovery_mode = @discovery_mode WHERE user_actorID =@user_actorID";

		/// <summary>
		/// parameterID is a fresh Guid generated in Add. The other values come from the Pupil.
		/// </summary>
		private const string INSERT = @"INSERT INTO t_parameters_pupils(parameterID, user_actorID, pupil_creation_modeID, education_level, pupil_locationID, reco_mode) " +
			@"VALUES (@parameterID, @user_actorID, @pupil_creation_modeID, @education_level, @pupil_locationID, @reco_mode)";

		/// <summary>
		/// Links an actor to an object row and leaves default_object to the column's default.
		/// </summary>
		private const string INSERT_TO_CLIENT =
			@"INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) VALUES (@user_actor_objectID, @user_actorID, @objectID, DEFAULT)";

		/// <summary>
		/// Writes the same columns as INSERT except parameterID, which keeps the value it was given
		/// at insert time.
		/// </summary>
		private const string UPDATE =
			@"UPDATE t_parameters_pupils SET pupil_creation_modeID = @pupil_creation_modeID, education_level = @education_level, pupil_locationID = @pupil_locationID, reco_mode = @reco_mode WHERE user_actorID = @user_actorID";

		/// <summary>
		/// Joins j_users_actors only to bring in active_user, which ExecuteMapping needs to build a
		/// Pupil.
		/// </summary>
		private const string SELECT =
			@"SELECT T.*, A.active_user FROM t_parameters_pupils AS T, j_users_actors AS A WHERE A.user_actorID = T.user_actorID AND A.user_actorID = @user_actorID";

		private const string DELETE = @"DELETE FROM t_parameters_pupils WHERE user_actorID = @user_actorID";

		/// <summary>
		/// Finds the pupil through its learning-project link. The result has the same columns as
		/// SELECT, so the same DataRow mapper applies.
		/// </summary>
		private const string SELECT_FROM_LEARNINGPROJECT =
			@"SELECT T.*, A.active_user FROM j_users_actors AS A, t_parameters_pupils AS T INNER JOIN j_learning_projects_pupils AS L ON T.user_actorID = L.user_actorID WHERE T.user_actorID=A.user_actorID AND L.learning_project_pupilID=@learning_project_pupilID";

		#endregion

		private static string SelectPupilOptionsQuery(bool useTracking)
		{
			if(useTracking)
			{
				return DaPupil.SELECT_PUPIL_OPTIONS_TRACKING;
			}
			return DaPupil.SELECT_PUPIL_OPTIONS;
		}


		private static string InsertPupilOptionsQuery()
		{
			return DaPupil.INSERT_PUPIL_OPTIONS;
		}

		private static string UpdatePupilOptionsQuery()
		{
			return DaPupil.UPDATE_PUPIL_OPTIONS;
		}

		private static string DeletePupilOptionsQuery()
		{
			return DaPupil.DELETE_PUPIL_OPTIONS;
		}

		private static string SelectQuery()
		{
			return DaPupil.SELECT;
		}

		private static string SelectFromLearningProjectQuery()
		{
			return DaPupil.SELECT_FROM_LEARNINGPROJECT;
		}

		private static string UpdateQuery()
		{
			return DaPupil.UPDATE;
		}

		private static string DeleteQuery()
		{
			return DaPupil.DELETE;
		}

		private static string InsertQuery()
		{
			return DaPupil.INSERT;
		}

		/// <summary>
		/// Runs SELECT for one actor id and maps the single row. A null row becomes
		/// DataAccessRecordNotFoundException, which the first catch rethrows as is rather than
		/// letting the general handler wrap it.
		/// </summary>
		Pupil IDaDataReader.LoadById(SelvivikId pupilId)
		{
			// The id is bound as a string, as for every SelvivikId in this class.
			LogDAFactory.Current.Debug("Starting method DaPupil.LoadById");

			DbConnection dbconn = null;

			try
			{
				dbconn = this.SelectAndOpenConnection();
				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.SelectQuery()))
				{
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupilId.ToString()));

					LogDAFactory.Current.Debug("Db query to find the Pupil");
					DataRow dr = this.ExecuteDataRow(dbcom);

					if(dr != null)
					{
						return DaPupil.ExecuteMapping(dr);
					}

					throw new Exceptions.DataAccessRecordNotFoundException("Unable to get data for this PupilID : " + pupilId.ToString());
				}
			}
			catch(Exceptions.DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				// Anything that is not already one of the data-access exceptions is wrapped here,
				// with the original kept as the inner exception.
				throw new Exceptions.DataAccessException("Error while retreiving a single Pupil", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method DaPupil.LoadById");
				// Runs on every path, after the result or exception is already decided. If opening
				// failed, dbconn is still null and that null is what CloseDBConnection receives.
				this.CloseDBConnection(dbconn);
			}
		}

		Collection<Pupil> IDaDataReader.SelectAll()
		{
			// Always throws. Pupil lists are read through SelectAllByFilter instead.
			throw new Exceptions.DataAccessException("Method not implemented");
		}

		void IDaDataAccess.Add(Pupil myPupil)
		{
			// It is useless in this case since Adding a Pupil is based on a creation Client/User/Pupil
			// Hence it should be using the other Add Method
			throw new Exceptions.DataAccessException("Method not implemented");
		}

		void IDaDataAccess.Add(Collection<Pupil> myPupils)
		{
			// Always throws, like the single-item Add above.
			throw new Exceptions.DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Updates the parameters row, then the active flag. active_user is read from
		/// j_users_actors rather than t_parameters_pupils, so the flag is written through the
		/// user-account accessor.
		/// </summary>
		void IDaDataAccess.Change(Pupil pupil)
		{
			LogDAFactory.Current.Debug("Entering in IDataAccess.Change");

			DbConnection dbconn = null;

			try
			{
				dbconn = this.SelectAndOpenConnection();
				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.UpdateQuery()))
				{
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupil.Id.ToString()));
					// Enum values are stored by their names via ToString(), and ExecuteMapping
					// reads those names back with Enum.Parse.
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("pupil_creation_modeID", DbType.String, pupil.PupilCreationMode.ToString()));
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("education_level", DbType.String, pupil.EducationLevel));
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("pupil_locationID", DbType.String, pupil.PupilLocation.ToString()));
					// reco_mode is bound with DbType.Int16. On read, Enum.Parse in ExecuteMapping
					// accepts either a member name or numeric text.
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("reco_mode", DbType.Int16, pupil.RecoMode));

					LogDAFactory.Current.Debug("Executing SQL query updating the pupil");
					// Exactly one row must change. Zero means there is no parameters row for this
					// actor id; the throw then leaves the try, so the active-flag update below
					// never runs.
					if(this.ExecuteNonQuery(dbcom) != 1)
					{
						throw new Exceptions.DataAccessException("Unable to update a pupil");
					}
				}
				// Updating the active status
                IDaUserAccount daUserAccount = null;

                // When this object has a current transaction, the accessor is constructed with it
                // so the status change can take part in it. Otherwise a standalone accessor is
                // used.
                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(this.CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }

                daUserAccount.ChangeActorStatus(pupil.Id, pupil.Active);

                daUserAccount = null;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while updating a pupil", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Exiting IDataAccess.Change");
				this.CloseDBConnection(dbconn);
			}
		}

		/// <summary>
		/// Removes a pupil in four steps: the options row, the parameters row, the actor-object
		/// links, and finally the j_users_actors row. This way the rows keyed by the pupil's
		/// user_actorID are gone before the actor row itself.
		/// </summary>
		void IDaDataAccess.Delete(SelvivikId pupilId)
		{
			LogDAFactory.Current.Debug("Entering method IDaDataAccess.Delete");

			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();
				// Deleting Pupil Options
				using(DbCommand dbcomDeleteOption = Core.DaTool.DefineQuery(dbconn, DaPupil.DeletePupilOptionsQuery()))
				{
					dbcomDeleteOption.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupilId.ToString()));

					LogDAFactory.Current.Debug("Deleting the pupil options");
					// Each of the first two deletes must hit exactly one row. A pupil with no
					// options row makes Delete throw here, before its parameters or actor rows are
					// touched.
					if(this.ExecuteNonQuery(dbcomDeleteOption) != 1)
					{
						throw new Exceptions.DataAccessException("Unable to delete the pupil options.");
					}
				}
				// Deleting the Pupil Parameters
				using(DbCommand dbcomDelete = Core.DaTool.DefineQuery(dbconn, DaPupil.DeleteQuery()))
				{
					dbcomDelete.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupilId.ToString()));

					LogDAFactory.Current.Debug("Deleting the pupil parameters");
					if(this.ExecuteNonQuery(dbcomDelete) != 1)
					{
						throw new Exceptions.DataAccessException("Unable to delete the pupil parameters.");
					}
				}

                // Removing the records from the table j_users_actors_objects

                IDaUserAccount daUserAccount = null;

                // Same transaction hand-off as in Change, so the actor removals can run in this
                // object's transaction when it has one.
                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(this.CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }


                daUserAccount.DeleteActorObject(pupilId);

                // Removing the record from the table "j_user_actors"
                SelvivikId userId = daUserAccount.GetUserIdFromActor(pupilId, ActorType.Pupil);

                // DeleteActor takes the owning user id plus the actor type, so the user id is
                // looked up from the actor id on the line above, before the actor row disappears.
                daUserAccount.DeleteActor(userId, ActorType.Pupil);

                daUserAccount = null;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while deleting the pupil", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Exiting method IDaDataAccess.Delete");
				this.CloseDBConnection(dbconn);
			}
		}

		/// <summary>
		/// Order matters. InsertActor returns the new actor id, which is stored into pupil.Id
		/// before the parameters and options inserts use it. The caller's Pupil object is therefore
		/// modified by this call.
		/// </summary>
		void IDaPupil.Add(Pupil pupil, SelvivikId userId, SelvivikId clientId)
		{
			LogDAFactory.Current.Debug("Entering DaPupil.Add");
			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();

                IDaUserAccount daUserAccount = null;

                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(this.CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }

                pupil.Id = daUserAccount.InsertActor(userId,ActorType.Pupil);
				// Links the new actor to the client named by clientId through the user-account
				// accessor.
				daUserAccount.InsertActorObject(pupil.Id, clientId);
				daUserAccount = null;

				using(DbCommand dbcomInsertParameter = Core.DaTool.DefineQuery(dbconn, DaPupil.InsertQuery()))
				{
					// Each parameters row gets its own new Guid, unrelated to the actor id.
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("parameterID", DbType.String, Guid.NewGuid().ToString()));
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupil.Id.ToString()));
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("pupil_creation_modeID", DbType.String, pupil.PupilCreationMode.ToString()));
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("education_level", DbType.String, pupil.EducationLevel));
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("pupil_locationID", DbType.String, pupil.PupilLocation.ToString()));
					dbcomInsertParameter.Parameters.Add(Core.DaTool.BuildSqlParameter("reco_mode", DbType.Int16, pupil.RecoMode));

					LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new pupil");

					if(this.ExecuteNonQuery(dbcomInsertParameter) != 1)
					{
						throw new Exceptions.DataAccessException("Error while adding parameters for a new pupil.");
					}
				}
				{
					// The values written are whatever the parameterless PupilTellMeMoreOptions
					// constructor sets. Later edits to them go through ChangePupilOptions.
					PupilTellMeMoreOptions options = new PupilTellMeMoreOptions(); // default options saved
					using(DbCommand dbcomInsertOptions = Core.DaTool.DefineQuery(dbconn, DaPupil.InsertPupilOptionsQuery()))
					{
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupil.Id.ToString()));
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("chronometer_duration", DbType.Int16, options.ChronometerDuration));
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("play_background_sounds", DbType.Int16, Core.DaTool.TrueOrFalse(options.PlayBackgroundSounds)));
						// The RecoThreshold enum is stored as its integer value, and
						// ExecutePupilOptionsMapping casts it back to RecoThreshold.
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("speech_recognition_threshold", DbType.Int16, (int) options.SpeechRecognitionThreshold));
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("user_chronometer", DbType.Int16, Core.DaTool.TrueOrFalse(options.UseChronometer)));
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("written_expression_tolerance", DbType.Int16, options.WrittenExpressionTolerance));
						dbcomInsertOptions.Parameters.Add(Core.DaTool.BuildSqlParameter("discovery_mode", DbType.Int16, Core.DaTool.TrueOrFalse(options.DiscoveryMode)));

						LogDAFactory.Current.Debug("Executing SQL query adding options for a new pupil");
						// Exactly one options row must be inserted. Otherwise the method fails
						// after the actor and parameters rows were already written through this
						// call.
						if(this.ExecuteNonQuery(dbcomInsertOptions) != 1)
						{
							throw new Exceptions.DataAccessException("Error while adding Options for a new pupil.");
						}
					}
				}

			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				// Non-data-access failures from any step, including the accessor calls, are
				// wrapped with this message.
				throw new Exceptions.DataAccessException("Error while adding parameters for a new pupil.", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaPupil.Add");

				this.CloseDBConnection(dbconn);
			}
		}

		/// <summary>
		/// Takes a learning_project_pupilID, not a pupil id, and returns the pupil linked to it
		/// through j_learning_projects_pupils. No matching row throws
		/// DataAccessRecordNotFoundException.
		/// </summary>
		Pupil IDaPupil.GetPupilFromLearningProject(SelvivikId learningProjectId)
		{
			LogDAFactory.Current.Debug("Starting method DaPupil.GetPupilFromLearningProject");

			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();
				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.SelectFromLearningProjectQuery()))
				{
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectFromLearningProjectQuery");

					DataRow dr = this.ExecuteDataRow(dbcom);
					if(dr != null)
					{
						return DaPupil.ExecuteMapping(dr);
					}

					throw new Exceptions.DataAccessRecordNotFoundException("Unable to get data for this LearningProjectID : " + learningProjectId.ToString());
				}
			}
			catch(Exceptions.DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while retreiving a single Pupil", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method DaPupil.GetPupilFromLearningProject");
				this.CloseDBConnection(dbconn);
			}
		}

		/// <summary>
		/// Every filter is optional, and with none given the query returns every active pupil. The
		/// existence checks run before the try block, so their not-found exceptions reach the
		/// caller unwrapped and without a connection being opened here.
		/// </summary>
		Collection<Pupil> IDaPupil.SelectAllByFilter(SelvivikId hostId, SelvivikId clientId, SelvivikId adminGroupId, SelvivikId pedagogicGroupId,
		                                             SelvivikId classroomId)
		{
			// An id counts as given only when it is non-null and its ToString() is non-empty.
			// These five flags decide both the SQL fragments and the parameters added later, so
			// the two must stay in step.
			bool isHostIdNonEmpty = (hostId != null) && (hostId.ToString().Length > 0);
			bool isClientIdNonEmpty = (clientId != null) && (clientId.ToString().Length > 0);
			bool isAdminGroupIdNonEmpty = (adminGroupId != null) && (adminGroupId.ToString().Length > 0);
			bool isPedagoGroupIdNonEmpty = (pedagogicGroupId != null) && (pedagogicGroupId.ToString().Length > 0);
			bool isClassroomIdNonEmpty = (classroomId != null) && (classroomId.ToString().Length > 0);

			// Check if the given keys already exists
			if(isHostIdNonEmpty)
			{
				// Each supplied id is checked in turn through its own factory-made accessor. The
				// first id that does not exist stops the method.
				IDaHost daHost = DaHostFactory.CreateFactory();

				if(!daHost.HostExists(hostId))
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Cannot get data for this hostID : " + hostId.ToString());
				}
			}

			if(isClientIdNonEmpty)
			{
				IDaClient daClient = DaClientFactory.CreateFactory();

				if(!daClient.ClientExists(clientId))
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Cannot get data for this ClientID : " + clientId.ToString());
				}
			}

			if(isAdminGroupIdNonEmpty)
			{
				IDaAdministrativeGroup daAdminGroup = DaAdministrativeGroupFactory.CreateFactory();

				if(!daAdminGroup.AdministrativeGroupExists(adminGroupId))
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Cannot get data for this adminGroupID : " + adminGroupId.ToString());
				}
			}

			if(isPedagoGroupIdNonEmpty)
			{
				IDaPedagogicGroup daPedgoGroup = DaPedagogicGroupFactory.CreateFactory();

				if(!daPedgoGroup.PedagogicGroupExists(pedagogicGroupId))
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Cannot get data for this pedagoGroupID : " + pedagogicGroupId.ToString());
				}
			}

			if(isClassroomIdNonEmpty)
			{
				IDaClassroom daClassroom = DaClassroomFactory.CreateFactory();

				if(!daClassroom.ClassroomExists(classroomId))
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Cannot get data for this classRoomID : " + classroomId.ToString());
				}
			}
			//-------------- Create Dynamic Statement for 'where' clause --------------

			DbConnection dbconn = null;
			try
			{
				LogDAFactory.Current.Debug("Entering IDaPupil.SelectByFilter");

				// Two builders grow side by side, one holding the FROM tables and the other the
				// WHERE conditions. Every appended condition ends with a space so the fragments
				// never run together.
				StringBuilder dynamicFrom_Where = new StringBuilder("FROM t_parameters_pupils AS PP, j_users_actors AS JUA");
				// The base condition already limits results to active 'Pupil' actors. Each filter
				// below only adds further ANDs.
				StringBuilder dynamicWhere_Condition = new StringBuilder("WHERE PP.user_actorID = JUA.user_actorID AND JUA.actorID = 'Pupil' AND JUA.active_user = 1 ");

				// The client and host filters share the JUAO and C joins, so those tables are
				// appended once, whichever of the two ids is given.
				if(isClientIdNonEmpty)
				{
					dynamicFrom_Where.Append(", j_users_actors_objects AS JUAO, t_clients AS C");
					// With a client id, the host condition is added here alongside it. A host
					// filter without a client id is handled in the branch below.
					if(isHostIdNonEmpty)
					{
						dynamicWhere_Condition.Append(
							"AND C.clientID = @clientID AND C.hostID = @hostID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
					}
					else
					{
						dynamicWhere_Condition.Append("AND C.clientID = @clientID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
					}
				}
				else if(isHostIdNonEmpty)
				{
					// Host only: pupils are matched through any client whose hostID equals
					// @hostID, via the pupil's actor-object link to that client.
					dynamicFrom_Where.Append(", j_users_actors_objects AS JUAO, t_clients AS C");
					dynamicWhere_Condition.Append("AND C.hostID = @hostID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
				}

				if(isAdminGroupIdNonEmpty)
				{
					// The administrative-group link is matched on the pupil's actor id,
					// JUA.user_actorID.
					dynamicFrom_Where.Append(", j_clients_administrative_groups_users AS JCAGU");
					dynamicWhere_Condition.Append(
						"AND JCAGU.user_actor_objectID = JUA.user_actorID AND JCAGU.client_administrative_groupID = @client_administrative_groupID ");
				}

				// Both the teaching-group and classroom filters go through the same JLPP/JPTP
				// join. When both ids are present, the classroom is matched through a subquery.
				if(isPedagoGroupIdNonEmpty || isClassroomIdNonEmpty)
				{
					dynamicFrom_Where.Append(", j_learning_projects_pupils AS JLPP, j_pupils_tutors_projects AS JPTP");
					// Ties the pupil to its learning projects and their tutor-project rows. The
					// group checks below then test JPTP.group_objectID.
					dynamicWhere_Condition.Append("AND JUA.user_actorID = JLPP.user_actorID AND JLPP.learning_project_pupilID = JPTP.learning_project_pupilID ");

					if(isPedagoGroupIdNonEmpty)
					{
						dynamicWhere_Condition.Append("AND JPTP.group_objectID = @pedagogic_groupID ");
					}

					// With both ids present, JPTP is already bound to the teaching group, so the
					// classroom is tested on a second JLPP2/JPTP2 pair. The pupil passes if any of
					// its learning projects links to the classroom; without the subquery, one
					// group_objectID would have to equal both ids at once.
					if(isClassroomIdNonEmpty && isPedagoGroupIdNonEmpty)
					{
						dynamicWhere_Condition.Append(
							"AND EXISTS (SELECT 1 FROM j_learning_projects_pupils AS JLPP2, j_pupils_tutors_projects AS JPTP2 WHERE JLPP2.user_actorID = JUA.user_actorID AND JLPP2.learning_project_pupilID = JPTP2.learning_project_pupilID AND JPTP2.group_objectID = @classroomID) ");
					}
					else if(isClassroomIdNonEmpty)
					{
						dynamicWhere_Condition.Append("AND JPTP.group_objectID = @classroomID ");
					}
				}
				// Example with only host and classroom given: FROM gets ", j_users_actors_objects
				// AS JUAO, t_clients AS C" and ", j_learning_projects_pupils AS JLPP,
				// j_pupils_tutors_projects AS JPTP". WHERE gets the host condition, the JLPP/JPTP
				// join and "AND JPTP.group_objectID = @classroomID", and only hostID and
				// classroomID are bound.
				string query = "SELECT PP.*, JUA.active_user " + dynamicFrom_Where + " " + dynamicWhere_Condition;
				// The logged text contains placeholders only, never the bound id values.
				LogDAFactory.Current.Info("A dynamic SQL Query has been created : " + query);
				dbconn = this.SelectAndOpenConnection();

				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, query))
				{
					// Parameters are added under exactly the same flags that wrote their
					// placeholders, so every placeholder in the text gets a value and none is left
					// over.
					if(isHostIdNonEmpty)
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
					}

					if(isClientIdNonEmpty)
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
					}

					if(isAdminGroupIdNonEmpty)
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					}

					if(isClassroomIdNonEmpty)
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("classroomID", DbType.String, classroomId.ToString()));
					}

					if(isPedagoGroupIdNonEmpty)
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
					}

					LogDAFactory.Current.Debug("Executing the Select Query");

					DataView dv = this.ExecuteDataView(dbcom);

					// An empty result maps to an empty collection rather than an exception.
					return DaPupil.ExecuteMapping(dv);
				}
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while executing the dynamic Query.", ex);
			}
			finally
			{
				this.CloseDBConnection(dbconn);

				LogDAFactory.Current.Debug("Ending SelectByFilter");
			}
		}

		/// <summary>
		/// Takes a user id, not an actor id, and the query resolves that user's Pupil actor. The
		/// options object created first is either replaced by the mapped row or abandoned by the
		/// throw, so its defaults are never returned.
		/// </summary>
		PupilTellMeMoreOptions IDaPupil.GetPupilOptions(SelvivikId userId)
		{
			PupilTellMeMoreOptions options = new PupilTellMeMoreOptions();
			LogDAFactory.Current.Debug("Starting method IDaPupil.GetPupilOptions");

			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();
				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.SelectPupilOptionsQuery(false)))
				{
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("userID", DbType.String, userId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectPupilOptionsQuery");

					DataRow dr = this.ExecuteDataRow(dbcom);

					if(dr != null)
					{
						options = DaPupil.ExecutePupilOptionsMapping(dr);
					}
					else
					{
						throw new Exceptions.DataAccessRecordNotFoundException("Unable to get the pupil options for user " + userId.ToString());
					}
				}
			}
			catch(Exceptions.DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while retreiving PupilOption for user " + userId.ToString(), ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method IDaPupil.GetPupilOptions");
				this.CloseDBConnection(dbconn);
			}
			return options;
		}

		/// <summary>
		/// Same shape as GetPupilOptions, but it starts from a working-session tracking id and uses
		/// the tracking query. A session that leads to no options row throws
		/// DataAccessRecordNotFoundException.
		/// </summary>
		PupilTellMeMoreOptions IDaPupil.GetPupilOptionsFromTracking(SelvivikId workingSessionTrackingId)
		{
			PupilTellMeMoreOptions options = new PupilTellMeMoreOptions();
			LogDAFactory.Current.Debug("Starting method IDaPupil.GetPupilOptionsFromTracking");

			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();
				using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.SelectPupilOptionsQuery(true)))
				{
					dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("tracking_working_sessionID", DbType.String, workingSessionTrackingId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectPupilOptionsQuery");

					DataRow dr = this.ExecuteDataRow(dbcom);

					if(dr != null)
					{
						options = DaPupil.ExecutePupilOptionsMapping(dr);
					}
					else
					{
						throw new Exceptions.DataAccessRecordNotFoundException("Unable to get the pupil options for Working Session trackingId " + workingSessionTrackingId.ToString());
					}
				}
			}
			catch(Exceptions.DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while retreiving PupilOption for Working Session TrackingId " + workingSessionTrackingId.ToString(), ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method IDaPupil.GetPupilOptionsFromTracking");
				this.CloseDBConnection(dbconn);
			}
			return options;
		}

		/// <summary>
		/// Resolves the user's Pupil actor id through a factory-made user-account accessor, then
		/// updates the options row for that actor. The accessor is created through its factory, not
		/// with this object's transaction.
		/// </summary>
		void IDaPupil.ChangePupilOptions(PupilTellMeMoreOptions options, SelvivikId userId)
		{
			LogDAFactory.Current.Debug("Starting method IDaPupil.ChangePupilOptions");

			DbConnection dbconn = null;
			try
			{
				dbconn = this.SelectAndOpenConnection();
				IDaUserAccount daUserAccount = DaUserAccountFactory.CreateFactory();

				SelvivikId pupilActorId = daUserAccount.GetActorIdFromUser(userId, ActorType.Pupil);
				
				// Empty actor-id text means the user has no Pupil actor, and this leads to
				// DataAccessRecordNotFoundException in the else branch.
				if(!String.IsNullOrEmpty(pupilActorId.ToString()))
				{
					using(DbCommand dbcom = Core.DaTool.DefineQuery(dbconn, DaPupil.UpdatePupilOptionsQuery()))
					{
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("user_actorID", DbType.String, pupilActorId.ToString()));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("chronometer_duration", DbType.Int16, options.ChronometerDuration));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("play_background_sounds", DbType.Int16, Core.DaTool.TrueOrFalse(options.PlayBackgroundSounds)));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("speech_recognition_threshold", DbType.Int16, (int) options.SpeechRecognitionThreshold));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("user_chronometer", DbType.Int16, Core.DaTool.TrueOrFalse(options.UseChronometer)));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("written_expression_tolerance", DbType.Int16, options.WrittenExpressionTolerance));
						dbcom.Parameters.Add(Core.DaTool.BuildSqlParameter("discovery_mode", DbType.Int16, Core.DaTool.TrueOrFalse(options.DiscoveryMode)));

						LogDAFactory.Current.Debug("Executing SQL query updating options for a pupil");
						// Exactly one row must change. The options row is expected to exist
						// because Add inserts one for every pupil it creates.
						if(this.ExecuteNonQuery(dbcom) != 1)
						{
							throw new Exceptions.DataAccessException("Error while updating Options for a pupil.");
						}
					}
				}
				else
				{
					throw new Exceptions.DataAccessRecordNotFoundException("Unable to find the PupilId for User " + userId.ToString());
				}
			}
			catch(Exceptions.DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch(Exceptions.DataAccessTransactionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessConnectionException)
			{
				throw;
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}
			catch(System.Exception ex)
			{
				throw new Exceptions.DataAccessException("Error while updating PupilOptions for user " + userId.ToString(), ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method IDaPupil.ChangePupilOptions");

				this.CloseDBConnection(dbconn);
			}
		}

		/// <summary>
		/// Reads each option column as text and converts it with GetIntValue or TrueOrFalse, the
		/// reverse of how Add and ChangePupilOptions bind them. A null row yields null, and any
		/// conversion error is wrapped in DataAccessException.
		/// </summary>
		private static PupilTellMeMoreOptions ExecutePupilOptionsMapping(DataRow dr)
		{
			LogDAFactory.Current.Debug("Entering ExecutePupilOptionsMapping for a DataRow");

			if(dr != null)
			{
				PupilTellMeMoreOptions options = null;
				try
				{
					options = new PupilTellMeMoreOptions();
					options.ChronometerDuration = Core.DaTool.GetIntValue(dr["chronometer_duration"].ToString());
					options.PlayBackgroundSounds = Core.DaTool.TrueOrFalse(dr["play_background_sounds"].ToString());
					// The stored integer is cast straight to RecoThreshold, so an integer with no
					// named member still yields that numeric value.
					options.SpeechRecognitionThreshold = (RecoThreshold) Core.DaTool.GetIntValue(dr["speech_recognition_threshold"].ToString());
					options.UseChronometer = Core.DaTool.TrueOrFalse(dr["user_chronometer"].ToString());
					options.WrittenExpressionTolerance = Core.DaTool.GetIntValue(dr["written_expression_tolerance"].ToString());
					options.DiscoveryMode = Core.DaTool.TrueOrFalse(dr["discovery_mode"].ToString());
				}
				catch(System.Exception ex)
				{
					throw new Exceptions.DataAccessException("Error while mapping values between DAL and Business Layer (PupilTellMeMoreOptions).", ex);
				}

				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow to a PupilTellMeMoreOptions");

				return options;
			}

			return null;
		}

		/// <summary>
		/// Needs the columns user_actorID, active_user, education_level, pupil_creation_modeID,
		/// pupil_locationID and reco_mode, which SELECT, SELECT_FROM_LEARNINGPROJECT and the
		/// dynamic filter query all return. A null row yields null.
		/// </summary>
		private static Pupil ExecuteMapping(DataRow dr)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

			if(dr != null)
			{
				Pupil pupil = null;
				try
				{
					// Enum.Parse here is case-sensitive, so stored names must match the member
					// names exactly. An unknown name throws, and the catch below wraps that in
					// DataAccessException.
					pupil = new Pupil(new SelvivikId(dr["user_actorID"].ToString()), Core.DaTool.TrueOrFalse(dr["active_user"].ToString()),
					                  dr["education_level"].ToString(),
					                  (TellMeMore.BusinessData.Administration.Types.PupilCreationMode)
					                  Enum.Parse(typeof(TellMeMore.BusinessData.Administration.Types.PupilCreationMode), dr["pupil_creation_modeID"].ToString()),
					                  (TellMeMore.BusinessData.Administration.Types.PupilLocation)
					                  Enum.Parse(typeof(TellMeMore.BusinessData.Administration.Types.PupilLocation), dr["pupil_locationID"].ToString()),
					                  (TellMeMore.BusinessData.Administration.Types.RecoMode)
					                  Enum.Parse(typeof(TellMeMore.BusinessData.Administration.Types.RecoMode), dr["reco_mode"].ToString()));
				}
				catch(System.Exception ex)
				{
					throw new Exceptions.DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
				}

				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");

				return pupil;
			}

			return null;
		}

		/// <summary>
		/// A null view or table gives an empty collection. Rows are taken from dv.Table and each
		/// goes through the DataRow mapper, so one bad row fails the whole call instead of being
		/// skipped.
		/// </summary>
		private static Collection<Pupil> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

			Collection<Pupil> pupils = new Collection<Pupil>();
			try
			{
				if((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
				{
					foreach(DataRow row in dv.Table.Rows)
					{
						pupils.Add(DaPupil.ExecuteMapping(row));
					}
				}
			}
			catch(Exceptions.DataAccessException)
			{
				throw;
			}

			LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

			return pupils;
		}

		/// <summary>
		/// Passes needTransaction on to DaTool, which handles whether this instance works in a
		/// transaction.
		/// </summary>
		public DaPupil(bool needTransaction) : base(needTransaction)
		{
		}

		/// <summary>
		/// Lets this object work in a DbTransaction supplied by the caller, so it can share that
		/// transaction with other data-access objects.
		/// </summary>
		public DaPupil(DbTransaction reusableTransaction) : base(reusableTransaction)
		{
		}

		/// <summary>
		/// Uses DaTool's parameterless constructor.
		/// </summary>
		public DaPupil()
		{
		}
	}
}
