using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// This class implements the database layer to manage a HRManager.
	/// </summary>
	internal sealed class DaHRManager : DaTool, IDaHRManager
	{
		#region	Private constants

		/// <summary>
		/// This constant contains the query to select all the HR managers.
		/// </summary>
		private const string SELECTALL = "";
		
		/// <summary>
		/// This constant contains the query to insert HR manager parameters into the database.
		/// </summary>
		private const string INSERT = "INSERT INTO t_parameters_hr_managers" +
												"(parameterID, user_actorID, pupils_substituted_total_count, pupils_to_substitute_total_count) " +
											 "VALUES (@parameterID, @user_actorID, @pupils_substituted_total_count, @pupils_to_substitute_total_count)";

		/// <summary>
		/// This constant contains the query to update HR manager parameters into the database.
		/// </summary>
		private const string UPDATE = "UPDATE t_parameters_hr_managers SET " +
											 "pupils_substituted_total_count = @pupils_substituted_total_count, " +
											 "pupils_to_substitute_total_count = @pupils_to_substitute_total_count " +
											 "WHERE user_actorID = @user_actorID";

		
		/// <summary>
		/// Only rows whose actor is 'HRManager' and that are linked to the given client are
		/// returned. A manager linked to several objects can appear once for each matching link
		/// row.
		/// </summary>
		private const string SELECT_ALL_BY_CLIENT = "SELECT P.*, JUA.active_user " +
								"FROM t_parameters_hr_managers AS P " +
								"INNER JOIN j_users_actors AS JUA " +
									"ON P.user_actorID = JUA.user_actorID " +
									"AND JUA.actorID = 'HRManager' " +
								"INNER JOIN j_users_actors_objects AS JUAO " +
									"ON JUA.user_actorID = JUAO.user_actorID " +
									"AND JUAO.objectID = @clientID";
		
		/// <summary>
		/// This constant contains the query to select HR manager parameters from the database.
		/// </summary>
		private const string SELECT = "SELECT T.*, A.active_user FROM t_parameters_hr_managers AS T, j_users_actors AS A " +
										"WHERE A.user_actorID = T.user_actorID " +
										"AND A.user_actorID = @user_actorID";

 		/// <summary>
		/// This constant contains the query to delete HR manager parameters from the database.
		/// </summary>
		private const string DELETE = "DELETE " +
										 "FROM t_parameters_hr_managers " +
										 "WHERE user_actorID = @user_actorID";

		#endregion
	
		#region Private static methods
		
		/// <summary>
		/// Method to return the query to select a HRManager
		/// </summary>
		private static string SelectQuery()
		{
			// The join on user_actorID pulls active_user from j_users_actors, so a parameters row
			// without a matching actor row is not returned and LoadById reports it as not found.
			return SELECT;
		}

		/// <summary>
		/// Method to return the query to update a HRManager
		/// </summary>
		private static string UpdateQuery()
		{
			return UPDATE;
		}

		/// <summary>
		/// Method to return the query to delete a HRManager
		/// </summary>
		private static string DeleteQuery()
		{
			return DELETE;
		}

		/// <summary>
		/// Method to return the query to insert a HRManager
		/// </summary>
		private static string InsertQuery()
		{
			return INSERT;
		}
		
		/// <summary>
		/// Method to return the query to select all HRManagers of a client
		/// </summary>
		private static string SelectAllByClientQuery()
		{
			return SELECT_ALL_BY_CLIENT;
		}
		#endregion

		#region IDataReader methods

		/// <summary>
		/// Loads a role.
		/// </summary>
		/// <param name="managerId">The unique identifier of the role.</param>
		/// <returns>A object HRManager</returns>
		/// <remarks>
		/// <exception cref="DataAccessRecordNotFoundException">This exception is thrown if the HRManager doesn't exist</exception>
		/// <exception cref="DataAccessException">Thrown when an error occurred while loading the HRManager</exception>
		/// </remarks>
		HRManager IDaDataReader<HRManager>.LoadById(SelvivikId managerId)
		{
			LogDAFactory.Current.Debug("Starting method IDataReader.LoadById");
			DbConnection myDBConnection = null;

			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand myCommand = DefineQuery(myDBConnection, SelectQuery()))
				{
					// The identifier is bound as a string parameter. Its ToString form must match
					// the stored user_actorID text exactly.
					myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, managerId.ToString()));

					LogDAFactory.Current.Debug("Db query to find the HRManager");
					
					// A null row means no match. It becomes DataAccessRecordNotFoundException
					// instead of a null result.
					DataRow rowFind = this.ExecuteDataRow(myCommand);
					if (rowFind != null)
					{
						return ExecuteMapping(rowFind);
					}
					throw new DataAccessRecordNotFoundException("Unable to get data for this HRManagerID : " + managerId.ToString());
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
				throw new DataAccessException("Error while retreiving a single HRManager", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending method IDataReader.LoadById");
				// This runs on every path, including after the return inside the using block, so
				// the connection opened above is always handed back.
				CloseDBConnection(myDBConnection);
			}
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <returns>Never return because this method throws an exception</returns>
		/// <exception cref="DataAccessException">Always thrown</exception>
		Collection<HRManager> IDaDataReader<HRManager>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <exception cref="DataAccessException">Always thrown</exception>
		void IDaDataAccess<HRManager>.Add(HRManager myHRManager)
		{
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <exception cref="DataAccessException">Always thrown</exception>
		void IDaDataAccess<HRManager>.Add(Collection<HRManager> myHRManagers)
		{
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Updates a specific role parameters.
		/// </summary>
		/// <param name="manager">Object containing the role parameters.</param>
		/// <remarks>
		/// <exception cref="DataAccessException">This exception is thrown if impossible to update the role parameters</exception>
		/// </remarks>
		void IDaDataAccess<HRManager>.Change(HRManager manager)
		{
			LogDAFactory.Current.Debug("Entering in IDataAccess.Change");
			DbConnection myDBConnection = null;
			
			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				using (DbCommand myCommand = DefineQuery(myDBConnection, UpdateQuery()))
				{
					myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, manager.Id.ToString()));
					myCommand.Parameters.Add(BuildSqlParameter("pupils_substituted_total_count", DbType.UInt32, manager.PupilsSubstitutedTotalCount));
					myCommand.Parameters.Add(BuildSqlParameter("pupils_to_substitute_total_count", DbType.UInt32, manager.PupilsToSubstituteTotalCount));

					LogDAFactory.Current.Debug("Executing SQL query updating the HRManager");
					// Anything other than exactly one updated row is an error. Zero rows means no
					// parameters exist for this actor, and the active status below is then never
					// changed.
					if (this.ExecuteNonQuery(myCommand) != 1)
					{
						throw new DataAccessException("Unable to update a HRManager");
					}
				}
				// Update the active_user field in the j_users_actors table.
				IDaUserAccount userAccount = null;
				// The account component joins the current transaction when there is one, so the
				// parameter update and the status change commit or roll back together. Without a
				// transaction the two writes are independent, and a failure in the second leaves
				// the first in place.
				if (CurrentTransaction != null)
				{
					userAccount = new DaUserAccount(CurrentTransaction);
				}
				else
				{
					userAccount = new DaUserAccount();
				}

				// Runs only after the parameters row was updated. The active flag is stored on the
				// actor row in j_users_actors, not in t_parameters_hr_managers.
				userAccount.ChangeActorStatus(manager.Id, manager.Active);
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
			catch (Exception ex)
			{
				throw new DataAccessException("Error while updating a HRManager", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Exiting IDataAccess.Change");
				this.CloseDBConnection(myDBConnection);
			}
		}

		/// <summary>
		/// Deletes a role.
		/// </summary>
		/// <remarks>
		/// <exception cref="DataAccessException">This exception is thrown if it is impossible to delete a role</exception>
		/// </remarks>
		void IDaDataAccess<HRManager>.Delete(SelvivikId managerId)
		{
			LogDAFactory.Current.Debug("Entering method IDaDataAccess.Delete");
			DbConnection myDBConnection = null;
			
			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				// Delete the role parameters.			
				using (DbCommand myCommand = DefineQuery(myDBConnection, DeleteQuery()))
				{				
					myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, managerId.ToString()));
					
					LogDAFactory.Current.Debug("Deleting the HRManager parameters");
					// The parameters row is deleted first, and the method stops if exactly one row
					// was not removed. The actor links are therefore only removed for an existing
					// manager.
					if (this.ExecuteNonQuery(myCommand) != 1)
					{
						throw new DataAccessException("Unable to delete the HRManager parameters.");
					}
				}
				
				// Delete the actor informations.
				IDaUserAccount userAccount = null;
				if (CurrentTransaction != null)
				{
					userAccount = new DaUserAccount(CurrentTransaction);
				}
				else
				{
					userAccount = new DaUserAccount();
				}

				// Delete the information in the j_user_actors_objects table.
				userAccount.DeleteActorObject(managerId);

				// Delete the actor of the user.
				SelvivikId userId = userAccount.GetUserIdFromActor(managerId, ActorType.HRManager);
				userAccount.DeleteActor(userId, ActorType.HRManager);
				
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
			catch (Exception ex)
			{
				throw new DataAccessException("Error while deleting the HRManager", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Exiting method IDaDataAccess.Delete");
				CloseDBConnection(myDBConnection);
			}
		}
		#endregion

		#region IDaHRManager methods

		/// <summary>
		/// Add a role.
		/// </summary>
		/// <remarks>
		/// <exception cref="DataAccessException">This exception is thrown if it is impossible to create a new role</exception>
		/// </remarks>
		void IDaHRManager.Add(HRManager manager, SelvivikId userId, SelvivikId clientId)
		{
			LogDAFactory.Current.Debug("Entering DaHRManager.Add");
			DbConnection myDBConnection = null;
			
			try
			{
				myDBConnection = this.SelectAndOpenConnection();

				// Add a new actor and capture the actorID generated.
				// Add a new record in the j_user_actors_objects table linking the actors and the clientID.
				IDaUserAccount userAccount = null;
				// Reuses the current transaction when there is one, so the actor, its client link
				// and the parameters row are written as one unit.
				if (CurrentTransaction != null)
				{
					userAccount = new DaUserAccount(CurrentTransaction);
				}
				else
				{
					userAccount = new DaUserAccount();
				}

				// Add the default role for the user to link the role to the clientID for this HRManager
				manager.Id = userAccount.InsertActor(userId, ActorType.HRManager);
				userAccount.InsertActorObject(manager.Id, clientId);
				
				userAccount = null;

				using (DbCommand myCommand = DefineQuery(myDBConnection, InsertQuery()))
				{
					// Each parameters row gets a fresh GUID as its own key. The manager itself is
					// identified by user_actorID.
					myCommand.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, System.Guid.NewGuid().ToString()));
					myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, manager.Id.ToString()));
					myCommand.Parameters.Add(BuildSqlParameter("pupils_substituted_total_count", DbType.UInt32, manager.PupilsSubstitutedTotalCount));
					myCommand.Parameters.Add(BuildSqlParameter("pupils_to_substitute_total_count", DbType.UInt32, manager.PupilsToSubstituteTotalCount));

					LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new HRManager");
					if (this.ExecuteNonQuery(myCommand) != 1)
					{
						// The message embeds the query text only, never the parameter values.
						throw new DataAccessException("Error while adding parameters for a new HRManager. Query failed : " + InsertQuery());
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
				throw new DataAccessException("Error while adding parameters for a new HRManager.", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaHRManager.Add");
				this.CloseDBConnection(myDBConnection);
			}
		}

		/// <summary>
		/// Loads all HR managers of a client.
		/// </summary>
		/// <param name="clientId">The unique identifier of the client.</param>
		/// <returns>The collection of HR managers.</returns>
		/// <remarks>
		/// <exception cref="DataAccessRecordNotFoundException">This exception is thrown if the client doesn't exist</exception>
		/// <exception cref="DataAccessException">Thrown when an error occurred while loading the HR managers</exception>
		/// </remarks>
		Collection<HRManager> IDaHRManager.SelectAllByClient(SelvivikId clientId)
		{
			LogDAFactory.Current.Debug("Entering DaHRManager.SelectAllByClient");

			IDaClient dac = DaClientFactory.CreateFactory();
			// The client's existence is checked first, through a separate component, so an unknown
			// client raises "not found" instead of returning an empty collection. A known client
			// with no managers yields an empty collection.
			if (!dac.ClientExists(clientId))
			{
				throw new DataAccessRecordNotFoundException("Cannot get data for this client ID : " + clientId.ToString());
			}

			DbConnection myDBConnection = null;
			try
			{
				myDBConnection = this.SelectAndOpenConnection();
					
				using (DbCommand myCommand = DefineQuery(myDBConnection, SelectAllByClientQuery()))
				{
					myCommand.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectAllByClientQuery");
					DataView dtvFindClients = this.ExecuteDataView(myCommand);
					return ExecuteMapping(dtvFindClients);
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
				throw new DataAccessException("Error while retreiving all HRManagers of a client", ex);
			}
			finally
			{
				// Here the connection is closed before the end is logged, the reverse of the other
				// methods. This has no effect on behaviour.
				this.CloseDBConnection(myDBConnection);
				LogDAFactory.Current.Debug("Ending DaHRManager.SelectAllByClient");
			}
		}


		#endregion
		
		#region Private methods

		/// <summary>
		/// Maps tabular values into a single HRManager.
		/// </summary>
		/// <param name="dr">The tabular ADO.NET data source.</param>
		/// <returns>A HRManager object.</returns>
		/// <remarks>
		/// <exception cref="DataAccessException">Thrown when mapping values is impossible</exception>
		/// </remarks>
		private static HRManager ExecuteMapping(DataRow dr)
		{
			if (dr != null)
			{
				LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
				HRManager myHRManager = null;
				try
				{
					// active_user is read as text and converted by TrueOrFalse. Both counters are
					// parsed with the invariant culture, so a negative, non-numeric or null value
					// (which gives an empty string) throws and is wrapped below.
					myHRManager = new HRManager(new SelvivikId(dr["user_actorID"].ToString()), TrueOrFalse(dr["active_user"].ToString()));
					myHRManager.PupilsSubstitutedTotalCount = uint.Parse(dr["pupils_substituted_total_count"].ToString(), CultureInfo.InvariantCulture);
					myHRManager.PupilsToSubstituteTotalCount = uint.Parse(dr["pupils_to_substitute_total_count"].ToString(), CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
				}
				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
				return myHRManager;
			}
			// A null row maps to null. The collection mapper never passes null, so only LoadById,
			// which checks beforehand, relies on this.
			return null;
		}

		/// <summary>
		/// Maps tabular values into a collection of HRManager.
		/// </summary>
		/// <param name="dv">The tabular ADO.NET data source.</param>
		/// <returns>A collection of HRManager.</returns>
		/// <remarks>
		/// <exception cref="DataAccessException">Thrown when an error occurred while mapping values</exception>
		/// </remarks>
		private static Collection<HRManager> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
			Collection<HRManager> myHRManagerCollection = new Collection<HRManager>();
			
			try
			{					
                // A null view, table or row set yields an empty collection, not an error.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					
					// The loop iterates the underlying table rows directly, so any sort or filter
					// set on the view is ignored.
					for (int i = 0; i < dv.Table.Rows.Count; i++)
					{
						myHRManagerCollection.Add(ExecuteMapping(dv.Table.Rows[i]));
					}
				}
			}
			catch (DataAccessException)
			{
				throw;
			}
			
			LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");
			return myHRManagerCollection;
		}
		#endregion
		#region CTOR

		/// <summary>
		/// Constructor with transaction
		/// </summary>
		/// <param name="needTransaction">True if the component has to be used like transaction</param>
		public DaHRManager(bool needTransaction) : base(needTransaction)
		{
		}

		/// <summary>
		/// Constructor for re-using the current transaction
		/// </summary>
		/// <param name="reusableTransaction"></param>
		public DaHRManager(DbTransaction reusableTransaction) : base(reusableTransaction)
		{
		}

		/// <summary>
		/// Constructor without transaction
		/// </summary>
		public DaHRManager():base()
		{
		}
		#endregion
	}
}
