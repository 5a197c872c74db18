/*
 * Reads and writes client records together with the rows tied to them: logos in t_logos, the
 * default flag of administrative groups and the actor links of pupils. Most operations follow one
 * pattern: open a connection, build a parameterised command from a query constant, run it, map
 * result rows to business.Client through ExecuteMapping, and close the connection in finally.
 * Writes that must touch exactly one row check the affected count and throw DataAccessException
 * otherwise. Add and Change write the client row first, then pass the same open connection to the
 * private SetDefaultAdministrativeGroup, which clears and resets the default flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Log;
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using types = Selvivik.Types;
using business = Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    #region clients sql managment class
    /// <summary>
    /// Data access for client rows in t_clients, their logos in t_logos and the default flag in
    /// t_clients_administrative_groups. Each public operation opens its own connection through
    /// SelectAndOpenConnection and closes it in its finally block, so no connection outlives a
    /// call.
    /// </summary>
    internal sealed class DaClient : DaTool, IDaClient
    {
        #region queries define String utilities

        /// <summary>
        /// Inserts one client row. hostID is written only by this statement, because UPDATE leaves
        /// it out, so the host given to IDaClient.Add stays with the client afterwards.
        /// </summary>
        private const String INSERT = "INSERT INTO t_clients(clientID, hostID, active_client, name, description, themeID, additional_client_information, logoID) VALUES (@clientID, @hostID, @active_client, @name, @description, @themeID, @additional_client_information, @logoID)";
        /// <summary>
        /// Removes only the client row. Delete removes its logos with a second statement, and
        /// nothing in this class deletes the client's administrative groups.
        /// </summary>
        private const String DELETE = "DELETE FROM t_clients WHERE clientID = @clientID";
        /// <summary>
        /// Keyed on clientID. hostID and default_client are not in the SET list, so Change can
        /// neither move a client to another host nor alter its default_client value.
        /// </summary>
        private const String UPDATE = "UPDATE t_clients SET active_client=@active_client, name=@name, description=@description, themeID=@themeID, additional_client_information=@additional_client_information, logoID=@logoID WHERE clientID=@clientID";
        /// <summary>
        /// Clears the default flag on every administrative group of the client. It is the first
        /// step of SetDefaultAdministrativeGroup and may affect zero, one or many rows.
        /// </summary>
        private const String UPDATE_ADMIN_GRP_NOT_DEFAULT = "UPDATE t_clients_administrative_groups SET default_administrative_group = 0 WHERE clientID = @clientID";
        /// <summary>
        /// Flags one group only if it belongs to the given client, because both ids are in the
        /// WHERE clause. A group id of another client therefore affects no row.
        /// </summary>
        private const String UPDATE_ADMIN_GRP_DEFAULT = "UPDATE t_clients_administrative_groups SET default_administrative_group = 1 WHERE clientID = @clientID AND client_administrative_groupID = @client_administrative_groupID";
        /// <summary>
        /// The LEFT OUTER JOIN keeps clients that have no default administrative group. For those
        /// rows default_administrative_groupID comes back as NULL instead of the client being
        /// dropped. The join condition matches only rows flagged 1, so each client yields one row
        /// as long as at most one group is flagged.
        /// </summary>
        private const String SELECT_ALL = "SELECT c.*, t_clients_administrative_groups.client_administrative_groupID AS default_administrative_groupID FROM t_clients AS c LEFT OUTER JOIN t_clients_administrative_groups ON c.clientID = t_clients_administrative_groups.clientID AND t_clients_administrative_groups.default_administrative_group = 1";
        /// <summary>
        /// SELECT_ALL narrowed to one client id. LoadById gets the same columns as the list
        /// queries, including the default_administrative_groupID alias that ExecuteMapping reads.
        /// </summary>
        private const String SELECT = "SELECT c.*, t_clients_administrative_groups.client_administrative_groupID AS default_administrative_groupID FROM t_clients AS c LEFT OUTER JOIN t_clients_administrative_groups ON c.clientID = t_clients_administrative_groups.clientID AND t_clients_administrative_groups.default_administrative_group = 1 WHERE c.clientID = @clientID";
        /// <summary>
        /// Rows with default_client = 0 are the only ones returned, so a host's default client
        /// never appears in this list.
        /// </summary>
        private const String SELECT_ALL_BY_HOST = "SELECT c.*, t_clients_administrative_groups.client_administrative_groupID AS default_administrative_groupID FROM t_clients AS c LEFT OUTER JOIN t_clients_administrative_groups ON c.clientID = t_clients_administrative_groups.clientID AND t_clients_administrative_groups.default_administrative_group = 1 WHERE c.default_client = 0 AND c.hostID = @hostID";
        private const String ADD_LOGO = "INSERT INTO t_logos(logoID, image_name, clientID) VALUES(@client_logoID, @image_name, @clientID)";
        /// <summary>
        /// The logo is deleted only if it belongs to the given client and no client row still
        /// points at it as its logo. A logo that is currently assigned therefore affects 0 rows
        /// instead of being removed.
        /// </summary>
        private const String DELETE_LOGO = "DELETE FROM t_logos WHERE logoID = @client_logoID AND clientID = @clientID AND logoID NOT IN (SELECT logoID FROM t_clients WHERE logoID = @client_logoID)";
        /// <summary>
        /// Points the client row at a logo by writing the logo id into t_clients.logoID. The
        /// statement does not read t_logos, so it affects one row whenever the client row exists.
        /// </summary>
        private const String AFFECT_LOGO_AS_DEFAULT = "UPDATE t_clients SET logoID = @client_logoID WHERE clientID = @ClientID";
        /// <summary>
        /// Removes every logo of the client except those still referenced by that client's own row.
        /// Delete runs this after the client row is gone, so at that point every logo of the client
        /// qualifies.
        /// </summary>
        private const String DELETE_LOGOS = "DELETE FROM t_logos WHERE clientID = @clientID AND logoID NOT IN (SELECT logoID FROM t_clients WHERE clientID = @clientID)";
        /// <summary>
        /// Counts actor links whose actor is 'Pupil' and whose object is the client. A pupil linked
        /// twice to the same client is counted twice, because the query uses no DISTINCT.
        /// </summary>
        private const String COUNT_PUPILS = "SELECT COUNT(j_users_actors.user_actorID) AS Nb FROM j_users_actors INNER JOIN j_users_actors_objects ON j_users_actors.user_actorID = j_users_actors_objects.user_actorID WHERE j_users_actors.actorID = 'Pupil' AND j_users_actors_objects.objectID = @clientID";
        /// <summary>
        /// The pupil is matched on user_actorID and reaches the client through the actor-object
        /// link. If the pupil is linked to several clients, the query returns several rows.
        /// </summary>
        private const String SELECT_FROM_PUPIL = "SELECT A.*, B.client_administrative_groupID AS default_administrative_groupID FROM t_clients AS A LEFT OUTER JOIN t_clients_administrative_groups AS B ON A.clientID=B.clientID AND B.default_administrative_group=1 INNER JOIN j_users_actors_objects AS C ON A.clientID=C.objectID INNER JOIN j_users_actors AS D ON C.user_actorID=D.user_actorID WHERE D.user_actorID = @pupilID";
        /// <summary>
        /// The INNER JOIN on alias cag keeps only the client owning the requested group. The
        /// separate LEFT JOIN on alias d then supplies that client's default group, which may be a
        /// different group or NULL.
        /// </summary>
        private const String SELECT_BY_ADMIN_GROUP = "SELECT c.*, d.client_administrative_groupID AS default_administrative_groupID FROM t_clients AS c INNER JOIN t_clients_administrative_groups AS cag ON c.clientID = cag.clientID AND cag.client_administrative_groupID = @client_administrative_groupID LEFT OUTER JOIN t_clients_administrative_groups AS d ON c.clientID = d.clientID AND d.default_administrative_group = 1";
        /// <summary>
        /// Existence check only: any returned row counts as found, and the column values are never
        /// read.
        /// </summary>
        private const String SELECT_EXIST = "SELECT * FROM t_clients WHERE clientID = @clientID";

        /// <summary>
        /// These accessors only return the constants above. The data methods call the accessors,
        /// and Delete also puts DeleteQuery's text into its error message.
        /// </summary>
        static private String InsertQuery()
        {
            return INSERT;
        }

        static private String SelectAllQuery()
        {
            return SELECT_ALL;
        }

        static private String SelectAllByHostQuery()
        {
            return SELECT_ALL_BY_HOST;
        }

        static private String SelectQuery()
        {
            return SELECT;
        }

        static private String SelectFromPupilQuery()
        {
            return SELECT_FROM_PUPIL;
        }

        static private String UpdateQuery()
        {
            return UPDATE;
        }

        static private String UpdateAdminGrpNotDefaultQuery()
        {
            return UPDATE_ADMIN_GRP_NOT_DEFAULT;
        }

        static private String UpdateAdminGrpDefaultQuery()
        {
            return UPDATE_ADMIN_GRP_DEFAULT;
        }

        static private String DeleteQuery()
        {
            return DELETE;
        }

        static private String DeleteLogosQuery()
        {
            return DELETE_LOGOS;
        }

        static private String AddLogoQuery()
        {
            return ADD_LOGO;
        }

        static private String DeleteLogoQuery()
        {
            return DELETE_LOGO;
        }

        static private String AffectLogoAsDefaultQuery()
        {
            return AFFECT_LOGO_AS_DEFAULT;
        }

        static private String CountPupilsQuery()
        {
            return COUNT_PUPILS;
        }

        static private String SelectByAdminGroupQuery()
        {
            return SELECT_BY_ADMIN_GROUP;
        }

        static private String SelectExistQuery()
        {
            return SELECT_EXIST;
        }

        #endregion

        #region IDaDataReader<Client> Members

        //impl.
        business.Client IDaDataReader<business.Client>.LoadById(types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.LoadById");

            // cnx is declared outside the try so that finally can reach it. If
            // SelectAndOpenConnection throws, cnx is still null when finally hands it to
            // CloseDBConnection.
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    DataRow dr = ExecuteDataRow(cmd);
                    // A null row means no client has this id. This branch throws
                    // DataAccessRecordNotFoundException instead of returning null, so callers
                    // never receive a null Client from LoadById.
                    if (dr != null)
                        return ExecuteMapping(dr);
                    else
                        throw new DataAccessRecordNotFoundException("Cannot get data for the client : " + clientId.ToString());
                }
            }
            catch (DataAccessTransactionException)
            {
                // The data access exception kinds are rethrown with a bare throw, which keeps
                // their type and stack trace and keeps the general catch below from wrapping them
                // a second time.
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
                // Any other exception is wrapped in DataAccessException. The message carries the
                // client id and the original exception becomes the inner exception.
                throw new DataAccessException("Error while retreiving the data of the client : " + clientId.ToString(), ex);
            }
            finally
            {
                // Runs on every exit, whether by return or by throw, so each call releases its own
                // connection. By this point the using block has already disposed the command.
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.LoadById");
            }
        }

        //impl.
        Collection<business.Client> IDaDataReader<business.Client>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering DaClient.SelectAll");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectAllQuery()))
                {
                    LogDAFactory.Current.Debug("Executing the SelectAllQuery");

                    DataView dv = ExecuteDataView(cmd);
                    // The whole collection is built here, inside the using block, so every Client
                    // already exists before the command is disposed and the connection closed.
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
                throw new DataAccessException("Error while retreiving a list of clients", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.SelectAll");
            }
        }

        #endregion

        #region IDaDataAccess<Client> Members

        //impl.
        void IDaDataAccess<business.Client>.Add(business.Client myObject)
        {
            // A client cannot be stored without a host id, which this signature does not have.
            // Both IDaDataAccess Add overloads therefore refuse the call and direct callers to
            // IDaClient.Add.
            throw new DataAccessException("Method not implemented. Please use method Add(business.Client clientObject, SelvivikID hostId)");
        }

        //impl.
        void IDaDataAccess<business.Client>.Add(Collection<business.Client> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(business.Client clientObject, SelvivikID hostId)");
        }

        //impl.
        void IDaDataAccess<business.Client>.Change(business.Client client)
        {
            LogDAFactory.Current.Debug("Entering DaClient.Change");

            DbConnection cnx = null;
            try
            {
                // Updates the client row first and the default group second, both on this
                // connection. With an unknown client id and a non-empty group id, the group step
                // finds no row to flag and throws.
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, UpdateQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, client.Id.ToString()));
                    // Active is sent to active_client as Int16, and ExecuteMapping reads that
                    // column back through TrueOrFalse when loading.
                    cmd.Parameters.Add(BuildSqlParameter("active_client", DbType.Int16, client.Active));
                    cmd.Parameters.Add(BuildSqlParameter("name", DbType.String, client.Name));
                    cmd.Parameters.Add(BuildSqlParameter("description", DbType.String, client.Description));
                    cmd.Parameters.Add(BuildSqlParameter("themeID", DbType.String, client.Personalization));
                    cmd.Parameters.Add(BuildSqlParameter("additional_client_information", DbType.String, client.AdditionalClientInformation));
                    // The logo reference is overwritten on every Change with whatever
                    // PersonalizedLogoId the Client carries, so a caller that changes only the
                    // name must still pass the current logo id.
                    cmd.Parameters.Add(BuildSqlParameter("logoID", DbType.String, client.PersonalizedLogoId.ToString()));
                    LogDAFactory.Current.Debug("Executing the UpdateQuery");
                    this.ExecuteNonQuery(cmd);
                }

                // The default-group step runs only when the id exists and its text is not empty.
                // Otherwise the existing default flags are left untouched.
                if ((null != client.DefaultAdministrativeGroupId) && (0 < client.DefaultAdministrativeGroupId.ToString().Length))
                {
                    // cnx is shared by reference so the helper reuses this open connection.
                    // Closing it stays with this method's finally block.
                    SetDefaultAdministrativeGroup(ref cnx, client.Id, client.DefaultAdministrativeGroupId);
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
                throw new DataAccessException("Error while updating a client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.Change");
            }
        }

        //impl.
        void IDaDataAccess<business.Client>.Delete(types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.Delete");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    LogDAFactory.Current.Debug("Executing the DeleteQuery");
                    // Exactly one row must be deleted. An unknown id deletes 0 rows and throws
                    // here, before the logo cleanup runs, and the catch (DataAccessException)
                    // below rethrows that error unchanged.
                    if (this.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Error while deleting the Client " + clientId.ToString() + " with query " + DeleteQuery());
                }

                // The logo cleanup must follow the row delete. Before it, the client row still
                // references its current logo, and DELETE_LOGOS would keep that logo.
                using (DbCommand cmd = DefineQuery(cnx, DeleteLogosQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    LogDAFactory.Current.Debug("Executing the DeleteLogosQuery");
                    // The number of removed logos is ignored. A client that never had a logo
                    // removes 0 rows here, and that is not an error.
                    this.ExecuteNonQuery(cmd);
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
                throw new DataAccessException("Error while deleting the Client object", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.Delete");
            }
        }


        #endregion

        #region IDaClient Members

        //impl.
        int IDaClient.CountPupils(types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.CountPupils");

            // Starts at 0 and is then replaced by the scalar. COUNT returns a single row even when
            // no pupil is linked, and that row holds 0.
            int nbPupils = 0;

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, CountPupilsQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    LogDAFactory.Current.Debug("Executing the CountPupilsQuery");
                    nbPupils = ExecuteScalar(cmd);
                }

                // Returned from inside the try, so finally still closes the connection before the
                // caller receives the count.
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
                throw new DataAccessException("Error while counting the pupils of a client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.CountPupils");
            }
        }

        //impl.
        types.SelvivikId IDaClient.AddLogo(string imageName, types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.AddLogo");

            // A new GUID string becomes the logo id before any database work, so each call adds a
            // separate row. The id reaches the caller only after the insert affected exactly one
            // row.
            types.SelvivikId logoId = new types.SelvivikId(Guid.NewGuid().ToString());

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, AddLogoQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("image_name", DbType.String, imageName));
                    cmd.Parameters.Add(BuildSqlParameter("client_logoID", DbType.String, logoId.ToString()));
                    LogDAFactory.Current.Debug("Executing the AddLogoQuery");
                    if (this.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Could not add a logo for the selected client " + clientId.ToString());
                }

                return logoId;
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
                throw new DataAccessException("Error while adding a logo for a client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.AddLogo");
            }
        }

        //impl.
        void IDaClient.AssignLogoAsDefault(types.SelvivikId logoId, types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.AssignLogoAsDefault");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, AffectLogoAsDefaultQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("client_logoID", DbType.String, logoId.ToString()));
                    LogDAFactory.Current.Debug("Executing the AffectLogoAsDefaultQuery");
                    // 0 rows means no client has that id. The logo id is written as given, because
                    // this statement does not check it against t_logos.
                    if (this.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Could not set a default logo for the selected client " + clientId.ToString());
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
                throw new DataAccessException("Error while setting a logo for a client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.AssignLogoAsDefault");
            }
        }

        //impl.
        void IDaClient.DeleteLogo(types.SelvivikId logoId, types.SelvivikId clientId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.DeleteLogo");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, DeleteLogoQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("client_logoID", DbType.String, logoId.ToString()));
                    LogDAFactory.Current.Debug("Executing the DeleteLogoQuery");
                    // Any count other than 1 throws. Because DELETE_LOGO filters on the logo id,
                    // the owning client and current use, this covers an unknown logo, a logo owned
                    // by another client, and a logo that some client still uses.
                    if (this.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Could not delete client_logoID " + logoId.ToString() + ". It doesn't exists or might be used in t_clients");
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
                throw new DataAccessException("Could delete client_logoID " + logoId.ToString() + ".", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.DeleteLogo");
            }
        }

        //impl.
        void IDaClient.Add(business.Client clientObject, types.SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.Add");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    // The id is generated here and written into clientObject before the insert
                    // runs. It replaces any id the caller set, lets the caller read the new id
                    // after the call, and stays set on the object even if the insert then fails.
                    clientObject.Id = new types.SelvivikId(Guid.NewGuid().ToString());
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientObject.Id.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("active_client", DbType.Int16, clientObject.Active));
                    cmd.Parameters.Add(BuildSqlParameter("name", DbType.String, clientObject.Name));
                    cmd.Parameters.Add(BuildSqlParameter("description", DbType.String, clientObject.Description));
                    cmd.Parameters.Add(BuildSqlParameter("themeID", DbType.String, clientObject.Personalization));
                    cmd.Parameters.Add(BuildSqlParameter("additional_client_information", DbType.String, clientObject.AdditionalClientInformation));
                    cmd.Parameters.Add(BuildSqlParameter("logoID", DbType.String, clientObject.PersonalizedLogoId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("default_client", DbType.Int16, 0));
                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    this.ExecuteNonQuery(cmd);
                }

                // Same rule as in Change: the default group is set only for a non-empty id, and
                // after the client row exists, because the flag update is keyed on the client id.
                if ((null != clientObject.DefaultAdministrativeGroupId) && (0 < clientObject.DefaultAdministrativeGroupId.ToString().Length))
                {
                    SetDefaultAdministrativeGroup(ref cnx, clientObject.Id, clientObject.DefaultAdministrativeGroupId);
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
                throw new DataAccessException("Error while adding a client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.Add");
            }
        }

        //impl.
        void IDaClient.SetDefaultAdministrativeGroup(types.SelvivikId clientId, types.SelvivikId administrativeGroupId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.SetDefaultAdministrativeGroup");
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                // Opens its own connection and passes it to the private helper, which does the
                // clearing and the flagging. Closing the connection stays in this method's
                // finally, as it does for Add and Change.
                SetDefaultAdministrativeGroup(ref cnx, clientId, administrativeGroupId);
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
                throw new DataAccessException("Error while defining the default Administrative Group for the Client", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.SetDefaultAdministrativeGroup");
            }
        }

        //impl.
        Collection<business.Client> IDaClient.SelectAllByHost(types.SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.SelectAllByHost");
            IDaHost da = DaHostFactory.CreateFactory();
            // The host check runs before this method opens its connection, so an unknown host
            // fails without opening one. Whatever HostExists throws is outside the try and is not
            // wrapped by the catch blocks below.
            if (!da.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            }

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectAllByHostQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectAllByHostQuery");

                    // A host that exists but has no non-default clients yields an empty
                    // collection, not an exception.
                    DataView dv = this.ExecuteDataView(cmd);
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
                throw new DataAccessException("Error while retreiving all clients of a host", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.SelectAllByHost");
            }
        }

        //impl.
        business.Client IDaClient.GetClientFromPupil(types.SelvivikId pupilId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.GetClientFromPupil");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectFromPupilQuery()))
                {
                    // pupilId is compared with D.user_actorID, and this query has no condition on
                    // actorID. Any actor link of that id to a client resolves here, and no match
                    // ends in DataAccessRecordNotFoundException.
                    cmd.Parameters.Add(BuildSqlParameter("pupilID", DbType.String, pupilId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectFromPupilQuery");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                        return ExecuteMapping(dr);
                    else
                        throw new DataAccessRecordNotFoundException("Cannot get data for the pupil : " + pupilId.ToString());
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
                throw new DataAccessException("Error while retreiving the data of the pupil : " + pupilId.ToString(), ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.GetClientFromPupil");
            }
        }

        //impl.
        business.Client IDaClient.LoadByAdminGroupId(types.SelvivikId adminGroupId)
        {
            LogDAFactory.Current.Debug("Entering DaClient.LoadByAdminGroupId");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectByAdminGroupQuery()))
                {
                    // The group id selects its owning client through the join on alias cag. An
                    // unknown group id returns no row and ends in
                    // DataAccessRecordNotFoundException.
                    cmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, adminGroupId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                        return ExecuteMapping(dr);
                    else
                        throw new DataAccessRecordNotFoundException("Cannot get data for the client for the administrative groupID : " + adminGroupId.ToString());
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
                throw new DataAccessException("Error while retreiving the data of the client for the administrative groupID : " + adminGroupId.ToString(), ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaClient.LoadByAdminGroupId");
            }
        }

        //impl
        bool IDaClient.ClientExists(types.SelvivikId clientId)
        {
            // Stays false unless a row comes back. It is returned after the try, once finally has
            // closed the connection.
            bool found = false;

            LogDAFactory.Current.Debug("Entering method ClientExists");
            
            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(cnx, SelectExistQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    LogDAFactory.Current.Debug("Executing the test query of existence");
                    DataRow dr = ExecuteDataRow(cmd);
                    if (dr != null)
                        found = true;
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
                throw new DataAccessException("Error while testing the existence of a Client.", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending method ClientExists");
            }

            return found;
        }

        /// <summary>
        /// Makes the given group the only default of the client in two steps. First every group of
        /// the client is cleared to 0, then the requested group is set to 1. Reversing the order
        /// would clear the group just flagged. This helper never opens or closes cnx; the caller
        /// owns the connection.
        /// </summary>
        private void SetDefaultAdministrativeGroup(ref DbConnection cnx, types.SelvivikId clientId, types.SelvivikId administrativeGroupId)
        {
            // Example: client C has group G1 flagged 1 and group G2 flagged 0. Calling with G2
            // first sets both to 0 (two rows), then sets G2 to 1 (one row). Calling with G3, which
            // belongs to another client, still clears G1 and G2; the second update then matches no
            // row and throws, leaving C with no default group.
            LogDAFactory.Current.Debug("Entering Private method SetDefaultAdministrativeGroup");

            try
            {
                // Must be done because you can't have 2 defaults administrative group
                using (DbCommand cmd = DefineQuery(cnx, UpdateAdminGrpNotDefaultQuery()))
                {
                    LogDAFactory.Current.Debug("Set at 0 the default administrative Group for the client.");
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    this.ExecuteNonQuery(cmd);
                }

                using (DbCommand cmd = DefineQuery(cnx, UpdateAdminGrpDefaultQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("client_administrative_groupID", DbType.String, administrativeGroupId.ToString()));
                    LogDAFactory.Current.Debug("Adding the new default administrative group for the Client");
                    // A result of 0 means the group does not belong to this client or does not
                    // exist. The clearing update above has already run by then.
                    if (this.ExecuteNonQuery(cmd) == 0)
                    {
                        throw new DataAccessException("Error while setting the default administrative group ! Query doesn't return the right quantity of row affected (Must be 1).");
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
                // Helper failures of any other kind are wrapped here. The caller's own catch
                // (DataAccessException) then passes them on unchanged instead of wrapping them
                // again.
                throw new DataAccessException("Error while setting as default an AdministrativeGroup", ex);
            }
            finally
            {
                // The finally block only logs. cnx stays open so that Add, Change and the public
                // overload can go on using it and close it themselves.
                LogDAFactory.Current.Debug("Ending SetDefaultAdministrativeGroup");
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps one result row to a Client, and returns null for a null row. The column names must
        /// match the SELECT aliases, in particular default_administrative_groupID. A NULL column
        /// becomes DBNull, and ToString on DBNull gives its string form instead of failing.
        /// </summary>
        static private business.Client ExecuteMapping(DataRow dr)
        {
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Entering DaClient.ExecuteMapping(DataRow)");

                business.Client businessObj = null;
                try
                {
                    // The constructor arguments are positional. Because name, description,
                    // additional_client_information and themeID are all strings, reading them in a
                    // different order would silently swap fields without any error.
                    businessObj = new business.Client(
                        new types.SelvivikId(dr["clientID"].ToString()),
                        TrueOrFalse(dr["active_client"].ToString()),
                        dr["name"].ToString(),
                        dr["description"].ToString(),
                        dr["additional_client_information"].ToString(),
                        dr["themeID"].ToString(),
                        new types.SelvivikId(dr["logoID"].ToString()),
                        new types.SelvivikId(dr["default_administrative_groupID"].ToString()));
                }
                catch (Exception ex)
                {
                    // Any failure during mapping, such as a missing column, surfaces as
                    // DataAccessException with the original exception kept as the inner one.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                LogDAFactory.Current.Debug("Ending DaClient.ExecuteMapping(DataRow)");

                return businessObj;
            }
            else
                return null;
        }

        /// <summary>
        /// Iterates dv.Table.Rows, not the view itself, so any filter or sort set on the view is
        /// ignored. A null view or table yields an empty collection.
        /// </summary>
        static private Collection<business.Client> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaClient.ExecuteMapping(DataView)");

            Collection<business.Client> list = new Collection<business.Client>();

            try
            {
                // Rows are mapped in the order the table holds them. None of the list queries has
                // an ORDER BY, so callers get no guaranteed ordering of clients.
                if ((null != dv) && (null != dv.Table) && (null != dv.Table.Rows))
                {
                    LogDAFactory.Current.Debug("DaClient.ExecuteMapping(DataView) : DataView is not empty.");
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        list.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only DataAccessException is caught and rethrown. Errors from building a Client
                // already arrive in that form, because the row mapper wraps every exception raised
                // while constructing the Client.
                throw;
            }

            LogDAFactory.Current.Debug("Ending DaClient.ExecuteMapping(DataView)");

            // An empty table yields an empty list. SelectAll and SelectAllByHost return that list
            // to their callers without raising an error.
            return list;
        }
        #endregion

        #region constructors
        /// <summary>
        /// The transaction behaviour of the three constructors comes from DaTool: a new transaction
        /// when requested, a caller's transaction reused, or none.
        /// </summary>
        public DaClient(bool needTransaction) : base(needTransaction) { }

        public DaClient(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        public DaClient() { }
        #endregion
    }
    #endregion
}
