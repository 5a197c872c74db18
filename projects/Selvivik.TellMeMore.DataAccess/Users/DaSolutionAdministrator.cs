using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using DA = Selvivik.TellMeMore.DataAccess;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// Reads, counts, adds, changes and deletes Solution Administrator role rows in j_users_actors;
	/// the user accounts themselves are handled by DaUserAccount.
	/// </summary>
	internal sealed class DaSolutionAdministrator : DaTool, IDaSolutionAdministrator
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
        public DaSolutionAdministrator(bool needTransaction)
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
        public DaSolutionAdministrator(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Simple constructor. DaTool.NeedTransaction = false;
        /// </summary>
        public DaSolutionAdministrator()
        {
        }
		#endregion

		#region Queries
		/// <summary>
		/// Constant which represents the SELECT SQL query used
		/// to select a user_actor of type Solution Administrator on his ID.
		/// </summary>
		private const string SELECT = @"SELECT A.user_actorID, A.active_user FROM j_users_actors AS A WHERE A.actorID = 'SolutionAdministrator' AND A.user_actorID = @user_actorID";

		/// <summary>
		/// Constant which represents the SELECT SQL query used
		/// to select all the user_actors of type Solution Administrator.
		/// </summary>
		private const string SELECT_ALL = @"SELECT A.user_actorID, A.active_user FROM j_users_actors AS A WHERE A.actorID = 'SolutionAdministrator'";

		/// <summary>
		/// DELETE an user_actor signified by a user_actor ID.
		/// </summary>
		private const string DELETE = @"DELETE FROM j_users_actors WHERE user_actorID = @user_actorID";

		/// <summary>
		/// Counts the number of Solution Administrators.
		/// </summary>
		private const string SELECT_COUNT_SOLUTION_ADMINS = @"SELECT COUNT(U.user_actorID) AS NB FROM j_users_actors AS U WHERE U.actorID = 'SolutionAdministrator'";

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
			// The actorID filter stops an identifier of another role type from being loaded as an
			// administrator.
			return SELECT;
		}

		/// <summary>
		/// Queries methods
		/// </summary>
		/// <returns>Query</returns>
		private static string SelectAllQuery()
		{
			// Selects only the role rows; no user account columns are read.
			return SELECT_ALL;
		}

		/// <summary>
		/// Query the delete statement.
		/// </summary>
		private static string DeleteQuery()
		{
			// This statement has no actorID filter, so a role row of any type with this identifier
			// would be deleted.
			return DELETE;
		}

		/// <summary>
		/// Queries methods
		/// </summary>
		/// <returns>Query</returns>
		private static string SelectCountSolutionAdmins()
		{
			// Counts role rows, so inactive administrators are counted too.
			return SELECT_COUNT_SOLUTION_ADMINS;
		}
		#endregion 1.1 Query definition

		#endregion 1.Query methods

		#region 2.Data reading

		/// <summary>
		/// Returns Solution Administrator, 
		/// which corresponds to the given ID.
		/// </summary>
		/// <param name="solutionAdministratorId">Identifier of the Solution Administrator to be loaded.</param>
		/// <returns>Solution Administrator.</returns>
		SolutionAdministrator IDaDataReader<SolutionAdministrator>.LoadById(SelvivikId solutionAdministratorId)
		{
			#region log

			// Entry and exit are logged around the whole load.
			LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.LoadById");

			#endregion

            // Declared outside the try block so the finally block can close it in every case.
            DbConnection MyConnection = null;

			try
			{
				// The connection is opened on this object's own transaction settings.
				MyConnection = this.SelectAndOpenConnection();
				using (DbCommand cmd = DaTool.DefineQuery(MyConnection, SelectQuery()))
				{
                    // The identifier is passed as a parameter and never joined into the SQL text.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("user_actorID", DbType.String, solutionAdministratorId.ToString()));

                    #region log

                    LogDAFactory.Current.Debug("Db query to find the administrator");

                    #endregion

                    //Execute the query.
                    DataRow dr = ExecuteDataRow(cmd);

                    // No row means the identifier is unknown or belongs to another actor type.
                    if (dr != null)
                    {
                        return ExecuteMapping(dr);
                    }

                    // A missing administrator is reported as an exception and never as null.
                    throw new DataAccessRecordNotFoundException("Unable to get data for this solutionAdministratorId : "
                            + solutionAdministratorId.ToString());
				}
			}
            catch (DataAccessRecordNotFoundException)
            {
                // Rethrowing it unchanged lets callers catch the not-found case on its own.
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
				// Any other exception is wrapped in DataAccessException.
				throw new DataAccessException("Error while retreiving a single SolutionAdministrator", exception);
			}
			finally
			{
				#region log

				// Runs after every return or throw.
				LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.LoadById");

				#endregion
				// We close the db connection.
				this.CloseDBConnection(MyConnection);
			}
		}

        /// <summary>
        /// Select all Solution Administrators.
        /// </summary>
        /// <returns>List of Solution Administrators</returns>
        Collection<SolutionAdministrator> IDaDataReader<SolutionAdministrator>.SelectAll()
        {
            #region log

            // Entry and exit are logged around the whole read.
            LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.SelectAll");

            #endregion

            // Declared outside the try block so the finally block can close it in every case.
            DbConnection MyConnection = null;

            try
            {
                // The connection is opened here and closed in the finally block.
                MyConnection = this.SelectAndOpenConnection();

                // The command is disposed before the connection is closed.
                using (DbCommand cmd = DaTool.DefineQuery(MyConnection, SelectAllQuery()))
                {
                    #region log

                    // Only fixed text is logged.
                    LogDAFactory.Current.Debug("Running the SelectAllQuery.");

                    #endregion

                    //Execute the query.
                    DataView dv = ExecuteDataView(cmd);

                    // An empty result gives an empty collection.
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
                // Any other exception is wrapped in DataAccessException.
                throw new DataAccessException("Error while retreiving a list of Solution Administrators", exception);
            }
            finally
            {
                // We close the db connection.
                this.CloseDBConnection(MyConnection);

                #region log

                // Logged after the connection has been closed.
                LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.SelectAll");

                #endregion
            }
        }

		#endregion


		#region 3. Data access methods

		/// <summary>
		/// Adds a new Solution Administrator.
		/// </summary>
		/// <param name="administrator">A Solution Administrator.</param>
		void IDaDataAccess<SolutionAdministrator>.Add(SolutionAdministrator administrator)
		{
			// Always throws; a role row needs the user account it belongs to, so callers must use
			// the overload that takes userId.
			throw new DataAccessException("This method is not implemented because it requires an associated userID. Please use method Add(SolutionAdministrator administrator, SelvivikID userId).");
		}

        void IDaDataAccess<SolutionAdministrator>.Add(Collection<SolutionAdministrator> administrators)
        {
            // Always throws DataAccessException.
            throw new DataAccessException("Method not implemented");
        }

		/// <summary>
		/// Changes an existing Solution Administrator.
		/// </summary>
		/// <param name="administrator">A Solution Administrator.</param>
		void IDaDataAccess<SolutionAdministrator>.Change(SolutionAdministrator administrator)
		{
			#region log

			// Entry and exit are logged around the status change.
			LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.Change");

			#endregion

			try
			{
                // The DaUserAccount shares this object's transaction, if any.
                IDaUserAccount da = DaUserAccountFactory.CreateFactory(CurrentTransaction);
                // Only the active flag is written, keyed on the administrator identifier.
                da.ChangeActorStatus(administrator.Id, administrator.Active);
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
				// Any other exception is wrapped in DataAccessException.
				throw new DataAccessException("Error while updating a single SolutionAdministrator", exception);
			}
			finally
			{
				#region log

				LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.Change");

				#endregion

			}
		}

		/// <summary>
		/// Deletes row in database for the identifier passed.
		/// </summary>
		/// <param name="administratorId">Identifier of Solution Administrator to be
		/// deleted.</param>
		void IDaDataAccess<SolutionAdministrator>.Delete(SelvivikId administratorId)
		{
			#region log

			// Entry and exit are logged around the delete.
			LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.Delete");

			#endregion
			
			// Declared outside the try block so the finally block can close it in every case.
			DbConnection MyConnection = null;

            try
            {
                // Uses this object's transaction when one was given.
                MyConnection = this.SelectAndOpenConnection();
                using (DbCommand cmd = DaTool.DefineQuery(MyConnection, DeleteQuery()))
                {
                    // The identifier is passed as a parameter and never joined into the SQL text.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("user_actorID", DbType.String, administratorId.ToString()));

                    #region log

                    LogDAFactory.Current.Debug("Executing the DeleteQuery");

                    #endregion

                    //Execute the query.
                    int rows = ExecuteNonQuery(cmd);

                    // Zero rows deleted, or more than one, is treated as an error.
                    if (rows != 1)
                    {
                        // The error message holds the identifier and the SQL text, but not the
                        // parameter value.
                        throw new DataAccessException("Error while deleting the solution administrator " + administratorId.ToString() + " with query " + DeleteQuery());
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
            catch (Exception exception)
            {
                // Any other exception is wrapped in DataAccessException.
                throw new DataAccessException("Error while deleting a Solution Administrator", exception);
            }
            finally
            {
                // We close the db connection.
                this.CloseDBConnection(MyConnection);

                #region log

                LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.Delete");

                #endregion
            }
		}

		#endregion


		#region IDaSolutionAdministrator methods

		/// <summary>
		/// Adds a new Solution Administrator.
		/// </summary>
		/// <param name="administrator">A Solution Administrator.</param>
		/// <param name="userId">Id of the user account to be used.</param>
		void IDaSolutionAdministrator.Add(SolutionAdministrator administrator, SelvivikId userId)
		{
			#region log

			// Entry and exit are logged around the insert.
			LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.Add");

			#endregion

			DbConnection MyConnection = null;

			try
			{
				// This connection is opened and closed, but the insert below goes through
				// DaUserAccount.
				MyConnection = this.SelectAndOpenConnection();

                // Adds only the user_actor.
				IDaUserAccount da = DaUserAccountFactory.CreateFactory(CurrentTransaction);
				// A DaUserAccount within this instance's transaction, if any, inserts the role row;
				// the identifier it returns is written back onto the administrator passed in.
				administrator.Id = da.InsertActor(userId, ActorType.SolutionAdministrator);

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
				// Any other exception is wrapped in DataAccessException.
				throw new DataAccessException("Error while adding a new SolutionAdministrator.", exception);
			}
			finally
			{
				#region log

				LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.Add");

				#endregion

				// We close the db connection.
				this.CloseDBConnection(MyConnection);
			}
		}

		/// <summary>
		/// Returns a number of Sloution Administrators.
		/// </summary>
		/// <returns>A number of users</returns>
		int IDaSolutionAdministrator.CountSolutionAdministrators()
		{
			#region log

			LogDAFactory.Current.Debug("Entering DaSolutionAdministrator.CountSolutionAdministrators");

			#endregion
			
			// Set to Int32.MinValue before the query runs; this value is only returned if the
			// query fails to assign a real count.
			int result = Int32.MinValue;


			DbConnection MyConnection = null;

			try
			{
				// The connection is opened here and closed in the finally block.
				MyConnection = this.SelectAndOpenConnection();
				using (DbCommand cmd = DaTool.DefineQuery(MyConnection, SelectCountSolutionAdmins()))
				{
					#region log

					LogDAFactory.Current.Debug("Calculating number of SolutionAdministrators.");

					#endregion

					//Execute the query.
					result = ExecuteScalar(cmd);			

				}

				// With no administrators the result is 0, not an error.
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
			catch (Exception exception)
			{
				// Any other exception is wrapped in DataAccessException.
				throw new DataAccessException("Error while counting Solution Administrators.", exception);
			}
			finally
			{
				#region log

				LogDAFactory.Current.Debug("Ending DaSolutionAdministrator.CountSolutionAdministrators");

				#endregion
				
				// We close the db connection.
				this.CloseDBConnection(MyConnection);
			}
		}
		#endregion IDaSolutionAdministrator methods

		#region Mapping methods
		/// <summary>
		/// Executes mapping for a DataRow.
		/// </summary>
		/// <param name="dr">DataRow.</param>
		/// <returns>An instance of the business entity.</returns>
		private static SolutionAdministrator ExecuteMapping(DataRow dr)
		{
            #region log

            // This is logged before the null check, so a null row produces only an entry line.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

            #endregion

            // A null row maps to null.
            if (dr != null)
            {
                SolutionAdministrator solutionAdministrator = null;

                try
                {
                    // A null user_actorID becomes an empty string, and the active flag is read
                    // from its text form.
                    solutionAdministrator = new SolutionAdministrator(
                        new SelvivikId(dr["user_actorID"].ToString()),
                        TrueOrFalse(dr["active_user"].ToString()));
                }
                catch (Exception exception)
                {
                    // Any mapping failure becomes a DataAccessException.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", exception);
                }

                #region log

                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");

                #endregion

                return solutionAdministrator;

            }
            else
            {
                // Any caller that receives this null must check for it.
                return null;
            }
		}


        /// <summary>
        /// Parses the select result and fills a list of
        /// business layer Solution Administrators.
        /// </summary>
        /// <param name="dv">DataView containing the records selected from DB.</param>
        /// <returns>A list of business layer Solution Administrators.</returns>	
        private static Collection<SolutionAdministrator> ExecuteMapping(DataView dv)
        {
            #region log

            // Entry and exit are logged around the mapping of the whole view.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            #endregion

            // Eventual return.
            Collection<SolutionAdministrator> solutionAdministrators = new Collection<SolutionAdministrator>();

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
                        solutionAdministrators.Add(ExecuteMapping(dr));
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
            return solutionAdministrators;
        }	
		#endregion Mapping methods

		#endregion Methods
	}
}
