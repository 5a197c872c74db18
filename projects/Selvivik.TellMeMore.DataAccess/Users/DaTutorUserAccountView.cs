/*
 * Reads tutor account views from the database: each query joins a user row to its tutor actor
 * link, that link's tutor parameters and its object link, and each result row is mapped to one
 * TutorUserAccountView. LoadById fetches one row filtered by the actor link id and throws when
 * none comes back, while SelectAllByHost first checks the host through the host data access object
 * and then maps every matching row into a collection. Both open a connection, run the command and
 * close the connection in a finally block whatever the outcome. The static factory builds
 * instances and hands them out as the interface.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.DataAccess.Resources;
using System.Data.Common;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// The interface members are implemented explicitly, so they can be called only through an
    /// IDaTutorUserAccountView or IDaDataReader reference; the connection, query and execution
    /// helpers used below are not defined in this class and are reached through DaTool.
    /// </summary>
    internal sealed class DaTutorUserAccountView : DaTool, IDaTutorUserAccountView
    {
        private const string SELECT_ALL_BY_HOST = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, A.active_user, T.enable_all_pupil_account, T.enable_burn_licences, T.enable_additional_tasks, T.enable_content_and_printing, T.enable_pupil_tracking, T.enable_service_tracking, T.enable_legal_infos, T.enable_system_event, T.enable_help_tools, T.description, T.tutor_creation_simple_listID FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Tutor' INNER JOIN t_parameters_tutors AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @hostID";
        private const string SELECT = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, A.active_user, T.enable_all_pupil_account, T.enable_burn_licences, T.enable_additional_tasks, T.enable_content_and_printing, T.enable_pupil_tracking, T.enable_service_tracking, T.enable_legal_infos, T.enable_system_event, T.enable_help_tools, T.description, T.tutor_creation_simple_listID FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Tutor' INNER JOIN t_parameters_tutors AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.user_actorID = @user_actorID";

        #region Private Methods

        // SQL request for the mapping
        private static string SelectAllByHostQuery()
        {
            return SELECT_ALL_BY_HOST;
        }

        // SQL request for the mapping
        private static string SelectQuery()
        {
            return SELECT;
        }

        #endregion Private Methods

        #region IDaTutorUserAccountView Members

        /// <summary>
        /// Runs SELECT and maps the one row ExecuteDataRow returns; a null row means no match and
        /// becomes DataAccessRecordNotFoundException rather than a null result.
        /// </summary>
        TutorUserAccountView IDaDataReader<TutorUserAccountView>.LoadById(SelvivikId tutorId)
        {
            LogDAFactory.Current.Debug("Entering DaTutorUserAccountView.Select");
            DbConnection dbConn = null;

            try
            {
                dbConn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(dbConn, SelectQuery()))
                {
                    // The id is sent as its string form with DbType.String, under the name that
                    // matches @user_actorID in the query text.
                    cmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, tutorId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectQuery.");
                    DataRow row = ExecuteDataRow(cmd);
                    
                    if (row != null)
                    {
                        return ExecuteMapping(row);
                    }

                    throw new DataAccessRecordNotFoundException("Unable to get TutorUserAccountView for this tutorId.");
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // These data access exceptions are rethrown unchanged, so callers can tell
                // not-found, transaction and connection failures apart; only other exception types
                // reach the last catch and are wrapped with the original as inner exception.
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
                throw new DataAccessException("Error while retreiving the TutorUserAccountView of a tutor.", ex);
            }
            finally
            {
                // Runs on success and on every exception path; if SelectAndOpenConnection threw,
                // dbConn is still null here and that null is what CloseDBConnection receives.
                LogDAFactory.Current.Debug("Ending DaTutorUserAccountView.Select");
                CloseDBConnection(dbConn);
            }
        }
        
        Collection<TutorUserAccountView> IDaDataReader<TutorUserAccountView>.SelectAll()
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not yet implemented");
        }

        Collection<TutorUserAccountView> IDaTutorUserAccountView.SelectAllByHost(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaTutorUserAccountView.SelectAllByHost");

            // We need to go to the DaHost to test if it's an existing host ...
            IDaHost _daHost = DaHostFactory.CreateFactory();

            // The host check runs before the try, so its not-found exception and anything
            // HostExists throws leave the method unwrapped, before this method opens its own
            // connection.
            if (!_daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());
            }

            DbConnection dbConn = null;

            try
            {
                dbConn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(dbConn, SelectAllByHostQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    LogDAFactory.Current.Debug("Executing the SelectAllByHostQuery");
                    // A query with no matching rows still maps to an empty collection, unlike
                    // LoadById, which throws when nothing matches.
                    DataView dv = ExecuteDataView(cmd);

                    return ExecuteMapping(dv);
                }
            }
            catch (DataAccessTransactionException)
            {
                // Same pass-through as in LoadById; the only not-found throw in this method
                // happens before the try.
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
                throw new DataAccessException("Error while retreiving all TutorUserAccountView of a host", ex);
            }
            finally
            {
                CloseDBConnection(dbConn);
                LogDAFactory.Current.Debug("Ending DaTutorUserAccountView.SelectAllByHost");
            }
        }

        #endregion IDaTutorUserAccountView Members

        #region Mapping

        /// <summary>
        /// Copies one row's columns into a new view and returns null for a null row. Flag columns
        /// go through DaTool.TrueOrFalse on their string form, ids are wrapped in SelvivikId, and
        /// text columns take ToString. Any failure inside the try is wrapped in
        /// DataAccessException, so one bad column fails the whole row.
        /// </summary>
        private static TutorUserAccountView ExecuteMapping(DataRow dr)
        {
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
                TutorUserAccountView _tuav = null;

                try
                {
                    _tuav = new TutorUserAccountView();
                    _tuav.TutorAccessAllPupilAccounts = DaTool.TrueOrFalse(dr["enable_all_pupil_account"].ToString());
                    _tuav.TutorCanBurnLicenses = DaTool.TrueOrFalse(dr["enable_burn_licences"].ToString());
                    _tuav.TutorEnableAdditionalTasksAccess = DaTool.TrueOrFalse(dr["enable_additional_tasks"].ToString());
                    _tuav.TutorEnableContentAndPrintingParameters = DaTool.TrueOrFalse(dr["enable_content_and_printing"].ToString());
                    _tuav.TutorEnablePupilTrackingAccess = DaTool.TrueOrFalse(dr["enable_pupil_tracking"].ToString());
                    _tuav.TutorEnableServiceTrackingAccess = DaTool.TrueOrFalse(dr["enable_service_tracking"].ToString());
                    _tuav.TutorEnableSystemEventsAccess = DaTool.TrueOrFalse(dr["enable_system_event"].ToString());
                    _tuav.TutorShowHelpTools = DaTool.TrueOrFalse(dr["enable_help_tools"].ToString());
                    _tuav.TutorShowLegalInformation = DaTool.TrueOrFalse(dr["enable_legal_infos"].ToString());
                    _tuav.TutorDescription = dr["description"].ToString();
                    // Enum.Parse accepts a TutorCreationMode member name or its numeric value as
                    // text; any other value throws ArgumentException, which the catch below wraps.
                    _tuav.TutorTutorCreationMode = (TutorCreationMode)Enum.Parse(typeof(TutorCreationMode), dr["tutor_creation_simple_listID"].ToString());
                    _tuav.TutorActive = DaTool.TrueOrFalse(dr["active_user"].ToString());
                    _tuav.UserAccountId = new SelvivikId(dr["userID"].ToString());
                    _tuav.UserAccountConnectionParametersSent = DaTool.TrueOrFalse(dr["connection_parameter_sent"].ToString());
                    _tuav.UserAccountPasswordModified = DaTool.TrueOrFalse(dr["password_modified"].ToString());
                    _tuav.UserAccountUserName = dr["user_name"].ToString();
                    _tuav.UserAccountFirstName = dr["first_name"].ToString();
                    _tuav.UserAccountLastName = dr["last_name"].ToString();
                    _tuav.UserAccountEmailAddress = dr["email_address"].ToString();
                    // A direct cast, not a conversion: a DBNull or non-DateTime value throws
                    // InvalidCastException, which the catch below wraps.
                    _tuav.UserAccountCreationDate = (DateTime)dr["creation_date"];
                    _tuav.UserAccountTimeZoneId = new SelvivikId(dr["time_zoneID"].ToString());
                    _tuav.UserAccountInterfaceLanguageId = new SelvivikId(dr["languageID"].ToString());
                    _tuav.UserAccountPhoneNumber = dr["phone_number"].ToString();
                    _tuav.UserAccountInstantMessagingId = dr["instant_messagingID"].ToString();
                    _tuav.UserAccountInstantMessagingApplication = dr["instant_messaging_applicationID"].ToString();
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
                return _tuav;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps each row of the view's underlying table rather than the view's own rows, so any
        /// RowFilter or Sort on the view is ignored; a null view or table yields an empty
        /// collection. Rows taken from the table are not null, so the row overload returns no null
        /// entries here.
        /// </summary>
        private static Collection<TutorUserAccountView> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");
            
            Collection<TutorUserAccountView> _tuavColl = new Collection<TutorUserAccountView>();
            
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        _tuavColl.Add(ExecuteMapping(dr));
                    }
                }
            }
             catch (DataAccessException)
            {
                // The row overload wraps its own failures in DataAccessException, and they pass
                // through unchanged here; exceptions of other types are not caught at this level.
                throw;
            }

            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");
            
            return _tuavColl;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Each constructor forwards its argument to the matching DaTool base constructor; the
        /// parameterless one relies on the base default. The three constructors mirror the three
        /// factory overloads.
        /// </summary>
        public DaTutorUserAccountView(bool needTransaction)
            : base(needTransaction)
        {
        }

        public DaTutorUserAccountView(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        public DaTutorUserAccountView()
        {
        }
        #endregion
    }

    #region Factory
    /// <summary>
    /// Returns instances typed as the interface, which is how callers reach the explicitly
    /// implemented members. Each call builds a new object, and the overload chosen decides which
    /// constructor runs.
    /// </summary>
    public static class DaTutorUserAccountViewFactory
    {
        public static IDaTutorUserAccountView CreateFactory()
        {
            return new DaTutorUserAccountView();
        }

        public static IDaTutorUserAccountView CreateFactory(bool needTransaction)
        {
            return new DaTutorUserAccountView(needTransaction);
        }


        /// <summary>
        /// Hands the given DbTransaction to the new instance through the base constructor.
        /// </summary>
        public static IDaTutorUserAccountView CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaTutorUserAccountView(reusableTransaction);
        }
    }

    #endregion
}
