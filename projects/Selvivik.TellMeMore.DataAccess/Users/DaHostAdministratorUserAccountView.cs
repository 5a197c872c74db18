/*
 * Reads host-administrator user accounts by joining t_users with the j_users_actors rows whose
 * actor is HostAdministrator, and turns each result row into a HostAdministratorUserAccountView.
 * Three lookups are offered: one account by its user-actor link ID, every account, and the
 * accounts linked to one host through j_users_actors_objects. Each lookup opens a connection
 * through the DaTool base, builds a command from a constant query, binds its parameter, runs it
 * and maps the result, closing the connection in a finally block. The class is internal, so
 * callers reach it only through the public factory, which returns the interface and picks the
 * transaction mode by overload.
 */
using System;
using Selvivik.Log;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    // Data Column List (SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name,
    //U.time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID,
    //U.instant_messaging_applicationID, A.active_user)

    // Columns               = userID, creation_date, user_name, first_name, last_name, time_zoneID, email_address,
    //password_modified, connection_parameter_sent, languageID, phone_number, instant_messagingID, instant_messaging_applicationID, active_user

    internal sealed class DaHostAdministratorUserAccountView : DaTool, IDaHostAdministratorUserAccountView
    {

        //*****CONST queries*****
        private const string SELECT = "SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U.time_zoneID, "
            + "U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, "
            + "U.instant_messaging_applicationID, A.active_user FROM t_users AS U " +
            "INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'HostAdministrator' " +
            "WHERE A.user_actorID = @user_actorID";

        /// <summary>
        /// Adds a second join so that only administrators whose user-actor row is linked to the
        /// given host object are returned; active_user is selected but not filtered, so inactive
        /// administrators are included.
        /// </summary>
        private const string SELECT_ALL_BY_HOST = "SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, " +
            "U.time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, A.active_user " +
            "FROM t_users AS U " +
            "INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'HostAdministrator'" +
            "INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @hostID";

        /// <summary>
        /// Has no WHERE clause, so every HostAdministrator link in the table is returned, active or
        /// not.
        /// </summary>
        private const string SELECT_ALL = "SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U.time_zoneID, "
            + "U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, "
            + "U.instant_messaging_applicationID, A.active_user FROM t_users AS U INNER JOIN j_users_actors "
            + "AS A ON U.userID = A.userID AND A.actorID = 'HostAdministrator'";
        //**********

        #region Query Builders

        private static string SelectQuery()
        {
            // The bound @user_actorID is compared with A.user_actorID, the ID of the join row, not
            // with U.userID.
            return SELECT;
        }

        private static string SelectAllByHostQuery()
        {
            return SELECT_ALL_BY_HOST;
        }

        private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        #endregion

        /// <summary>
        /// Each constructor forwards to the matching DaTool constructor; the three factory
        /// overloads map one-to-one onto them.
        /// </summary>
        public DaHostAdministratorUserAccountView(Boolean needTransaction) : base(needTransaction) { }

        public DaHostAdministratorUserAccountView(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        public DaHostAdministratorUserAccountView() { }

        #region IDaDataReader<HostAdministratorUserAccountView> Members

        /// <summary>
        /// Implemented explicitly, so it is callable only through an
        /// IDaDataReader&lt;HostAdministratorUserAccountView&gt; reference; the argument is the
        /// user-actor link ID, sent as a string.
        /// </summary>
        HostAdministratorUserAccountView IDaDataReader<HostAdministratorUserAccountView>.LoadById(SelvivikId administratorId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministratorUserAccountView.LoadById");
            DbConnection oConnection = null;
            try
            {
                oConnection = base.SelectAndOpenConnection();
                using (DbCommand oDbCommand = DefineQuery(oConnection, SelectQuery()))
                {
                    oDbCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));
                    LogDAFactory.Current.Debug(@"Executing SelectQuery");
                    // A missing row is turned into a DataAccessRecordNotFoundException rather than
                    // a null return, so callers never receive null from this method.
                    DataRow result = this.ExecuteDataRow(oDbCommand);
                    if (result != null)
                    {
                        return ExecuteMapping(result);
                    }
                    throw new DataAccessRecordNotFoundException("Unable to get data for this administratorId.");
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // These rethrow clauses let the listed data-access exceptions pass through
                // unchanged; only exceptions of other types reach the last clause and are wrapped
                // with the original as inner exception.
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
                LogDAFactory.Current.Debug("Ending DaHostAdministratorUserAccountView.LoadById");
                // Runs on success and failure alike; oConnection is still null here if
                // SelectAndOpenConnection threw.
                CloseDBConnection(oConnection);
            }
        }

        /// <summary>
        /// Takes no parameter and relies on the DataView overload of ExecuteMapping, which yields
        /// an empty collection when there are no rows or the view is null.
        /// </summary>
        Collection<HostAdministratorUserAccountView> IDaDataReader<HostAdministratorUserAccountView>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministratorUserAccountView.SelectAll");
            DbConnection oConnection = null;
            try
            {
                oConnection = base.SelectAndOpenConnection();
                using (DbCommand oDbCommand = DefineQuery(oConnection, SelectAllQuery()))
                {
                    LogDAFactory.Current.Debug(@"Executing SelectAllQuery");
                    DataView result = this.ExecuteDataView(oDbCommand);
                    // Any row that fails to map aborts the whole call, so a partial list is never
                    // returned.
                    return ExecuteMapping(result);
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
                throw new DataAccessException("Error while retreiving a list of objects", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministratorUserAccountView.SelectAll");
                CloseDBConnection(oConnection);
            }
        }

        #endregion

        #region IDaHostAdministratorUserAccountView Members

        /// <summary>
        /// Confirms the host exists first, so an unknown host ID raises a not-found exception
        /// instead of returning an empty list.
        /// </summary>
        Collection<HostAdministratorUserAccountView> IDaHostAdministratorUserAccountView.SelectAllByHost(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaHostAdministratorUserAccountView.SelectAllByHost");
            // The existence check runs outside the try block, so its exception is not wrapped and
            // no connection of this class has been opened yet.
            IDaHost oHost = DaHostFactory.CreateFactory();
            if(!oHost.HostExists(hostId))
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            DbConnection oConnection = null;
            try
            {
                oConnection = base.SelectAndOpenConnection();
                using (DbCommand oDbCommand = DefineQuery(oConnection, SelectAllByHostQuery()))
                {
                    // The host ID is bound as a string and compared with O.objectID in the join.
                    oDbCommand.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    LogDAFactory.Current.Debug(@"Executing SelectAllByHostQuery");
                    DataView result = this.ExecuteDataView(oDbCommand);
                    if (result != null)
                    {
                        return ExecuteMapping(result);
                    }
                    // Reached only when ExecuteDataView gives null; a host with no administrators
                    // normally yields an empty view and so an empty collection from
                    // ExecuteMapping.
                    return new Collection<HostAdministratorUserAccountView>();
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
                throw new DataAccessException("Error while retreiving a list of objects", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaHostAdministratorUserAccountView.SelectAllByHost");
                CloseDBConnection(oConnection);
            }
        }


        #endregion

        #region Private Methods

        //***********************************************
        // Execute mapping for a DataRow
        //***********************************************
        private static HostAdministratorUserAccountView ExecuteMapping(DataRow dr)
        {
            // Copies one joined row into a new view object; null input gives null, which the
            // single-row lookup never passes because it checks first.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            if (dr == null)
                return null;
            HostAdministratorUserAccountView oResult;
            try
            {
                oResult = new HostAdministratorUserAccountView();
                // IDs are rebuilt as SelvivikId from their string form, so the column values must
                // be text that SelvivikId accepts.
                oResult.UserAccountId = new SelvivikId(dr["userID"].ToString());
                // Flag columns go through DaTool.TrueOrFalse on their string form rather than a
                // direct bool cast.
                oResult.UserAccountConnectionParametersSent = DaTool.TrueOrFalse(dr["connection_parameter_sent"].ToString());
                oResult.UserAccountPasswordModified = DaTool.TrueOrFalse(dr["password_modified"].ToString());
                // DBNull.ToString() returns an empty string, so a null text column maps to an
                // empty string, not to null.
                oResult.UserAccountUserName = dr["user_name"].ToString();
                oResult.UserAccountFirstName = dr["first_name"].ToString();
                oResult.UserAccountLastName = dr["last_name"].ToString();
                oResult.UserAccountEmailAddress = dr["email_address"].ToString();
                // The only direct cast: a null creation_date throws InvalidCastException, which
                // the catch below wraps.
                oResult.UserAccountCreationDate = (DateTime)dr["creation_date"];
                oResult.UserAccountTimeZoneId = new SelvivikId(dr["time_zoneID"].ToString());
                oResult.UserAccountInterfaceLanguageId = new SelvivikId(dr["languageID"].ToString());
                oResult.UserAccountPhoneNumber = dr["phone_number"].ToString();
                oResult.UserAccountInstantMessagingId = dr["instant_messagingID"].ToString();
                oResult.UserAccountInstantMessagingApplication = dr["instant_messaging_applicationID"].ToString();
                oResult.HostAdministratorActive = DaTool.TrueOrFalse(dr["active_user"].ToString());
            }
            catch (Exception e)
            {
                // Every mapping failure, whether a missing column, a bad cast or an ID parse
                // error, leaves as DataAccessException with the cause kept as inner exception.
                throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
            }
            return oResult;
        }

        //***********************************************
        // Execute mapping for a DataView
        //***********************************************
        private static Collection<HostAdministratorUserAccountView> ExecuteMapping(DataView dv)
        {
            // Builds the collection in table-row order; null view, table or rows collection each
            // give an empty collection.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            Collection<HostAdministratorUserAccountView> coll = new Collection<HostAdministratorUserAccountView>();
            try
            {
                if (dv != null)
                    if (dv.Table != null)
                        if (dv.Table.Rows != null)
                            foreach (System.Data.DataRow dr in dv.Table.Rows)
                            {
                                // The row overload wraps its own errors, so a failure here is
                                // already a DataAccessException.
                                coll.Add(ExecuteMapping(dr));
                            }

            }
            catch (DataAccessException)
            {
                // Only DataAccessException is named here; rethrowing it leaves the exception
                // unchanged for the calling method.
                throw;
            }
            return coll;
        }

        #endregion
    }

    #region Factory

    //***********************************************
    // Factory Definition
    //***********************************************
    public static class DaHostAdministratorUserAccountViewFactory
    {
        /// <summary>
        /// Returns the interface type because the implementing class is internal; each call creates
        /// a new instance.
        /// </summary>
        public static IDaHostAdministratorUserAccountView CreateFactory()
        {
            return new DaHostAdministratorUserAccountView();
        }

        /// <summary>
        /// Passes the flag to the DaTool constructor that takes it.
        /// </summary>
        public static IDaHostAdministratorUserAccountView CreateFactory(Boolean needTransaction)
        {
            return new DaHostAdministratorUserAccountView(needTransaction);
        }

        /// <summary>
        /// Lets this reader run inside a transaction the caller already holds, by passing that
        /// transaction to the DaTool constructor.
        /// </summary>
        public static IDaHostAdministratorUserAccountView CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaHostAdministratorUserAccountView(reusableTransaction);
        }
    }

    #endregion
}
