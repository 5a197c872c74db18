/*
 * Records when a learning project last reached a pedagogic item in a given navigation mode,
 * keeping at most one row per project, item and mode key through this class. Add first calls
 * PedagogicConceptExists to look for that key, then runs either an UPDATE or an INSERT that writes
 * the item type and the current UTC time. Each method opens its own connection through the DaTool
 * base and closes it in a finally block. Data access exceptions are rethrown unchanged, and any
 * other exception is wrapped in a DataAccessException. The constructors pass the transaction
 * choice on to the base class.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using T = System.Globalization;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Internal and sealed, so callers get instances through DaPedagogicConceptFactory and use them
    /// as IDaPedagogicConcept.
    /// </summary>
    internal sealed class DaPedagogicConcept : DaTool, IDaPedagogicConcept
    {
        #region UPDATE_PEDAGOGIC_CONCEPT

        /// <summary>
        /// Matches on the full key triple, so it returns at most the row that Add would otherwise
        /// update. Used only to test whether that row exists; no column value is read.
        /// </summary>
        const string SELECT_PEDAGOGIC_CONCEPT = "SELECT learning_projectID,pedagogic_itemID,navigation_modeID,pedagogic_item_typeID,last_access FROM t_tracking_pedagogic_concepts WHERE learning_projectID = @learningProjectID and pedagogic_itemID = @pedagogicItemID and navigation_modeID = @navigationModeID";

        /// <summary>
        /// Insert a new PedagogicConcept.
        /// </summary>
        const string INSERT_PEDAGOGIC_CONCEPT = "INSERT INTO t_tracking_pedagogic_concepts(learning_projectID,pedagogic_itemID,navigation_modeID,pedagogic_item_typeID,lastAccess)" +
        			" VALUES (@learningProjectID,@pedagogicItemID,@navigationModeID,@pedagogicItemTypeID,@lastAccess)";

        /// <summary>
        /// Leaves the key columns untouched and rewrites only the item type and the access time of
        /// the row matching the triple.
        /// </summary>
        const string UPDATE_PEDAGOGIC_CONCEPT = "UPDATE t_tracking_pedagogic_concepts SET pedagogic_item_typeID=@pedagogicItemTypeID,lastAccess=@lastAccess " +
                "WHERE learning_projectID = @learningProjectID and pedagogic_itemID = @pedagogicItemID and navigation_modeID = @navigationModeID";

        #endregion

        /// <summary>
        /// Returns the insert text. Add begins with this query and swaps it for the update when the
        /// key already exists.
        /// </summary>
        private static string InsertPedagogicQuery()
        {
            return INSERT_PEDAGOGIC_CONCEPT;
        }

        private static string SelectPedagogicQuery()
        {
            return SELECT_PEDAGOGIC_CONCEPT;
        }

        private static string UpdatePedagogicQuery()
        {
            return UPDATE_PEDAGOGIC_CONCEPT;

        }
        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        object IDaDataReader<object>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns></returns>
        Collection<object> IDaDataReader<object>.SelectAll()
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not yet implemented");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="myObject"></param>
        void IDaDataAccess<object>.Add(object myObject)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not yet implemented");

        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="myObjects"></param>
        void IDaDataAccess<object>.Add(Collection<object> myObjects)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="myObject"></param>
        void IDaDataAccess<object>.Change(object myObject)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="objectId"></param>
        void IDaDataAccess<object>.Delete(SelvivikId objectId)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Returns true when a row matches the project, item and mode, and false otherwise. It
        /// opens and closes its own connection, separate from any connection the caller holds.
        /// </summary>
        private bool PedagogicConceptExists(SelvivikId learningProjectID, SelvivikId pedagogicItemID, NavigationMode navigationMode)
        {
            DbConnection dbConnection = null;

            try
            {
                LogDAFactory.Current.Debug("Entering Private Method PedagogicCoceptExists");

                dbConnection = SelectAndOpenConnection();

                using (DbCommand dbCommand = DefineQuery(dbConnection, SelectPedagogicQuery()))
                {
                    dbCommand.Parameters.Add(BuildSqlParameter("learningProjectID", DbType.String, learningProjectID));
                    dbCommand.Parameters.Add(BuildSqlParameter("pedagogicItemID", DbType.String, pedagogicItemID));
                    // The mode is bound by its enum name, so stored rows must hold that same name
                    // for the key to match.
                    dbCommand.Parameters.Add(BuildSqlParameter("navigationModeID", DbType.String, navigationMode.ToString()));

                    LogDAFactory.Current.Debug("Add db execution");

                    // A null row means no match, which gives false rather than raising an
                    // exception.
                    DataRow dataRow = ExecuteDataRow(dbCommand);
                    if (dataRow != null)
                    {
                        return true;
                    }

                    return false;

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
                throw new DataAccessException("Error In Private Method PedagogicCoceptExists", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending Private Method PedagogicCoceptExists");
                // Runs on every path, including the early returns inside the using block, so the
                // connection is released whether or not a row was found.
                CloseDBConnection(dbConnection);
            }


        }

        /// <summary>
        /// Works as an upsert on the key triple. For example, a second call with the same project,
        /// item and mode rewrites the item type and lastAccess of the existing row. A call with a
        /// different mode adds a new row.
        /// </summary>
        void IDaPedagogicConcept.Add(SelvivikId learningProjectID, SelvivikId pedagogicItemID, SelvivikId pedagogicItemTypeId, NavigationMode navigationMode)
        {
            LogDAFactory.Current.Debug("Entering IDaPedagogicConcept.Add");

            DbConnection dbConnection = null;

            try
            {
                // This connection stays open while PedagogicConceptExists opens a second one for
                // its lookup.
                dbConnection = SelectAndOpenConnection();

                // Starts with the insert. The update replaces it only when the existence check
                // finds the key, so the same parameters below serve both statements.
                var query = InsertPedagogicQuery();
                
                if (PedagogicConceptExists(learningProjectID, pedagogicItemID, navigationMode))
                {
                    query = UpdatePedagogicQuery();
                }
               
                using (DbCommand dbCommand = DefineQuery(dbConnection, query))
                {
                    // Identifiers are bound as their string forms to match the DbType.String
                    // declaration.
                    dbCommand.Parameters.Add(BuildSqlParameter("learningProjectID", DbType.String, learningProjectID.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("pedagogicItemID", DbType.String, pedagogicItemID.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("navigationModeID", DbType.String, navigationMode.ToString()));
                    dbCommand.Parameters.Add(BuildSqlParameter("pedagogicItemTypeID", DbType.String, pedagogicItemTypeId.ToString()));
                    // The time is taken here, after the existence check, so it reflects when the
                    // write runs. It is stored in UTC.
                    dbCommand.Parameters.Add(BuildSqlParameter("lastAccess", DbType.DateTime, GetUtcCurrentDateTime()));

                    // The statement's result is not checked, so an update that affects no rows
                    // passes without error.
                    base.ExecuteNonQuery(dbCommand);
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
                // Wraps unexpected failures so that callers of Add only need to handle
                // DataAccessException and its subclasses.
                throw new DataAccessException("Error In IDaPedagogicConcept.Add", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaPedagogicConcept.Add");
                // Closes only the connection opened in Add; the one used by the existence check
                // was already closed inside that method.
                CloseDBConnection(dbConnection);

            }
        }

        /// <summary>
        /// Constructor of the DaPedagogicConcept class. It required whether a transaction is required 
        /// It sets if the DaPedagogicConcept will be using a transaction or not.
        /// </summary>
        /// <param name="needTransaction">Specifies whether a transaction is required or not</param>
        public DaPedagogicConcept(bool needTransaction)
            : base(needTransaction) { }

        /// <summary>
        /// Constructor of the DaPedagogicConcept class. It requires a reusable database transaction. 
        /// It instructs the DaPedagogicConcept to use the reusable transaction that it has received without creating a new one.
        /// If performing operations on several objects, a single DaPedagogicConcept instance can be used receiving a single reusable 
        /// transaction in the constructor.
        /// </summary>
        /// <param name="reusableTransaction">The reusable transaction to use in the DaPedagogicConcept instance.</param>
        public DaPedagogicConcept(DbTransaction reusableTransaction)
            : base(reusableTransaction) { }

        /// <summary>
        /// Constructor of the DaPedagogicConcept class. 
        /// It sets the DaPedagogicConcept instance to not use any transaction to operate with the database layer. 
        /// </summary>
        public DaPedagogicConcept() : base() { }

    }


   
}
