using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using DA = Selvivik.TellMeMore.DataAccess;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// Class to encapsulate access to DB for Users and Roles.
	/// </summary>
    internal sealed class DaSolutionAdministratorUserAccountView : DaTool, IDaSolutionAdministratorUserAccountView
	{
		#region Constructors

        /// <summary>
        /// Class constructor setting the flag DaTool.NeedTransaction = 
        /// True. 
        /// This class will only be used in pair with another DA.
        /// </summary>
        /// <param name="needTransaction">True if transaction is needed
        /// false if not. If true, a transaction is as is needed    
        /// within the function in order to guaranty acid rules.    
        ///</param>
        public DaSolutionAdministratorUserAccountView(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// This constructor allows to pass a DbTransaction. 
        /// This way, the flag DaTool.NeedTransaction = 
        /// false.
        /// This class will only be used in pair with another DA.
        /// </summary>
        /// <param name="reusableTransaction">Transaction object to   
        /// reuse within the DataAccess object.</param> 
        public DaSolutionAdministratorUserAccountView(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Simple constructor. DaTool.NeedTransaction = false;
        /// </summary>
        public DaSolutionAdministratorUserAccountView()
        {
        }
		#endregion

		#region Queries
		/// <summary>
		/// Constant which represents the SELECT SQL query used
		/// to select on t_users and j_users_actors for User Accounts of the Solution administrators.
        /// Query selects all the informations needed by the business layer.
		/// </summary>
		private const string SELECT_ALL = @"SELECT 
				U.userID, 
				U.creation_date, 
				U.user_name, 
				U.first_name, 
				U.last_name, 
				U.time_zoneID, 
				U.email_address, 
				U.password_modified, 
				U.connection_parameter_sent, 
				U.languageID, 
				U.phone_number, 
				U.instant_messagingID, 
				U.instant_messaging_applicationID, 
				A.active_user 
			FROM t_users AS U 
			INNER JOIN j_users_actors AS A 
			ON U.userID = A.userID AND A.actorID = 'SolutionAdministrator'";

		/// <summary>
		/// Constant which represents the SELECT SQL query used
		/// to select on t_users and j_users_actors for User Accounts of a
        /// specific Solution Administrator.
        /// Query selects all the informations needed by the business layer.
		/// </summary>
		private const string SELECT = @"SELECT 
				U.userID, 
				U.creation_date, 
				U.user_name, 
				U.first_name, 
				U.last_name, 
				U.time_zoneID, 
				U.email_address, 
				U.password_modified, 
				U.connection_parameter_sent, 
				U.languageID, 
				U.phone_number, 
				U.instant_messagingID, 
				U.instant_messaging_applicationID, 
				A.active_user 
			FROM t_users AS U 
			INNER JOIN j_users_actors AS A 
			ON U.userID = A.userID AND A.actorID = 'SolutionAdministrator' AND A.user_actorID = @user_actorID";

		#endregion Queries

		#region Methods

		#region 1.Query methods

		#region 1.1 Query definition

		/// <summary>
		/// Queries methods
		/// </summary>
		/// <returns>Query</returns>
		private static string SelectQuery()
		{
			// Runs with the user_actorID parameter, so the join keeps at most the one
			// administrator role row asked for.
			return SELECT;
		}

		/// <summary>
		/// Queries methods
		/// </summary>
		/// <returns>Query</returns>
		private static string SelectAllQuery()
		{
			// The actor filter sits in the join condition, so users with no SolutionAdministrator
			// row are left out of the result.
			return SELECT_ALL;
		}

		#endregion 1.1 Query definition

		#endregion 1.Query methods

		#region 2.Data reading

		/// <summary>
		/// Returns Solution Administrator User Account, 
		/// which corresponds to the given user account ID.
		/// </summary>
		/// <param name="solutionAdministratorId">Identifier of the Solution Administrator to be loaded.</param>
		/// <returns>Solution Administrator User Account.</returns>
		SolutionAdministratorUserAccountView IDaDataReader<SolutionAdministratorUserAccountView>.
			LoadById(SelvivikId solutionAdministratorId)
		{
			#region log

			// Entry and exit are logged so the debug log shows where each load starts and ends.
			LogDAFactory.Current.Debug("Entering DaSolutionAdministratorUserAccountView.LoadById");

			#endregion

            // Declared outside the try block so the finally block can close it even when opening
            // the connection fails.
            DbConnection MyConnection = null;

			try
			{
                MyConnection = this.SelectAndOpenConnection();
				using (DbCommand cmd = DaTool.DefineQuery(MyConnection, SelectQuery()))
				{
                    // The key is the user_actorID of the role row and not the userID of the
                    // account, so callers must pass the administrator identifier.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("user_actorID", DbType.String, solutionAdministratorId.ToString()));

                    #region log

                    // Only fixed text is logged here; the identifier itself never reaches the
                    // debug log.
                    LogDAFactory.Current.Debug("Db query to find the administrator");

                    #endregion

                    //Execute the query.
                    DataRow dr = ExecuteDataRow(cmd);

                    // No row means the identifier is unknown or does not belong to a Solution
                    // Administrator.
                    if (dr != null)
                    {
                        // The mapping throws DataAccessException if a column is missing or holds a
                        // value of the wrong type.
                        return ExecuteMapping(dr);
                    }
                    // A missing administrator is reported as an exception and never as a null
                    // result.
                    throw new DataAccessRecordNotFoundException("Unable to get SolutionAdministratorUserAccountView for this solutionAdministratorId : "
                            + solutionAdministratorId.ToString());
				}
			}
            catch (DataAccessRecordNotFoundException)
            {
                // Catch blocks that only rethrow keep data-access exceptions as they are, so
                // callers can still tell a missing record from a connection or transaction
                // failure.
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
			catch (Exception exception)
			{
				// Any other exception is wrapped, so callers only need to handle
				// DataAccessException and its subtypes.
				throw new DataAccessException("Error while retreiving a single SolutionAdministratorUserAccountView", exception);
			}
			finally
			{
				#region log

				// Runs after every return or throw, so every entry log line has a matching exit
				// line.
				LogDAFactory.Current.Debug("Ending DaSolutionAdministratorUserAccountView.LoadById");

				#endregion
				
				// We close the db connection.
                this.CloseDBConnection(MyConnection);
			}
		}

        /// <summary>
        /// Select all Solution Administrator User Account.
        /// </summary>
        /// <returns>List of Solution Administrator User Accounts</returns>
        Collection<SolutionAdministratorUserAccountView> IDaDataReader<SolutionAdministratorUserAccountView>.SelectAll()
        {
            #region log

            // Entry and exit are logged around the whole read.
            LogDAFactory.Current.Debug("Entering DaSolutionAdministratorUserAccountView.SelectAll");

            #endregion

            // Declared outside the try block so the finally block can close it in every case.
            DbConnection MyConnection = null;

            try
            {
                // Each call opens and closes its own connection, or uses the reusable transaction
                // when one was given.
                MyConnection = this.SelectAndOpenConnection();
                using (DbCommand cmd = DaTool.DefineQuery(MyConnection, SelectAllQuery()))
                {
                    #region log

                    // Only fixed text is logged; no data reaches the debug log.
                    LogDAFactory.Current.Debug("Executing the SelectAllQuery.");

                    #endregion
                    
                    //Execute the query.
                    DataView dv = ExecuteDataView(cmd);

                    // An empty result gives an empty collection, not null.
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
            catch (Exception exception)
            {
                // Any other exception is wrapped in DataAccessException; the data-access
                // exceptions above pass through unchanged.
                throw new DataAccessException("Error while retreiving a list of objects", exception);
            }
            finally
            {
                #region log

                // Logged before the connection is closed, which is the other order from the one
                // used in DaSolutionAdministrator.
                LogDAFactory.Current.Debug("Ending DaSolutionAdministratorUserAccountView.SelectAll");

                #endregion
                
                // We close the db connection.
                this.CloseDBConnection(MyConnection);
            }
        }

		#endregion


		#region Mapping methods

		/// <summary>
		/// Parses the select result and fills a
		/// Solution Administrator User Account business layer component .
		/// </summary>
		/// <param name="dr">DataRow containing the record selected from DB.</param>
        /// <returns>A Solution Administrator User Account.</returns>
        private static SolutionAdministratorUserAccountView ExecuteMapping(DataRow dr)
		{
            // A null row maps to null and is not treated as an error.
            if (dr != null)
            {
                #region log

                LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

                #endregion

                // Declared before the try block so the object can be returned after the log line
                // that follows it.
                SolutionAdministratorUserAccountView solutionAdministratorUserAccountView = null;

                try
                {
                    solutionAdministratorUserAccountView = new SolutionAdministratorUserAccountView();
                    // Every column is converted with ToString, so a DBNull turns into an empty
                    // string before it becomes an identifier.
                    solutionAdministratorUserAccountView.UserAccountId = new SelvivikId(dr["userID"].ToString());
                    // TrueOrFalse works on the text form of the column, so a bit column arrives as
                    // "True" or "False".
                    solutionAdministratorUserAccountView.UserAccountConnectionParametersSent = TrueOrFalse(dr["connection_parameter_sent"].ToString());
                    solutionAdministratorUserAccountView.UserAccountPasswordModified = TrueOrFalse(dr["password_modified"].ToString());
                    solutionAdministratorUserAccountView.UserAccountUserName = dr["user_name"].ToString();
                    solutionAdministratorUserAccountView.UserAccountFirstName = dr["first_name"].ToString();
                    solutionAdministratorUserAccountView.UserAccountLastName = dr["last_name"].ToString();
                    solutionAdministratorUserAccountView.UserAccountEmailAddress = dr["email_address"].ToString();
                    // The cast fails on DBNull, so creation_date must never be null; the failure
                    // is wrapped by the catch below.
                    solutionAdministratorUserAccountView.UserAccountCreationDate = (DateTime)dr["creation_date"];
                    solutionAdministratorUserAccountView.UserAccountTimeZoneId = new SelvivikId(dr["time_zoneID"].ToString());
                    solutionAdministratorUserAccountView.UserAccountInterfaceLanguageId = new SelvivikId(dr["languageID"].ToString());
                    solutionAdministratorUserAccountView.UserAccountPhoneNumber = dr["phone_number"].ToString();
                    solutionAdministratorUserAccountView.UserAccountInstantMessagingId = dr["instant_messagingID"].ToString();
                    solutionAdministratorUserAccountView.UserAccountInstantMessagingApplication = dr["instant_messaging_applicationID"].ToString();
                    // Active comes from the administrator role row, not from the user account, so
                    // one user can be active in one role and inactive in another.
                    solutionAdministratorUserAccountView.SolutionAdministratorActive = TrueOrFalse(dr["active_user"].ToString());
                }
                catch (Exception exception)
                {
                    // Any mapping failure, such as a missing column or a bad cast, becomes a
                    // DataAccessException.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", exception);
                }

                #region log

                // Only reached when mapping succeeded.
                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");

                #endregion

                return solutionAdministratorUserAccountView;

            }
            else
            {
                // Any caller that receives this null must check for it.
                return null;
            }
		}


        /// <summary>
        /// Parses the select result and fills a list of
        /// business layer Solution Administrator User Accounts.
        /// </summary>
        /// <param name="dv">DataView containing the records selected from DB.</param>
        /// <returns>A list of business layer Solution Administrator User Accounts.</returns>	
        private static Collection<SolutionAdministratorUserAccountView> ExecuteMapping(DataView dv)
        {
            #region log

            // Entry and exit are logged around the mapping of the whole view.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            #endregion

            // Eventual return.
            Collection<SolutionAdministratorUserAccountView> solutionAdministratorUserAccountViews = new Collection<SolutionAdministratorUserAccountView>();

            // Only DataAccessException can come out of the row mapping, and it is rethrown
            // unchanged.
            try
            {
                // A null view, table or row set gives an empty collection.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // This walks the table behind the view, so any sort or filter set on the view
                    // is ignored.
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Rows are never null here, so no null entries are added.
                        solutionAdministratorUserAccountViews.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }

            #region log

            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

            #endregion

            // Never returns null.
            return solutionAdministratorUserAccountViews;
        }	
		#endregion Mapping methods

		#endregion Methods
	}
}
