/*
 * Reads and writes guided-mode sequences in the database. It covers a full sequence with its
 * localized texts and objectives, lighter summary views by ID or by learning path, the next
 * sequence inside a level, a sequence's language, ordered cell and activity lists for export, and
 * duration and item totals for a sequence or a level. Each implemented method opens its own
 * connection, runs one parameterized query taken from a constant, maps the rows, and closes the
 * connection in finally. Course items are located by nested-set bounds on left_side and
 * right_side. Localized texts go through a separate localized-string accessor.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using Selvivik.Log;
    using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
    using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Core.DataType;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using TellMeMore = Selvivik.TellMeMore.BusinessData.Export;
    using System.Globalization;


    /// <summary>
    /// This class allow to manage sequences
    /// </summary>
    internal sealed class DaSequence : DaTool, IDaSequence
    {
        /// <summary>
        /// Passes the reusable transaction to the base class. The RequiresTransaction and
        /// CurrentTransaction members read in LoadById and Add are not declared in this class, so
        /// they come from that base.
        /// </summary>
        public DaSequence( DbTransaction reusableTransaction ) : base ( reusableTransaction )
        {        
        }
        /// <summary>
        /// Builds the accessor with no transaction argument. The transaction branches in LoadById
        /// and Add then follow whatever RequiresTransaction reports.
        /// </summary>
        public DaSequence()
        {
        }

        /// <summary>
        /// Full select used by LoadById. Course item and sequence rows are paired by equal IDs. The
        /// column list holds no sequenceID, so the caller has to supply the ID itself. Author,
        /// creation_date, languageID, tag and mediumID appear only in this select, not in the view
        /// selects.
        /// </summary>
        private const string SELECT = "SELECT c.title_localized_stringID, c.is_localized, s.overview_context_localized_stringID, s.european_levelID, s.languageID, s.author, s.context_localized_stringID, c.tag, s.context_related_functions_localized_stringID, s.creation_date, s.audio_export, s.pda_export, s.mediumID FROM t_course_items c, t_sequences s WHERE s.sequenceID = @seq AND c.itemID = s.sequenceID";

        /// <summary>
        /// Summary select for LoadViewById. Unlike the full select, it returns sequenceID, which
        /// ExecuteMapping(DataRow) reads. It leaves out author, language, dates, the two context
        /// strings, tag and medium.
        /// </summary>
        private const string SELECT_VIEW = "SELECT c.title_localized_stringID, c.is_localized, s.overview_context_localized_stringID, s.european_levelID, s.sequenceID, s.audio_export, s.pda_export FROM t_course_items c, t_sequences s WHERE s.sequenceID = @seq AND c.itemID = s.sequenceID";

        /// <summary>
        /// Course items form a nested set. An item lies inside another when its left_side is
        /// greater and its right_side is smaller. Type 2 items are those joined to t_sequences
        /// here. Ordering by left_side returns them in course order.
        /// </summary>
        private const string SELECT_MULTIPLE_VIEW_BY_LEARNING_PATH = "select t2.title_localized_stringID, t2.is_localized, s.overview_context_localized_stringID, s.european_levelID, s.sequenceID, s.audio_export, s.pda_export from t_course_items t, t_course_items t2, t_sequences S WHERE t.itemID = @learningPathId AND t2.left_side > t.left_side AND t2.right_side < t.right_side AND t2.course_item_typeID = 2 AND t2.itemID = s.sequenceID ORDER BY t2.left_side";

        /// INSERT
        private const string INSERT_SEQUENCE = "INSERT INTO t_sequences(sequenceID, author, creation_date, european_levelID, overview_context_localized_stringID, context_localized_stringID, context_related_functions_localized_stringID, languageID, audio_export, pda_export, mediumID) VALUES (@sequenceID, @author, @creation_date, @european_levelID, @overview_context_localized_stringID, @context_localized_stringID, @context_related_functions_localized_stringID, @languageID, @audio_export, @pda_export, @mediumID)";

        /// <summary>
        /// Reads only the language column of one sequence. GetLanguage returns that column as text
        /// without loading anything else.
        /// </summary>
        private const string SELECT_LANG = "SELECT languageID FROM t_sequences WHERE sequenceID = @seq";

        /// Select the informations about the sequence's cells for exportation
        private const string SELECT_CELLS_SEQUENCE = "select C.cellID, c.activity_typeID FROM t_course_items CELL, t_course_items SEQ, t_cells C WHERE  SEQ.itemID = @sequenceId AND SEQ.left_side < CELL.left_side AND SEQ.right_side > CELL.right_side AND CELL.course_item_typeID = 4 AND CELL.itemID = C.cellID ORDER BY CELL.left_side";

        /// Select the informations about the sequence's activities for exportation
        private const string SELECT_ACTIVITIES_SEQUENCE = "select RA.ref_activityID, RA.activity_typeID FROM t_course_items CELL, (SELECT S.left_side, S.right_side from t_course_items S WHERE itemID = @sequenceId) SEQ, j_cell_activities CA, t_ref_activities RA WHERE CELL.left_side > SEQ.left_side AND CELL.right_side <= SEQ.right_side AND CELL.course_item_typeID = 4 AND CELL.itemID = CA.cellID AND CA.ref_activityID = RA.ref_activityID ORDER BY CELL.left_side, CA.activity_index";

        /// <summary>
        /// Returns the objective values of a sequence whose objective type belongs to the given
        /// resource. The ascending order on indexed_objectiveID keeps all rows of one objective
        /// together, and the grouping loops depend on that.
        /// </summary>
        private const string SELECT_OBJECTIVES_FOR_SEQUENCE = "SELECT indexed_objectiveID, objective_value_localized_stringID FROM j_sequence_objectives WHERE sequenceId = @seqID AND indexed_objectiveID IN (SELECT indexed_objectiveID FROM p_indexed_objectives WHERE objective_typeID IN (SELECT objective_typeID FROM p_objective_types WHERE resourceID = @resID)) ORDER BY indexed_objectiveID ASC";

        /// <summary>
        /// Lists the sequences under the learning paths linked to the level and discipline, in tree
        /// order by left_side. Only the first row is used.
        /// </summary>
        private const string SELECT_NEXT_FIRST_SEQUENCE = "SELECT SEQUENCES.itemID FROM t_sequence_collections SC, j_sequence_collections_levels SCL, t_course_items LPATHS, t_course_items SEQUENCES WHERE SEQUENCES.course_item_typeID = 2 AND SEQUENCES.parent_course_itemID = LPATHS.course_itemID AND LPATHS.itemID = SC.sequence_collectionID AND SC.sequence_collectionID = SCL.sequence_collectionID AND SCL.learning_levelID = @learning_levelID AND SC.disciplineID = @disciplineID ORDER BY SEQUENCES.left_side";

        /// <summary>
        /// Finds the sequences of the level and discipline whose position is at or after the given
        /// sequence. The comparison includes the given sequence itself, so it comes back first. If
        /// the given sequence ID matches no course item, the derived table is empty and no rows are
        /// returned.
        /// </summary>
        private const string SELECT_NEXT_SEQUENCE = "SELECT SEQUENCES.itemID FROM t_sequence_collections SC, j_sequence_collections_levels SCL, t_course_items LPATHS, t_course_items SEQUENCES, (SELECT left_side FROM t_course_items WHERE itemID = @sequenceID) LEVELTARGET WHERE SEQUENCES.course_item_typeID = 2 AND SEQUENCES.parent_course_itemID = LPATHS.course_itemID AND LPATHS.itemID = SC.sequence_collectionID AND SC.sequence_collectionID = SCL.sequence_collectionID AND SCL.learning_levelID = @learning_levelID AND SC.disciplineID = @disciplineID AND SEQUENCES.left_side >= LEVELTARGET.left_side ORDER BY SEQUENCES.left_side";


        /// <summary>
        /// Sums the cell durations and the activity item counts separately. A single join of cells
        /// with their activities would repeat a cell's duration once per activity. For example, a
        /// 10-unit cell with 3 activities would add 30 instead of 10. The subquery QTY sums counts
        /// on its own and is grouped in so it appears once.
        /// </summary>
        private const string SELECT_SEQUENCE_LEARNING_INFO = "SELECT sum(duration) total_duration, QTY.total_count, SEQ.title_localized_stringID localized_stringID FROM t_course_items SEQ, t_course_items CELLS, t_cells C, (SELECT sum(activity_items_count) total_count FROM t_course_items SEQ, t_course_items CELLS, j_cell_activities CA WHERE SEQ.course_item_typeID = 2 AND CELLS.course_item_typeID = 4 AND SEQ.left_side < CELLS.left_side AND SEQ.right_side > CELLS.right_side AND SEQ.itemID = @sequenceID AND CELLS.itemID = CA.cellID) QTY WHERE SEQ.course_item_typeID = 2 AND CELLS.course_item_typeID = 4 AND SEQ.left_side < CELLS.left_side AND SEQ.right_side > CELLS.right_side AND SEQ.itemID = @sequenceID AND CELLS.itemID = C.cellID GROUP BY QTY.total_count, SEQ.title_localized_stringID";

        /// <summary>
        /// Same split as the sequence totals, but over every cell inside the type 1 paths of the
        /// user's learning projects for the discipline and level. The title comes from the level
        /// list flagged default_list = 1.
        /// </summary>
        private const string SELECT_LEVEL_LEARNING_INFO = "SELECT sum(C.duration) total_duration, QTY.total_count, LLL.localized_stringID FROM j_learning_projects_pupils LPP, j_users_actors UA, j_learning_paths_learning_projects LPLP, j_sequence_collections_levels SCL, t_course_items PATHS, t_course_items CELLS, t_cells C, j_learning_levels_lists LLL, p_levels_lists PLL, (SELECT sum(CA.activity_items_count) total_count FROM j_learning_projects_pupils LPP, j_users_actors UA, j_learning_paths_learning_projects LPLP, j_sequence_collections_levels SCL, t_course_items PATHS, t_course_items CELLS, j_cell_activities CA WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = LPLP.learning_project_pupilID AND LPLP.sequence_collectionID = SCL.sequence_collectionID AND SCL.learning_levelID = @learning_levelID AND LPLP.sequence_collectionID = PATHS.itemID AND PATHS.course_item_typeID = 1 AND PATHS.left_side < CELLS.left_side AND PATHS.right_side > CELLS.right_side AND CELLS.course_item_typeID = 4 AND CELLS.itemID = CA.cellID) QTY WHERE UA.userID = @userID AND UA.user_actorID = LPP.user_actorID AND LPP.disciplineID = @disciplineID AND LPP.learning_project_pupilID = LPLP.learning_project_pupilID AND LPLP.sequence_collectionID = SCL.sequence_collectionID AND SCL.learning_levelID = @learning_levelID AND LPLP.sequence_collectionID = PATHS.itemID AND PATHS.course_item_typeID = 1 AND PATHS.left_side < CELLS.left_side AND PATHS.right_side > CELLS.right_side AND CELLS.course_item_typeID = 4 AND CELLS.itemID = C.cellID AND SCL.learning_levelID = LLL.learning_levelID AND LLL.level_listID = PLL.level_listID AND PLL.default_list = 1 GROUP BY QTY.total_count, LLL.localized_stringID";

        /// <summary>
        /// Returns the level totals query unchanged. The other query helpers below also just hand
        /// back a constant, except for the next-sequence builder, which edits the text per database
        /// type.
        /// </summary>
        private static string SelectLevelLearningInfoQuery()
        {
            return SELECT_LEVEL_LEARNING_INFO;
        }

        private static string SelectSequenceLearningInfoQuery()
        {
            return SELECT_SEQUENCE_LEARNING_INFO;
        }

        /// <summary>
        /// Builds the query for GetNextSequenceInLevel. With a current sequence, the query uses
        /// "left_side &gt;=", so row 0 is the current sequence itself and row 1 is the next one.
        /// That is why two rows are fetched. With no current sequence, only the first row of the
        /// level is needed.
        /// </summary>
        private static string SelectNextSequenceInLevelQuery(bool sequenceEmpty)
        {
            // Defaults to the form used when a current sequence is given: the >= query, limited to
            // two rows.
            string selectQuery = SELECT_NEXT_SEQUENCE;
            string selectTop = "2";
            // An empty current sequence switches the text and the limit together. The
            // first-sequence query has no @sequenceID placeholder, and one row is enough for it.
            if (sequenceEmpty)
            {
                selectQuery = SELECT_NEXT_FIRST_SEQUENCE;
                selectTop = "1";
            }
            // Each database type gets its own row limit. MySQL takes a trailing LIMIT clause. The
            // others have the select head rewritten into a TOP clause.
            if (DatabaseType == SelvivikDatabaseType.MySql)
            {
                // The clause is appended after ORDER BY, so the limit applies to the sorted rows.
                // With a current sequence, the text ends with "ORDER BY SEQUENCES.left_side LIMIT
                // 2".
                selectQuery += " LIMIT " + selectTop;
            }
            else if (DatabaseType == SelvivikDatabaseType.SqlCE)
            {
                // SQL Server does not know the LIMIT option ...
                selectQuery = selectQuery.Replace("SELECT SEQUENCES.itemID", "SELECT TOP (" + selectTop + ") SEQUENCES.itemID");
            }
            else
            {
                // Without the parentheses the limit is spliced in as plain "TOP 2" or "TOP 1".
                selectQuery = selectQuery.Replace("SELECT SEQUENCES.itemID", "SELECT TOP " + selectTop + " SEQUENCES.itemID");
            }
            return selectQuery;
        }

        /// <summary>
        /// The learning-path query returns the same columns as SELECT_VIEW, including sequenceID.
        /// That lets both view loaders share the ExecuteMapping overloads.
        /// </summary>
        private static string SelectViewsByLearningPath()
        {
            return SELECT_MULTIPLE_VIEW_BY_LEARNING_PATH;
        }

        private static string SelectQuery()
        {
            return SELECT;
        }

        private static string SelectViewQuery()
        {
            return SELECT_VIEW;
        }

        private static string SelectLanguageQuery()
        {
            return SELECT_LANG;
        }


        private static string InsertSequenceQuery()
        {
            return INSERT_SEQUENCE;
        }

        private static string SelectObjectivesForSequence()
        {
            return SELECT_OBJECTIVES_FOR_SEQUENCE;
        }

        /// <summary>
        /// The cell and activity export queries are read by column position, not by name. Their
        /// select lists must keep the ID first and the activity type second.
        /// </summary>
        private static string SelectCellsSequenceQuery()
        {
            return SELECT_CELLS_SEQUENCE;
        }

        private static string SelectActivitiesSequenceQuery()
        {
            return SELECT_ACTIVITIES_SEQUENCE;
        }

        /// <summary>
        /// Load one sequence by Id in database
        /// </summary>
        /// <param name="sequenceId">Id of the sequence</param>
        /// <returns>Return the database sequence</returns>
        Sequence IDaDataReader<Sequence>.LoadById(SelvivikId sequenceId)
        {
            // The connection is opened in the try block and closed in finally, so it is released
            // on every exit path. Data access exceptions are rethrown unchanged, and any other
            // exception is wrapped in a DataAccessException.
            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.LoadById");

                // Opened before any command is built. If opening throws, dbConn stays null, and
                // finally still passes it to CloseDBConnection.
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Select db execution");
                    // A null row means no sequence has this ID. It leads to the not-found
                    // exception in the else branch.
                    DataRow dr = ExecuteDataRow(dbCmd);
                    if (dr != null)
                    {
                        Sequence sequenceTmp = new Sequence();
                        // Set from the argument because the full select returns no sequenceID. It
                        // must be set before the objective loaders run further down, since each of
                        // them binds seq.Id as its query parameter.
                        sequenceTmp.Id = sequenceId;
                        // Enum.Parse throws on a level ID with no matching EuropeanLevel member.
                        // That exception reaches the generic catch and is wrapped.
                        sequenceTmp.Information.EuropeanLevel = (EuropeanLevel)Enum.Parse(typeof(EuropeanLevel), dr["european_levelID"].ToString());
                        // is_localized is stored but does not limit which languages are read.
                        // Every FillInLocalizedString call in this method passes no language list,
                        // so each string comes back in all its stored languages.
                        sequenceTmp.Information.IsLocalized = TrueOrFalse(dr["is_localized"].ToString());
                        IDaLocalizedString daLocalizedString;
                        // Under a transaction, the localized strings are read through the same
                        // transaction, so strings written earlier in it are visible.
                        if (RequiresTransaction)
                            daLocalizedString = DaLocalizedStringFactory.CreateFactory(CurrentTransaction);
                        else
                            daLocalizedString = DaLocalizedStringFactory.CreateFactory();
                        // Each localized field is filled in place on the new sequence's own
                        // dictionaries. The row holds only the string IDs, and each ID is resolved
                        // by a separate call to the accessor.
                        daLocalizedString.FillInLocalizedString(sequenceTmp.Information.Title, new SelvivikId(dr["title_localized_stringID"].ToString()));
                        sequenceTmp.Information.Language = dr["languageID"].ToString();
                        sequenceTmp.Information.Author = dr["author"].ToString();
                        sequenceTmp.Information.CreationDate = TransformToValidDateFormat(dr["creation_date"]);
                        daLocalizedString.FillInLocalizedString(sequenceTmp.Information.OverviewContext, new SelvivikId(dr["overview_context_localized_stringID"].ToString()));
                        daLocalizedString.FillInLocalizedString(sequenceTmp.Objective.Context, new SelvivikId(dr["context_localized_stringID"].ToString()));
                        daLocalizedString.FillInLocalizedString(sequenceTmp.Objective.ContextRelatedFunctions, new SelvivikId(dr["context_related_functions_localized_stringID"].ToString()));
                        sequenceTmp.Information.AudioExport = TrueOrFalse(dr["audio_export"].ToString());
                        sequenceTmp.Information.PdaExport = TrueOrFalse(dr["pda_export"].ToString());
                        // The illustration is optional. An empty mediumID leaves
                        // SequenceIllustration unset.
                        if (!string.IsNullOrEmpty(dr["mediumID"].ToString()))
                            sequenceTmp.Information.SequenceIllustration = new Medium { MediumType = MediumType.Image, Reference = dr["mediumID"].ToString() };
                        // The tag column is turned into a number by GetIntValue, and IntToEnum
                        // then turns that number into a SequenceTags value.
                        sequenceTmp.Information.Tags = IntToEnum<Selvivik.TellMeMore.Types.SequenceTags>(GetIntValue(dr["tag"].ToString()));

                        // Each of these opens its own connection and throws when its query returns
                        // no rows. A sequence that lacks grammar points, indexed objectives or
                        // skills therefore fails to load as a whole.
                        GetObjectiveGrammarPoints(sequenceTmp);
                        GetIndexedObjectives(sequenceTmp);
                        GetSkills(sequenceTmp);

                        return sequenceTmp;
                    }
                    else
                        throw new DataAccessRecordNotFoundException("Cannot find the given sequence: " + sequenceId);
                }                
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Specific data access exceptions, including the not-found case raised above, pass
                // through unchanged. They are not wrapped again by the general handler.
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
                // Anything else is wrapped with the original as inner exception. That includes
                // enum parsing failures from the level column.
                throw new DataAccessException("Error in DaSequence.LoadById", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.LoadById");
                // Runs on success and on failure alike, after the return value has been computed.
                // The debug log therefore always records the method's end.
                CloseDBConnection(dbConn);
            }
        }

        /// <summary> Not implemented. </summary>
        Collection<Sequence> IDaDataReader<Sequence>.SelectAll()
        {
            // Always throws a DataAccessException, so no list of all sequences can be read through
            // this class.
            throw new DataAccessException("Method not implemented");
        }
        
        /// <summary>
        /// Inserts the sequence's localized texts first, then the t_sequences row that stores their
        /// new IDs. Every failure reaches the caller as a DataAccessException, after the connection
        /// has been closed.
        /// </summary>
        void IDaDataAccess<Sequence>.Add(Sequence sequence)
        {
            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.Add");

                // Only the INSERT command below runs on this connection. The localized texts go
                // through their own accessor.
                dbConn = SelectAndOpenConnection();

                IDaLocalizedString dal;
                // When a transaction is required, the localized-string accessor is given the
                // current transaction, so the texts are written through it as well.
                if (RequiresTransaction)
                    dal = new DaLocalizedString(CurrentTransaction);
                else
                    dal = new DaLocalizedString();

                // Localized texts are inserted before the sequence row so that their new IDs can
                // be stored in it. An empty or null dictionary inserts nothing and stores a null
                // ID.
                SelvivikId id1 = null;
                SelvivikId id2 = null;
                if (sequence.Information.OverviewContext != null && sequence.Information.OverviewContext.Count > 0)
                    id1 = dal.AddLocalizedText(sequence.Information.OverviewContext);
                if (sequence.Objective != null && sequence.Objective.Context != null && sequence.Objective.Context.Count > 0)
                    id2 = dal.AddLocalizedText(sequence.Objective.Context);

                SelvivikId id3 = null;
                if (sequence.Objective != null && sequence.Objective.ContextRelatedFunctions != null && sequence.Objective.ContextRelatedFunctions.Count > 0)
                    id3 = dal.AddLocalizedText(sequence.Objective.ContextRelatedFunctions);

                dal = null;
                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, InsertSequenceQuery()))
                {
                    // The sequence ID comes from the caller. No ID is generated here.
                    dbCmd.Parameters.Add(BuildSqlParameter("sequenceID", DbType.String, sequence.Id.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("author", DbType.String, sequence.Information.Author));
                    dbCmd.Parameters.Add(BuildSqlParameter("creation_date", DbType.DateTime, sequence.Information.CreationDate));
                    // The level is stored as the enum member's name text. LoadById turns that text
                    // back into a value with Enum.Parse.
                    dbCmd.Parameters.Add(BuildSqlParameter("european_levelID", DbType.String, sequence.Information.EuropeanLevel.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("overview_context_localized_stringID", DbType.String, id1 != null ? id1.ToString() : null));
                    dbCmd.Parameters.Add(BuildSqlParameter("context_localized_stringID", DbType.String, id2 != null ? id2.ToString() : null));
                    dbCmd.Parameters.Add(BuildSqlParameter("context_related_functions_localized_stringID", DbType.String, id3 != null ? id3.ToString() : null));
                    dbCmd.Parameters.Add(BuildSqlParameter("languageID", DbType.String, sequence.Information.Language));
                    // Both export flags are bound as 16-bit integers. LoadById and ExecuteMapping
                    // read them back through TrueOrFalse.
                    dbCmd.Parameters.Add(BuildSqlParameter("audio_export", DbType.Int16, sequence.Information.AudioExport));
                    dbCmd.Parameters.Add(BuildSqlParameter("pda_export", DbType.Int16, sequence.Information.PdaExport));
                    // A missing illustration or an empty reference stores a null mediumID.
                    // LoadById reads an empty mediumID back as no illustration.
                    if (sequence.Information.SequenceIllustration != null && !string.IsNullOrEmpty(sequence.Information.SequenceIllustration.Reference))
                        dbCmd.Parameters.Add(BuildSqlParameter("mediumID", DbType.String, sequence.Information.SequenceIllustration.Reference));
                    else
                        dbCmd.Parameters.Add(BuildSqlParameter("mediumID", DbType.String, null));

                    // Execute The query
                    if (ExecuteNonQuery(dbCmd) != 1)
                        throw new DataAccessException("Unable to add a new Sequence. Query not executed.");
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
                throw new DataAccessException("Unexpected error in DaSequence.Add", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.Add");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Batch insert is not supported. This overload always throws a DataAccessException.
        /// </summary>
        void IDaDataAccess<Sequence>.Add(Collection<Sequence> sequences)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary> Not implemented. </summary>
        void IDaDataAccess<Sequence>.Change(Sequence sequence)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary> Not implemented. </summary>
        void IDaDataAccess<Sequence>.Delete(SelvivikId sequenceId)
        {
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Loads the summary view of every sequence nested inside the learning path, in course
        /// order. requiredLanguages is passed through to each row's mapping. A null list skips
        /// titles and overviews altogether, and a path with no sequences returns an empty
        /// collection.
        /// </summary>
        Collection<SequenceInformationView> IDaSequence.LoadViewsByLearningPath(SelvivikId learningPathId, Collection<string> requiredLanguages)
        {
            Collection<SequenceInformationView> lpTmp = null;
            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.LoadViewsByLearningPath");

                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectViewsByLearningPath()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("learningPathId", DbType.String, learningPathId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Select db execution");
                    DataView dv = ExecuteDataView(dbCmd);
                    // ExecuteMapping returns null only for a missing view. A learning path with no
                    // sequences yields an empty collection, not the not-found exception.
                    lpTmp = ExecuteMapping(dv, requiredLanguages);
                    if (lpTmp != null)
                        return lpTmp;
                    else
                        throw new DataAccessRecordNotFoundException("Can not load the information for Learning path " + learningPathId);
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
                // Unlike the other wrappers in this class, the message includes the learning path
                // ID.
                throw new DataAccessException("Error in DaSequence.LoadViewsByLearningPath for learning path " + learningPathId, ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.LoadViewsByLearningPath");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Loads the summary view of one sequence, under the same language rules as the
        /// learning-path overload. A missing ID raises DataAccessRecordNotFoundException instead of
        /// returning null.
        /// </summary>
        SequenceInformationView IDaSequence.LoadViewById(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
            SequenceInformationView lpTmp = null;
            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.LoadById");

                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectViewQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(dbCmd);
                    // A missing row maps to null, which is reported as not found.
                    lpTmp = ExecuteMapping(dr, requiredLanguages);
                    if (lpTmp != null)
                        return lpTmp;
                    else
                        throw new DataAccessRecordNotFoundException("Can not find the given sequence: " + sequenceId);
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
                throw new DataAccessException("Error in DaSequence.LoadViewById", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.LoadViewById");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Returns the ID of the sequence that follows sequenceId in the level and discipline, or
        /// of the first sequence when sequenceId's text is empty. Example: with sequences A, B, C
        /// in left_side order and sequenceId B, the query gives rows B and C, and row 1 (C) is
        /// returned. With sequenceId C only one row comes back, so the empty ID is returned. With
        /// an empty sequenceId the first row, A, is returned.
        /// </summary>
        SelvivikId IDaSequence.GetNextSequenceInLevel(SelvivikId levelId, SelvivikId sequenceId, SelvivikId disciplineId)
        {
            // Stays empty when the given sequence is the last one in the level.
            SelvivikId id = new SelvivikId(string.Empty);
            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.GetNextSequenceInLevel");

                dbConn = SelectAndOpenConnection();

                // The two-row >= query is built first and replaced only for an empty ID. A
                // non-empty ID therefore always uses the >= form.
                string testQuery = SelectNextSequenceInLevelQuery(false);
                // An ID whose text is empty means "start of level". In that case the sequenceID
                // parameter is left out, because the first-sequence query does not use it.
                if (string.IsNullOrEmpty(sequenceId.ToString()))
                    testQuery = SelectNextSequenceInLevelQuery(true);

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, testQuery))
                {
                    // Both query forms use @learning_levelID and @disciplineID, so these two
                    // parameters are bound in every case.
                    dbCmd.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    // This condition is the same one that chose the >= query, so the parameters
                    // always match the placeholders in the chosen text.
                    if (!string.IsNullOrEmpty(sequenceId.ToString()))
                        dbCmd.Parameters.Add(BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));
                    // Execute The query
                    DataView res = ExecuteDataView(dbCmd);
                    // No rows means the level and discipline have no sequences, or the given
                    // sequence ID does not resolve to a course item.
                    if (IsDataViewEmpty(res))
                        throw new DataAccessException("The sequence provided is not linked to this level (" + levelId + ") and discipline (" + disciplineId + ").");

                    // If sequenceId is null or empty, the first result is the correct one.
                    if (string.IsNullOrEmpty(sequenceId.ToString()))
                        id = new SelvivikId(res.Table.Rows[0]["itemID"].ToString());
                    else
                    {
                        // This avoid the case where the binded sequence is the only one in the level
                        if (res.Table.Rows.Count > 1)
                            id = new SelvivikId(res.Table.Rows[1]["itemID"].ToString());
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in DaSequence.GetNextSequenceInLevel", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.GetNextSequenceInLevel");
                CloseDBConnection(dbConn);
            }
            // Reached only when no exception was thrown. An empty ID here means the given sequence
            // has no successor in the level.
            return id;
        }

        /// <summary>
        /// Maps one row of either view query to a SequenceInformationView, or returns null for a
        /// null row. The row must contain sequenceID, european_levelID, is_localized, audio_export,
        /// pda_export and both localized string ID columns.
        /// </summary>
        private SequenceInformationView ExecuteMapping(DataRow dr, Collection<string> requiredLanguages)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            SequenceInformationView sequence = new SequenceInformationView();

            if (dr != null)
            {
                try
                {
                    // Read sequence Values
                    sequence.SequenceId = new SelvivikId(dr["sequenceID"].ToString());
                    sequence.EuropeanLevel = StringToEnum<EuropeanLevel>(dr["european_levelID"].ToString(), true);
                    sequence.IsLocalized = TrueOrFalse(dr["is_localized"].ToString());

                    // A null language list skips all localized-string reads, leaving Title and
                    // OverviewContext unfilled.
                    if (requiredLanguages != null)    // Otherwise, we do not want to retrieve localized string data.
                    {
                        IDaLocalizedString daLocalizedString = DaLocalizedStringFactory.CreateFactory();
                        // Localized sequences load only the required languages. Others load every
                        // language the string has.
                        if (sequence.IsLocalized)
                        {
                            // Empty string IDs are skipped. A missing title or overview leaves
                            // that dictionary empty instead of requesting a string with an empty
                            // ID.
                            if (!string.IsNullOrEmpty(dr["title_localized_stringID"].ToString()))
                                daLocalizedString.FillInLocalizedString(sequence.Title, new SelvivikId(dr["title_localized_stringID"].ToString()), requiredLanguages);
                            if (!string.IsNullOrEmpty(dr["overview_context_localized_stringID"].ToString()))
                                daLocalizedString.FillInLocalizedString(sequence.OverviewContext, new SelvivikId(dr["overview_context_localized_stringID"].ToString()), requiredLanguages);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(dr["title_localized_stringID"].ToString()))
                                daLocalizedString.FillInLocalizedString(sequence.Title, new SelvivikId(dr["title_localized_stringID"].ToString()));
                            if (!string.IsNullOrEmpty(dr["overview_context_localized_stringID"].ToString()))
                                daLocalizedString.FillInLocalizedString(sequence.OverviewContext, new SelvivikId(dr["overview_context_localized_stringID"].ToString()));
                        }
                    }

                    sequence.AudioExport = TrueOrFalse(dr["audio_export"].ToString());
                    sequence.PdaExport = TrueOrFalse(dr["pda_export"].ToString());
                }
                catch (Exception ex)
                {
                    // The catch is general, so a DataAccessException raised by the
                    // localized-string accessor is also wrapped once more here.
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }
                return sequence;
            }
            return null;
        }

        /// <summary>
        /// Maps the rows of a view in table order. The null check on each mapped row never drops
        /// anything, because a row taken from the table is never null and so never maps to null.
        /// </summary>
        private Collection<SequenceInformationView> ExecuteMapping(DataView dv, Collection<string> requiredLanguages)
        {
            Collection<SequenceInformationView> sequences = new Collection<SequenceInformationView>();
            SequenceInformationView sequenceTmp = null;
            // A null view returns null. A view with no rows returns an empty collection.
            if (dv != null && dv.Table != null && dv.Table.Rows != null)
            {
                try
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // A failure on any row aborts the whole collection. That row's error is
                        // already a DataAccessException and is wrapped again by the outer catch.
                        sequenceTmp = ExecuteMapping(dr, requiredLanguages);
                        if (sequenceTmp != null)
                            sequences.Add(sequenceTmp);
                    }
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer from a DataView.", ex);
                }
                return sequences;
            }
            return null;
        }


        /// <summary>
        /// Returns the language code of one sequence. Unlike LoadById, a missing row raises a plain
        /// DataAccessException, not DataAccessRecordNotFoundException.
        /// </summary>
        string IDaSequence.GetLanguage(SelvivikId sequenceId)
        {
            string l = null;

            DbConnection dbConn = null;
            try
            {
                LogDAFactory.Current.Debug("Starting of DaSequence.GetLanguage");

                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectLanguageQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seq", DbType.String, sequenceId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Select db execution");
                    DataRow dr = ExecuteDataRow(dbCmd);
                    if (dr != null)
                        l = dr["languageID"].ToString();
                    else
                        throw new DataAccessException("Can not find given sequence ID " + sequenceId);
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
                throw new DataAccessException("Error in DaSequence.GetLanguage", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of DaSequence.GetLanguage");
                CloseDBConnection(dbConn);
            }
            return l;
        }

        /// <summary>
        /// Get all the informations about the sequence's cells for exportation
        /// </summary>
        /// <param name="sequenceId">The sequence Id</param>
        /// <returns>A list of ActivityInformation</returns>
        Collection<TellMeMore.ActivityInformation> IDaSequence.GetSequenceCellsForExportation(SelvivikId sequenceId)
        {
            // Lists the cells nested strictly inside the sequence, ordered by left_side, as pairs
            // of ID and activity type.
            LogDAFactory.Current.Debug("Entering IDaSequence.GetSequenceCellsForExportation");
            DbConnection dbConn = null;
            Collection<TellMeMore.ActivityInformation> cellInformationCollection = null;
            TellMeMore.ActivityInformation cellInformation;
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectCellsSequenceQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("sequenceId", DbType.String, sequenceId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Execution GetSequenceCellsForExportation ");
                    DataView dvCellSequence = ExecuteDataView(dbCmd);
                    // No rows gives null instead of an empty collection. Cells of type Nop are
                    // dropped, so a non-null result can still be empty.
                    if (!IsDataViewEmpty(dvCellSequence))
                    {
                        cellInformationCollection = new Collection<TellMeMore.ActivityInformation>();
                        foreach (DataRow dr in dvCellSequence.Table.Rows)
                        {
                            // Column 0 is cellID and column 1 is activity_typeID. The type text is
                            // parsed into an ActivityType with the second argument set to true.
                            cellInformation = new TellMeMore.ActivityInformation(new SelvivikId(dr.ItemArray[0].ToString()), StringToEnum<ActivityType>(dr.ItemArray[1].ToString(), true));
                            if (cellInformation.Type != ActivityType.Nop)
                                cellInformationCollection.Add(cellInformation);
                        }
                    }
                    else
                        return null;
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
                throw new DataAccessException("Error in IDaSequence.GetSequenceCellsForExportation", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceCellsForExportation");
                CloseDBConnection(dbConn);
            }
            return cellInformationCollection;
        }

        /// <summary>
        /// Get all the informations about the sequence's activities for exportation
        /// </summary>
        /// <param name="sequenceId">The sequence Id</param>
        /// <returns>A list of ActivityInformation</returns>
        Collection<TellMeMore.ActivityInformation> IDaSequence.GetSequenceActivitiesForExportation(SelvivikId sequenceId)
        {
            // Lists the referenced activities of the sequence's cells, ordered first by the cell's
            // left_side and then by activity_index within each cell. Example: if cell X comes
            // before cell Y and X holds activities at indexes 0 and 1, the result is X0, X1, then
            // Y's activities.
            LogDAFactory.Current.Debug("Entering IDaSequence.GetSequenceActivitiesForExportation");
            DbConnection dbConn = null;
            Collection<TellMeMore.ActivityInformation> activityInformationCollection = null;
            TellMeMore.ActivityInformation activityInformation;
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectActivitiesSequenceQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("sequenceId", DbType.String, sequenceId.ToString()));

                    // Execute The query
                    LogDAFactory.Current.Debug("Execution GetSequenceActivitiesForExportation ");
                    DataView dvCellSequence = ExecuteDataView(dbCmd);
                    // Same rules as for cells: null when no rows, and Nop activities are skipped.
                    if (!IsDataViewEmpty(dvCellSequence))
                    {
                        activityInformationCollection = new Collection<TellMeMore.ActivityInformation>();
                        foreach (DataRow dr in dvCellSequence.Table.Rows)
                        {
                            // Column 0 is ref_activityID and column 1 is activity_typeID, both
                            // read by position.
                            activityInformation = new TellMeMore.ActivityInformation(new SelvivikId(dr.ItemArray[0].ToString()), StringToEnum<ActivityType>(dr.ItemArray[1].ToString(), true));
                            if (activityInformation.Type != ActivityType.Nop)
                                activityInformationCollection.Add(activityInformation);
                        }
                    }
                    else
                        return null;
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
                throw new DataAccessException("Error in IDaSequence.GetSequenceActivitiesForExportation", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceActivitiesForExportation");
                CloseDBConnection(dbConn);
            }
            return activityInformationCollection;
        }

        /// <summary>
        /// Returns duration and item totals, plus a title in languageId, over all cells inside the
        /// user's type 1 paths for the discipline and level. A fresh LearningItemView is returned
        /// even when the query finds nothing.
        /// </summary>
        LearningItemView IDaSequence.GetLevelLearningItem(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, string languageId)
        {
            LogDAFactory.Current.Debug("Entering IDaSequence.GetLevelLearningItem");
            DbConnection dbConn = null;
            LearningItemView learningItem = new LearningItemView();
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectLevelLearningInfoQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));

                    DataRow dr = ExecuteDataRow(dbCmd);
                    // With no row, the view keeps its default duration, count and title.
                    if (dr != null)
                    {
                        learningItem.Duration = GetIntValue(dr["total_duration"].ToString());
                        learningItem.NumberOfItems = GetIntValue(dr["total_count"].ToString());

                        LocalizedTextDictionary oneString = new LocalizedTextDictionary();
                        Collection<string> languages = new Collection<string>();
                        languages.Add(languageId);
                        // The one-item language list asks the accessor for languageId alone. The
                        // localized string is the level list title picked by the query.
                        DaLocalizedStringFactory.CreateFactory().FillInLocalizedString(oneString, new SelvivikId(dr["localized_stringID"].ToString()), languages);
                        // The title is taken only when the requested language came back. Indexing
                        // by languageId assumes the dictionary holds that key whenever it is
                        // non-empty.
                        if (oneString.Count > 0)
                            learningItem.Title = oneString[languageId];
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaSequence.GetLevelLearningItem", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetLevelLearningItem");
                CloseDBConnection(dbConn);
            }
            // Returned outside the try block. The caller always receives an object unless an
            // exception escaped.
            return learningItem;
        }

        /// <summary>
        /// Returns duration and item totals, plus a title, for one sequence. If the sequence has no
        /// type 4 cells, the join is empty, grouping it yields no groups, and the default view
        /// comes back.
        /// </summary>
        LearningItemView IDaSequence.GetSequenceLearningItem(SelvivikId sequenceId, string languageId)
        {
            LogDAFactory.Current.Debug("Entering IDaSequence.GetSequenceLearningItem");
            DbConnection dbConn = null;
            LearningItemView learningItem = new LearningItemView();
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectSequenceLearningInfoQuery()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));

                    DataRow dr = ExecuteDataRow(dbCmd);
                    if (dr != null)
                    {
                        learningItem.Duration = GetIntValue(dr["total_duration"].ToString());
                        learningItem.NumberOfItems = GetIntValue(dr["total_count"].ToString());

                        LocalizedTextDictionary oneString = new LocalizedTextDictionary();
                        Collection<string> languages = new Collection<string>();
                        languages.Add(languageId);
                        // The string ID is the sequence's own title_localized_stringID, which the
                        // query renames to localized_stringID.
                        DaLocalizedStringFactory.CreateFactory().FillInLocalizedString(oneString, new SelvivikId(dr["localized_stringID"].ToString()), languages);
                        if (oneString.Count > 0)
                            learningItem.Title = oneString[languageId];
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
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaSequence.GetSequenceLearningItem", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceLearningItem");
                CloseDBConnection(dbConn);
            }
            return learningItem;
        }
        
        /// <summary>
        /// Fills seq.Objective.GrammarPoints from objectives whose type belongs to
        /// STR_GRAMMAR_POINTS. Example: rows (3, a), (3, b), (5, c) give the key parsed from 3 with
        /// [a, b] and the key parsed from 5 with [c], each key being a GrammarPointCategory.
        /// </summary>
        private void GetObjectiveGrammarPoints(Sequence seq)
        {
            LogDAFactory.Current.Debug("Entering IDaLearningProject.GetSequenceObjectiveGrammarPoints");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectObjectivesForSequence()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seqID", DbType.String, seq.Id.ToString()));
                    // The resource ID decides which objective types count, through the nested IN
                    // subqueries on p_objective_types and p_indexed_objectives.
                    dbCmd.Parameters.Add(BuildSqlParameter("resID", DbType.String, "STR_GRAMMAR_POINTS"));

                    // Execute The query
                    LogDAFactory.Current.Debug("Executing Select GrammarPointsForSequence Query");
                    DataView dv = ExecuteDataView(dbCmd);
                    if (dv != null && dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count > 0)
                    {
                        Collection<SelvivikId> indexedObj = new Collection<SelvivikId>();
                        // Rows of one objective are contiguous because of the query's ordering, so
                        // a new list starts whenever the ID changes. The -1 start value forces a
                        // new group on the first row. The dictionary Add throws if a key is added
                        // twice.
                        int currentId = -1;
                        int parseValue;
                        GrammarPointCategory key;

                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            // A non-numeric objective ID throws here, and the generic catch wraps
                            // it.
                            parseValue = int.Parse(dr["indexed_objectiveID"].ToString(), CultureInfo.InvariantCulture);

                            if (currentId != parseValue)
                            {
                                currentId = parseValue;
                                indexedObj = new Collection<SelvivikId>();
                                // The key is the objective ID parsed as a GrammarPointCategory,
                                // case-insensitively.
                                key = StringToEnum<GrammarPointCategory>(dr["indexed_objectiveID"].ToString(), true);
                                // The new list is stored in the dictionary before it is filled.
                                // Later rows with the same ID append to this same instance through
                                // indexedObj.
                                seq.Objective.GrammarPoints.Add(key, indexedObj);
                            }

                            indexedObj.Add(new SelvivikId(dr["objective_value_localized_stringID"].ToString()));
                        }
                    }
                    else
                        throw new DataAccessException("Unable to add grammar points");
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
                throw new DataAccessException ("Unexpected error in IDaSequence.GetSequenceObjectiveGrammarPoints.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaSequence.GetSequenceObjectiveGrammarPoints");
                CloseDBConnection(dbConn);
            }
        }
        
        /// <summary>
        /// Fills seq.Objective.IndexedObjectives in the same way, from objectives whose type
        /// belongs to STR_INDEXED_CATEGORY, keyed by an IndexedCategory parsed from the objective
        /// ID.
        /// </summary>
        private void GetIndexedObjectives(Sequence seq)
        {
            LogDAFactory.Current.Debug("Entering DaSequence.GetIndexedObjectives");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectObjectivesForSequence()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seqID", DbType.String, seq.Id.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("resID", DbType.String, "STR_INDEXED_CATEGORY"));

                    // Execute The query
                    LogDAFactory.Current.Debug("Executing Select SelectIndexedObjectivesForSequence Query");
                    DataView dv = ExecuteDataView(dbCmd);
                    if (dv != null && dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count > 0)
                    {
                        // Same grouping as for grammar points, keyed by IndexedCategory.
                        Collection<SelvivikId> indexedObj = new Collection<SelvivikId>();
                        int currentId = -1;
                        int parseValue;
                        IndexedCategory key;

                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            parseValue = int.Parse(dr["indexed_objectiveID"].ToString(), CultureInfo.InvariantCulture);
                            
                            if (currentId != parseValue)
                            {
                                currentId = parseValue;
                                indexedObj = new Collection<SelvivikId>();                               
                                // The key is parsed from the ID's text, while the grouping test
                                // above compares its integer value.
                                key = StringToEnum<IndexedCategory>(dr["indexed_objectiveID"].ToString(), true);                                
                                seq.Objective.IndexedObjectives.Add(key, indexedObj);    
                            }

                            indexedObj.Add(new SelvivikId(dr["objective_value_localized_stringID"].ToString()));                            
                        }
                    }
                    else
                        throw new DataAccessException("Unable to add indexed objectives");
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
                throw new DataAccessException ("Unexpected error in DaSequence.GetIndexedObjectives.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending DaSequence.GetIndexedObjectives");
                CloseDBConnection(dbConn);
            }
        }

        /// <summary>
        /// Fills seq.Objective.Skills with one Skills value per returned row, parsed from the
        /// objective ID. It binds the same resource ID as GetIndexedObjectives, so it reads the
        /// rows that method grouped, this time as a flat list. An empty result throws, which fails
        /// LoadById.
        /// </summary>
        private void GetSkills(Sequence seq)
        {
            LogDAFactory.Current.Debug("Entering DaSequence.GetSkills");
            DbConnection dbConn = null;
            try
            {
                dbConn = SelectAndOpenConnection();

                // Create the Query
                using (DbCommand dbCmd = DefineQuery(dbConn, SelectObjectivesForSequence()))
                {
                    dbCmd.Parameters.Add(BuildSqlParameter("seqID", DbType.String, seq.Id.ToString()));
                    dbCmd.Parameters.Add(BuildSqlParameter("resID", DbType.String, "STR_INDEXED_CATEGORY"));

                    // Execute The query
                    LogDAFactory.Current.Debug("Executing Select SelectIndexedObjectivesForSequence Query");
                    DataView dv = ExecuteDataView(dbCmd);
                    if (dv != null && dv.Table != null && dv.Table.Rows != null && dv.Table.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dv.Table.Rows)
                        {
                            // Each row adds one skill. Repeated IDs add repeated entries.
                            seq.Objective.Skills.Add(StringToEnum<Skills>(dr["indexed_objectiveID"].ToString(), true));
                        }
                    }
                    else
                        throw new DataAccessException("Unable to add indexed objectives");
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
                throw new DataAccessException("Unexpected error in IDaLearningProject.GetSequenceObjectiveIndexedObjectives.", ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaLearningProject.GetSequenceObjectiveIndexedObjectives");
                CloseDBConnection(dbConn);
            }
        }
    }
}
