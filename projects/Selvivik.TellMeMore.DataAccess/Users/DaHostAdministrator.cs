using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using IDaHost = Selvivik.TellMeMore.DataAccess.SystemCore.IDaHost;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// This class contains the methods used to manage Host Administrators
    /// </summary>
    internal sealed class DaHostAdministrator : DaTool, IDaHostAdministrator
    {
        #region Queries

        /// <summary>
        /// SELECT query on j_user_actors to select the Host Administratoron the selected administratorID
        /// </summary>
        private const string SELECT = "SELECT A.* FROM j_users_actors AS A WHERE A.actorID = 'HostAdministrator' AND A.user_actorID = @user_actorID";

        /// <summary>
        /// SELECT query on j_user_actors to select all Host Administrators
        /// </summary>
        private const string SELECT_ALL = "SELECT A.* FROM j_users_actors AS A WHERE A.actorID = 'HostAdministrator'";

        /// <summary>
        /// Clear the default HostAdministrator for the selected administratorID
        /// </summary>
        private const string CLEAR_DEFAULT_HOST = "UPDATE j_users_actors_objects SET default_object = 0 WHERE default_object = 1 AND user_actorID IN (SELECT user_actorID FROM j_users_actors WHERE actorID = 'HostAdministrator' AND user_actorID = @user_actorID)";

        /// <summary>
        /// Set a host for a Host Administrator
        /// </summary>
        private const string ADD_DEFAULT_HOST = "UPDATE j_users_actors_objects SET default_object = 1 WHERE objectID = @hostID AND user_actorID IN (SELECT user_actorID FROM j_users_actors WHERE actorID = 'HostAdministrator' AND user_actorID = @user_actorID)";

        /// <summary>
        /// Count host administrators for a selected host
        /// </summary>
        private const string SELECT_HOST_ADMIN_IN_HOST = "SELECT COUNT(user_actor_objectID) AS NB FROM j_users_actors_objects WHERE user_actorID = @user_actorID AND objectID = @hostID";

        /// <summary>
        /// Insert a new Host for a Host Administrator
        /// </summary>
        private const string INSERT_HOST_FOR_HOST_ADMIN = "INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) VALUES(@user_actor_objectID, @user_actorID, @hostID, 0)";

        /// <summary>
        /// Delete the selected Host for a Host Administrator
        /// </summary>
        private const string DELETE_HOST_FROM_HOST_ADMIN = "DELETE FROM j_users_actors_objects WHERE user_actorID=@user_actorID AND objectID=@hostID";

        /// <summary>
        /// Get a list of Host Administrators for a selected Host
        /// </summary>
        private const string SELECT_HOST_ADMINISTRATOR_FOR_HOST = "SELECT A.* FROM j_users_actors AS A, j_users_actors_objects AS O WHERE A.actorID = 'HostAdministrator' AND A.user_actorID = O.user_actorID AND O.objectID = @hostID";

        /// <summary>
        /// Count number of HostAdministrators for a Host
        /// </summary>
        private const string SELECT_COUNT_HOST_ADMINS = "SELECT COUNT(U.user_actorID) AS NB FROM j_users_actors AS U WHERE U.actorID = 'HostAdministrator' AND U.user_actorID IN (SELECT user_actorID FROM j_users_actors_objects WHERE objectID = @hostID)";
        #endregion

        #region Queries methods

        /// <summary>
        /// Returns the SELECT query
        /// </summary>
        /// <returns>
        /// The SELECT query
        /// </returns>
        private static string SelectQuery()
        {
            return SELECT;
        }

        /// <summary>
        /// Returns the SELECT query
        /// </summary>
        /// <returns>
        /// The SELECT query
        /// </returns>
        private static string SelectCountHostAdmins()
        {
            return SELECT_COUNT_HOST_ADMINS;
        }

        /// <summary>
        /// Returns the SELECT query
        /// </summary>
        /// <returns>
        /// The SELECT query
        /// </returns>
        private static string SelectHostAdminByHost()
        {
            return SELECT_HOST_ADMINISTRATOR_FOR_HOST;
        }

        /// <summary>
        /// Returns the INSERT OBJECT TO HOST ADMINISTRATOR query.
        /// </summary>
        /// <returns>
        /// The string containing the SQL request to execute the query.
        /// </returns>
        private static string InsertHostToHostAdmin()
        {
            return INSERT_HOST_FOR_HOST_ADMIN;
        }

        /// <summary>
        /// Returns the DELETE OBJECT TO HOST ADMINISTRATOR query.
        /// </summary>
        /// <returns>
        /// The string containing the SQL request to execute the query.
        /// </returns>
        private static string DeleteHostFromHostAdminQuery()
        {
            return DELETE_HOST_FROM_HOST_ADMIN;
        }

        /// <summary>
        /// Returns the COUNT HOST FOR HOST ADMINISTRATOR query.
        /// </summary>
        /// <returns>
        /// The string containing the SQL request to execute the query.
        /// </returns>
        private static string SelectHostAdminInHost()
        {
            return SELECT_HOST_ADMIN_IN_HOST;
        }

        /// <summary>
        /// Returns the CLEAR DEFAULT HOST query.
        /// </summary>
        /// <returns>
        /// The string containing the SQL request to execute the query.
        /// </returns>
        private static string ClearDefaultHostQuery()
        {
            return CLEAR_DEFAULT_HOST;
        }

        /// <summary>
        /// Returns the SET DEFAULT HOST query.
        /// </summary>
        /// <returns>
        /// The string containing the SQL request to execute the query.
        /// </returns>
        private static string SetDefaultHostQuery()
        {
            return ADD_DEFAULT_HOST;
        }

        /// <summary>
        /// Returns the SELECT on all elements query
        /// </summary>
        /// <returns>
        /// The SELECT all elements query
        /// </returns>
        private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        #endregion Queries methods

        #region IDaDataReader members

        /// <summary>
        /// Load the HostAdministrator object from the BDD for the selected administratorID
        /// </summary>
        /// <param name="administratorId">SelvivikID of the HostAdministrator to retreive</param>
        /// <returns>HostAdministrator instance</returns>
        HostAdministrator IDaDataReader<HostAdministrator>.LoadById(SelvivikId administratorId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.LoadById");

            DbConnection dbConn = null;
            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // Get the SELECT query
                using (DbCommand cmd = DefineQuery(dbConn, SelectQuery()))
                {
                    // Define the user_actorID parameter
                    cmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));

                    LogDAFactory.Current.Debug("Db query to find the HostAdministrator");
                    // Execute query within the opened connection.
                    DataRow dr = ExecuteDataRow(cmd);
                    // A null row means no match, which becomes DataAccessRecordNotFoundException
                    // rather than a null return, so callers never receive null from this method.
                    if (dr != null)
                    {
                        return ExecuteMapping(dr);
                    }
                    throw new DataAccessRecordNotFoundException("Unable to get data for this HostAdministratorID : " + administratorId);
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
                throw new DataAccessException("Error while retreiving a single HostAdministrator", ex);
            }
            finally
            {
                // Runs on every path, including the not-found throw, so the connection opened
                // above is always released.
                CloseDBConnection(dbConn);
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.LoadById");
            }
        }

        /// <summary>
        /// Load all HostAdministrator objects from the BDD
        /// </summary>
        /// <returns>Collection of host administrators</returns>
        Collection<HostAdministrator> IDaDataReader<HostAdministrator>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.SelectAll");

            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // Get the SELECT ALL query
                using (DbCommand cmd = DefineQuery(dbConn, SelectAllQuery()))
                {
                    // Execute query within the opened connection.
                    DataView dv = ExecuteDataView(cmd);
                    LogDAFactory.Current.Debug("Running the SelectAllQuery.");

                    // Each row goes through the single-row mapping, so a bad row aborts the whole
                    // list with a DataAccessException.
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
                throw new DataAccessException("Error while retreiving a list of HostAdministrators", ex);
            }
            finally
            {
                CloseDBConnection(dbConn);
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.SelectAll");
            }
        }

        /// <summary>
        /// Add is disabled, because we need a Host ID to successfully add a Host Administrator.
        /// Use Add(HostAdministrator hostAdministrator, SelvivikID hostId) instead.
        /// </summary>
        /// <param name="hostAdministrator">HostAdministrator instance</param>
        void IDaDataAccess<HostAdministrator>.Add(HostAdministrator hostAdministrator)
        {
            throw new DataAccessException("This method is not implemented because it requires an associated HostID. Please use method Add(HostAdministrator hostAdministrator, SelvivikID hostId).");
        }

        /// <summary>
        /// Adding a collection of HostAdministrators is not supported
        /// </summary>
        /// <param name="hostAdministrators">Collection of HostAdministrators instance</param>
        void IDaDataAccess<HostAdministrator>.Add(Collection<HostAdministrator> hostAdministrators)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Change the active status of a HostAdministrator
        /// </summary>
        /// <param name="hostAdministrator">HostAdministrator instance to update</param>
        void IDaDataAccess<HostAdministrator>.Change(HostAdministrator hostAdministrator)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.Change");
            try
            {
                // The helper shares CurrentTransaction, so this status change runs in this
                // instance's transaction when there is one.
                IDaUserAccount userAccountAccess = new DaUserAccount(CurrentTransaction);
                userAccountAccess.ChangeActorStatus(hostAdministrator.Id, hostAdministrator.Active);
                userAccountAccess = null;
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
                throw new DataAccessException("Error while updating a single HostAdministrator", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.Change");
            }
        }

        /// <summary>
        /// Remove the HostAdministrator from the DB
        /// </summary>
        /// <param name="administratorId">SelvivikId of the hostAdministrator to delete</param>
        void IDaDataAccess<HostAdministrator>.Delete(SelvivikId administratorId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.Delete");

            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // The helper shares CurrentTransaction so the three deletes run in this instance's
                // transaction scope when there is one.
                IDaUserAccount userAccount = new DaUserAccount(CurrentTransaction);
                // delete the administrator in table j_users_actors_objects
                userAccount.DeleteActorObject(administratorId);
                // retreive the user associated to the administrator
                SelvivikId userId = userAccount.GetUserIdFromActor(administratorId, ActorType.HostAdministrator);
                // Delete the administrator in table j_users_actors
                userAccount.DeleteActor(userId, ActorType.HostAdministrator);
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
                throw new DataAccessException("Error while deleting a single HostAdministrator", ex);
            }
            finally
            {
                CloseDBConnection(dbConn);
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.Delete");
            }
        }
        #endregion IDaDataReader members

        #region IDaHostAdministrator members

        /// <summary>
        /// Add a Host Administrator in the BDD
        /// </summary>
        /// <param name="hostAdministrator">HostAdministrator instance to insert</param>
        /// <param name="userId">SelvivikId that is the user to associate</param>
        void IDaHostAdministrator.Add(HostAdministrator hostAdministrator, SelvivikId userId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.Add");
            try
            {
                IDaUserAccount userAccountAccess = new DaUserAccount(CurrentTransaction);
                hostAdministrator.Id = userAccountAccess.InsertActor(userId, ActorType.HostAdministrator);
                userAccountAccess = null;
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
                throw new DataAccessException("Error while adding a HostAdministrator.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.Add");
            }
        }

        /// <summary>
        /// Set the default Host for the selected Administrator.
        /// </summary>
        /// <param name="administratorId">SelvivikId of the selected Administrator</param>
        /// <param name="hostId">SelvivikId of the default Host to set</param>
        void IDaHostAdministrator.DefineDefaultHostForHostAdministrator(SelvivikId administratorId, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.DefineDefaultHostForHostAdministrator");

            DbConnection dbConn = null;
            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // The clear and set run on the same connection; if the set fails after the clear
                // succeeded, the administrator is left with no default host.
                using (DbCommand cmd1 = DefineQuery(dbConn, ClearDefaultHostQuery()))
                {
                    // Define the user_actorID parameter
                    cmd1.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));

                    LogDAFactory.Current.Debug("Clear the default host for the selected administratorId " + administratorId);
                    ExecuteNonQuery(cmd1);
                }

                // If the host is not linked to this administrator, no row matches and the update
                // does nothing, so the administrator ends up with no default.
                using (DbCommand cmd2 = DefineQuery(dbConn, SetDefaultHostQuery()))
                {
                    // Define the user_actorID parameter
                    cmd2.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));
                    cmd2.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

                    LogDAFactory.Current.Debug("Set the default host for the selected administratorId " + administratorId + " and the Host " + hostId);
                    ExecuteNonQuery(cmd2);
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
                throw new DataAccessException("Error while setting a default host for a host administrator. Query failed.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.DefineDefaultHostForHostAdministrator");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Add a Host the selected Host Administrator
        /// </summary>
        /// <param name="administratorId">SelvivikId of the selected HostAdministrator</param>
        /// <param name="hostId">SelvivikId of the Host to add</param>
        /// <param name="defaultHost">Flag to set or not the selected host as default</param>
        void IDaHostAdministrator.AddHostToHostAdministrator(SelvivikId administratorId, SelvivikId hostId, bool defaultHost)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.AddHostToHostAdministrator");

            // Local variable
            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // Flag to control the insert
                bool insertAllowed = false;
                LogDAFactory.Current.Debug("Check if the Host is already affected to the Host Administrator");
                using (DbCommand cmd = DefineQuery(dbConn, SelectHostAdminInHost()))
                {
                    // Define the user_actorID parameter
                    cmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));
                    // Define the hostID parameter
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

                    // Counts existing link rows for this exact administrator and host pair; zero
                    // is the only value that allows the insert.
                    int nb = ExecuteScalar(cmd);

                    if (nb == 0)
                    {
                        insertAllowed = true;
                    }
                }

                //If insertion is allowed, we add the new Host for the Administrator and set this new Host as the default Host if selected.
                if (insertAllowed)
                {
                    LogDAFactory.Current.Debug("This Host is not affected to the selected HostAdministrator. Insert method is allowed.");

                    using (DbCommand cmd = DefineQuery(dbConn, InsertHostToHostAdmin()))
                    {
                        // Define the user_actor_objectID parameter
                        cmd.Parameters.Add(BuildSqlParameter("user_actor_objectID", DbType.String, Guid.NewGuid().ToString()));
                        // Define the user_actorID parameter
                        cmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));
                        // Define the hostID parameter
                        cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

                        LogDAFactory.Current.Debug("Insert the Host for the selector Host Administrator.");
                        ExecuteNonQuery(cmd);
                    }

                    //If Default Host is selected, then:
                    if (defaultHost)
                    {
                        // A separate instance is used so the default is set through the interface
                        // method; it shares CurrentTransaction so it sees the link inserted above.
                        IDaHostAdministrator hostAdministratorAccess = new DaHostAdministrator(CurrentTransaction);
                        hostAdministratorAccess.DefineDefaultHostForHostAdministrator(administratorId, hostId);
                        hostAdministratorAccess = null;
                    }
                }
                else
                {
                    LogDAFactory.Current.Debug("This Host is affected to the selected HostAdministrator. Insert method is denied.");
                    // This DataAccessException passes through the DataAccessException catch below
                    // unchanged rather than being wrapped.
                    throw new DataAccessException("Impossible to affect this Host (" + hostId + ") to the HostAdministrator (" + administratorId + "). This host is already affected to the selected administrator.");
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
                throw new DataAccessException("Error while adding a host to a HostAdministrator.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.AddHostToHostAdministrator");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Remove the selected Host from the selected Host Administrator
        /// </summary>
        /// <param name="administratorId">SelvivikId of the selected HostAdministrator</param>
        /// <param name="hostId">SelvivikId of the Host to remove</param>
        void IDaHostAdministrator.RemoveHostFromHostAdministrator(SelvivikId administratorId, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.RemoveHostFromHostAdministrator");

            // Local variable
            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(dbConn, DeleteHostFromHostAdminQuery()))
                {
                    // Define the user_actorID parameter
                    cmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));
                    // Define the hostID parameter
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

                    LogDAFactory.Current.Debug("Executing DeleteHostFromHostAdminQuery");
                    ExecuteNonQuery(cmd);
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
                throw new DataAccessException("Error while removing a host from a HostAdministrator.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.RemoveHostFromHostAdministrator");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Retreive a Collection of HostAdministrators for a selected Host
        /// </summary>
        /// <param name="hostId">SelvivikId of the selected Host</param>
        /// <returns>Collection of HostAdministrator</returns>
        Collection<HostAdministrator> IDaHostAdministrator.GetHostAdministratorsForHost(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.GetHostAdministratorsForHost");

            // Verify if the current Host exists
            IDaHost hostAccess = DaHostFactory.CreateFactory();
            // This check sits outside the try block, so failures raised here are not wrapped by
            // the catch handlers below.
            if (hostAccess.HostExists(hostId) == false)
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId);
            }

            // Local variable
            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // Get the SELECT query for host admins
                using (DbCommand cmd = DefineQuery(dbConn, SelectHostAdminByHost()))
                {
                    // Define the hostID parameter
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectHostAdminByHost query");
                    // Execute query within the opened connection.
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while building the list of Host Administrators for a selected Host.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.GetHostAdministratorsForHost");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Count the number of hostadminitrators that depends on the Host
        /// </summary>
        /// <param name="hostId">SelvivikID of the host to check</param>
        /// <returns>Number of associated HostAdministrators</returns>
        int IDaHostAdministrator.CountHostAdministrators(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministrator.CountHostAdministrators");

            // Int32.MinValue only marks "not yet computed"; it is always overwritten by the scalar
            // result or the method throws.
            int result = Int32.MinValue;

            // Local variable
            DbConnection dbConn = null;

            try
            {
                // Retreive connection
                dbConn = SelectAndOpenConnection();

                // Get the SELECT query for host admins
                using (DbCommand cmd = DefineQuery(dbConn, SelectCountHostAdmins()))
                {
                    // Define the hostID parameter
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    LogDAFactory.Current.Debug("Calculating number of HostAdministrators for the selected hostID");
                    // Execute query within the opened connection.
                    result = ExecuteScalar(cmd);
                }

                return result;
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
                throw new DataAccessException("Error while counting Host Administrators for a selected Host.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministrator.CountHostAdministrators");
                CloseDBConnection(dbConn);
            }
        }

        #endregion IDaHostAdministrator members

        #region Mapping methods

        /// <summary>
        /// Maps a DataRow to a HostAdministrator business object.
        /// </summary>
        /// <param name="dr">
        /// The result row.
        /// </param>
        /// <returns>
        /// The HostAdministrator business object; if no data row has been passed, this function
        /// returns null.
        /// </returns>
        private static HostAdministrator ExecuteMapping(DataRow dr)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            if (dr != null)
            {
                HostAdministrator hostAdministrator = null;
                try
                {
                    hostAdministrator = new HostAdministrator(new SelvivikId(dr["user_actorID"].ToString()), DaTool.TrueOrFalse(dr["active_user"].ToString()));
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
                return hostAdministrator;
            }
            return null;
        }

        /// <summary>
        /// Maps the results of a search in the DataView to a collection of HostAdministrator.
        /// </summary>
        /// <param name="dv">
        /// The result data view.
        /// </param>
        /// <returns>
        /// The collection of HostAdministrator. If the dataView passed as parameter is null, this
        /// function returns an empty HostAdministrator collection.
        /// </returns>
        private static Collection<HostAdministrator> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<HostAdministrator> hostAdministrators = new Collection<HostAdministrator>();

            // A null view, table or row collection is treated as no data and yields an empty
            // collection.
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        hostAdministrators.Add(ExecuteMapping(row));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");
            return hostAdministrators;
        }

        #endregion Mapping methods

        #region Construction, Destruction

        /// <summary>
        /// Creates a new instance of the DaHostAdministrator class.
        /// </summary>
        /// <param name="needTransaction">
        /// Indicates if modification, deletion and adding of users requires the creation of a
        /// transaction.
        /// </param>
        public DaHostAdministrator(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Creates a new instance of the DaHostAdministrator class.
        /// </summary>
        /// <param name="reusableTransaction">
        /// A DbTransaction executed by another class that will define the transaction of this class.
        /// </param>
        public DaHostAdministrator(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Creates a new instance of the DaHostAdministrator class.
        /// </summary>
        public DaHostAdministrator()
        {
        }

        #endregion Construction, Destruction
    }
}
