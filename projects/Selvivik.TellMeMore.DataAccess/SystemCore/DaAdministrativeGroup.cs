/*
 * Reads and writes a client's administrative group rows, and the link rows that attach pupils to
 * those groups, using parameterized SQL held in private constants. Every operation follows the
 * same shape. It opens a connection through the DaTool base, builds a command from one constant,
 * and binds named parameters from ids converted with ToString. It then executes the command, maps
 * any rows to AdministrativeGroup objects, and closes the connection in a finally block.
 * Data-access exceptions pass through unchanged, while any other exception is wrapped in a
 * DataAccessException that names the failing operation. Attaching and detaching a pupil first run
 * an existence query on its own connection, then do the write on a second connection.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.Types;
using Selvivik.Log;


namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// The interface members are implemented explicitly, so LoadById, Add, CountPupils and the rest
	/// can only be called through an interface reference such as IDaAdministrativeGroup, not
	/// through a DaAdministrativeGroup variable.
	/// </summary>
	sealed internal class DaAdministrativeGroup : DaTool, IDaAdministrativeGroup, IDaDataAccess<AdministrativeGroup>, IDaDataReader<AdministrativeGroup>, IDaTransaction
	{
		#region " SQL Requests "

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectCheckAdministrativeGroupQuery()
		{
			// Each accessor in this region returns one of the constants declared at the end of the
			// class unchanged, so the parameter names bound by the callers must match the @ names
			// inside those strings exactly.
			return SELECT_CHECK_ADMIN_GROUP;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectExistAttachmentQuery()
		{
			return SELECT_EXIST;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectAllQuery()
		{
			return SELECT_ALL;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectQuery()
		{
			return SELECT;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectFromPupilQuery()
		{
			return SELECT_FROM_PUPIL;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>		
		private static string UpdateQuery()
		{
			return UPDATE;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string DeleteQuery()
		{
			return DELETE;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string InsertQuery()
		{
			return INSERT;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string SelectAllByClientIdQuery()
		{
			return SELECT_ALL_BY_CLIENTID;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string CountPupilsQuery()
		{
			return COUNT_PUPILS;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string AttachPupilQuery()
		{
			return ATTACH_PUPIL;
		}

		/// <summary>
		/// Create the query.
		/// </summary>
		/// <returns>The query</returns>
		private static string DetachPupilQuery()
		{
			return DETACH_PUPIL;
		}

		#endregion " SQL Request "

		#region IDaDataReader<AdministrativeGroup> Members

		/// <summary>
		/// Loads one group by key with SELECT and maps the row that ExecuteDataRow returns. A
		/// missing row ends in DataAccessRecordNotFoundException, which the first catch rethrows
		/// untouched, so callers can tell "not found" apart from a database failure.
		/// </summary>
		AdministrativeGroup IDaDataReader<AdministrativeGroup>.LoadById(SelvivikId AdministrativeGroupID)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.LoadById");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, AdministrativeGroupID.ToString()));

					DataRow dr = ExecuteDataRow(dbCmd);

					LogDAFactory.Current.Debug("Running the SelectQuery.");

					if (dr != null)
					{
						return ExecuteMapping(dr);
					}
					
					throw new DataAccessRecordNotFoundException("Unable to get data for this AdministrativeGroup ID.");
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
				// Only exceptions outside the data-access types listed above reach this point;
				// they are wrapped so the caller sees a DataAccessException, with the original
				// kept as the inner exception.
				throw new DataAccessException("Error while retreiving a single AdministrativeGroup", ex);
			}
			finally
			{
				// Runs on every path, including the return from inside the using block, so the
				// connection is always passed to CloseDBConnection; it is still null here if
				// SelectAndOpenConnection threw.
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.LoadById");
			}
		}

		/// <summary>
		/// Returns every row of the group table, including rows flagged as default groups, unlike
		/// SelectAllByClientId; ExecuteMapping returns an empty collection, never null, when
		/// nothing is found.
		/// </summary>
		Collection<AdministrativeGroup> IDaDataReader<AdministrativeGroup>.SelectAll()
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.SelectAll");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();;

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectAllQuery()))
				{
					DataView dv;

					dv = ExecuteDataView(dbCmd);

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
				throw new DataAccessException("Error while retreiving a list of AdministrativeGroup objects", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.SelectAll");
			}
		}

		#endregion 

		#region IDaDataAccess<AdministrativeGroup> Members

		void IDaDataAccess<AdministrativeGroup>.Add(AdministrativeGroup myObject)
		{
			// Always throws, because an insert needs the owning client's id for the clientID
			// column and only IDaAdministrativeGroup.Add takes one.
			throw new DataAccessException("Method not implemented, please use Add(AdministrativeGroup adminGroup, SelvivikId clientId)");
		}

		void IDaDataAccess<AdministrativeGroup>.Add(Collection<AdministrativeGroup> myObjects)
		{
			// Bulk insert is not offered; this member always throws.
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Overwrites name, description, themeID, logoID and active of the row whose key equals
		/// adminGroup.Id; neither the key nor clientID is ever changed. The affected-row count is
		/// not checked, so an Id with no matching row updates nothing and raises no error.
		/// </summary>
		void IDaDataAccess<AdministrativeGroup>.Change(AdministrativeGroup adminGroup)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.Change");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, UpdateQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroup.Id.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("name", DbType.String, adminGroup.Name));
					dbCmd.Parameters.Add(BuildSqlParameter("description", DbType.String, adminGroup.Description));
					dbCmd.Parameters.Add(BuildSqlParameter("themeID", DbType.String, adminGroup.Personalization));
					dbCmd.Parameters.Add(BuildSqlParameter("logoID", DbType.String, adminGroup.PersonalizedLogoId.ToString()));
					// active is stored as a small integer: TrueOrFalse turns the Boolean into the
					// Int16 parameter value, and ExecuteMapping turns the column text back into a
					// Boolean.
					dbCmd.Parameters.Add(BuildSqlParameter("active", DbType.Int16, TrueOrFalse(adminGroup.Active)));
					LogDAFactory.Current.Debug("Executing the UpdateQuery");

					ExecuteNonQuery(dbCmd);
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
				throw new DataAccessException("Error while updating a AdministrativeGroup", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.Change");
			}
		}

		void IDaDataAccess<AdministrativeGroup>.Delete(SelvivikId adminGroupId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.Delete");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, DeleteQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					LogDAFactory.Current.Debug("Executing the DeleteQuery");

					// Exactly one row must be removed. Zero rows (no group with that key) or
					// several rows both throw a DataAccessException, which the catch for
					// DataAccessException below passes on unchanged.
					if (ExecuteNonQuery(dbCmd) != 1)
					{
						throw new DataAccessException("Impossible to delete a AdministrativeGroup");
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
				throw new DataAccessException("Error while deleting the AdministrativeGroup", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.Delete");
			}
		}

		/// <summary>
		/// Reports whether a group row with this key exists by selecting only its key column; the
		/// result becomes true as soon as ExecuteDataRow yields any row, and no mapping is done.
		/// </summary>
		bool IDaAdministrativeGroup.GroupIsACorrectAdministrativeGroup(SelvivikId administrativeGroupId)
		{
			LogDAFactory.Current.Debug("Entering IDaAdministrativeGroup.GroupIsACorrectAdministrativeGroup");

			bool groupIsfound = false;

			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();
				DataRow dr = null;

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectCheckAdministrativeGroupQuery()))
				{
					// SELECT_CHECK_ADMIN_GROUP names this parameter @objectID rather than
					// @client_administrative_groupID as the other group queries do, so the name
					// here must stay in step with that constant.
					dbCmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, administrativeGroupId.ToString()));
					LogDAFactory.Current.Debug("Get the groupId.");

					dr = this.ExecuteDataRow(dbCmd);

					if (dr != null)
					{
						groupIsfound = true;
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
				throw new DataAccessException("Error while trying to find the administrativeGroupId", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending IDaAdministrativeGroup.GroupIsACorrectAdministrativeGroup");
			}

			return groupIsfound;
		}

		/// <summary>
		/// Inserts a new group owned by clientId. The INSERT writes the literal 1 into active, so a
		/// new row always starts active whatever adminGroup.Active holds.
		/// </summary>
		void IDaAdministrativeGroup.Add(AdministrativeGroup adminGroup, SelvivikId clientId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.Add");
			DbConnection myDBConnection = null;
			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, InsertQuery()))
				{
					// A fresh Guid becomes the key and is written into the caller's object before
					// the insert runs. After success, adminGroup.Id holds the stored key; if the
					// insert fails, the object keeps this new, unsaved id.
					adminGroup.Id = new SelvivikId(Guid.NewGuid().ToString());
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroup.Id.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("name", DbType.String, adminGroup.Name));
					dbCmd.Parameters.Add(BuildSqlParameter("description", DbType.String, adminGroup.Description));
					dbCmd.Parameters.Add(BuildSqlParameter("themeID", DbType.String, adminGroup.Personalization));
					dbCmd.Parameters.Add(BuildSqlParameter("logoID", DbType.String, adminGroup.PersonalizedLogoId.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("default_administrative_group", DbType.Int16, 0));

					LogDAFactory.Current.Debug("Executing the InsertQuery");
					this.ExecuteNonQuery(dbCmd);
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
				throw new DataAccessException("Error while adding an AdministrativeGroup", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.Add");
			}
		}

		/// <summary>
		/// Lists a client's groups, leaving out rows whose default_administrative_group is not 0.
		/// </summary>
		Collection<AdministrativeGroup> IDaAdministrativeGroup.SelectAllByClientId(SelvivikId clientId)
		{
			LogDAFactory.Current.Debug("Entering IDaAdministrativeGroup.SelectAllByClientId");
			// The client check runs before the try block through a separate IDaClient. Its
			// DataAccessRecordNotFoundException therefore reaches the caller unwrapped, and no
			// connection of this class is opened for an unknown client.
			IDaClient dbClient = DaClientFactory.CreateFactory();

			//If the client doesn't exist, then the user cannot be authenticated.
			if (!dbClient.ClientExists(clientId))
			{
				throw new DataAccessRecordNotFoundException("Cannot get data for this client ID : " + clientId.ToString());
			}

			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectAllByClientIdQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectAllByClientQuery");
                    DataView dv = ExecuteDataView(dbCmd);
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
				throw new DataAccessException("Error while retreiving all administrative groups of a client", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending IDaAdministrativeGroup.SelectAllByClientId");
			}
		}

		/// <summary>
		/// Counts link rows for the group whose actorID is 'Pupil'. An unknown group key gives 0
		/// rather than an error, because COUNT without GROUP BY always returns one row.
		/// </summary>
		int IDaAdministrativeGroup.CountPupils(SelvivikId adminGroupId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.CountPupils");

			// int.MinValue is only a starting value; every path either assigns the scalar result
			// or throws, so it is never returned.
			int nbPupils = int.MinValue;
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, CountPupilsQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					LogDAFactory.Current.Debug("Calculating number of Pupils for the selected administrative_groupID");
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
			catch (Exception ex)
			{
				throw new DataAccessException("Error while counting Pupils for a selected AdministrativeGroup.", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.CountPupils");
				this.CloseDBConnection(myDBConnection);
			}
		}

		void IDaAdministrativeGroup.AttachPupil(SelvivikId pupilId, SelvivikId adminGroupId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.AttachPupil");
			DbConnection myDBConnection = null;
			try
			{
				//if the pupil is already attached to an administrativeGroup, then do not add it again
				if (PupilAttachedToAdministrativeGroup(pupilId, adminGroupId))
				{
					// Thrown as a DataAccessException, so the catch for that type passes it on
					// unchanged and the caller sees this message rather than the generic one at
					// the end.
					throw new DataAccessException("This pupil is already linked to this administrative Group.");
				}

				// The duplicate check above used and closed its own connection; this second
				// connection carries only the insert.
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, AttachPupilQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("user_actor_objectID", DbType.String, pupilId.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					// The actor type is fixed to 'Pupil', the value that COUNT_PUPILS and
					// SELECT_FROM_PUPIL filter on. The existence check ignores actorID, so an
					// existing link of any actor type for the same user and group blocks this
					// attach.
					dbCmd.Parameters.Add(BuildSqlParameter("actorID", DbType.String, "Pupil"));
					LogDAFactory.Current.Debug("Executing the AttachPupilQuery");

					// Zero inserted rows is reported as not found, and the dedicated catch below
					// rethrows it unchanged.
					if (ExecuteNonQuery(dbCmd) == 0)
					{
						throw new DataAccessRecordNotFoundException("Cannot attach the pupil " + pupilId.ToString() + " to the administrative group " + adminGroupId.ToString());
					}
				}
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessRecordNotFoundException)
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
				throw new DataAccessException("Error while attaching a Pupil to an Administrative Group", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.AttachPupil");
			}
		}

		/// <summary>
		/// Removes the link row for this pupil and group. The check before it refuses to detach
		/// when no link exists, so the caller gets a clear DataAccessException instead of a
		/// zero-row delete.
		/// </summary>
		void IDaAdministrativeGroup.DetachPupil(SelvivikId pupilId, SelvivikId adminGroupId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.DetachPupil");
			DbConnection myDBConnection = null;

			try
			{
				//if the pupil is not attached to an administrativeGroup, then you cannot detach him from it
				if (!PupilAttachedToAdministrativeGroup(pupilId, adminGroupId))
				{
					throw new DataAccessException("Cannot detach this pupil to the administrative group. He's not linked.");
				}

				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, DetachPupilQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("user_actor_objectID", DbType.String, pupilId.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					LogDAFactory.Current.Debug("Executing the DetachPupilQuery");
                    // Any affected-row count other than 1 throws, so zero rows or several matching
                    // link rows are both treated as failures.
                    if (ExecuteNonQuery(dbCmd) != 1)
                    {
                        throw new DataAccessException(String.Format(CultureInfo.InvariantCulture, "Could not detach the pupil {0} from the administrative group {1}", pupilId.ToString(), adminGroupId.ToString()));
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
				throw new DataAccessException("Error while detaching a Pupil from an Administrative Group", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.DetachPupil");
			}
		}

		/// <summary>
		/// Finds the pupil's group by joining the group table with the link table on the group key,
		/// keeping only links whose actorID is 'Pupil'. Only the one row from ExecuteDataRow is
		/// mapped, and a pupil with no link gives DataAccessRecordNotFoundException.
		/// </summary>
		AdministrativeGroup IDaAdministrativeGroup.GetAdministrativeGroupFromPupil(SelvivikId pupilId)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.GetAdministrativeGroupFromPupil");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();
				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectFromPupilQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("pupilID", DbType.String, pupilId.ToString()));

                    LogDAFactory.Current.Debug("Running the SelectFromPupilQuery.");
					DataRow dr = ExecuteDataRow(dbCmd);

					if (dr != null)
					{
						return ExecuteMapping(dr);
					}
					throw new DataAccessRecordNotFoundException("Unable to get data for this pupil ID.");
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
				throw new DataAccessException("Error while retreiving a single AdministrativeGroup", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.GetAdministrativeGroupFromPupil");
			}
		}

		/// <summary>
		/// Asks the same question as GroupIsACorrectAdministrativeGroup but uses the full SELECT
		/// from LoadById. The row is only tested for presence and never mapped, so a column that
		/// fails to convert cannot make this method throw.
		/// </summary>
		bool IDaAdministrativeGroup.AdministrativeGroupExists(SelvivikId adminGroupId)
		{
			bool adminGrpExist = false;
			LogDAFactory.Current.Debug("Entering method AdministrativeGroupExists");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectQuery()))
				{
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
					LogDAFactory.Current.Debug("Executing the test query of existence");

					DataRow dr = ExecuteDataRow(dbCmd);

					if (dr != null)
					{
						adminGrpExist = true;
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
				throw new DataAccessException("Error while testing the existence of a AdministrativeGroup.", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending method AdministrativeGroupExists");
			}

			return adminGrpExist;
		}

		#endregion " IDaAdministrativeGroup implementation"

		#region " Private functions "

		/// <summary>
		/// Test the existence of a link between an AdministrativeGroup and a pupil.
		/// </summary>
		/// <param name="pupilId">Pupil ID</param>
		/// <param name="administrativeGroupId">Administrative Group ID</param>
		/// <returns>True if a link exists</returns>
		private bool PupilAttachedToAdministrativeGroup(SelvivikId pupilId, SelvivikId administrativeGroupId)
		{
			// Starts as true and is cleared only when the query returns no row; every failure
			// throws instead of returning, so the starting value is only returned when a row was
			// found.
			bool attached = true;

			LogDAFactory.Current.Debug("Entering private method PupilAttachedToAdministrativeGroup");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand dbCmd = DefineQuery(myDBConnection, SelectExistAttachmentQuery()))
				{
					// The SQL calls this parameter @user_actorID although it is compared with the
					// user_actor_objectID column; binding it as user_actor_objectID would not
					// match the query text.
					dbCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, pupilId.ToString()));
					dbCmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, administrativeGroupId.ToString()));
                    
                    LogDAFactory.Current.Debug("Executing the test query of attachment");

					DataRow dr = ExecuteDataRow(dbCmd);

					if (dr == null)
					{
						attached = false;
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
				throw new DataAccessException("Error while testing the link between an administrative group and a pupil.", ex);
			}
			finally
			{
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending private method PupilAttachedToAdministrativeGroup");
			}

			return attached;
		}

		/// <summary>
		/// Map the datarow to an AdministrativeGroup object.
		/// </summary>
		/// <param name="dr">DataRow</param>
		/// <returns>The AdministrativeGroup, or null if the row is null</returns>
		private static AdministrativeGroup ExecuteMapping(DataRow dr)
		{

			// A null row maps to null instead of throwing; LoadById and
			// GetAdministrativeGroupFromPupil test for null themselves before calling.
			if (dr != null)
			{
				LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.ExecuteMapping(DataRow)");
				AdministrativeGroup mappedgroup = null;
				
				try
				{
					// Columns are read by name, so any query feeding this method must return
					// client_administrative_groupID, active, name, description, themeID and
					// logoID. The whole-row selects on t_clients_administrative_groups supply all
					// six. A missing column or a failed conversion is wrapped in
					// DataAccessException.
					mappedgroup = new AdministrativeGroup(new SelvivikId(dr["client_administrative_groupID"].ToString()),
														  TrueOrFalse(dr["active"].ToString()),
														  dr["name"].ToString(),
														  dr["description"].ToString(),
														  dr["themeID"].ToString(),
														  new SelvivikId(dr["logoID"].ToString()));
				}
				catch (Exception ex)
				{
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
				}

				LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.ExecuteMapping(DataRow)");
				return mappedgroup;
			}
			return null;

		}

		/// <summary>
		/// Map the dataview to an array of Administrative Group objects.
		/// </summary>
		/// <param name="dv">DataView</param>
		/// <returns>An Collection object containing the Administrative Groups</returns>
		private static Collection<AdministrativeGroup> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering DaAdministrativeGroup.ExecuteMapping(DataView)");
			Collection<AdministrativeGroup> mappedGroupCollection = new Collection<AdministrativeGroup>();

			try
			{
				// Rows are taken from the view's underlying Table, not from the view itself, so a
				// sort or row filter set on the DataView does not change the result; a null view
				// or table yields an empty collection.
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						mappedGroupCollection.Add(ExecuteMapping(dr));
					}
				}
			}
			catch (DataAccessException)
			{
				// Only DataAccessException from the row mapping is caught here; any other
				// exception leaves uncaught and is wrapped by the calling method's generic catch.
				throw;
			}

			LogDAFactory.Current.Debug("Ending DaAdministrativeGroup.ExecuteMapping(DataView)");
			return mappedGroupCollection;
		}

		#endregion " Private functions "

		/// <summary>
		/// The three constructors only forward to DaTool: a flag asking for a transaction, an
		/// existing DbTransaction to reuse, or no argument at all.
		/// </summary>
		public DaAdministrativeGroup(bool needTransaction)
			: base(needTransaction)
		{
		}

		public DaAdministrativeGroup(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		public DaAdministrativeGroup()
			: base()
		{
		}

		#region " SQL Requests "

		/// <summary>
		/// active is written as the literal 1 rather than bound from a parameter, so every inserted
		/// group starts active.
		/// </summary>
		private const string INSERT = "INSERT INTO t_clients_administrative_groups(client_administrative_groupID, clientID, name, description, themeID, logoID, active) VALUES (@client_administrative_groupID, @clientID, @name, @description, @themeID, @logoID, 1)";
		private const string DELETE = "DELETE FROM t_clients_administrative_groups WHERE client_administrative_groupID = @client_administrative_groupID";
		private const string UPDATE = "UPDATE t_clients_administrative_groups SET name=@name, description=@description, themeID=@themeID, logoID=@logoID, active = @active WHERE client_administrative_groupID=@client_administrative_groupID";
		private const string SELECT_ALL = "SELECT * FROM t_clients_administrative_groups";
		private const string SELECT = "SELECT * FROM t_clients_administrative_groups WHERE client_administrative_groupID = @client_administrative_groupID";
		/// <summary>
		/// Rows with default_administrative_group other than 0 are excluded, so a client's default
		/// group never appears in this list, while SELECT_ALL still returns it.
		/// </summary>
		private const string SELECT_ALL_BY_CLIENTID = "SELECT c.* FROM t_clients_administrative_groups AS c WHERE c.clientID = @clientID AND c.default_administrative_group = 0";
		/// <summary>
		/// Matches on user and group only, with no actorID condition, so a link stored with any
		/// actor type counts as attached.
		/// </summary>
		private const string SELECT_EXIST = "SELECT user_actor_objectID FROM j_clients_administrative_groups_users WHERE user_actor_objectID = @user_actorID AND client_administrative_groupID = @client_administrative_groupID";

		private const string SELECT_FROM_PUPIL = "SELECT tcag.* FROM t_clients_administrative_groups AS tcag " +
            "INNER JOIN j_clients_administrative_groups_users AS jcagu ON tcag.client_administrative_groupID=jcagu.client_administrative_groupID " +
            "WHERE jcagu.user_actor_objectID=@pupilID AND jcagu.actorID='Pupil'";

		private const string SELECT_CHECK_ADMIN_GROUP = "SELECT client_administrative_groupID AS Id FROM t_clients_administrative_groups WHERE client_administrative_groupID = @objectID";

		/// <summary>
		/// The single Nb column is what ExecuteScalar reads as the pupil count in CountPupils.
		/// </summary>
		private const string COUNT_PUPILS = "SELECT COUNT(jcagu.user_actor_objectID) AS Nb " +
            "FROM j_clients_administrative_groups_users AS jcagu " +
            "WHERE jcagu.actorID = 'Pupil' AND jcagu.client_administrative_groupID = @client_administrative_groupID";

		private const string ATTACH_PUPIL = "INSERT INTO j_clients_administrative_groups_users(user_actor_objectID, client_administrative_groupID, actorID) " +
            "VALUES (@user_actor_objectID, @client_administrative_groupID, @actorID)";

		/// <summary>
		/// Like SELECT_EXIST, this has no actorID condition, so it removes the pair's link whatever
		/// actor type it was stored with.
		/// </summary>
		private const string DETACH_PUPIL = "DELETE FROM j_clients_administrative_groups_users WHERE user_actor_objectID = @user_actor_objectID AND client_administrative_groupID = @client_administrative_groupID";

		#endregion " SQL Request "
	}
}
