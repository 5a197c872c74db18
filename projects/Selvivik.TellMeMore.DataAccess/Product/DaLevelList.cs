/*
 * Stores a new list of learning levels: one row for the list, one level row per entry (inserted or
 * updated), and one join row linking each level to the list in its given order. The single working
 * member, AddList, opens one connection, runs every statement on it, and can then make the new
 * list the only default one. The query helpers only return the SQL constants. The LevelData read
 * and write members throw DataAccessException. Whether a transaction is used comes from the
 * constructor chosen, through the DaTool base.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product.Importation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    /// <summary>
    /// Allow to manipulate the lists of The levels in t_database.
    /// </summary>
    internal sealed class DaLevelList : DaTool, IDaLevelList
    {
        #region SQL Queries

        /// <summary>
        /// Query to Clean the Default List
        /// </summary>
        private const string REMOVE_DEFAULT_LIST = @"UPDATE p_levels_lists SET default_list = 0 WHERE default_list = 1";

        /// <summary>
        /// Query to set the Default List
        /// </summary>
        private const string DEFINE_DEFAULT_LIST = @"UPDATE p_levels_lists SET default_list = 1 WHERE level_listID = @level_listID";

        /// <summary>
        /// Query to add Learning Level Item
        /// </summary>
        private const string INSERT_LEVEL = @"INSERT INTO p_learning_levels(learning_levelID, localized_stringID, description_localized_stringID) VALUES(@learning_levelID, @localized_stringID, @description_localized_stringID)";

        /// <summary>
        /// Query to update Learning Level Item
        /// </summary>
        private const string UPDATE_LEVEL = @"UPDATE p_learning_levels SET description_localized_stringID = @description_localized_stringID WHERE learning_levelID = @learning_levelID";

        /// <summary>
        /// Query to select all informations for a selected learning level
        /// </summary>
        private const string SELECT_LEVEL = @"SELECT * FROM p_learning_levels WHERE learning_levelID = @learning_levelID";

        /// <summary>
        /// Query to create a wanted list
        /// </summary>
        private const string INSERT_LIST = @"INSERT INTO p_levels_lists (level_listID, default_list, localized_stringID) VALUES (@level_listID, 0, @localized_stringID)";

        /// <summary>
        /// Query to add the learning level to a List
        /// </summary>
        private const string INSERT_LIST_ITEM = @"INSERT INTO j_learning_levels_lists(learning_level_listID, learning_levelID, level_listID, row_order, localized_stringID) VALUES (@learning_level_listID, @learning_levelID, @level_listID, @row_order, @localized_stringID)";

        #endregion

        #region Queries

        /// <summary>
        /// Query to add Learning Level Item
        /// </summary>
        private static string InsertLevelQuery()
        {
            return INSERT_LEVEL;
        }
        /// <summary>
        /// Query to update Learning Level Item
        /// </summary>
        private static string UpdateLevelQuery()
        {
            return UPDATE_LEVEL;
        }

        /// <summary>
        /// Query to select all informations for a selected learning level
        /// </summary>
        private static string SelectLevelQuery()
        {
            return SELECT_LEVEL;
        }

        /// <summary>
        /// Query to create a wanted list
        /// </summary>
        private static string InsertListQuery()
        {
            return INSERT_LIST;
        }

        /// <summary>
        /// Query to add the learning level to a List
        /// </summary>
        private static string InsertListItemQuery()
        {
            return INSERT_LIST_ITEM;
        }


        /// <summary>
        /// Query to Clean the Default List
        /// </summary>
        private static string RemoveDefaultListQuery()
        {
            return REMOVE_DEFAULT_LIST;
        }

        /// <summary>
        /// Query to set the Default List
        /// </summary>
        private static string DefineDefaultListQuery()
        {
            return DEFINE_DEFAULT_LIST;
        }

        #endregion

        #region IDaDataReader<LevelData> Members

        LevelData IDaDataReader<LevelData>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        Collection<LevelData> IDaDataReader<LevelData>.SelectAll()
        {

            throw new DataAccessException("Method not yet implemented");
        }

        #endregion

        #region IDaDataAccess<LevelData> Members

        void IDaDataAccess<LevelData>.Add(LevelData myObject)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        void IDaDataAccess<LevelData>.Add(Collection<LevelData> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<LevelData>.Change(LevelData myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<LevelData>.Delete(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaLevelList members

        /// <summary>
        /// Returns the new list id, which is a fresh GUID string created before any database work.
        /// With an empty collection, only the list row is written, plus the default flag if
        /// requested.
        /// </summary>
        SelvivikId IDaLevelList.AddList(ProductLevelCollection levels, bool defaultList)
        {
            // Generate Guid.
            var stringGuid = Guid.NewGuid().ToString();

            //Guid transform in SelvivikId.
            var listId = new SelvivikId(stringGuid);

            SelvivikId localTextId = null;

            IDaLocalizedString daLocalizedString = null;
            DbConnection connection = null;
            try
            {
                // The same connection is used for every command below. The finally block closes it
                // on success and on failure alike.
                connection = SelectAndOpenConnection();

                // When the base reports that a transaction is required, the localized-string
                // accessor is given CurrentTransaction. Otherwise it uses its parameterless
                // constructor.
                if (RequiresTransaction)
                    daLocalizedString = new DaLocalizedString(CurrentTransaction);
                else
                    daLocalizedString = new DaLocalizedString();

                using (var command = DefineQuery(connection, InsertListQuery()))
                {
                    command.Parameters.Add(BuildSqlParameter("level_listID", DbType.String, listId.ToString()));
                    if (localTextId != null)
                    {
                        command.Parameters.Add(BuildSqlParameter("localized_stringID", DbType.String, localTextId.ToString()));
                    }
                    else
                    {
                        command.Parameters.Add(BuildSqlParameter("localized_stringID", DbType.String, null));
                    }

                    // The insert must affect exactly one row. Any other count aborts the whole
                    // operation before any level is written.
                    if (ExecuteNonQuery(command) != 1)
                    {
                        throw new DataAccessException("Unable to create a new List");
                    }
                }

                // Levels are processed in collection order, and that order becomes row_order
                // below.
                for (var levelIndex = 0; levelIndex < levels.Count; levelIndex++)
                {
                    //Insertion of the titles.
                    var id = daLocalizedString.AddLocalizedText(levels[levelIndex].Titles);

                    using (var command = DefineQuery(connection, SelectLevelQuery()))
                    {
                        command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levels[levelIndex].Id));
                        // The lookup only decides between insert and update. A returned row means
                        // the level already exists, so the UPDATE statement is chosen instead of
                        // the INSERT.
                        DataRow dr = ExecuteDataRow(command);
                        string thisQuery = InsertLevelQuery();
                        if (dr != null)
                        {
                            thisQuery = UpdateLevelQuery();
                        }
                        using (var com = DefineQuery(connection, thisQuery))
                        {
                            // The same three parameters are bound for both the INSERT and the
                            // UPDATE statement, so either query text can run with this one
                            // parameter set.
                            com.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levels[levelIndex].Id));
                            com.Parameters.Add(BuildSqlParameter("localized_stringID", DbType.String, id.ToString()));
                            com.Parameters.Add(BuildSqlParameter("description_localized_stringID", DbType.String, levels[levelIndex].Description));
                            // Both the insert and the update must touch exactly one row, or the
                            // operation fails with a DataAccessException.
                            if (ExecuteNonQuery(com) != 1)
                            {
                                throw new DataAccessException("Unable to insert or update information concerning a Level");
                            }
                        }
                    }

                    //Generate Guid.
                    var learningLevelListGuid = Guid.NewGuid().ToString();

                    using (var command = DefineQuery(connection, InsertListItemQuery()))
                    {
                        command.Parameters.Add(BuildSqlParameter("learning_level_listID", DbType.String, learningLevelListGuid));
                        command.Parameters.Add(BuildSqlParameter("level_listID", DbType.String, listId.ToString()));
                        command.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levels[levelIndex].Id));
                        command.Parameters.Add(BuildSqlParameter("localized_stringID", DbType.String, id.ToString()));
                        // row_order is 1-based. For three levels, indexes 0, 1 and 2 are stored as
                        // 1, 2 and 3.
                        command.Parameters.Add(BuildSqlParameter("row_order", DbType.Int16, levelIndex + 1));
                        if (ExecuteNonQuery(command) != 1)
                        {
                            throw new DataAccessException("Unable to create a new item to a List");
                        }
                    }
                }

                // The order matters: every existing default flag is cleared first and only then
                // set on the new list. Reversing the two statements would clear the new flag as
                // well.
                if (defaultList)
                {
                    using (var command = DefineQuery(connection, RemoveDefaultListQuery()))
                    {
                        // The row count is not checked here, because zero rows is valid when no
                        // list is currently marked as the default.
                        ExecuteNonQuery(command);
                    }

                    using (var command = DefineQuery(connection, DefineDefaultListQuery()))
                    {
                        command.Parameters.Add(BuildSqlParameter("level_listID", DbType.String, listId.ToString()));
                        // Exactly one row must change, namely the list inserted above under
                        // listId.
                        if (ExecuteNonQuery(command) != 1)
                        {
                            throw new DataAccessException("Unable to define the " + listId + " list as the default one.");
                        }
                    }


                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // These four exception types are rethrown unchanged with their stack traces. Any
                // other exception is wrapped in a DataAccessException by the last catch, so
                // callers only see data-access exception types. For example, a null levels
                // argument fails at levels.Count after the list row is inserted, and reaches the
                // caller wrapped.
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
                throw new DataAccessException("Error while Managing the list of Levels", ex);
            }
            finally
            {
                CloseDBConnection(connection); //always closes the database connection        
            }

            // Reached only when every statement succeeded. The id is the same value that was bound
            // as level_listID.
            return listId;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The flag is passed to DaTool, which decides whether the commands run inside a
        /// transaction.
        /// </summary>
        public DaLevelList(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Reuses a transaction the caller already opened. The factory states that the caller must
        /// dispose it.
        /// </summary>
        public DaLevelList(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Relies on the base class defaults for connection and transaction handling.
        /// </summary>
        public DaLevelList()
        {
        }

        #endregion
    }
}
