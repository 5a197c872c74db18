/*
 * Stores and reads the report settings of e-learning project manager actors in
 * t_parameters_elearningprojectmanagers and keeps the matching actor records in step through
 * DaUserAccount. Add creates the actor for a user, links it to a host and then inserts the
 * parameters row keyed by the new actor ID. Change updates that row and then the actor's active
 * status. Delete removes the row, then the actor's object link and finally the actor. Whenever
 * this object has a CurrentTransaction, the DaUserAccount it creates reuses it, so account writes
 * join the same transaction. LoadById joins the actor table to return the active flag with the
 * settings, and every method closes its connection in a finally block.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

using Selvivik.TellMeMore;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Data Access class for ELearningProjectManager.
    /// </summary>
    internal sealed class DaELearningProjectManager: DaTool,
                                                     IDaELearningProjectManager
    {
        #region SQL Request
        /// <summary>
        /// One row per manager actor, keyed by a fresh GUID parameterID and tied to the actor
        /// through user_actorID and to the host through hostID.
        /// </summary>
        private const string INSERT = "INSERT INTO t_parameters_elearningprojectmanagers" +
                                                  "(parameterID, user_actorID, hostID, report_periodicity, last_report_date, next_report_date, email_address_copy) " +
                                      "VALUES (@parameterID, @user_actorID, @hostID, @report_periodicity, @last_report_date, @next_report_date, @email_address_copy)";

        private const string INSERT_TO_HOST = "INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) " +
                                              "VALUES (@user_actor_objectID, @user_actorID, @objectID, DEFAULT)";

        /// <summary>
        /// Deletes by user_actorID, and Delete requires that exactly one row is removed.
        /// </summary>
        private const string DELETE = "DELETE FROM t_parameters_elearningprojectmanagers WHERE user_actorID = @user_actorID";

        /// <summary>
        /// Rewrites the report settings and the copy address for one actor, leaving parameterID and
        /// hostID as they were inserted.
        /// </summary>
        private const string UPDATE = "UPDATE t_parameters_elearningprojectmanagers SET report_periodicity = @report_periodicity, last_report_date = @last_report_date, next_report_date = @next_report_date, email_address_copy = @email_address_copy WHERE user_actorID = @user_actorID";

        /// <summary>
        /// Joins j_users_actors so the loaded manager also carries the actor's active_user flag; no
        /// row comes back when either the parameters row or the actor row is missing.
        /// </summary>
        private const string SELECT = @"SELECT T.*, A.active_user FROM t_parameters_elearningprojectmanagers AS T, j_users_actors AS A WHERE A.user_actorID = T.user_actorID AND A.user_actorID = @user_actorID";

        #endregion

        #region Query
        private static string SelectQuery()
        {
            return DaELearningProjectManager.SELECT;
        }
        private static string UpdateQuery()
        {
            return DaELearningProjectManager.UPDATE;
        }
        private static string DeleteQuery()
        {
            return DaELearningProjectManager.DELETE;
        }
        private static string InsertQuery()
        {
            return DaELearningProjectManager.INSERT;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the flag to DaTool; the DbTransaction overload makes CurrentTransaction available
        /// to the account calls in Add, Change and Delete.
        /// </summary>
        public DaELearningProjectManager(bool needTransaction) : base(needTransaction)
        {
        }

        public DaELearningProjectManager(DbTransaction reusableTransaction) : base(reusableTransaction)
        {
        }

        public DaELearningProjectManager()
        {
        }
        #endregion

        #region IDataReader<ELearningProjectManager> Members
        /// <summary>
        /// IDataReader.LoadCollection a single manager by looking for its userId.
        /// </summary>
        /// <param name="managerId">the manager id to look for</param>
        /// <returns>the manager found</returns>
        /// <exception cref="DataAccessRecordNotFoundException">the manager could not be found </exception>
        /// <exception cref="DataAccessException">Unable to retreive a single manager</exception>
        ELearningProjectManager IDaDataReader<ELearningProjectManager>.LoadById(SelvivikId managerId)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Starting method IDataReader.LoadById");
            DbConnection myConnection = null;
            try
            {
                myConnection = SelectAndOpenConnection();

                // The actor ID is the lookup key; the manager's Id is the user_actorID of its
                // parameters row, not a user ID.
                using (DbCommand myCommand = DefineQuery(myConnection, DaELearningProjectManager.SelectQuery()))
                {
                    // Filling Parameters
                    myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, managerId.ToString()));

                    Selvivik.Log.LogDAFactory.Current.Debug("Db query to find the ELearningProjectManager");
                    // Executing the query
                    DataRow myRow = ExecuteDataRow(myCommand);

                    // ExecuteDataRow gives null when nothing matched, which is reported as
                    // DataAccessRecordNotFoundException; that exception passes the catches below
                    // unchanged.
                    if (myRow != null)
                    {
                        // Mapping
                        return DaELearningProjectManager.ExecuteMapping(myRow);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException(@"Unable to get data for this ELearningProjectManagerID : " + managerId.ToString());
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Data-access exceptions are rethrown with their original type; only other
                // exceptions are wrapped in DataAccessException by the last catch.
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
                throw new DataAccessException(@"Error while retreiving a single ELearningProjectManager", ex);
            }
            finally
            {
                Selvivik.Log.LogDAFactory.Current.Debug("Ending method IDataReader.LoadById");
                // Runs after the log line on every path, including the return from inside the
                // using block.
                CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <exception cref="DataAccessException">NOT  IMPLEMENTED</exception>
        Collection<ELearningProjectManager> IDaDataReader<ELearningProjectManager>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region IDataAccess<ELearningProjectManager> Members
        /// <summary>
        /// Not implemented
        /// </summary>
        /// <exception cref="DataAccessException">NOT  IMPLEMENTED</exception>
        void IDaDataAccess<ELearningProjectManager>.Add(ELearningProjectManager myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <exception cref="DataAccessException">NOT  IMPLEMENTED</exception>
        void IDaDataAccess<ELearningProjectManager>.Add(Collection<ELearningProjectManager> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }


        /// <summary>
        /// Update a specific ELearningProjectManager.
        /// </summary>
        /// <param name="manager">the manager to modify</param>
        /// <exception cref="DataAccessException">Unable to change the manager</exception>
        void IDaDataAccess<ELearningProjectManager>.Change(ELearningProjectManager manager)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering in IDataAccess.Change");
            DbConnection myConnection = null;
            
            try
            {
                myConnection = SelectAndOpenConnection();

                using (DbCommand myCommand = DefineQuery(myConnection, UpdateQuery()))
                {
                    // Filling parameters
                    myCommand.Parameters.Add(BuildSqlParameter("report_periodicity", DbType.Int16, manager.ReportPeriodicity.Value));
                    // The values mirror those written by Add; the report periodicity is sent as
                    // Int16, so it must fit that range.
                    myCommand.Parameters.Add(BuildSqlParameter("last_report_date", DbType.DateTime, manager.DateLastReport));
                    myCommand.Parameters.Add(BuildSqlParameter("next_report_date", DbType.DateTime, manager.DateNextReport));
                    myCommand.Parameters.Add(BuildSqlParameter("email_address_copy", DbType.String, manager.EmailAddressesCopy));
                    // The WHERE key: manager.Id is the actor ID that Add took from InsertActor.
                    myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, manager.Id.ToString()));

                    Selvivik.Log.LogDAFactory.Current.Debug("Executing SQL query updating the ELearningProjectManager");
                    // Executing query
                    if (ExecuteNonQuery(myCommand) != 1)
                    {
                        // No matching parameters row, or more than one, ends the call before the
                        // account status is touched.
                        throw new DataAccessException("Unable to update a ELearningProjectManager");
                    }
                } 

                // Enable or disable the managers account
                IDaUserAccount daUserAccount = null;
                // Reusing CurrentTransaction puts the status change in the same transaction as the
                // update above, so both commit or roll back together; with no transaction the
                // account object is built with its default constructor.
                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }
                // Copies manager.Active onto the actor, only after the parameters row was updated
                // successfully.
                daUserAccount.ChangeActorStatus(manager.Id, manager.Active);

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
                throw new DataAccessException("Error while updating a ELearningProjectManager", ex);
            }
            finally
            {
                Selvivik.Log.LogDAFactory.Current.Debug("Exiting IDataAccess.Change");
                CloseDBConnection(myConnection);
            }
        }

        /// <summary>
        /// Delete the parameters for a specific ELearningProjectManager.
        /// </summary>
        /// <param name="managerId">the id of the manager to delete</param>
        /// <exception cref="DataAccessException">Unable to delete a ELearningProjectManager</exception>
        void IDaDataAccess<ELearningProjectManager>.Delete(SelvivikId managerId)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering method IDaDataAccess.Delete");
            DbConnection myConnection = null;

            try
            {
                myConnection = SelectAndOpenConnection();

                using (DbCommand myCommand = DefineQuery(myConnection, DaELearningProjectManager.DeleteQuery()))
                {
                    // Filling parameters
                    myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, managerId.ToString()));

                    Selvivik.Log.LogDAFactory.Current.Debug("Deleting the manager parameters");
                    // Executing query
                    if (ExecuteNonQuery(myCommand) != 1)
                    {
                        // Thrown before any account record is touched, so a missing parameters row
                        // leaves the actor object and the actor in place.
                        throw new DataAccessException("Unable to delete the manager parameters.");
                    }
                }

                // Deletes the manager object and its actor.
                IDaUserAccount daUserAccount = null;
                // Same transaction reuse as in Change, so the three account deletions below join
                // the parameters deletion when a transaction exists.
                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }
                // Order matters: the object link is removed first, then the user ID is read from
                // the actor, because DeleteActor needs that user ID and removes the actor last.
                daUserAccount.DeleteActorObject(managerId);
                SelvivikId userId = daUserAccount.GetUserIdFromActor(managerId, ActorType.ELearningProjectManager);
                daUserAccount.DeleteActor(userId, ActorType.ELearningProjectManager);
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
                throw new DataAccessException("Error while deleting the ELearningProjectManager", ex);
            }
            finally
            {
                Selvivik.Log.LogDAFactory.Current.Debug("Exiting method IDaDataAccess.Delete");
                CloseDBConnection(myConnection);
            }
        }

        #endregion

        #region IDaELearningProjectManager Members
        /// <summary>
        /// Adds parameters to a new ELearningProjectManager.
        /// </summary>
        /// <param name="manager">the manager to create</param>
        /// <exception cref="DataAccessException">Error while adding parameters for a new ELearningProjectManager.</exception>
        void IDaELearningProjectManager.Add(ELearningProjectManager manager, SelvivikId userId, SelvivikId hostId)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering DaELearningProjectManager.Add");
            DbConnection myConnection = null;
 
            try
            {
                // The connection is opened first but only used by the INSERT below; the actor and
                // host link are written through a separate DaUserAccount.
                myConnection = SelectAndOpenConnection();                

                IDaUserAccount daUserAccount = null;
                // With a CurrentTransaction the actor creation, host link and parameters insert
                // all belong to one transaction.
                if (CurrentTransaction != null)
                {
                    daUserAccount = new DaUserAccount(CurrentTransaction);
                }
                else
                {
                    daUserAccount = new DaUserAccount();
                }

                // Creates the actor for the given user and overwrites the caller's manager.Id with
                // its ID, which the parameters row below stores as user_actorID.
                manager.Id = daUserAccount.InsertActor(userId, ActorType.ELearningProjectManager);
                // Links the new actor to the host before the parameters row records the same
                // hostID.
                daUserAccount.InsertActorObject(manager.Id, hostId);
                daUserAccount = null;

                using (DbCommand myCommand = DefineQuery(myConnection, DaELearningProjectManager.InsertQuery()))
                {
                    
                    // Filling parameters
                    myCommand.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, Guid.NewGuid().ToString()));
                    // Depends on manager.Id being set above; parameterID receives a new GUID on
                    // each call.
                    myCommand.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, manager.Id.ToString()));
                    myCommand.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
                    // ReportPeriodicity.Value is stored in report_periodicity, the single column
                    // from which ExecuteMapping later rebuilds both the periodicity type and its
                    // value.
                    myCommand.Parameters.Add(BuildSqlParameter("report_periodicity", DbType.Int16, manager.ReportPeriodicity.Value));
                    myCommand.Parameters.Add(BuildSqlParameter("last_report_date", DbType.DateTime, manager.DateLastReport));
                    myCommand.Parameters.Add(BuildSqlParameter("next_report_date", DbType.DateTime, manager.DateNextReport));
                    myCommand.Parameters.Add(BuildSqlParameter("email_address_copy", DbType.String, manager.EmailAddressesCopy));

                    Selvivik.Log.LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new ELearningProjectManager");
                    // Executing query
                    if (ExecuteNonQuery(myCommand) != 1)
                    {
                        // The message includes the INSERT text to show which statement did not
                        // affect exactly one row.
                        throw new DataAccessException("Error while adding parameters for a new ELearningProjectManager. Query failed : " + DaELearningProjectManager.InsertQuery());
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
                throw new DataAccessException("Error while adding parameters for a new ELearningProjectManager.", ex);
            }
            finally
            {
                Selvivik.Log.LogDAFactory.Current.Debug("Ending DaELearningProjectManager.Add");
                CloseDBConnection(myConnection);
            }
        }
        #endregion

        #region Mapping
        /// <summary>
        /// Map a single DataRow to a single manager object.
        /// </summary>
        /// <param name="dr">the DataRow with the manager infos</param>
        /// <returns>a manager object</returns>
        /// <exception cref="DataAccessException">Error while mapping parameters</exception>
        private static ELearningProjectManager ExecuteMapping(DataRow dr)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            // A null row maps to null; LoadById checks for null before calling, so it only passes
            // a real row.
            if (dr != null)
            {      
                ELearningProjectManager manager = null;
                try
                {
                    // The constructor gets placeholder values (empty copy address, default dates,
                    // a new Periodicity) that the following lines replace with the row's data.
                    manager = new ELearningProjectManager(new SelvivikId(dr["user_actorID"].ToString()), DaTool.TrueOrFalse(dr["active_user"].ToString()), "", default(DateTime), default(DateTime), new Periodicity());
                    manager.ReportPeriodicity = new Periodicity();
                    // Both the type and the value come from report_periodicity: a stored 3 gives
                    // TypeOfPeriodicity (PeriodicityType)3 and Value 3, because Enum.Parse accepts
                    // a numeric string.
                    manager.ReportPeriodicity.TypeOfPeriodicity = (PeriodicityType)Enum.Parse(typeof(PeriodicityType), dr["report_periodicity"].ToString());
                    // Convert.ToInt16 rejects text outside the Int16 range, and that failure is
                    // wrapped below as a mapping error.
                    manager.ReportPeriodicity.Value = (int)Convert.ToInt16(dr["report_periodicity"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    manager.EmailAddressesCopy = dr["email_address_copy"].ToString();
                    // Direct casts: a NULL date column arrives as DBNull and fails the cast, which
                    // the catch turns into DataAccessException.
                    manager.DateLastReport = (DateTime)dr["last_report_date"];
                    manager.DateNextReport = (DateTime)dr["next_report_date"];
                }
                catch (Exception ex)
                {
                    throw new DataAccessException(@"Error while mapping values between DAL and Business Layer.", ex);
                }
                Selvivik.Log.LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
                return manager;
            }
            return null;
        }

        #endregion
    }
}
