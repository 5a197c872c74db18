/*
 * Reads and writes support technician records: the per-technician parameters row in
 * t_parameters_support_technicians and the technician-client links in
 * j_support_technicians_clients. Actor rows, the actor-object link to a host and the active flag
 * are handed to DaUserAccount. Most operations open a connection through the DaTool base helpers,
 * bind a parameterised command from one of the SQL constants, and close the connection in their
 * finally block. Adding and deleting a technician chain several DaUserAccount calls around the
 * parameters insert or delete in a fixed order. Attaching and detaching first run a separate
 * existence query, so a duplicate link or a missing link is rejected before any write.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.Types;
using Selvivik.Log;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.Users
  {
  /// <summary>
  /// All members are explicit interface implementations, so callers reach them only through
  /// IDaSupportTechnician or the generic reader and access interfaces, typically via
  /// DaSupportTechnicianFactory.
  /// </summary>
  internal sealed class DaSupportTechnician : DaTool, IDaSupportTechnician
    {
    #region SQL Queries

    /// <summary>
    /// The parameterID key is supplied by the caller; Add fills it with a new Guid string and links
    /// the row to the technician's actor id.
    /// </summary>
    private const string INSERT = "INSERT INTO t_parameters_support_technicians(parameterID, user_actorID) VALUES (@parameterID, @user_actorID)";

    private const string INSERT_TO_HOST = "INSERT INTO j_users_actors_objects(user_actor_objectID, user_actorID, objectID, default_object) VALUES (@user_actor_objectID, @user_actorID, @objectID, DEFAULT)";

    /// <summary>
    /// Deletes by actor id; Delete requires exactly one affected row.
    /// </summary>
    private const string DELETE = "DELETE FROM t_parameters_support_technicians WHERE user_actorID = @user_actorID";

    /// <summary>
    /// Joins the parameters row to its j_users_actors row so the active_user flag comes back with
    /// it; an actor without a parameters row yields no row at all.
    /// </summary>
    private const string SELECT = "SELECT T.*, A.active_user FROM t_parameters_support_technicians AS T, j_users_actors AS A WHERE A.user_actorID = T.user_actorID AND A.user_actorID = @user_actorID";

    private const string ATTACH_CLIENT = "INSERT INTO j_support_technicians_clients(user_actorID, clientID) VALUES (@user_actorID, @clientID)";

    private const string DETACH_CLIENT = "DELETE FROM j_support_technicians_clients WHERE user_actorID = @user_actorID AND clientID = @clientID";

    /// <summary>
    /// Returns one value, the number of client links, which CountClients reads as a scalar.
    /// </summary>
    private const string COUNT_CLIENTS = "SELECT COUNT(clientID) AS Nb FROM j_support_technicians_clients WHERE user_actorID = @user_actorID";

    /// <summary>
    /// Only the presence of a row is used; the selected clientID value itself is never read.
    /// </summary>
    private const string SELECT_EXIST = "SELECT clientID FROM j_support_technicians_clients WHERE clientID = @clientID AND user_actorID = @user_actorID";

    /// <summary>
    /// Each accessor below returns its constant unchanged.
    /// </summary>
    private static string SelectQuery()
      {
      return SELECT;
      }

    private static string DeleteQuery()
      {
      return DELETE;
      }

    private static string InsertQuery()
      {
      return INSERT;
      }

    private static string AttachClientQuery()
      {
      return ATTACH_CLIENT;
      }

    private static string DetachClientQuery()
      {
      return DETACH_CLIENT;
      }

    private static string CountClientsQuery()
      {
      return COUNT_CLIENTS;
      }

    private static string SelectExistAttachmentQuery()
      {
      return SELECT_EXIST;
      }



    #endregion SQL Queries

    #region IDaDataReader<IBusinessData> Members

    /// <summary>
    /// Loads one technician by actor id from the joined SELECT and maps it with ExecuteMapping.
    /// </summary>
    SupportTechnician IDaDataReader<SupportTechnician>.LoadById(SelvivikId technicianId)
      {
      LogDAFactory.Current.Debug("Starting method IDataReader.LoadById");

      DbConnection myConn = null;

      try
        {
        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, SelectQuery()))
          {
          // Ids are bound as strings via ToString, the same form used by every command in this
          // class.
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Db query to find the SupportTechnician");
          DataRow dr = ExecuteDataRow(myCmd);

          // A null row means no parameters row matches the id, which is reported as
          // DataAccessRecordNotFoundException and passed through unchanged by the first catch.
          if (dr != null)
            return ExecuteMapping(dr);
          else
            throw new DataAccessRecordNotFoundException("Unable to get data for this SupportTechnicianID : " + technicianId.ToString());

          } // using (DbCommand myCmd = DefineQuery(myConn, SelectQuery()))
        }
      catch (DataAccessRecordNotFoundException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        // Any other exception is wrapped so the caller receives a DataAccessException with the
        // original as its inner exception.
        throw new DataAccessException("Error while retreiving a single SupportTechnician", ex);
        }
      finally
        {
        LogDAFactory.Current.Debug("Ending method IDataReader.LoadById");
        // Runs on every exit path, including the not-found throw; myConn is still null here when
        // SelectAndOpenConnection itself threw.
        CloseDBConnection(myConn);
        }
      }

    /// <summary>
    /// Throws on every call.
    /// </summary>
    Collection<SupportTechnician> IDaDataReader<SupportTechnician>.SelectAll()
      {
      throw new DataAccessException("Method not implemented");
      }

    #endregion

    #region IDaDataAccess<IBusinessData> Members

    /// <summary>
    /// Throws on every call; the three-argument IDaSupportTechnician.Add further down is the method
    /// in this class that writes a technician.
    /// </summary>
    void IDaDataAccess<SupportTechnician>.Add(SupportTechnician myObject)
      {
      throw new DataAccessException("Method not implemented");
      }

    /// <summary>
    /// Throws on every call.
    /// </summary>
    void IDaDataAccess<SupportTechnician>.Add(Collection<SupportTechnician> myObjects)
      {
      throw new DataAccessException("Method not implemented");
      }

    /// <summary>
    /// Only the active flag is persisted, through DaUserAccount. No other field of the technician
    /// is written here. The DaUserAccount is built with this instance's transaction, so it joins
    /// CurrentTransaction when there is one.
    /// </summary>
    void IDaDataAccess<SupportTechnician>.Change(SupportTechnician technician)
      {
      LogDAFactory.Current.Debug("Entering DaSupportTechnician.Change");

      try
        {
        IDaUserAccount daUserAccount = new DaUserAccount(CurrentTransaction);
        daUserAccount.ChangeActorStatus(technician.Id, technician.Active);
        daUserAccount = null;
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while updating a SupportTechnician", ex);
        }
      finally
        {
        LogDAFactory.Current.Debug("Ending DaSupportTechnician.Change");
        }
      }

    /// <summary>
    /// Removes the technician in this order: its parameters row on this instance's connection, then
    /// through DaUserAccount its actor-object link, then the actor itself.
    /// </summary>
    void IDaDataAccess<SupportTechnician>.Delete(SelvivikId technicianId)
      {
      LogDAFactory.Current.Debug("Entering method IDaDataAccess.Delete");

      DbConnection myConn = null;

      try
        {
        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, DeleteQuery()))
          {
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Deleting the technician parameters");
          // Exactly one row must be removed; zero rows (unknown id) or more than one raise
          // DataAccessException before any actor data is touched.
          if (ExecuteNonQuery(myCmd) != 1)
            {
            throw new DataAccessException("Unable to delete the technician parameters.");
            }
          }

          {//delete the User_Actor and User_Account
            IDaUserAccount daUserAccount = null;
          // When this instance has a transaction, DaUserAccount is built on it so its statements
          // run in the same transaction; otherwise the default constructor is used.
          if (CurrentTransaction != null)
            {
            daUserAccount = new DaUserAccount(CurrentTransaction);
            }
          else
            {
            daUserAccount = new DaUserAccount();
            }
          
          //delete the auralstore object
          daUserAccount.DeleteActorObject(technicianId);

          { SelvivikId userId = daUserAccount.GetUserIdFromActor(technicianId, ActorType.SupportTechnician);
            // The user id is looked up before the actor is removed, because DeleteActor is keyed
            // by the user id plus the actor type rather than by the actor id.
            daUserAccount.DeleteActor(userId, ActorType.SupportTechnician);

            daUserAccount = null;
            }
          }
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        // Wrapped as DataAccessException; DataAccess exceptions from the DaUserAccount calls are
        // passed through by the catches above.
        throw new DataAccessException("Error while deleting the SupportTechnician", ex);
        }
      finally
        {
        LogDAFactory.Current.Debug("Exiting method IDaDataAccess.Delete");
        CloseDBConnection(myConn);
        }
      }

    #endregion

    #region IDaSupportTechnician

    /// <summary>
    /// Creates the technician in three steps: DaUserAccount inserts an actor for userId and returns
    /// its id, links that actor to hostId, and then the parameters row is inserted on this
    /// instance's connection.
    /// </summary>
    void IDaSupportTechnician.Add(SupportTechnician technician, SelvivikId userId, SelvivikId hostId)
      {
      LogDAFactory.Current.Debug("Entering DaSupportTechnician.Add");

      DbConnection myConn = null;

      try
        {
        myConn = SelectAndOpenConnection();

        //insert actor, get the new actor it
        IDaUserAccount daUserAccount = null;
        // Reuses this instance's transaction when there is one, so the actor inserts and the
        // parameters insert share it.
        if (CurrentTransaction != null)
          {
          daUserAccount = new DaUserAccount(CurrentTransaction);
          }
        else
          {
          daUserAccount = new DaUserAccount();
          }
        
        // Overwrites any id the caller had set; the new id is already on the caller's object if a
        // later step throws.
        technician.Id = daUserAccount.InsertActor(userId, ActorType.SupportTechnician);

        //and add user_actor_object
        daUserAccount.InsertActorObject(technician.Id, hostId);

        daUserAccount = null;

        //and the technician parameters
        using (DbCommand myCmd = DefineQuery(myConn, InsertQuery()))
          {
          // A fresh Guid string keys the parameters row, so repeated calls never reuse a
          // parameterID.
          myCmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, Guid.NewGuid().ToString()));
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technician.Id.ToString()));

          LogDAFactory.Current.Debug("Executing SQL query adding parameters for a new SupportTechnician");
          // Any count other than one inserted row is reported with the query text in the exception
          // message.
          if (ExecuteNonQuery(myCmd) != 1)
            {
            throw new DataAccessException("Error while adding parameters for a new SupportTechnician. Query failed : " + InsertQuery());
            }
          }
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while adding parameters for a new SupportTechnician.", ex);
        }
      finally
        {
        LogDAFactory.Current.Debug("Ending DaSupportTechnician.Add");
        CloseDBConnection(myConn);
        }
      }

    /// <summary>
    /// Links a client to a technician after checking that the link does not exist yet.
    /// </summary>
    void IDaSupportTechnician.AttachClient(SelvivikId clientId, SelvivikId technicianId)
      {
      LogDAFactory.Current.Debug("Entering DaSupportTechnician.AttachClient");

      DbConnection myConn = null;

      try
        {

        // ClientAttachedToTechnician opens and closes its own connection, so this check finishes
        // before the insert's connection is opened.
        if (ClientAttachedToTechnician(clientId, technicianId))
          {
          throw new DataAccessException("This client is already linked to this support technician.");
          }


        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, AttachClientQuery()))
          {
          myCmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Executing the AttachClientQuery");
          ExecuteNonQuery(myCmd);
          }
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while attaching a client to an support technician", ex);
        }
      finally
        {
        CloseDBConnection(myConn);
        LogDAFactory.Current.Debug("Ending DaSupportTechnician.AttachClient");
        }
      }

    /// <summary>
    /// Removes a client link; the link must exist, and the delete must then affect exactly one row.
    /// </summary>
    void IDaSupportTechnician.DetachClient(SelvivikId clientId, SelvivikId technicianId)
      {
      LogDAFactory.Current.Debug("Entering DaSupportTechnician.DetachClient");

      DbConnection myConn = null;

      try
        {

        // A missing link is reported here with its own message rather than by the row-count check
        // below.
        if (!ClientAttachedToTechnician(clientId, technicianId))
          {
          throw new DataAccessException("Cannot detach this client from the support technician. He's not linked.");
          }

        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, DetachClientQuery()))
          {
          myCmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Executing the DetachClientQuery");
          if (ExecuteNonQuery(myCmd) != 1)
            {
            // The message carries both ids, formatted with the invariant culture.
            throw new DataAccessException(string.Format(CultureInfo.InvariantCulture, "Could not detach the client {0} from the support technician {1}", clientId.ToString(), technicianId.ToString()));
            }
          }
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while detaching a client from an support technician", ex);
        }
      finally
        {
        CloseDBConnection(myConn);
        LogDAFactory.Current.Debug("Ending DaSupportTechnician.DetachClient");
        }
      }

    /// <summary>
    /// Returns the number of client links for the technician; a technician with no links gives 0,
    /// since COUNT returns one row even when nothing matches.
    /// </summary>
    int IDaSupportTechnician.CountClients(SelvivikId technicianId)
      {
      LogDAFactory.Current.Debug("Entering DaSupportTechnician.CountClients");

      // Placeholder only: ExecuteScalar always assigns count before the return, and an exception
      // leaves the method without returning it.
      int count = int.MinValue;

      DbConnection myConn = null;

      try
        {
        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, CountClientsQuery()))
          {
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Calculating number of clients for the selected support technician");

          count = ExecuteScalar(myCmd);
          }

        return count;
        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while counting clients for a selected technician.", ex);
        }
      finally
        {
        LogDAFactory.Current.Debug("Ending DaSupportTechnician.CountClients");
        CloseDBConnection(myConn);
        }
      }

    #endregion IDaSupportTechnician


    /// <summary>
    /// Builds a SupportTechnician from the user_actorID and active_user columns of a SELECT row,
    /// with the active_user text turned into a bool by TrueOrFalse. A null row returns null without
    /// any logging of the end of mapping.
    /// </summary>
    private static SupportTechnician ExecuteMapping(DataRow dr)
      {
      LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

      if (dr != null)
        {
        SupportTechnician supportTechnician = null;
        try
          {
          supportTechnician = new SupportTechnician(new SelvivikId(dr["user_actorID"].ToString()), TrueOrFalse(dr["active_user"].ToString()));
          }
        catch (Exception ex)
          {
          // A missing column or a failed conversion surfaces as DataAccessException with the
          // original as inner exception.
          throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
          }

        LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
        return supportTechnician;
        }
      else
        {
        return null;
        }
      }


    /// <summary>
    /// Answers whether a link row exists for the client and technician pair, using its own
    /// connection that is closed before returning.
    /// </summary>
    private bool ClientAttachedToTechnician(SelvivikId clientId, SelvivikId technicianId)
      {
      // Starts as true and is cleared only when the lookup returns no row; if an exception is
      // thrown, the value is never returned.
      bool linked = true;

      LogDAFactory.Current.Debug("Entering private method ClientAttachedToTechnician");

      DbConnection myConn = null;

      try
        {
        myConn = SelectAndOpenConnection();

        using (DbCommand myCmd = DefineQuery(myConn, SelectExistAttachmentQuery()))
          {
          myCmd.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
          myCmd.Parameters.Add(BuildSqlParameter("user_actorID", DbType.String, technicianId.ToString()));

          LogDAFactory.Current.Debug("Executing the test query of attachment");
          DataRow dr = ExecuteDataRow(myCmd);

          if (dr == null)
            {
            linked = false;
            }

          dr = null;
          }

        }
      catch (DataAccessTransactionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessConnectionException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (DataAccessException)
        {
        throw; // No need to catch or handle, only rethrow
        }
      catch (Exception ex)
        {
        throw new DataAccessException("Error while testing the link between a support technician and a client.", ex);
        }
      finally
        {
        CloseDBConnection(myConn);
        LogDAFactory.Current.Debug("Ending private method ClientAttachedToTechnician");
        }

      return linked;
      }

    #region Constructors

    /// <summary>
    /// Forwards needTransaction to DaTool, which decides how CurrentTransaction is set up.
    /// </summary>
    public DaSupportTechnician(bool needTransaction)
      : base(needTransaction)
      {
      }
    /// <summary>
    /// Hands an existing transaction to DaTool so this instance can work inside it.
    /// </summary>
    public DaSupportTechnician(System.Data.Common.DbTransaction reusableTransaction)
      : base(reusableTransaction)
      {
      }

    public DaSupportTechnician() { }
    #endregion Constructors
    }
  }
