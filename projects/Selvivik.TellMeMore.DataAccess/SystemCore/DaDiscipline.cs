/*
 * Reads enabled disciplines, each with the list of language IDs joined from
 * j_disciplines_languages, and rewrites a discipline's title and description resource IDs. Every
 * public method follows the same path. It opens a connection, binds a constant SQL text to a
 * command through DefineQuery and adds string parameters. It runs the command with a DaTool
 * helper, maps the result, and closes the connection in a finally block. The joined selects return
 * one row per discipline and language, ordered by disciplineID. ExecuteMapping(DataView) folds
 * each run of rows into one Discipline carrying its Languages. Data-access exceptions pass through
 * unchanged, and any other exception is wrapped in DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Gets connection handling, command definition, parameter building and execution helpers from
    /// DaTool, and implements the reader and discipline operations explicitly, so they are
    /// reachable only through the interfaces.
    /// </summary>
    internal sealed class DaDiscipline : DaTool,
                                         IDaDiscipline
    {
        #region SQL Request
        /// <summary>
        /// Inner join of every enabled discipline with each of its language rows, so a discipline
        /// with three languages yields three rows; the ORDER BY keeps one discipline's rows next to
        /// each other, which the DataView mapper relies on to group them.
        /// </summary>
        private const string SELECT_ALL =   "SELECT D.*, L.languageID "
                                          + "FROM p_disciplines D, j_disciplines_languages L "
                                          + "WHERE D.disciplineID = L.disciplineID AND "
                                          +       "D.discipline_enabled = 1 "
                                          + "ORDER BY D.disciplineID, L.languageID";

        private const string SELECT = "SELECT D.*, L.languageID "
                                    + "FROM p_disciplines D, j_disciplines_languages L "
                                    + "WHERE D.disciplineID = L.disciplineID AND "
                                    +       "D.discipline_enabled = 1 AND "
                                    +       "D.disciplineID = @disciplineID "
                                    + "ORDER BY D.disciplineID, L.languageID";

        /// <summary>
        /// Reads only the language column of the junction table for one discipline, without joining
        /// p_disciplines or testing discipline_enabled as the other selects do.
        /// </summary>
        private const string SELECT_LANGUAGES =   "SELECT languageID FROM j_disciplines_languages "
                                                + "WHERE disciplineID = @disciplineID";

        /// <summary>
        /// The derived table unions the discipline IDs found in t_workshops_items and in
        /// t_sequence_collections, so only enabled disciplines referenced by at least one of them
        /// come back, again one row per language and in the order the mapper needs.
        /// </summary>
        private const string SELECT_DISCIPLINES =   "SELECT DISTINCT D.*, L.languageID  "
                                                  + "FROM (SELECT DISTINCT disciplineID "
                                                  +       "from t_workshops_items "
                                                  +       "UNION "
                                                  +       "SELECT DISTINCT disciplineID "
                                                  +       "from t_sequence_collections) as tbl, "
                                                  +      "p_disciplines D, "
                                                  +      "j_disciplines_languages L "
                                                  + "WHERE tbl.disciplineID = D.disciplineID "
                                                  +   "AND D.disciplineID = L.disciplineID "
                                                  +   "AND D.discipline_enabled = 1 "
                                                  + "ORDER BY D.disciplineID, L.languageID";

        /// <summary>
        /// Overwrites both resource ID columns of a single discipline; SaveDisciplineDescription
        /// fills resourceID from its title argument and description_resourceID from its description
        /// argument.
        /// </summary>
        private const string UPDATE_DISCIPLINE_DESCRIPTION =
              "UPDATE p_disciplines  "
            + "SET resourceID = @resourceID, description_resourceID = @description_resourceID "
            + "WHERE disciplineID = @disciplineID";

        #endregion

        #region Query
        /// <summary>
        /// These accessors return the constant SQL texts that the methods below hand to
        /// DefineQuery.
        /// </summary>
        private static string UpdateDescriptionQuery()
        {
            return UPDATE_DISCIPLINE_DESCRIPTION;
        }

        private static string SelectAllQuery()
        {
            return DaDiscipline.SELECT_ALL;
        }

        private static string SelectQuery()
        {
            return DaDiscipline.SELECT;
        }
        private static string SelectLanguagesQuery()
        {
            return SELECT_LANGUAGES;
        }
        private static string SelectDisciplinesQuery()
        {
            return SELECT_DISCIPLINES;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the flag to DaTool; the DbTransaction overload lets this object run inside a
        /// transaction owned by the caller, and the parameterless one keeps DaTool's default
        /// behaviour.
        /// </summary>
        public DaDiscipline(bool needTransaction) : base(needTransaction)
        {
        }

        public DaDiscipline(DbTransaction reusableTransaction) : base(reusableTransaction)
        {
        }

        public DaDiscipline()
        {
        }
        #endregion

        #region IDataReader<Discipline> Members
        /// <summary>
        /// IDaDataReader.LoadCollection a single discipline by looking for its disciplineId.
        /// </summary>
        /// <param name="disciplineId">disciplineId to look for</param>
        /// <returns>discipline found</returns>
        /// <exception cref="DataAccessRecordNotFoundException">the discipline could not be found </exception>
        /// <exception cref="DataAccessException">Unable to retreive a single discipline</exception>
        Discipline IDaDataReader<Discipline>.LoadById(SelvivikId disciplineId)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Try to get a discipline from its ID");
            DbConnection myConnection = null;
            try
            {
                // Opened before DefineQuery because the command is bound to this connection; if
                // opening throws, myConnection stays null and the finally block still receives it.
                myConnection = SelectAndOpenConnection();

                using (DbCommand myCommand = DefineQuery(myConnection, DaDiscipline.SelectQuery()))
                {
                    // Filling Parameters
                    myCommand.Parameters.Add(BuildSqlParameter(@"disciplineID",DbType.String,disciplineId.ToString()));

                    Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectQuery");
                    // Executing the query
                    DataView myDataView = ExecuteDataView(myCommand);

                    // An ID that matches nothing may still come back as an empty view, which is
                    // reported as not found.
                    if (myDataView != null && myDataView.Table != null && myDataView.Table.Rows.Count > 0)
                    {
                        // Mapping
                        return DaDiscipline.ExecuteMapping(myDataView)[0];
                    }
                    else
                    {
                        // Thrown inside the try, so it reaches the first catch below and is
                        // rethrown as is rather than being wrapped.
                        throw new DataAccessRecordNotFoundException(@"Unable to get data for this disciplineId.");
                    }
                }
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Exceptions of the data-access family are rethrown with their original type and
                // stack trace; only other exceptions reach the last catch, where they become the
                // inner exception of a DataAccessException.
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
                throw new DataAccessException(@"Error while retreiving a single discipline", ex);
            }
            finally
            {
                // Runs after the return inside the using block as well as on every failure, so the
                // connection opened above is handed back on each path.
                CloseDBConnection(myConnection);
                Selvivik.Log.LogDAFactory.Current.Debug("Ending getting a discipline from its ID");
            }
        }
        /// <summary>
        /// IDaDataReader.LoadCollection each discipline known.
        /// </summary>
        /// <returns>list of disciplines found</returns>
        /// <exception cref="DataAccessException">Unable to retreive a list of disciplines</exception>
        Collection<Discipline> IDaDataReader<Discipline>.SelectAll()
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Try to get all disciplines");
            DbConnection myConnection = null;
            try
            {
                myConnection = SelectAndOpenConnection();

                // No parameters are needed; the whole ordered result goes straight to the DataView
                // mapper, so an empty table yields an empty collection rather than an exception.
                using (DbCommand myCommand = DefineQuery(myConnection, DaDiscipline.SelectAllQuery()))
                {
                    Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectAllQuery");
                    // Executing the query
                    DataView myDataView = ExecuteDataView(myCommand);

                    // Mapping
                    return DaDiscipline.ExecuteMapping(myDataView);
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
                throw new DataAccessException(@"Error while retreiving a list of disciplines", ex);
            }
            finally
            {
                CloseDBConnection(myConnection);
                Selvivik.Log.LogDAFactory.Current.Debug("Ending getting all disciplines");
            }
        }
        #endregion


        #region IDaDiscipline Members

        /// <summary>
        /// Saves the title and description for the specified discipline id
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <param name="title"></param>
        /// <param name="description"></param>
        void IDaDiscipline.SaveDisciplineDescription(SelvivikId disciplineId, string title, string description)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering IDaDiscipline.SaveDisciplineDescription");
            DbConnection myConnection = null;
            try
            {
                myConnection = SelectAndOpenConnection();

                // The update runs on its own command and connection; this object's transaction
                // setting decides whether it commits with other work.
                using (DbCommand myCommand = DefineQuery(myConnection, UpdateDescriptionQuery()))
                {
                    Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectLanguagesQuery");
                    // Filling Parameters
                    myCommand.Parameters.Add(BuildSqlParameter(@"disciplineID", DbType.String, disciplineId.ToString()));
                    // The title goes to resourceID and the description to description_resourceID,
                    // the same columns ExecuteMapping(DataRow) reads back as the discipline's
                    // second and third constructor arguments.
                    myCommand.Parameters.Add(BuildSqlParameter(@"resourceID", DbType.String, title));
                    myCommand.Parameters.Add(BuildSqlParameter(@"description_resourceID", DbType.String, description));

                    // Executing the query
                    int rows = ExecuteNonQuery(myCommand);
                    // Exactly one row must change: an unknown disciplineId gives 0 and fails here,
                    // and the DataAccessException thrown is rethrown unwrapped by the matching
                    // catch below.
                    if (rows != 1)
                    {
                        throw new DataAccessException(@"Unable to update the description for the discipline " + disciplineId.ToString());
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
                throw new DataAccessException(@"Error in IDaDiscipline.SaveDisciplineDescription", ex);
            }
            finally
            {
                CloseDBConnection(myConnection);
                Selvivik.Log.LogDAFactory.Current.Debug("Ending IDaDiscipline.SaveDisciplineDescription");
            }
        }

        /// <summary>
        /// Gets the languages in which the discipline can be shown
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <returns></returns>
        Collection<string> IDaDiscipline.GetLanguagesForDiscipline(SelvivikId disciplineId)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering IDaDiscipline.GetLanguagesForDiscipline");
            DbConnection myConnection = null;
            // Created before the try so rows can be appended to it; a discipline with no language
            // rows returns it empty.
            Collection<string> list = new Collection<string>();
            try
            {
                myConnection = SelectAndOpenConnection();

                using (DbCommand myCommand = DefineQuery(myConnection, SelectLanguagesQuery()))
                {
                    Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectLanguagesQuery");
                    // Filling Parameters
                    myCommand.Parameters.Add(BuildSqlParameter(@"disciplineID", DbType.String, disciplineId.ToString()));
                    
                    // Executing the query
                    DataView myRow = ExecuteDataView(myCommand);
                                        
                    // The guard tests the view, its table and the row collection; an empty result
                    // still passes, so the not-found exception below is raised only when one of
                    // these is null.
                    if (myRow != null && myRow.Table != null && myRow.Table.Rows != null)
                    {
                        foreach (DataRow row in myRow.Table.Rows)
                        {
                            // Each row contributes its languageID as text; the query has no ORDER
                            // BY, so the order is whatever the database returns.
                            list.Add(row["languageID"].ToString());
                        }
                        return list;
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException(@"unable to find any language for discipline " + disciplineId.ToString());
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
                throw new DataAccessException(@"Error in IDaDiscipline.GetLanguagesForDiscipline", ex);
            }
            finally
            {
                CloseDBConnection(myConnection);
                Selvivik.Log.LogDAFactory.Current.Debug("Ending IDaDiscipline.GetLanguagesForDiscipline");
            }
        }

        /// <summary>
        /// Returns the list of disciplines that can be used in the content tree
        /// </summary>
        /// <returns></returns>
        Collection<Discipline> IDaDiscipline.GetDisciplineList()
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Entering IDaDiscipline.GetDisciplineList");
            DbConnection myConnection = null;
            try
            {
                myConnection = SelectAndOpenConnection();

                // Unlike SelectAll, this list is limited to disciplines used by workshop items or
                // sequence collections.
                using (DbCommand myCommand = DefineQuery(myConnection, SelectDisciplinesQuery()))
                {
                    Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectDisciplinesQuery");
                    // Executing the query
                    DataView myRows = ExecuteDataView(myCommand);
                    // As in SelectAll, an empty table passes this guard and maps to an empty
                    // collection.
                    if (myRows != null && myRows.Table != null && myRows.Table.Rows != null)
                    {
                        return ExecuteMapping(myRows);
                    }
                    else
                    {
                        throw new DataAccessRecordNotFoundException(@"Unable to find any disciplines");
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
                throw new DataAccessException(@"Error in IDaDiscipline.GetDisciplineList", ex);
            }
            finally
            {
                CloseDBConnection(myConnection);
                Selvivik.Log.LogDAFactory.Current.Debug("Ending IDaDiscipline.GetDisciplineList");
            }
            
        }
        #endregion


        #region Mapping
        
        /// <summary>
        /// Map a single DataRow to a single discipline object.
        /// </summary>
        /// <param name="dr">the DataRow with the discipline infos</param>
        /// <returns>a discipline object</returns>
        /// <exception cref="DataAccessException">Error while mapping parameters</exception>
        private static Discipline ExecuteMapping(DataRow dr)
        {
            // A null row maps to null instead of throwing; the DataView mapper only passes rows
            // taken from the table.
            if (dr != null)
            {
                Selvivik.Log.LogDAFactory.Current.Debug("Starting DaDiscipline.ExecuteMapping(DataRow)");
                Discipline discipline;
                try
                {
                    // Reads only the ID and the two resource ID columns and leaves Languages for
                    // the DataView mapper to fill; a missing column or a failing SelvivikId
                    // construction is wrapped in DataAccessException below.
                    discipline = new Discipline(new SelvivikId(dr["disciplineID"].ToString()),
                                                dr["resourceID"].ToString(),
                                                dr["description_resourceID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new DataAccessException(@"Error while mapping values between DAL and Business Layer.", ex);
                }
                Selvivik.Log.LogDAFactory.Current.Debug("Ending DaDiscipline.ExecuteMapping(DataRow)");
                return discipline;
            }
            return null;
        }

        /// <summary>
        /// Map a DataView containing some informations about disciplines and theirs Languages to a collection of disciplines.
        /// </summary>
        /// <param name="dv">the DataView containing informations to map</param>
        /// <returns>a collection of disciplines</returns>
        /// <exception cref="DataAccessException">Error while mapping parameters</exception>
        private static Collection<Discipline> ExecuteMapping(DataView dv)
        {
            Selvivik.Log.LogDAFactory.Current.Debug("Starting DaDiscipline.ExecuteMapping(DataView)");
            // Stays empty when the view, table or rows are null, or when the query returned no
            // rows.
            Collection<Discipline> resultSet = new Collection<Discipline>();
             
            try
            {
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // Grouping relies on the ORDER BY of the selects: rows with the same
                    // disciplineID must be consecutive, otherwise one discipline would be added
                    // once for each separate run of its rows.
                    string previousDisciplineID = string.Empty;
                    // Index in resultSet of the discipline currently receiving languages; -1 means
                    // none has been created yet, so the first increment gives 0.
                    int numDiscipline = -1;
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        // Worked example: rows (A,en), (A,fr), (B,en) create A on the first row,
                        // add fr to A on the second and create B on the third, giving two
                        // disciplines with languages [en, fr] and [en].
                        if (previousDisciplineID != row["disciplineID"].ToString())
                        {
                            resultSet.Add(DaDiscipline.ExecuteMapping(row));
                            numDiscipline++;
                            // Each new discipline gets a fresh Languages collection before the
                            // current row's language is added below.
                            resultSet[numDiscipline].Languages = new Collection<string>();
                            previousDisciplineID = row["disciplineID"].ToString();
                        }
                        // Runs for every row, including the one that just created the discipline,
                        // so no language is skipped.
                        resultSet[numDiscipline].Languages.Add(row["languageID"].ToString());
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only DataAccessException is caught here; any other exception from the loop
                // propagates unchanged to the calling method, whose own catch wraps it.
                throw;
            }

            Selvivik.Log.LogDAFactory.Current.Debug("Ending DaDiscipline.ExecuteMapping(DataView)");
            return resultSet;
        }
        #endregion
    }
}
