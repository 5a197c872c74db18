/*
 * Reads actor records from the p_actors table and turns each row into an Actor business object.
 * Callers get the internal class only through DaActorFactory, typed as IDaActor, and the
 * constructor they pick decides how the DaTool base handles transactions. Each read opens a
 * connection through the base class, runs one SELECT, maps the rows with an ExecuteMapping
 * overload, and closes the connection in a finally block whatever the outcome. Known data-access
 * exceptions reach the caller unchanged, and any other exception is wrapped in
 * DataAccessException.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Because the class is internal and the read methods are explicit interface implementations,
    /// code reaches them only through the interface, never through a DaActor-typed reference.
    /// </summary>
    internal sealed class DaActor : DaTool, IDaActor
    {
        #region Queries

        /// <summary>
        /// Returns every column of every actor with no filter or ORDER BY, so the collection order
        /// is whatever order the database returns.
        /// </summary>
        private const string SELECT_ALL = "SELECT * FROM p_actors";
        private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        private const string SELECT = "SELECT * FROM p_actors WHERE actorID = @actorID";
        private static string SelectQuery()
        {
            return SELECT;
        }

        #endregion

        #region Interface

        Actor IDaDataReader<Actor>.LoadById(SelvivikId actorId)
        {
            LogDAFactory.Current.Debug("Entering in DaActor.LoadById");

            // Starts as null so the finally block can still call CloseDBConnection if opening the
            // connection throws before the assignment.
            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(dbConnection, SelectQuery()))
                {
                    // The id is sent as a string built from SelvivikId.ToString(), and the
                    // parameter is named to match the @actorID placeholder.
                    command.Parameters.Add(BuildSqlParameter("actorID", DbType.String, actorId.ToString()));

                    DataRow dataRow = ExecuteDataRow(command);
                    LogDAFactory.Current.Debug("Running the SelectQuery.");
                    // A null row means no actor matched the id, and that case ends in the
                    // not-found exception below rather than a null return.
                    if (dataRow != null)
                    {
                        return DaActor.ExecuteMapping(dataRow);
                    }

                    throw new DataAccessRecordNotFoundException("Unable to get data for the actor : " + actorId.ToString());
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Each of these catches rethrows with a bare throw, so the original type and stack
                // trace reach the caller; only exceptions outside these types fall through to the
                // wrapping catch at the end.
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
                throw new DataAccessException("Error while retreiving a single object", ex);
            }
            finally
            {
                // Runs after a successful return, after the not-found throw and after any wrapped
                // error, so the connection is released on every path; it receives null if opening
                // failed.
                CloseDBConnection(dbConnection);

                LogDAFactory.Current.Debug("Ending DaActor.LoadById");
            }
        }

        Collection<Actor> IDaDataReader<Actor>.SelectAll()
        {
            LogDAFactory.Current.Debug("Entering in DaActor.SelectAll");

            DbConnection dbConnection = null;

            try
            {
                dbConnection = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(dbConnection, SelectAllQuery()))
                {
                    DataView dataView = ExecuteDataView(command);
                    // There is no null check here: a null view reaches ExecuteMapping, which
                    // returns an empty collection, so an empty list can mean either no rows or no
                    // view.
                    return DaActor.ExecuteMapping(dataView);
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
                throw new DataAccessException("Error while retreiving a list of objects", ex);
            }
            finally
            {
                CloseDBConnection(dbConnection);

                LogDAFactory.Current.Debug("Ending DaActor.SelectAll");
            }
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Builds one Actor from the row's actorID and active columns and returns null for a null
        /// row; any failure while reading or converting a column is rethrown as DataAccessException
        /// with the original as its inner exception.
        /// </summary>
        private static Actor ExecuteMapping(DataRow dr)
        {
            if (dr != null)
            {
                LogDAFactory.Current.Debug("Entering in DaActor.ExecuteMapping(DataRow)");

                Actor actor = null;

                try
                {
                    // The active value is passed as text to the base helper TrueOrFalse, and
                    // actorID is passed as text to SelvivikId; a missing column throws here and is
                    // wrapped below.
                    actor = new Actor(new SelvivikId(dr["actorID"].ToString()), TrueOrFalse(dr["active"].ToString()));
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Actor Business Layer.", ex);
                }

                LogDAFactory.Current.Debug("Ending DaActor.ExecuteMapping(DataRow)");
                
                return actor;
            }

            return null;
        }

        /// <summary>
        /// Maps every row to an Actor; a null view, table or row collection gives an empty
        /// collection instead of an error.
        /// </summary>
        private static Collection<Actor> ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering in DaActor.ExecuteMapping(DataView)");

            Collection<Actor> actors = new Collection<Actor>();

            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // Walks dv.Table.Rows, the underlying table rather than the view, so any sort
                    // or row filter set on the view has no effect on the result.
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        actors.Add(DaActor.ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only rethrows, since the row overload already turns its failures into
                // DataAccessException.
                throw;
            }

            LogDAFactory.Current.Debug("Ending DaActor.ExecuteMapping(DataView)");

            return actors;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Each constructor just forwards to the matching DaTool constructor: one takes the
        /// needTransaction flag, one takes an existing DbTransaction, and one uses the base
        /// defaults.
        /// </summary>
        public DaActor(bool needTransaction) : base(needTransaction)
        {
        }

        public DaActor(DbTransaction reusableTransaction) : base(reusableTransaction)
        {
        }

        public DaActor() : base()
        {
        }

        #endregion
    }

    /// <summary>
    /// Factory class implementing IDaActor
    /// </summary>
    public static class DaActorFactory
    {
        #region Factory Implementation

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <returns>An instance of IDaActor</returns>
        public static IDaActor CreateFactory()
        {
            // Every call returns a new instance, and the overload chosen selects the DaTool
            // constructor and so the transaction mode.
            return new DaActor();
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="needTransaction">Determines if the instance supports a transaction.</param>
        /// <returns>An instance of IDaActor</returns>
        public static IDaActor CreateFactory(bool needTransaction)
        {
            return new DaActor(needTransaction);
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="reusableTransaction">An existing transaction.</param>
        /// <returns>An instance of IDaActor</returns>
        public static IDaActor CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaActor(reusableTransaction);
        }

        #endregion
    }
}
