/*
 * Loads, lists, counts, inserts, updates and deletes host records through parameterized SQL held
 * in the string constants at the end, and maps result rows into Host objects. Most public
 * operations open a connection through the base class, build a command from one query constant,
 * add named parameters, execute it, and close the connection in a finally block. A host's default
 * offer, client and pedagogic group are kept as flags on the related tables; private helpers clear
 * a host's flags and then set one, reusing the caller's open connection. The data layer's own
 * exceptions are rethrown unchanged, and any other exception is wrapped in DataAccessException
 * with the original as inner exception.
 */
#region Using Directives:

using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;
using System.Globalization;
using System.Collections.ObjectModel;

using Selvivik.Log;

using Selvivik.Types;

using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Exceptions;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.DataAccess.Resources;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

#endregion

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
  # region DaHost

  /// <summary>
  /// Every operation is an explicit interface implementation, so it can only be reached through
  /// IDaHost, IDaDataReader&lt;Host&gt; or IDaDataAccess&lt;Host&gt;; this is why some methods cast
  /// this to one of those interfaces before calling another. The constructors forward either a
  /// transaction flag or an existing DbTransaction to DaTool.
  /// </summary>
  internal sealed class DaHost : DaTool, IDaHost
  {
    #region Public methods

    /// <summary>
    /// Retrieve a single Host object.
    /// </summary>
    /// <param name="hostId">The Host ID to retrieve.</param>
    /// <returns></returns>
    /// <exception cref="DataAccessRecordNotFoundException">If no host is found.</exception>
    Host IDaDataReader<Host>.LoadById(SelvivikId hostId)
    {
			// The connection opened here lives only for this call; LoadByClientId and
			// GetDefaultHostOfTutor call this method after their own lookup, so each of them opens
			// two connections one after the other.
			LogDAFactory.Current.Debug("Entering DaHost.LoadById");

      // On a normal return this holds the mapped host, because a null row throws instead of
      // falling through; null is only the starting value.
      Host result =  null;
      // Declared outside the try so the finally block can reach it; if SelectAndOpenConnection
      // throws, it is still null when CloseDBConnection is called.
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand loadCmd = DefineQuery(cnx, SelectQuery()))
        {
          // The parameter name hostId pairs with the @hostId placeholder in the WHERE clause of
          // SELECT, which keys on H.hostID.
          loadCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectQuery");

          // SELECT left-joins the default offer, client and pedagogic group, so the row carries
          // those three ids as well as the t_hosts columns; ExecuteMapping(DataRow) reads all of
          // them by column name.
          DataRow dr = this.ExecuteDataRow(loadCmd);

          // A missing row is reported as DataAccessRecordNotFoundException, which lets callers
          // tell an unknown id apart from a query or connection failure.
          if (dr != null)
            result = ExecuteMapping(dr);
          else
            throw new DataAccessRecordNotFoundException("Unable to get data for this hostId.");
        }
      }

      catch (DataAccessRecordNotFoundException)
      {
        // These catches pass the data layer's exceptions through untouched so that only other
        // exception types reach the wrapping catch at the end.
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
        // Anything else, such as a provider error raised while executing, is wrapped with the
        // original kept as the inner exception.
        throw new DataAccessException("Error while retreiving a single object", ex);
      }
      finally
      {
        // Runs on success and failure alike, so the connection opened above is released before the
        // result or the exception leaves the method.
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.LoadById");
      }

      return result;
    }


    /// <summary>
    /// This method selects all the hosts.
    /// </summary>
    /// <returns>Collection of hosts</returns>
    /// <exception cref="DataAccessException">If received reader is empty.</exception>
    Collection<Host> IDaDataReader<Host>.SelectAll()
    {
			// Returns every host row with its default offer, client and pedagogic group resolved
			// by the left joins in SELECT_ALL.
			LogDAFactory.Current.Debug("Entering DaHost.SelectAll");
      DbConnection cnx = null;

      try
      {
        // Opened inside the try so that a failure to connect is handled by the same catch blocks
        // as a failing query.
        cnx = SelectAndOpenConnection();
        using (DbCommand cmd = DefineQuery(cnx, SelectAllQuery()))
        {
            LogDAFactory.Current.Debug("Executing the SelectAllQuery");
            // The return sits inside both the using and the try: the collection is built first,
            // then the command is disposed, then the finally block closes the connection. A null
            // view or one with no rows gives an empty collection, not an exception.
            return ExecuteMapping(this.ExecuteDataView(cmd));
        }
      }

      catch (DataAccessException)
      {
        // Only DataAccessException is singled out here; any other exception is wrapped with a
        // message naming the list operation.
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error while retreiving a list of hosts", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.SelectAll");
      }

    }


    /// <summary>
    /// Add an Host object.
    /// </summary>
    /// <param name="myHost">The host to insert</param>
    void IDaDataAccess<Host>.Add(Host myHost)
    {
			// Inserts the host row, then records the default pedagogic group and default client on
			// their own tables; no default offer is set here.
			LogDAFactory.Current.Debug("Entering DaHost.Add");
      DbConnection cnx = null;

      try
      {
        // The same connection is passed by ref to the default-group and default-client helpers
        // below, and they leave it open for the finally block to close.
        cnx = SelectAndOpenConnection();

        using (DbCommand addCmd = DefineQuery(cnx, InsertQuery()))
        {
          // Automatic Id Setting
          myHost.Id = new SelvivikId(Guid.NewGuid().ToString());
          // The GUID assigned to myHost.Id just above replaces any Id the caller had set, and the
          // caller's object keeps that new Id even if the insert then fails.
          addCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, myHost.Id.ToString()));
          addCmd.Parameters.Add(BuildSqlParameter("name", DbType.String, myHost.Name));
          // ExecuteMapping reads this column back as true only when its text is exactly "1", so
          // the stored value must follow that form for a host to load as active.
          addCmd.Parameters.Add(BuildSqlParameter("active", DbType.Int16, myHost.Active));
          // Stored as the enum's text and read back with Enum.Parse, so a name stored here must
          // still exist in MarketType when the row is loaded; RecoType below follows the same
          // rule.
          addCmd.Parameters.Add(BuildSqlParameter("market_typeID", DbType.String, myHost.TypeOfMarket.ToString()));
          addCmd.Parameters.Add(BuildSqlParameter("default_languageID", DbType.String, myHost.DefaultInterfaceLanguageId.ToString()));
          addCmd.Parameters.Add(BuildSqlParameter("logoID", DbType.String, myHost.PersonalizedLogoId.ToString()));
          // The Personalization string goes into default_themeID, which ExecuteMapping hands back
          // to the Host constructor as the theme argument.
          addCmd.Parameters.Add(BuildSqlParameter("default_themeID", DbType.String, myHost.Personalization));
          addCmd.Parameters.Add(BuildSqlParameter("description", DbType.String, myHost.Description));
          addCmd.Parameters.Add(BuildSqlParameter("reco_typeID", DbType.String, myHost.RecoType.ToString()));
          addCmd.Parameters.Add(BuildSqlParameter("establishment_autorecord_code", DbType.String, myHost.EstablishmentAutoRecordCode));
          // exportation_date is given a null value here, and Change does the same.
          addCmd.Parameters.Add(BuildSqlParameter("exportation_date", DbType.DateTime, null));

          LogDAFactory.Current.Debug("Executing the InsertQuery");

          // Exactly one affected row is required; any other count raises DataAccessException with
          // the INSERT text in the message.
          if (1 != this.ExecuteNonQuery(addCmd))
            throw new DataAccessException("Error while adding a new Host. Query failed : " + InsertQuery());
        }

        // The default flags live on t_pedagogic_groups and t_clients rows that point to the host,
        // so they are set only after the host row exists; a null id, or one whose text is empty,
        // skips the step.
        if (myHost.DefaultPedagogicGroupId != null && myHost.DefaultPedagogicGroupId.ToString().Length > 0)
          this.UpdateDefaultPedagogicGroup(ref cnx, myHost.Id, myHost.DefaultPedagogicGroupId);

        if (myHost.DefaultClientId != null && myHost.DefaultClientId.ToString().Length > 0)
          this.UpdateDefaultClient(ref cnx, myHost.Id, myHost.DefaultClientId);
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
        // The wrapped message includes the INSERT text so the failing statement shows up in logs.
        throw new DataAccessException("Error while adding a new Host. Query failed : " + InsertQuery(), ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.Add");
      }

    }

    void IDaDataAccess<Host>.Add(Collection<Host> myObjects)
    {
      throw new DataAccessException("Method not implemented");
    }

    /// <summary>
    /// Update a host.
    /// </summary>
    /// <param name="myHost">The modified host.</param>
    void IDaDataAccess<Host>.Change(Host myHost)
    {
			// Rewrites every t_hosts column of an existing host, then brings its default offer,
			// pedagogic group and client into line with the object, all on one connection.
			LogDAFactory.Current.Debug("Entering DaHost.Change");
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        // Updating host table
        using (DbCommand cmdUpdate = DefineQuery(cnx, UpdateQuery()))
        {
            // hostId is used only in the WHERE clause of UPDATE, so a host's id is never changed
            // here.
            cmdUpdate.Parameters.Add(BuildSqlParameter("hostId", DbType.String, myHost.Id.ToString()));
            cmdUpdate.Parameters.Add(BuildSqlParameter("name", DbType.String, myHost.Name));
            cmdUpdate.Parameters.Add(BuildSqlParameter("active", DbType.Int16, myHost.Active));
            cmdUpdate.Parameters.Add(BuildSqlParameter("market_typeID", DbType.String, myHost.TypeOfMarket.ToString()));
            cmdUpdate.Parameters.Add(BuildSqlParameter("default_languageID", DbType.String, myHost.DefaultInterfaceLanguageId.ToString()));
            cmdUpdate.Parameters.Add(BuildSqlParameter("logoID", DbType.String, myHost.PersonalizedLogoId.ToString()));
            cmdUpdate.Parameters.Add(BuildSqlParameter("default_themeID", DbType.String, myHost.Personalization));
            cmdUpdate.Parameters.Add(BuildSqlParameter("description", DbType.String, myHost.Description));
            cmdUpdate.Parameters.Add(BuildSqlParameter("reco_typeID", DbType.String, myHost.RecoType.ToString()));
            cmdUpdate.Parameters.Add(BuildSqlParameter("establishment_autorecord_code", DbType.String, myHost.EstablishmentAutoRecordCode));
            cmdUpdate.Parameters.Add(BuildSqlParameter("exportation_date", DbType.DateTime, null));

            LogDAFactory.Current.Debug("Executing the UpdateQuery");

            // A host id with no row gives zero affected rows and raises DataAccessException, so
            // Change never creates a host.
            if (1 != this.ExecuteNonQuery(cmdUpdate))
              throw new DataAccessException("Error while updating a Host. Query failed : " + UpdateQuery());
        }

        // Only an offer id whose text is 36 characters long, the length of the
        // Guid.NewGuid().ToString() form used for ids in Add, is made the default. A null id, or
        // one with any other length, takes the else branch, which clears the host's default offer.
        // For example, an id loaded from a NULL default_offerID has empty text and so clears the
        // flag.
        if (myHost.DefaultOfferId != null && myHost.DefaultOfferId.ToString() != null && myHost.DefaultOfferId.ToString().Length == 36)
        {
          // UpdateDefaultOffer clears the current default and then demands that exactly one offer
          // of this host takes the flag, throwing otherwise.
          this.UpdateDefaultOffer(ref cnx, myHost.Id, myHost.DefaultOfferId);
        }
        else
        {
          // Intentional Else (this code is for the case of 
          // non-selective browsing mode - we want to stock NO default offer)
          using (
          DbCommand cmdDeselectDefaultOffer = DefineQuery( cnx, DeselectDefaultOfferQuery() ) )
          {
            // The statement run here is the first step of UpdateDefaultOffer, run on its own so
            // the host is left with no default offer.
            cmdDeselectDefaultOffer.Parameters.Add( BuildSqlParameter( "hostId",
                                   DbType.String, myHost.Id.ToString() ) );

            LogDAFactory.Current.Debug( "Executing the DeselectDefaultOfferQuery" );

            // The affected-row count is ignored because a host with no default offer has nothing
            // to clear, and zero rows is a valid outcome.
            ExecuteNonQuery( cmdDeselectDefaultOffer );
          }
        }

        // If host has a default pedagogic group, then update t_pedagogic_groups
        // table
        if ( myHost.DefaultPedagogicGroupId != null &&
             myHost.DefaultPedagogicGroupId.ToString().Length > 0 )
        {
          // Runs after the offer step on the same connection; each step is a separate statement
          // executed in the order shown.
          this.UpdateDefaultPedagogicGroup(
                      ref cnx,
                      myHost.Id ,
                      myHost.DefaultPedagogicGroupId );
        }

        // If host has a default client, then update t_clients table
        if ( myHost.DefaultClientId != null &&
             myHost.DefaultClientId.ToString().Length > 0 )
        {
          // A null or empty client id leaves the t_clients flags as they are; unlike the offer,
          // Change never clears a default client.
          this.UpdateDefaultClient( ref cnx, myHost.Id, myHost.DefaultClientId );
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
        // The wrapped message includes the UPDATE text even when the failure came from one of the
        // default-flag steps that follow it.
        throw new DataAccessException("Error while updating a Host. Query failed : " + UpdateQuery(), ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.Change");
      }

    }

    /// <summary>
    /// Delete a host.
    /// </summary>
    /// <param name="hostId">The host id</param>
    void IDaDataAccess<Host>.Delete(SelvivikId hostId)
    {
			// Deletes only the t_hosts row; rows in other tables that reference the host are not
			// touched by this method.
			LogDAFactory.Current.Debug("Entering DaHost.Delete");
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand deleteCmd = DefineQuery(cnx, DeleteQuery()))
        {
          deleteCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the DeleteQuery");

          // Exactly one row must be removed; an id that matches nothing raises DataAccessException
          // naming the host and the DELETE text.
          if (1 != this.ExecuteNonQuery(deleteCmd))
            throw new DataAccessException("Error while deleting the Host " + hostId.ToString() + " with query " + DeleteQuery());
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
        throw new DataAccessException("Error while deleting the Host object", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.Delete");
      }

    }

    /// <summary>
    /// Count offers associated with a host.
    /// </summary>
    /// <param name="hostId">The host Id</param>
    /// <returns>Integer (quantity)</returns>
    int IDaHost.CountOffers(SelvivikId hostId)
    {
			// Counts every offer attached to any of the host's solution services, whether or not
			// it is the default one.
			LogDAFactory.Current.Debug("Entering DaHost.CountOffers");
      int quantity = 0;
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand countOfferCmd = DefineQuery(cnx, SelectNbOffersQuery()))
        {
          countOfferCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectNbOffersQuery");

          // A host with no solution services matches no offers and gives 0, since COUNT over no
          // rows returns zero.
          quantity = this.ExecuteScalar(countOfferCmd);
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
        throw new DataAccessException("Error while counting offers of a host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.CountOffers");
      }
      return quantity;
    }

    /// <summary>
    /// Count clients associated with a host.
    /// </summary>
    /// <param name="hostId">The host Id</param>
    /// <returns>Integer (quantity)</returns>
    int IDaHost.CountClients( SelvivikId hostId )
    {
			// Counts the t_clients rows whose hostID is this host.
			LogDAFactory.Current.Debug("Entering DaHost.CountClients");
      int quantity = 0;
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand countClientCmd = DefineQuery(cnx, SelectNbClientsQuery()))
        {
          countClientCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectNbClientsQuery");

          // As in CountOffers, the scalar is taken as an int; an unknown host id gives 0 and
          // raises no error.
          quantity = this.ExecuteScalar(countClientCmd);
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
        throw new DataAccessException("Error while counting clients of a host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.CountClients");
      }
      return quantity;
    }


    /// <summary>
    /// Counts active pupils for the selected host.
    /// </summary>
    /// <param name="hostId">The host Id</param>
    /// <returns>Integer (quantity)</returns>
    uint IDaHost.CountActivePupils(SelvivikId hostId)
    {
			// Counts pupil links of the host, with the result parsed as an unsigned integer.
			LogDAFactory.Current.Debug("Entering DaHost.CountActivePupils");
      uint uQuantity = 0;
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand countActivePupilsCmd = DefineQuery(cnx, SelectActivePupils()))
        {
          countActivePupilsCmd.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectActivePupils");

          // An aggregate with no GROUP BY returns one row even when nothing matches, so a null row
          // here is treated as an execution problem rather than a zero count.
          DataRow dr = this.ExecuteDataRow(countActivePupilsCmd);

          if (dr != null)
          {
            // NumberStyles.Integer allows surrounding spaces and a leading sign, but the value
            // must fit a UInt32; for example "42" parses to 42, while "-1" or non-numeric text
            // fails the parse and raises DataAccessException.
            if (!UInt32.TryParse(dr["userCount"].ToString(), NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out uQuantity))
            {
              throw new DataAccessException("Unable to cast " + dr["userCount"].ToString() + " to Uint32.");
            }
            dr = null;
          }
          else
          {
            // Thrown as a plain DataAccessException, not as a not-found exception, and the message
            // carries the host id.
            throw new Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessException("Unable to get count the number of pupils for the selected host : " + hostId.ToString());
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
        throw new DataAccessException("Error while counting active pupils of a host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.CountActivePupils");
      }
      return uQuantity;
    }

    /// <summary>
    /// This method retreives the host connections of an administrator.
    /// </summary>
    /// <param name="userAccountId">The user account id</param>
    /// <returns></returns>
    Collection<Host> IDaHost.GetHostListForAdministration(SelvivikId userAccountId)
    {
			// Lists the hosts an administrator is linked to, after checking that the user account
			// exists.
			LogDAFactory.Current.Debug("Entering DaHost.GetHostListForAdministration");

      // This check runs before the try with its own accessor, so its exceptions are not wrapped
      // here, and an unknown account raises DataAccessRecordNotFoundException before any
      // connection is opened by this method.
      IDaUserAccount myDaUser = DaUserAccountFactory.CreateFactory();
      if (!myDaUser.UserAccountExists(userAccountId))
      {
        throw new DataAccessRecordNotFoundException("This UserAccountID does not exist : " + userAccountId.ToString());
      }

      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand loadCmd = DefineQuery(cnx, SelectHostsForAdministration()))
        {
          // userID matches j_users_actors.userID in SELECT_HOSTS_FOR_ADMIN, which keeps only hosts
          // reached through a link whose actor role is 'SolutionAdministrator'.
          loadCmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userAccountId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectHostsForAdministration");

          // A user account with no such links gives an empty collection.
          return ExecuteMapping( this.ExecuteDataView( loadCmd ) );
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
        throw new DataAccessException("Error while retreiving the hosts of an administrator", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.GetHostListForAdministration");
      }
    }

    /// <summary>
    /// Sets selected offer to default for selected host.
    /// </summary>
    /// <param name="hostId">Selected host identification.</param>
    /// <param name="offerId">Selected offer identification.</param>
    /// <exception cref="DataAccessException">If an error occured.</exception>
    void IDaHost.SetDefaultOffer(SelvivikId hostId, SelvivikId offerId)
    {
			// Opens a connection only to hand it to UpdateDefaultOffer, which clears the host's
			// current default offer and then sets the given one.
			LogDAFactory.Current.Debug("Entering DaHost.SetDefaultOffer");
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();
        // If offerId is not an offer of one of this host's solution services, the setting step
        // affects no row and throws; by then the host's previous default has already been cleared
        // by the first step.
        this.UpdateDefaultOffer(ref cnx, hostId, offerId);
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
        throw new DataAccessException("Error while defining the default offer for the host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending DaHost.SetDefaultOffer");
      }
    }

    /// <summary>
    /// Sets selected pedagogic group to default for selected host.
    /// </summary>
    /// <param name="hostId">Selected host identification.</param>
    /// <param name="pedagogicGroupId">Selected pedagogic group identification.</param>
    /// <exception cref="DataAccessException">If an error occured.</exception>
    void IDaHost.SetDefaultPedagogicGroup(SelvivikId hostId, SelvivikId pedagogicGroupId)
    {
			// Same shape as SetDefaultOffer, using the pedagogic group helper, which clears the
			// host's group flags and then sets the chosen group.
			LogDAFactory.Current.Debug("Entering IDaHost.SetDefaultPedagogicGroup");
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();
        // UpdateDefaultPedagogicGroup leaves cnx open; it is closed in the finally block below.
        this.UpdateDefaultPedagogicGroup(ref cnx, hostId, pedagogicGroupId);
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
        // Any non-data-layer exception escaping the helper is already wrapped there, so this catch
        // covers failures such as opening the connection.
        throw new DataAccessException("Error while defining the default pedagogic group for the host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending IDaHost.SetDefaultPedagogicGroup");
      }
    }

    /// <summary>
    /// Sets selected client to default for selected host.
    /// </summary>
    /// <param name="hostId">Selected host identification.</param>
    /// <param name="clientId">Selected client identification.</param>
    /// <exception cref="DataAccessException">If an error occured.</exception>
    void IDaHost.SetDefaultClient(SelvivikId hostId, SelvivikId clientId)
    {
			// Opens a connection for UpdateDefaultClient, which clears all default_client flags of
			// the host and then sets the chosen client.
			LogDAFactory.Current.Debug("Entering IDaHost.SetDefaultClient");
      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();
        // The client must belong to this host, because the setting statement filters on both
        // hostID and clientID; otherwise zero rows are affected and DataAccessException is raised.
        this.UpdateDefaultClient(ref cnx, hostId, clientId);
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
        throw new DataAccessException("Error while defining the default offer for the host", ex);
      }
      finally
      {
        this.CloseDBConnection( cnx );
			LogDAFactory.Current.Debug("Ending IDaHost.SetDefaultClient");
      }
    }

    /// <summary>
    /// Retreives the host id of a client given the client's id.
    /// </summary>
    /// <param name="clientId">The client's id.</param>
    /// <returns>The host's id.</returns>
    SelvivikId IDaHost.GetHostIdFromClient(SelvivikId clientId)
    {
      // This starting value is never returned: the method either returns the id read from the row
      // or throws.
      SelvivikId hostId = new SelvivikId( "" );
			LogDAFactory.Current.Debug("Entering IDaHost.GetHostIdFromClient");

      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        using (DbCommand cmdSearch = DefineQuery(cnx, SelectHostIdByClientQuery()))
        {
           // clientID pairs with C.clientID in SELECT_HOSTID_BY_CLIENT, whose inner join returns
           // the client's hostID.
           cmdSearch.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
           LogDAFactory.Current.Debug("Ready to execute the search query");

          // An unknown client gives a null row, reported as a plain DataAccessException rather
          // than DataAccessRecordNotFoundException; LoadByClientId inherits that behaviour.
          DataRow dr = this.ExecuteDataRow(cmdSearch);
          if (dr == null)
            throw new DataAccessException("Unable to find the HostId for the selected clientID " + clientId.ToString());

          // The id is built from the text of the hostID column of the single row returned.
          hostId = new SelvivikId( dr["hostID"].ToString() );
          return hostId;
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
        throw new DataAccessException("Unable to find the HostId for the selected client.", ex);
      }

      finally
      {
        // This finally logs before closing, the reverse of most methods here; the connection is
        // still closed whether the method returns or throws.
        LogDAFactory.Current.Debug("Exiting IDaHost.GetHostIdFromClient method");

        this.CloseDBConnection( cnx );
      }
    }

    /// <summary>
    /// Retreives the host of a pedagogic group given the pedagogic group's id.
    /// </summary>
    /// <param name="pedagogicGroupId">The pedagogic group's id.</param>
    /// <returns>The host.</returns>
    Host IDaHost.LoadByPedagogicGroupId(SelvivikId pedagogicGroupId)
    {
			// Finds the host that owns the given pedagogic group, whether or not that group is the
			// host's default.
			LogDAFactory.Current.Debug( "Entering DaHost.LoadByPedagogicGroupId" );

      DbConnection cnx = null;

      Host result = null;


      try
      {
        cnx = this.SelectAndOpenConnection();

        using (DbCommand cmdSearch = DefineQuery(cnx, SelectByPedagogicGroupQuery()))
        {
          // The value fills PG.pedagogic_groupID in SELECT_BY_PEDAGOGIC_GROUP, where PG is a
          // second join on t_pedagogic_groups used only to locate the owning host.
          cmdSearch.Parameters.Add( BuildSqlParameter( "pedagogic_groupID",
                                   DbType.String,
                                   pedagogicGroupId.ToString() ) );
          
          DataRow dr = ExecuteDataRow( cmdSearch );

          // No matching group gives a null row and DataAccessRecordNotFoundException naming the
          // group id.
          if ( dr != null )
            result = ExecuteMapping( dr );
          else
            throw new DataAccessRecordNotFoundException( "Unable to get the Host from the " +
                                        "pedagogic Group Id " +
                                        pedagogicGroupId.ToString()  );
        }
      }
      catch ( DataAccessTransactionException )
      {
        throw;
      }
      catch ( DataAccessConnectionException )
      {
        throw;
      }
      catch ( DataAccessException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        throw new DataAccessException( "Unhandled error in DaHost.LoadByPedagogicGroupId.", exc );
      }
      finally
      {
				LogDAFactory.Current.Debug( "Ending DaHost.LoadByPedagogicGroupId" );
        this.CloseDBConnection( cnx );
      }

      return result;

    }


    /// <summary>
    /// Retreives host of a client given the client's id.
    /// </summary>
    /// <param name="clientId">The client's id.</param>
    /// <returns>The host.</returns>
    Host IDaHost.LoadByClientId(SelvivikId clientId)
    {
			// Resolves a client to its host in two steps, each a separate public call with its own
			// connection and finally block.
			LogDAFactory.Current.Debug("Entering DaHost.LoadByClientId");

      Host host = null;

      try
      {
        // Pretty dirty, but still OK.
        SelvivikId hostId = ((IDaHost)this).GetHostIdFromClient(clientId);

        // The casts are needed because both methods are explicit interface implementations. An
        // unknown client fails in GetHostIdFromClient with DataAccessException; a host id that no
        // longer matches a host row fails here with DataAccessRecordNotFoundException.
        host = ((IDaDataReader<Host>)this).LoadById(hostId);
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
        // Exceptions from the two calls are already data-layer exceptions and are rethrown above,
        // so this wrapping only covers other exception types.
        throw new DataAccessException("Error while retreiving the host of a client.", ex);
      }
      finally
      {
			LogDAFactory.Current.Debug("Ending DaHost.LoadByClientId");
      }

      return host;
    }

		/// <summary>
		/// This method retreives the hosts list for an host administrator.
		/// </summary>
		/// <param name="hostAdministratorId">The host administrator id</param>
		/// <returns></returns>
		Collection<Host> IDaHost.GetHostsForHostAdministrator(SelvivikId hostAdministratorId)
		{
			// Lists the hosts reached through the object links of one user actor.
			LogDAFactory.Current.Debug("Entering DaHost.GetHostsForHostAdministrator");

			DbConnection cnx = null;

			try
			{
				cnx = this.SelectAndOpenConnection();

				using (DbCommand hostAdministratorCmd = DefineQuery(cnx, SelectHostByHostAdministrator()))
				{
					// The id given here is compared with JUAO.user_actorID, so it identifies a
					// user-actor link, not a user account; no existence check is made first.
					hostAdministratorCmd.Parameters.Add(BuildSqlParameter("user_actorId", DbType.String, hostAdministratorId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectHostByHostAdministrator query");

					// The query filters only on that actor id, with no role condition, and an
					// actor with no host links gives an empty collection.
					return ExecuteMapping(this.ExecuteDataView(hostAdministratorCmd));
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
				throw new DataAccessException("Error while building the list of Hosts for a selected Host Administrator.", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaHost.GetHostsForHostAdministrator");
				CloseDBConnection(cnx);
			}

		}

    /// <summary>
    /// Reports whether a t_hosts row with this id exists; a query failure throws rather than
    /// returning false.
    /// </summary>
    bool IDaHost.HostExists(SelvivikId hostId)
    {
      bool result = false;

			LogDAFactory.Current.Debug("Entering method HostExists");

      DbConnection cnx = null;

      try
      {
        // Called through base here, while other methods call the same helper without a qualifier.
        cnx = base.SelectAndOpenConnection();

        using (DbCommand getHostCmd = DefineQuery(cnx, SelectExistQuery()))
        {
          getHostCmd.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the test query of existence");

          // SELECT * fetches the whole row even though only its presence is tested.
          DataRow dr = this.ExecuteDataRow(getHostCmd);

          if (dr != null)
          {
            result = true;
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
        throw new DataAccessException("Error while testing the existence of a host.", ex);
      }
      finally
      {
        this.CloseDBConnection(cnx);

			LogDAFactory.Current.Debug("Ending method HostExists");
      }

      return result;
    }

    /// <summary>
    /// Get the identifier of the default host of given tutor.
    /// </summary>
    /// <param name="tutorId">The tutor identifier.</param>
    /// <returns>The host identifier.</returns>
    SelvivikId IDaHost.GetDefaultHostIdOfTutor( SelvivikId tutorId )
    {
      // This starting value is never returned: the method either returns the id from the row or
      // throws.
      SelvivikId      hostId = new SelvivikId( "" );

			LogDAFactory.Current.Debug("Entering IDaHost.GetDefaultHostIdOfTutor");

      DbConnection cnx = null;

      try
      {
        cnx = SelectAndOpenConnection();

        // SELECT_DEFAULT_HOSTID_BY_TUTOR keeps the object link flagged default_object = 1 whose
        // actor has the 'Tutor' role and whose user_actorID equals the given tutor id.
        using (DbCommand searchCmd = DefineQuery(cnx, SelectDefaultHostIdByTutorQuery()))
        {
            searchCmd.Parameters.Add(
                BuildSqlParameter("tutorID", DbType.String, tutorId.ToString()));

            LogDAFactory.Current.Debug("Ready to execute the search query");

            DataRow dr = this.ExecuteDataRow(searchCmd);

            // A tutor without a default link gives a null row and a plain DataAccessException, not
            // a not-found exception.
            if (dr == null)
                throw new DataAccessException(
                    "Unable to find the HostId for the selected TutorID " + tutorId.ToString());

            // The objectID of the link is taken as the host id; the query does not join t_hosts,
            // so the id is not checked against existing hosts here, and GetDefaultHostOfTutor
            // finds that out when it loads the host.
            hostId = new SelvivikId( dr["objectID"].ToString() );
            return hostId;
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
        throw new DataAccessException(
            "Unable to find the HostId for the selected Tutor.", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("Exiting IDaHost.GetDefaultHostIdOfTutor.");

        this.CloseDBConnection( cnx );
      }
    }

    /// <summary>
    /// Get default host of selected tutor.
    /// </summary>
    /// <param name="tutorId">The tutor identifier.</param>
    /// <returns>The host.</returns>
    Host IDaHost.GetDefaultHostOfTutor(SelvivikId tutorId)
    {
			// Chains GetDefaultHostIdOfTutor and LoadById, each opening and closing its own
			// connection.
			LogDAFactory.Current.Debug("Entering DaHost.GetDefaultHostOfTutor");

      Host host = null;

      try
      {
        SelvivikId hostId = ((IDaHost)this).GetDefaultHostIdOfTutor( tutorId );

        // A default link pointing at a missing host surfaces here as
        // DataAccessRecordNotFoundException from LoadById.
        host = ((IDaDataReader<Host>)this).LoadById(hostId);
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
        throw new DataAccessException("Error while retreiving the host of a Tutor.", ex);
      }
      finally
      {
			LogDAFactory.Current.Debug("Ending DaHost.GetDefaultHostOfTutor");
      }

      return host;
    }

        /// <summary>
        /// This method retreives the hosts list for a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor id</param>
        /// <returns></returns>
        /// <exception cref="DataAccessRecordNotFoundException">If the tutorId does not exist.</exception>
        Collection<Host> IDaHost.GetHostListByTutor(SelvivikId tutorId)
        {
            // Lists the tutor's hosts reached through object links that are not flagged as
            // default.
            LogDAFactory.Current.Debug("Entering DaHost.GetHostListByTutor");

            // Checked before the try, so an unknown tutor raises DataAccessRecordNotFoundException
            // unwrapped and no connection is opened by this method.
            IDaTutor myDaTutor = DaTutorFactory.CreateFactory();
            if (!myDaTutor.TutorExists(tutorId))
            {
                throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());
            }

            DbConnection cnx = null;

            try
            {
                cnx = this.SelectAndOpenConnection();

                using (DbCommand hostCmd = DefineQuery(cnx, SelectHostsByTutorQuery()))
                {
                    // tutorID fills JUAO.user_actorID in SELECT_HOSTS_BY_TUTOR.
                    hostCmd.Parameters.Add(BuildSqlParameter("tutorID", DbType.String, tutorId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectHostsByTutorQuery");

                    // Because that query requires JUAO.default_object = 0, the tutor's default
                    // host is left out: a tutor linked to host A as default and host B otherwise
                    // gets back only B.
                    return ExecuteMapping(this.ExecuteDataView(hostCmd));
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
                throw new DataAccessException("Error while retreiving the hosts of a tutor", ex);
            }
            finally
            {
                this.CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaHost.GetHostListByTutor");
            }
        }


    #endregion

    #region Private methods

    /// <summary>
    /// Common code to determine the default pedagogic group for the host.
    /// </summary>
    /// <param name="cnx">DBConnection object</param>
    /// <param name="hostId">Host id</param>
    /// <param name="pedagogicGroupId">Pedagogic Group Id</param>
    private void UpdateDefaultPedagogicGroup(ref DbConnection cnx, SelvivikId hostId, SelvivikId pedagogicGroupId)
    {
			// Makes the given group the host's only default in two statements on the caller's open
			// connection; the caller owns the connection and closes it.
			LogDAFactory.Current.Debug("entering private method UpdateDefaultPedagogicGroup");
      try
      {
        // First every pedagogic group of the host loses its default flag; the affected-row count
        // is ignored because a host may have no groups.
        using (DbCommand cmdUpdate = DefineQuery(cnx, UpdatePedagogicGrpNotDefaultQuery()))
        {
          LogDAFactory.Current.Debug("Set at 0 all pedagogic groups for the host.");
          cmdUpdate.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
          this.ExecuteNonQuery(cmdUpdate);
        }

        // Then the chosen group gets the flag, but only if it belongs to this host, since the
        // WHERE clause matches on both ids.
        using (DbCommand cmdUpdate = DefineQuery(cnx, UpdatePedagogicGrpDefaultQuery()))
        {
          cmdUpdate.Parameters.Add(BuildSqlParameter("pedagogic_groupID", DbType.String, pedagogicGroupId.ToString()));
          cmdUpdate.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Adding the new default pedagogic group to the Host");

          // Only zero affected rows is rejected; any positive count passes. When zero is returned,
          // the first statement has already cleared the host's flags before the exception is
          // raised.
          if (0 == this.ExecuteNonQuery(cmdUpdate))
            throw new DataAccessException("Error while setting the default pedagogic group for the host ! Query doesn't return the right quantity of row affected (Must be 1).");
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
        throw new DataAccessException("Error while setting as default a pedagogic group for a host", ex);
      }
      finally
      {
        // The connection the caller passed by ref stays open; the caller closes it.
        
				LogDAFactory.Current.Debug("Ending UpdateDefaultPedagogicGroup");
      }
    }

    /// <summary>
    /// Common code to determine the default offer for the host.
    /// </summary>
    /// <param name="hostId">Host id</param>
    /// <param name="offerId">Offer Id</param>
    private void UpdateDefaultOffer(ref DbConnection cnx, SelvivikId hostId, SelvivikId offerId)
    {
			// Same clear-then-set pattern as the group helper, but for offers, which reach their
			// host through t_hosts_solutions_services; the caller keeps ownership of the open
			// connection.
			LogDAFactory.Current.Debug("Entering DaHost.UpdateDefaultOffer");
      try
      {
        using (DbCommand cmdDeselectDefaultOffer = DefineQuery(cnx, DeselectDefaultOfferQuery()))
        {
          cmdDeselectDefaultOffer.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Executing the DeselectDefaultOfferQuery");
          // Clearing may affect no rows, so its count is ignored.
          this.ExecuteNonQuery(cmdDeselectDefaultOffer);
        }

        using (DbCommand cmdSelectDefaultOffer = DefineQuery(cnx, SelectDefaultOfferQuery()))
        {
          cmdSelectDefaultOffer.Parameters.Add(BuildSqlParameter("hostId", DbType.String, hostId.ToString()));
          cmdSelectDefaultOffer.Parameters.Add(BuildSqlParameter("offerId", DbType.String, offerId.ToString()));

          LogDAFactory.Current.Debug("Executing the SelectDefaultOfferQuery");

          // Exactly one offer must take the flag; an offer outside the host's solution services
          // affects no row and raises DataAccessException with the query text.
          if (1 != this.ExecuteNonQuery(cmdSelectDefaultOffer))
            throw new DataAccessException("Error while selecting default offers of a Host. Query failed : " + SelectDefaultOfferQuery());
        }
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
        throw new DataAccessException("Error while defining the default offer for the host", ex);
      }

			// This line has no finally around it, so the exit message is written only when no
			// exception escapes.
			LogDAFactory.Current.Debug("Ending DaHost.UpdateDefaultOffer");
    }

    /// <summary>
    /// Common code to determine the default client for the host.
    /// </summary>
    /// <param name="cnx">DBConnection object</param>
    /// <param name="hostId">Host id</param>
    /// <param name="clientId">Client Id</param>
    private void UpdateDefaultClient(ref DbConnection cnx, SelvivikId hostId, SelvivikId clientId)
    {
			// Clears the default_client flag on all of the host's clients, then sets it on the
			// chosen client, using the caller's open connection.
			LogDAFactory.Current.Debug("Entering private method UpdateDefaultClient");
      try
      {
        using (DbCommand cmdUpdate = DefineQuery(cnx, UpdateClientNotDefaultQuery()))
        {
          LogDAFactory.Current.Debug("Set at 0 all clients for the host.");

          cmdUpdate.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));
          // The clearing count is ignored because a host may have no clients.
          this.ExecuteNonQuery(cmdUpdate);
        }

        using (DbCommand cmdUpdate = DefineQuery(cnx, UpdateClientDefaultQuery()))
        {
          cmdUpdate.Parameters.Add(BuildSqlParameter("clientID", DbType.String, clientId.ToString()));
          cmdUpdate.Parameters.Add(BuildSqlParameter("hostID", DbType.String, hostId.ToString()));

          LogDAFactory.Current.Debug("Adding the new default client to the Host");

          // As with groups, only zero affected rows is rejected, and the host's previous default
          // client has already been cleared at that point.
          if (0 == this.ExecuteNonQuery(cmdUpdate))
            throw new DataAccessException("Error while setting the default client for the host ! Query doesn't return the right quantity of row affected (Must be 1).");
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
        throw new DataAccessException("Error while setting as default an client for a host", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("Ending private method UpdateDefaultClient");
      }
    }
    #endregion

    #region Mapping methods

    /// <summary>
    /// Used to map a database row to an Host object.
    /// </summary>
    /// <param name="dr">A DataRow object</param>
    /// <returns>Host object</returns>
    private static Host ExecuteMapping(DataRow dr)
    {
        // A null row maps to null; the DataView overload calls this for each table row and adds
        // whatever it returns.
        if (dr == null)
          return null;

        LogDAFactory.Current.Debug("Entering DaHost.ExecuteMapping for a Row");
        Host host = null;

        try
        {


          // Column names here must match the aliases used in every host query, and the arguments
          // follow the Host constructor's order. A NULL default id from a left join arrives as
          // DBNull, whose ToString is an empty string, so the Host gets an id with empty text. An
          // enum text that Enum.Parse cannot match throws, and that is wrapped below.
          host = new Host(new SelvivikId(dr["hostId"].ToString()),
                          (MarketType)Enum.Parse(typeof(MarketType), dr["market_typeID"].ToString()),
                          (dr["active"].ToString() == "1"),
                          dr["name"].ToString(),
                          dr["description"].ToString(),
                          dr["default_themeID"].ToString(),
                          new SelvivikId(dr["logoID"].ToString()),
                          dr["establishment_autorecord_code"].ToString(),
                          new SelvivikId(dr["default_languageID"].ToString()),
                          (RecoType)Enum.Parse(typeof(RecoType), dr["reco_typeID"].ToString()),
                          new SelvivikId(dr["default_offerID"].ToString()),
                          new SelvivikId(dr["default_clientID"].ToString()),
                          new SelvivikId(dr["default_pedagogic_groupID"].ToString()));
        }

        catch (Exception ex)
        {
          // Any failure while reading a column or building the Host is turned into one
          // DataAccessException naming the mapping step.
          throw new DataAccessException("Error while mapping values between DAL and Business Layer for DaHost Object.", ex);
        }

        LogDAFactory.Current.Debug("Ending DaHost.ExecuteMapping for a Row");
              
        return host;
    }

    /// <summary>
    /// Used to map a database dataview to a collection of Host objects.
    /// </summary>
    /// <param name="dv">DataView</param>
    /// <returns>Collection of Host objects</returns>
    private static Collection<Host> ExecuteMapping(DataView dv)
    {
			// Builds a collection in table row order; for a view with no rows the collection is
			// empty.
			LogDAFactory.Current.Debug("Entering DaHost.ExecuteMapping for a View");
      Collection<Host> hostCollection = new Collection<Host>();

      try
      {
        // The loop reads dv.Table.Rows rather than the view's own rows, so any row filter or sort
        // set on the view has no effect on the result.
        if (dv != null && dv.Table != null && dv.Table.Rows != null )
        {
          foreach (DataRow dr in dv.Table.Rows)
          {
            hostCollection.Add(ExecuteMapping(dr));
          }
        }
      }
      catch (DataAccessException)
      {
        // The row mapper already wraps its failures in DataAccessException, which is rethrown here
        // as it is.
        throw;
      }

			LogDAFactory.Current.Debug("Ending DaHost.ExecuteMapping for a View");
      return hostCollection;
    }

    #endregion


    #region queries
    /// <summary>
    /// Each of these accessors returns one of the query constants below; the public methods pass
    /// the result to DefineQuery, and Add, Change and Delete also put it into error messages.
    /// </summary>
    private static string SelectAllQuery()
    {
      return SELECT_ALL;
    }

    private static string SelectQuery()
    {
        return SELECT;
    }

    private static string SelectByPedagogicGroupQuery()
    {
        return SELECT_BY_PEDAGOGIC_GROUP;
    }

    private static string UpdateQuery()
    {
      return UPDATE;
    }

    private static string DeleteQuery()
    {
      return DELETE;
    }

    private static string InsertQuery()
    {
      return INSERT;
    }

    private static string SelectActivePupils()
    {
      return SELECT_ACTIVE_PUPILS_IN_HOST;
    }

    private static string SelectHostsForAdministration()
    {
      return SELECT_HOSTS_FOR_ADMIN;
    }

    private static string DeselectDefaultOfferQuery()
    {
      return DESELECT_DEFAULT_OFFER;
    }

    private static string SelectDefaultOfferQuery()
    {
      return SELECT_DEFAULT_OFFER;
    }

    private static string UpdateClientNotDefaultQuery()
    {
      return UPDATE_CLIENT_NOT_DEFAULT;
    }

    private static string UpdateClientDefaultQuery()
    {
      return UPDATE_CLIENT_DEFAULT;
    }

    private static string UpdatePedagogicGrpNotDefaultQuery()
    {
      return UPDATE_PEDAGOGIC_GPR_NOT_DEFAULT;
    }

    private static string UpdatePedagogicGrpDefaultQuery()
    {
      return UPDATE_PEDAGOGIC_GPR_DEFAULT;
    }

    private static string SelectNbOffersQuery()
    {
      return SELECT_NB_OFFERS;
    }

    private static string SelectNbClientsQuery()
    {
      return SELECT_NB_CLIENTS;
    }

    private static string SelectHostIdByClientQuery()
    {
      return SELECT_HOSTID_BY_CLIENT;
    }

    private static string SelectHostByHostAdministrator()
    {
      return SELECT_HOST_FOR_HOST_ADMINISTRATOR;
    }

    private static string SelectExistQuery()
    {
      return SELECT_EXIST;
    }

        /// <summary>
        /// Returns the query for selecting the default host id of given tutor.
        /// </summary>
        private static string SelectDefaultHostIdByTutorQuery()
        {
            return SELECT_DEFAULT_HOSTID_BY_TUTOR;
        }

    /// <summary>
    /// Returns the query to get the host list for a tutor.
    /// </summary>
    private static string SelectHostsByTutorQuery()
    {
            return SELECT_HOSTS_BY_TUTOR;
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Host data access constructor
    /// </summary>
    /// <param name="needTransaction">Need Transaction ?</param>
    public DaHost(bool needTransaction)
      : base(needTransaction)
    {
    }

    /// <summary>
    /// Host data access constructor
    /// </summary>
    /// <param name="reusableTransaction">Reusable transaction ?</param>
    public DaHost(DbTransaction reusableTransaction)
      : base(reusableTransaction)
    {
    }

    /// <summary>
    /// Host data access constructor
    /// </summary>
    public DaHost()
      : base()
    {
    }

    #endregion

    #region Private constants

    /// <summary>
    /// Every placeholder here has a parameter of the same name added by Add; the default offer,
    /// client and pedagogic group are not columns of t_hosts and are written by the helpers
    /// instead.
    /// </summary>
    private const string INSERT =
			"INSERT INTO t_hosts (" +
        "hostID, " +
        "active, " +
				"default_themeID, " +
				"market_typeID, " +
				"default_languageID, " +
				"logoID, " +
				"reco_typeID, " +
				"description, " +
				"establishment_autorecord_code, " +
				"exportation_date, " +
        "name" +
			") VALUES (" +
				"@hostId, " +
        "@active, " +
				"@default_themeID, " +
				"@market_typeID, " +
				"@default_languageID, " +
				"@logoID, " +
				"@reco_typeID, " +
				"@description, " +
				"@establishment_autorecord_code, " +
				"@exportation_date, " +
        "@name" +
			")";

    /// <summary>
    /// Removes only the t_hosts row for the given id.
    /// </summary>
    private const string DELETE =
			"DELETE FROM t_hosts " +
			"WHERE hostId = @hostId";

    /// <summary>
    /// hostID appears only in the WHERE clause, so the statement rewrites every other column and
    /// never changes the key.
    /// </summary>
    private const string UPDATE =
			"UPDATE t_hosts SET " +
        "active=@active, " +
				"default_themeID=@default_themeID, " +
				"market_typeID=@market_typeID, " +
				"default_languageID=@default_languageID, " +
				"logoID=@logoID, " +
				"reco_typeID=@reco_typeID, " +
				"description=@description, " +
				"establishment_autorecord_code=@establishment_autorecord_code, " +
				"exportation_date=@exportation_date, " +
        "name=@name " +
			"WHERE hostId = @hostId";

    /// <summary>
    /// First step of UpdateDefaultClient: drops the default flag from every client of the host.
    /// </summary>
    private const string UPDATE_CLIENT_NOT_DEFAULT =
			"UPDATE t_clients SET " +
            "default_client = 0 " +
            "WHERE hostID = @hostID";

    /// <summary>
    /// Second step: sets the flag on one client, and only if that client belongs to the host.
    /// </summary>
    private const string UPDATE_CLIENT_DEFAULT =
			"UPDATE t_clients SET " +
            "default_client = 1 " +
            "WHERE hostID = @hostID AND clientID = @clientID";

    /// <summary>
    /// First step of UpdateDefaultPedagogicGroup: drops the default flag from every group of the
    /// host.
    /// </summary>
    private const string UPDATE_PEDAGOGIC_GPR_NOT_DEFAULT =
      "UPDATE t_pedagogic_groups SET " +
      "default_pedagogic_group = 0 " +
      "WHERE hostID = @hostID";


    /// <summary>
    /// Second step: sets the flag on one group, and only if that group belongs to the host.
    /// </summary>
    private const string UPDATE_PEDAGOGIC_GPR_DEFAULT =
      "UPDATE t_pedagogic_groups SET " +
      "default_pedagogic_group = 1 " +
      "WHERE hostID = @hostID AND pedagogic_groupID = @pedagogic_groupID";

    /// <summary>
    /// The derived table O holds only default offers with their hostID, and the LEFT OUTER JOIN on it
    /// keeps every host row once, even when it has no solution service or no default offer, which
    /// then yields a null default_offerID.
    /// Clients and groups are left-joined on their default flags in the same way.
    /// </summary>
    private const string SELECT_ALL =
			"SELECT " + 
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        "O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
      "FROM " +
        "t_hosts AS H LEFT OUTER JOIN " +
        "(SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN " +
        "t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID LEFT OUTER JOIN " +
        "t_clients AS C ON H.hostID = C.hostID AND C.default_client = 1 LEFT OUTER JOIN " +
        "t_pedagogic_groups AS P ON H.hostID = P.hostID AND P.default_pedagogic_group = 1";

    private const string SELECT =
			"SELECT " + 
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        "O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
      "FROM " +
        "t_hosts AS H LEFT OUTER JOIN " +
        "(SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN " +
        "t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID LEFT OUTER JOIN " +
        "t_clients AS C ON H.hostID = C.hostID AND C.default_client = 1 LEFT OUTER JOIN " +
        "t_pedagogic_groups AS P ON H.hostID = P.hostID AND P.default_pedagogic_group = 1 " +
      "WHERE " + 
        "H.hostID = @hostId";


    /// <summary>
    /// The joins up to P match SELECT; the extra join PG lists all groups of the host, and the
    /// filter on PG picks the host that owns the given group.
    /// </summary>
    private const string SELECT_BY_PEDAGOGIC_GROUP =
			"SELECT " + 
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        " O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
      "FROM " +
        "t_hosts AS H LEFT OUTER JOIN " +
        "(SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN " +
        "t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID " +
        " LEFT OUTER JOIN " +
        "t_clients AS C ON H.hostID = C.hostID AND C.default_client = 1 " +
        " LEFT OUTER JOIN " +
        "t_pedagogic_groups AS P ON H.hostID = P.hostID AND P.default_pedagogic_group = 1 " +
        " LEFT JOIN " +
		    "t_pedagogic_groups PG ON H.hostID = PG.hostID " +
      "WHERE " + 
        "PG.pedagogic_groupID = @pedagogic_groupID";

    /// <summary>
    /// Joins users to their active 'PUPIL' actor links and to clients of the host; COUNT counts
    /// joined rows, so a pupil linked to two clients of the same host is counted twice.
    /// </summary>
    private const string SELECT_ACTIVE_PUPILS_IN_HOST =
      "SELECT " +
        "Count(u.userID) AS userCount " +
      "FROM " +
        "t_users AS u, " +
        "j_users_actors AS jua, " +
        "j_users_actors_objects AS juao, " +
        "t_clients AS c " +
      "WHERE " +
        "u.userID = jua.userID " +
        "AND jua.actorID = 'PUPIL' " +
        "AND jua.active_user = 1 " +
        "AND jua.user_actorID = juao.user_actorID " +
        "AND juao.objectID = c.clientID " +
        "AND c.hostId = @hostId";

    /// <summary>
    /// Adds two inner joins to the host query, keeping only hosts that appear as linked objects of
    /// a 'SolutionAdministrator' actor of the given user.
    /// </summary>
    private const string SELECT_HOSTS_FOR_ADMIN =
      "SELECT " +
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        "O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
      "FROM " +
        "t_hosts AS H " +
        "LEFT OUTER JOIN (SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID " +
	      "WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID " +
	      "LEFT OUTER JOIN t_clients AS C ON H.hostID = C.hostID AND " +
		    "C.default_client = 1 " +
	      "LEFT OUTER JOIN t_pedagogic_groups AS P ON H.hostID = P.hostID AND " +
		    "P.default_pedagogic_group = 1 " +
        "INNER JOIN j_users_actors_objects " +
        "ON H.hostID = j_users_actors_objects.objectID " +
        "INNER JOIN j_users_actors " +
        "ON j_users_actors_objects.user_actorID = j_users_actors.user_actorID " +
        "AND j_users_actors.actorID = 'SolutionAdministrator' " +
        "AND j_users_actors.userID = @userID";

    /// <summary>
    /// Clears default_offer on every offer whose solution service belongs to the host; it is used
    /// alone by Change and as the first step of UpdateDefaultOffer.
    /// </summary>
    private const string DESELECT_DEFAULT_OFFER =
      "UPDATE t_offers SET " +
        "default_offer = 0 " +
      "WHERE " +
        "default_offer = 1 AND" +
        " host_solution_serviceID IN " +
          "(SELECT " +
            "host_solution_serviceID " +
          "FROM " +
            "t_hosts_solutions_services " +
          "WHERE " +
            "hostID = @hostId)";

    /// <summary>
    /// Despite its name this is an UPDATE that sets default_offer = 1 on one offer, restricted to
    /// the host's solution services through the subquery.
    /// </summary>
    private const string SELECT_DEFAULT_OFFER =
      "UPDATE t_offers SET " +
        "default_offer = 1 " +
      "WHERE " +
        "offerID = @offerId AND " +
        "host_solution_serviceID IN " +
          "(SELECT " +
            "host_solution_serviceID " +
          "FROM " +
            "t_hosts_solutions_services " +
          "WHERE " +
            "hostID = @hostId)";

    /// <summary>
    /// Counts all offers reached through the host's solution services; the default flag plays no
    /// part.
    /// </summary>
    private const string SELECT_NB_OFFERS =
			"SELECT " + 
        "count(offerID) As Nb " +
			  "FROM " +
			    "t_offers " +
			  "WHERE host_solution_serviceID IN " +
          "(SELECT host_solution_serviceID FROM t_hosts_solutions_services WHERE hostID = @hostId)";

    /// <summary>
    /// Each client row of the host adds one to the count.
    /// </summary>
    private const string SELECT_NB_CLIENTS =
			"SELECT " + 
        "count(hostID) As Nb " +
			  "FROM " +
			    "t_clients " +
			  "WHERE hostID = @hostId";

    /// <summary>
    /// Used only to test whether a row comes back; none of its columns are read.
    /// </summary>
    private const string SELECT_EXIST =
			"SELECT * " +
        "FROM " +
			    "t_hosts " +
			  "WHERE hostID = @hostID";

    /// <summary>
    /// The inner join returns nothing for a client id that does not exist.
    /// </summary>
    private const string SELECT_HOSTID_BY_CLIENT =
      "SELECT " +
        "H.hostID " +
      "FROM " +
        "t_hosts AS H INNER JOIN " +
        "t_clients AS C ON H.hostID = C.hostID " +
      "WHERE " +
        "C.clientID = @clientID";


    /// <summary>
    /// Same host columns and joins as SELECT_ALL, plus an inner join keeping hosts linked as
    /// objects to the given user actor.
    /// </summary>
    private const string SELECT_HOST_FOR_HOST_ADMINISTRATOR =
      "SELECT " +
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        "O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
      "FROM " +
        "t_hosts AS H " +
        "LEFT OUTER JOIN (SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID " +
	      "WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID " +
	      "LEFT OUTER JOIN t_clients AS C ON H.hostID = C.hostID AND " +
		    "C.default_client = 1 " +
	      "LEFT OUTER JOIN t_pedagogic_groups AS P ON H.hostID = P.hostID AND " +
		    "P.default_pedagogic_group = 1 " +
        "INNER JOIN j_users_actors_objects AS JUAO " +
        "ON H.hostID = JUAO.objectID " +
        "AND JUAO.user_actorID = @user_actorID";

        /// <summary>
        /// Returns the objectID of the tutor's link flagged default_object = 1, restricted to
        /// actors with the 'Tutor' role.
        /// </summary>
        private const string SELECT_DEFAULT_HOSTID_BY_TUTOR =
            "SELECT O.objectID " +
            "FROM j_users_actors_objects AS O " +
            "INNER JOIN j_users_actors AS A ON A.user_actorID = O.user_actorID " +
            "AND A.actorID = 'Tutor' " +
            "WHERE O.default_object = 1 " +
            "AND A.user_actorID = @tutorID";


    /// <summary>
    /// Query to get host list from a selected tutor.
    /// </summary>
    private const string SELECT_HOSTS_BY_TUTOR =
        "SELECT " +
        "H.hostID, " +
        "H.active, " +
        "H.default_themeID, " +
        "H.market_typeID, " +
        "H.default_languageID, " +
        "H.logoID, " +
        "H.reco_typeID, " +
        "H.description, " +
        "H.establishment_autorecord_code, " +
        "H.exportation_date, " +
        "H.name, " +
        "O.offerID AS default_offerID, " +
        "C.clientID AS default_clientID, " +
        "P.pedagogic_groupID AS default_pedagogic_groupID " +
        "FROM t_hosts AS H " +
        "LEFT OUTER JOIN (SELECT HSS.hostID, OF1.offerID FROM t_offers AS OF1 INNER JOIN t_hosts_solutions_services AS HSS ON OF1.host_solution_serviceID = HSS.host_solution_serviceID " +
        "WHERE OF1.default_offer = 1) AS O ON O.hostID = H.hostID " +
        "LEFT OUTER JOIN t_clients AS C ON H.hostID = C.hostID " +
        "AND C.default_client = 1 " +
        "LEFT OUTER JOIN t_pedagogic_groups AS P ON H.hostID = P.hostID " +
        "AND P.default_pedagogic_group = 1 " +
        
        /* Tmm1 Join */
        "INNER JOIN j_users_actors_objects AS JUAO ON JUAO.objectID = H.hostID " +
        "AND JUAO.default_object = 0 "+
        
        /* Tmm1 select */
        "WHERE JUAO.user_actorID = @tutorID";


    #endregion
  };

  # endregion
}
