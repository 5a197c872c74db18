/*
 * Reads and writes a pupil's progress on course sequences in guided navigation mode, using
 * parameterized SQL run through the helpers inherited from DaTool. Each IDaSequence method opens
 * its own connection, builds a command from one of the SQL constants, binds user, discipline,
 * sequence or level ids as strings, executes it and maps the result into tracking objects, closing
 * the connection in a finally block. Per-sequence progress rows in t_tracking_sequences are
 * created lazily: GetSequenceTracking falls back to AddSequenceTracking when the current-level row
 * is missing, and UpdateSequenceTracking needs that row to exist already, failing unless exactly
 * one row changes. The data-access exception types pass through unchanged, while any other
 * exception is wrapped in DataAccessException. The generic IDaDataReader and IDaDataAccess members
 * all throw.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using Selvivik.Log;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.BusinessData.Tracking.Views;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;



namespace Selvivik.TellMeMore.DataAccess.Tracking.Sequence
{
    /// <summary>
    /// Data accessor for business tracked sequences.
    /// </summary>
    internal sealed class DaSequence : DaTool, IDaSequence
    {
        #region Query management

        #region SelectSequenceTrackingViews
        #region QueryGetSequenceTrackingViews

        /// <summary>
        /// Retrieve all sequences tracking views based on the current level of the user
        /// </summary>
        private const string SELECT_SEQUENCE_TRACKING_VIEWS =
            "SELECT " +
            "  TWS.sequenceID, " +
            "  TWS.duration_total, " +
            "  SUM(TSI.items_correct) items_correct_total, " +
            "  SUM(TSI.items_done) items_done_total " +
            "FROM " +
            "  (SELECT" +
            "     STC.sequenceID, " +
            "     SUM(STWS.duration) duration_total " +
            "   FROM" +
            "     t_tracking_working_sessions STWS, " +
            "     j_tracking_activities_items STAI, " +
            "     j_tracking_cells STC, " +
            "     t_tracking ST, " +
            "     j_sequence_collections_levels SSC, " +
            "     j_users_actors SUA, " +
            "     j_learning_projects_pupils SLPP, " +
            "     j_learning_paths_learning_projects SLPLP " +
            "   WHERE " +
            "     STWS.tracking_activity_itemID = STAI.tracking_activity_itemID and " +
            "     STAI.trackingID = ST.trackingID and " +
            "     ST.navigation_modeID = 'Guided' And " +
            "     ST.trackingID = STC.trackingID and " +
            "     ST.learning_projectID = SLPP.learning_project_pupilID and " +
            "     STC.learning_pathID = SSC.sequence_collectionID and " +
            "     SSC.learning_levelID = @levelID and " +
            "     STC.learning_pathID = SLPLP.sequence_collectionID and " +
            "     SLPLP.learning_project_pupilID = SLPP.learning_project_pupilID and " +
            "     SLPP.disciplineID = @disciplineID and " +
            "     SLPP.user_actorID = SUA.user_actorID and " +
            "     SUA.userID = @userID " +
            "   GROUP BY " +
            "     STC.sequenceID " +
            "  ) TWS, " +
            "  t_tracking_subactivities_items TSI, " +
            "  j_tracking_activities_items TAI, " +
            "  t_tracking T, " +
            "  j_tracking_cells TC, " +
            "  j_sequence_collections_levels SC, " +
            "  j_users_actors UA, " +
            "  j_learning_projects_pupils LPP, " +
            "  j_learning_paths_learning_projects LPLP " +
            "WHERE " +
            "  TSI.tracking_activity_itemID = TAI.tracking_activity_itemID And " +
            "  TAI.trackingID = T.trackingID AND " +
            "  T.navigation_modeID = 'Guided' And " +
            "  T.trackingID = TC.trackingID And " +
            "  TC.learning_pathID = SC.sequence_collectionID AND " +
            "  SC.learning_levelID = @levelID And " +
            "  TC.learning_pathID = LPLP.sequence_collectionID and " +
            "  T.learning_projectID = LPP.learning_project_pupilID And " +
            "  LPLP.learning_project_pupilID = LPP.learning_project_pupilID and " +
            "  LPP.disciplineID = @disciplineID AND " +
            "  LPP.user_actorID = UA.user_actorID AND " +
            "  UA.userID = @userID And " +
            "  TWS.sequenceID = TC.sequenceID " +
            "GROUP BY " +
            "  TWS.sequenceID, " +
            "  TWS.duration_total";


        /// <summary>
        /// The returned SQL yields one row per sequence for the user, discipline and level, limited
        /// to guided mode. The inner TWS subquery sums working-session durations per sequence on
        /// its own, because summing durations in the same join as the subactivity item rows would
        /// count each session once per matching item row. The outer query sums items_done and
        /// items_correct per sequence and joins back on sequenceID; grouping by duration_total does
        /// not split groups, since TWS holds one total per sequence. A sequence with items but no
        /// working session has no TWS row and so is absent from the result.
        /// </summary>
        private static string QueryGetSequenceTrackingViews()
        {
            return SELECT_SEQUENCE_TRACKING_VIEWS;
        }

        #endregion

        #region IDaSequence Members
        
        /// <summary>
        /// Retrieve all sequence tracking views based on the current level of the user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="disciplineId"></param>
        /// <param name="levelId"></param>
        /// <returns></returns>
        Dictionary<SelvivikId, SequenceTrackingView> IDaSequence.GetSequenceTrackingViews(
			SelvivikId userId, 
			SelvivikId disciplineId, 
			SelvivikId levelId)
		{
			LogDAFactory.Current.Debug("Entering IDaSequence.GetSequenceTrackingViews");
			DataView DV;
			Dictionary<SelvivikId, SequenceTrackingView> sequencesTracking;
			// Declared outside the try so the finally block can close it; it is still null if
			// SelectAndOpenConnection throws.
			System.Data.Common.DbConnection cnx = null;
			try
			{
				// Defines the connection
				cnx = SelectAndOpenConnection();

				// The command is disposed when the using block ends, which happens before the
				// finally block closes the connection.
				using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, QueryGetSequenceTrackingViews()))
				{

					// Add the different parameters
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID", DbType.String, userId.ToString()));
					// Every id is bound as a string from ToString, matching the @userID,
					// @disciplineID and @levelID placeholders, which the query uses in both its
					// inner and outer parts.
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("levelID", DbType.String, levelId.ToString()));

					// Executes the query
					LogDAFactory.Current.Debug("Execution QueryGetSequenceTrackingViews ");
					// A null DataView is treated below the same way as finding no rows.
					DV = ExecuteDataView(cmd);

					if (DV != null)
					{
						// Each row becomes one SequenceTrackingView keyed by its sequence id; see
						// ExecuteSequenceTrackingViewMapping.
						sequencesTracking = ExecuteSequenceTrackingViewMapping(DV);
					}
					else
					{
						LogDAFactory.Current.Info(
							"No Sequence Tracking View found for user "
							+ userId.ToString()
							+ " discipline "
							+ disciplineId.ToString()
							+ " and level "
							+ levelId.ToString()
						);
						// An empty dictionary rather than null is returned, so callers can iterate
						// the result without a null check when nothing has been tracked.
						sequencesTracking = new Dictionary<SelvivikId, SequenceTrackingView>();
					}
				}
			}
			catch ( DataAccessRecordNotFoundException )
			{
				// The data-access exception types are rethrown with a bare throw so they keep
				// their type and stack trace; only other exceptions reach the final catch and are
				// wrapped with this method's name and the original as inner exception.
				throw;
			}
			catch (DataAccessTransactionException )
			{
				throw;
			}
			catch (DataAccessConnectionException )
			{
				throw;
			}
			catch (DataAccessException )
			{
				throw;
			}
			catch (Exception exp)
			{
				throw new DataAccessException("Error in IDaSequence.GetSequenceTrackingViews", exp);
			}
			finally
			{
				// Runs on success and failure alike, so the connection opened above is released
				// even when an exception propagates.
				LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceTrackingViews");
				// Closes the connection
				CloseDBConnection(cnx);
			}
			
			return sequencesTracking;
		}

		/// <summary>
		/// Loads the pupil's stored progress for one sequence at the current level, creating a
		/// default record when none exists. SELECT_SEQUENCE_TRACKING keeps only Pupil actors and
		/// the sequence collection whose level is flagged current_level = 1 for the learning
		/// project.
		/// </summary>
		TrackingSequence IDaSequence.GetSequenceTracking(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId)
		{
			TrackingSequence trackingSequence = new TrackingSequence();

			LogDAFactory.Current.Debug("Entering IDaSequence.GetSequenceTracking");
			System.Data.Common.DbConnection cnx=null;
			try
			{
				// Defines the connection
				cnx = SelectAndOpenConnection();

				using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, SelectSequenceTrackingQuery()))
				{

					// Add the different parameters
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID",		DbType.String, userId.ToString()));
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
					// These three values fill the @userID, @disciplineID and @sequenceID
					// placeholders of SELECT_SEQUENCE_TRACKING.
					cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequenceID",	DbType.String, sequenceId.ToString()));

					// Executes the query
					DataRow DR = ExecuteDataRow(cmd);

					if (DR != null)
					{
						// An existing row supplies its reaching_end count and totally_made flag to
						// the returned object.
						trackingSequence = ExecuteSequenceTrackingMapping(DR);
					} 
					else
					{
						// With no row for the current level, a new one is inserted through the
						// explicit interface implementation. That call opens a second connection
						// while this one is still open and returns the defaults it wrote:
						// completion not notified and zero end reaches. If no current level
						// contains the sequence, its DataAccessRecordNotFoundException passes
						// through the catch blocks below unchanged.
						trackingSequence = ((IDaSequence)this).AddSequenceTracking(userId, disciplineId, sequenceId);
					}

					// Returning from inside the using and the try still disposes the command and
					// runs the finally block, so the connection closes after the result is chosen.
					return trackingSequence;
				}
			}
			catch ( DataAccessRecordNotFoundException )
			{
				// Same pass-through policy as GetSequenceTrackingViews: only exception types
				// outside the data-access family are wrapped.
				throw;
			}
			catch (DataAccessTransactionException )
			{
				throw;
			}
			catch (DataAccessConnectionException )
			{
				throw;
			}
			catch (DataAccessException )
			{
				throw;
			}
			catch (Exception exp)
			{
				throw new DataAccessException("Error in IDaSequence.GetSequenceTracking", exp);
			}
			finally
			{
				LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceTracking");
				// Closes the connection
				CloseDBConnection(cnx);
			}
}

        #endregion

        #endregion

        #region MethodAddSequenceTracking

        #region QueryAddSequenceTrackingQuery

        /// <summary>
        /// Adds the Tracking on sequence level.
        /// </summary>
        private const string ADD_SEQUENCE_TRACKING = "INSERT INTO t_tracking_sequences (learning_projectID, sequenceID, reaching_end, totally_made, sequence_collectionID) VALUES (@learning_projectID, @sequenceId, 0,0, @sequence_collectionID);";

        /// <summary>
        /// Selects the sequence collection id of a current level and a sequence .
        /// </summary>
        private const string SELECT_SEQUENCE_COLLECTION_ID_IN_CURRENT_LEVEL =
            "SELECT DISTINCT " +
            "  SCL.sequence_collectionID " +
            "FROM " +
            "  j_sequence_collections_levels SCL, " +
            "  j_learning_projects_pupils LPP, " +
            "  j_users_actors UA, " +
            "  j_learning_projects_pupils_levels LPPL, " +
            "  t_course_items SCOLL, " +
            "  t_course_items SEQ " +
            "WHERE " +
            "  SCL.learning_levelID = LPPL.learning_levelID AND " +
            "  LPPL.current_level = 1 And " +
            "  LPPL.learning_project_pupilID = LPP.learning_project_pupilID AND " +
            "  LPP.disciplineID = @disciplineID AND " +
            "  LPP.user_actorID = UA.user_actorID AND " +
            "  UA.userID = @userId And " +
            "  SCL.sequence_collectionID = SCOLL.itemID AND " +
            "  SEQ.left_side >= SCOLL.left_side And " +
            "  SEQ.right_side <= SCOLL.right_side AND " +
            "  SEQ.course_item_typeID = 2 and" +
            "  SEQ.itemID = @sequenceID";

        /// <summary>
        /// Selects the sequence tracking of the pupil in the current level.
        /// </summary>
        private const string SELECT_SEQUENCE_TRACKING =
            "SELECT TS.* " +
            "FROM t_tracking_sequences TS, " +
            "j_learning_projects_pupils LPP, " +
            "j_users_actors UA, " +
            "j_sequence_collections_levels SCL, " +
            "j_learning_projects_pupils_levels LPPL " +
            "WHERE TS.learning_projectID = LPP.learning_project_pupilID AND " +
            "LPP.disciplineID = @disciplineID AND " +
            "LPP.user_actorID = UA.user_actorID AND " +
            "UA.actorID = 'Pupil' AND " +
            "UA.userID = @userID AND " +
            "TS.sequenceID = @sequenceID AND " +
            "TS.sequence_collectionID = SCL.sequence_collectionID AND " +
            "SCL.learning_levelID = LPPL.learning_levelID AND " +
            "LPPL.current_level = 1 AND " +
            "LPPL.learning_project_pupilID = LPP.learning_project_pupilID";

        /// <summary>
        /// GetSequenceTracking maps only the row handed back by ExecuteDataRow for this query.
        /// </summary>
        private static string SelectSequenceTrackingQuery()
        {
            return SELECT_SEQUENCE_TRACKING;
        }

        /// <summary>
        /// The INSERT writes zero for reaching_end and totally_made, the same starting values
        /// AddSequenceTracking places in the object it returns, so the caller's copy and the stored
        /// row agree.
        /// </summary>
        private static string InsertSequenceTrackingQuery()
        {
            return ADD_SEQUENCE_TRACKING;
        }

        /// <summary>
        /// The SQL finds the sequence collection at the pupil's current level (current_level = 1)
        /// whose nested-set range contains the sequence: an item lies inside a collection when its
        /// left_side is not below and its right_side is not above the collection's bounds. For
        /// example, a collection spanning 10 to 40 contains an item spanning 12 to 19 but not one
        /// spanning 41 to 50. DISTINCT collapses the repeats the joins can produce.
        /// </summary>
        private static string SelectSequenceCollectionIdInCurrentLevelQuery()
        {
            return SELECT_SEQUENCE_COLLECTION_ID_IN_CURRENT_LEVEL;
        }

        /// <summary>
        /// AddSequenceTracking
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="disciplineId"></param>
        /// <param name="sequenceId"></param>
        TrackingSequence IDaSequence.AddSequenceTracking(
            SelvivikId userId,
            SelvivikId disciplineId,
            SelvivikId sequenceId)
        {
            // Creates the current-level progress row for a sequence and returns an object holding
            // the same starting values as the inserted row. The steps run in a fixed order:
            // resolve the pupil's learning project, resolve the current-level sequence collection
            // that contains the sequence, then insert; a failure in either lookup aborts before
            // anything is written.
            TrackingSequence trackingSequence = new TrackingSequence();
            trackingSequence.SequenceCompletionNotified = false;
            trackingSequence.NumberOfTimesEndOfSequenceHasBeenReached = 0;

            LogDAFactory.Current.Debug("Entering IDaSequence.AddSequenceTracking");
            System.Data.Common.DbConnection cnx = null;
            try
            {
                // Defines the connection
                cnx = SelectAndOpenConnection();

                // Selects the learning project of the pupil
                SelvivikId learningProjectId =
                    SystemCore.DaLearningProjectFactory.CreateFactory().GetLearningProjectIdFromPupil(userId, disciplineId);

                // The learning project comes from a separate factory call made outside this
                // connection; an id whose text is null or empty means no project was found for the
                // pupil in the discipline, and the method stops before touching the tracking
                // table.
                if (string.IsNullOrEmpty(learningProjectId.ToString()))
                    throw new DataAccessException("Unable to get the learning project for user " + userId.ToString() + " and discipline " + disciplineId.ToString() + ". Operation aborted.");

                SelvivikId learningPathId =
                    new SelvivikId("");

                using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, SelectSequenceCollectionIdInCurrentLevelQuery()))
                {
                    // Add the different parameters
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));

                    // Executes the query
                    DataRow DR = ExecuteDataRow(cmd);
                    // No current-level collection contains the sequence, so there is no
                    // sequence_collectionID to store; this record-not-found exception is rethrown
                    // as is by the catch below.
                    if (DR == null)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the Learning Path of the Sequence " + sequenceId.ToString() + ". This problem is due to the inconsistance of the database the current level was never defined thru the business API. Check the table j_learning_projects_pupils_levels to check which is the current level  and compare it to the level defined in the presentation layer. The cause is the hard code of the level in the presentation without defining the current level with the Business API.");
                    }

                    // The collection id from the returned row becomes the learning path stored
                    // with the new tracking row.
                    learningPathId = new SelvivikId(DR["sequence_collectionID"].ToString());
                }

                using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, InsertSequenceTrackingQuery()))
                {

                    // Add the different parameters
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("learning_projectID", DbType.String, learningProjectId.ToString()));
                    // sequence_collectionID carries the collection resolved above, so the new row
                    // belongs to the current level and SELECT_SEQUENCE_TRACKING can find it later.
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequence_collectionID", DbType.String, learningPathId.ToString()));

                    // Executes the query
                    if (ExecuteNonQuery(cmd) == 1)
                    {
                        // Exactly one inserted row counts as success; any other count is reported
                        // as a DataAccessException.
                        return trackingSequence;
                    }
                    else
                    {
                        throw new DataAccessException("Unable to add a new Tracking for the Sequence " + sequenceId.ToString() + ", discipline " + disciplineId.ToString() + " and user " + userId.ToString());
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
            catch (Exception exp)
            {
                throw new DataAccessException("Error in IDaSequence.AddSequenceTracking", exp);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.AddSequenceTracking");
                CloseDBConnection(cnx);
            }
        }
        #endregion

        #endregion

        #region MethodUpdateSequenceTracking

        #region QueryUpdateSequenceTrackingQuery

        /// <summary>
        /// Updates the sequence tracking.
        /// </summary>
        const string UPDATE_SEQUENCE_TRACKING =
            "UPDATE t_tracking_sequences SET totally_made = @totally_made, reaching_end = @reaching_end "
        + "WHERE sequenceID = @sequenceID AND learning_projectID IN "
            + "(SELECT LPP.learning_project_pupilID learning_projectID "
            + "FROM j_learning_projects_pupils LPP, " +
            "j_users_actors UA " +
            "WHERE LPP.disciplineID = @disciplineID AND " +
            "LPP.user_actorID = UA.user_actorID AND " +
            "UA.userID = @userID" +
            ") and sequence_collectionID IN ( " +
            "SELECT DISTINCT " +
            "  SCL.sequence_collectionID " +
            "FROM " +
            "  j_sequence_collections_levels SCL, " +
            "  j_learning_projects_pupils LPP, " +
            "  j_users_actors UA, " +
            "  j_learning_projects_pupils_levels LPPL, " +
            "  t_course_items SCOLL, " +
            "  t_course_items SEQ " +
            "WHERE " +
            "  SCL.learning_levelID = LPPL.learning_levelID AND " +
            "  LPPL.current_level = 1 AND " +
            "  LPPL.learning_project_pupilID = LPP.learning_project_pupilID AND " +
            "  LPP.disciplineID = @disciplineId and " +
            "  LPP.user_actorID = UA.user_actorID AND " +
            "  UA.userID=@userId AND " +
            "  SCL.sequence_collectionID = SCOLL.itemID AND " +
            "  SEQ.left_side >= SCOLL.left_side AND " +
            "  SEQ.right_side <= SCOLL.right_side AND " +
            "  SEQ.course_item_typeID = 2 and" +
            "  SEQ.itemID = @sequenceId)";

        /// <summary>
        /// The UPDATE matches rows by sequence, by any learning project the user has in the
        /// discipline, and by the current-level sequence collection that contains the sequence,
        /// using the same nested-set test as SELECT_SEQUENCE_COLLECTION_ID_IN_CURRENT_LEVEL. Only
        /// totally_made and reaching_end are changed.
        /// </summary>
        private static string UpdateSequenceTrackingQuery()
        {
            return UPDATE_SEQUENCE_TRACKING;
        }

        /// <summary>
        /// UpdateSequenceTracking
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="disciplineId"></param>
        /// <param name="sequenceId"></param>
        /// <param name="trackingSequence"></param>
        void IDaSequence.UpdateSequenceTracking(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId, TrackingSequence trackingSequence)
        {
            // Writes a changed TrackingSequence back for a sequence at the current level. The row
            // must already exist; GetSequenceTracking ensures this by inserting it when missing.
            LogDAFactory.Current.Debug("Entering IDaSequence.UpdateSequenceTracking");
            System.Data.Common.DbConnection cnx = null;
            try
            {
                // Defines the connection
                cnx = SelectAndOpenConnection();

                using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, UpdateSequenceTrackingQuery()))
                {
                    // Add the different parameters
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));
                    // The completion flag is converted by TrueOrFalse before being bound as Int16,
                    // while the end-reached count is bound directly;
                    // ExecuteSequenceTrackingMapping reads the same two columns back.
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("totally_made", DbType.Int16, TrueOrFalse(trackingSequence.SequenceCompletionNotified)));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("reaching_end", DbType.Int16, trackingSequence.NumberOfTimesEndOfSequenceHasBeenReached));

                    // Executes the query
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        // Both zero matched rows (no tracking row yet, or no current level) and
                        // several matched rows end here; for example, two learning projects of the
                        // user in the discipline, each holding a row for the sequence, would match
                        // two rows and throw.
                        throw new DataAccessException("Unable to add a new Tracking for the Sequence " + sequenceId.ToString() + ", discipline " + disciplineId.ToString() + " and user " + userId.ToString());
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
            catch (Exception exp)
            {
                throw new DataAccessException("Error in IDaSequence.GetSequenceTracking", exp);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetSequenceTracking");
                // Closes the connection
                CloseDBConnection(cnx);
            }
        }
        #endregion

        #endregion

        #region SequenceDone

        #region QuerySequenceDone

        /// <summary>
        /// Compares the items done with the items available in one sequence. SUB sums
        /// activity_items_count over the items of type 4 nested within the sequence's left and
        /// right bounds, and, having no GROUP BY, returns one row, so joining it does not multiply
        /// the tracking rows. The outer part sums items_done from the user's guided-mode tracking
        /// of that sequence, limited to the discipline and to collections linked to the given
        /// level; it returns no row when the user has no such tracking.
        /// </summary>
        private const string SELECT_SEQUENCE_DONE_GUIDEDMODE =
            "SELECT " +
            "  sum(items_done) itemsDone," +
            "  TC.sequenceID," +
            "  SUB.activityItemsCount " +
            "  from " +
            "  t_tracking_subactivities_items TSI, " +
            "  j_tracking_activities_items TAI,  " +
            "  t_tracking T, " +
            "  j_tracking_cells TC, " +
            "  t_course_items SEQUENCES, " +
            "  t_course_items LEARNINGPATHS, " +
            "  t_sequence_collections SC, " +
            "  j_sequence_collections_levels SCL, " +
            "  j_learning_projects_pupils LPP, " +
            "  j_users_actors UA, " +
            "  (select " +
            "     sum(CA.activity_items_count) activityItemsCount " +
            "   from " +
            "     j_cell_activities CA, " +
            "     t_course_items CELLS, " +
            "     t_course_items SEQ " +
            "   where  " +
            "     SEQ.itemID = @sequenceID and " +
            "     CELLS.left_side >= SEQ.left_side and " +
            "     CELLS.right_side <= SEQ.right_side and " +
            "     CELLS.course_item_typeID = 4 and " +
            "     CELLS.itemID = CA.cellID " +
            ") SUB where " +
            "  TSI.tracking_activity_itemID = TAI.tracking_activity_itemID " +
            "  and TAI.trackingID = T.trackingID " +
            "  and T.navigation_modeID = 'Guided' " +
            "  and T.trackingID = TC.trackingID " +
            "  and SEQUENCES.itemID = TC.sequenceID " +
            "  and SEQUENCES.parent_course_itemID = LEARNINGPATHS.course_itemID " +
            "  and LEARNINGPATHS.itemID = SC.sequence_collectionID " +
            "  and SC.disciplineID = @disciplineID " +
            "  and SC.sequence_collectionID = SCL.sequence_collectionID " +
            "  and T.learning_projectID = LPP.learning_project_pupilID " +
            "  and LPP.user_actorID = UA.user_actorID " +
            "  and UA.userID = @userID " +
            "  and SCL.learning_levelID = @learning_levelID " +
            "  and TC.sequenceID = @sequenceID " +
            "GROUP BY " +
            "  TC.sequenceID, " +
            "  SUB.activityItemsCount";


        private static string GetSequenceDoneGuidedModeQuery()
        {
            return SELECT_SEQUENCE_DONE_GUIDEDMODE;
        }
        #endregion

        #region SequenceDoneImpl

        /// <summary>
        /// Returns true only when the summed items_done for the sequence equals its total activity
        /// item count. For example, 12 done of 12 available gives true, 11 of 12 gives false, and a
        /// user with no guided tracking on the sequence gets no row and so false. The test is
        /// equality, so a sum above the count also gives false.
        /// </summary>
        bool IDaSequence.SequenceDone(SelvivikId levelId, SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId)
        {
            bool success = false;

            LogDAFactory.Current.Debug("Entering IDaSequence.SequenceDoneGuidedMode");
            System.Data.Common.DbConnection cnx = null;
            try
            {
                // Defines the connection
                cnx = SelectAndOpenConnection();

                using (System.Data.Common.DbCommand cmd = DefineQuery(cnx, GetSequenceDoneGuidedModeQuery()))
                {
                    // Add the different parameters
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));
                    // levelId is bound as @learning_levelID, the name this query uses, whereas the
                    // views query expects @levelID.
                    cmd.Parameters.Add(DaSequence.BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    // Executes the query
                    DataRow DR = ExecuteDataRow(cmd);

                    // check if all the activity items are done
                    if (DR != null)
                    {
                        // Both aggregates are read as text and converted with GetIntValue before
                        // they are compared.
                        if (DaSequence.GetIntValue(DR["itemsDone"].ToString()) == DaSequence.GetIntValue(DR["activityItemsCount"].ToString()))
                        {
                            success = true;
                        }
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
            catch (Exception exp)
            {
                throw new DataAccessException("Error in IDaSequence.SequenceDoneGuidedMode", exp);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.SequenceDoneGuidedMode");
                // Closes the connection
                CloseDBConnection(cnx);
            }

            return success;
        }



        #endregion

        #endregion

        #region GetTrackingOnSequence
        /// <summary>
        /// Totals for one sequence across all of the user's guided tracking in the discipline, with
        /// no level filter. The SESSIONS subquery sums items_done and items_correct without a GROUP
        /// BY, so it yields exactly one row, while the outer query sums working-session durations
        /// separately so they are not repeated once per subactivity row. Grouping by the two
        /// SESSIONS totals collapses the outer sum into one row; if the user has no working
        /// sessions on the sequence, the outer joins yield no row.
        /// </summary>
        public const string SELECT_TRACKING_ON_SEQUENCE =
            "select sum(TWS.duration) total_duration,  " +
            "       SESSIONS.total_done,  " +
            "       SESSIONS.total_correct  " +
            "from t_tracking T, j_tracking_cells TC, j_tracking_activities_items TAI, t_tracking_working_sessions TWS, j_learning_projects_pupils LPP, j_users_actors UA, " +

            "( SELECT sum(TSI.items_done) total_done, " +
                      "sum(TSI.items_correct) total_correct   " +
            "FROM t_tracking_subactivities_items TSI, j_tracking_activities_items TAI, t_tracking T, j_tracking_cells TC, j_learning_projects_pupils LPP, j_users_actors UA  " +
            "WHERE TSI.tracking_activity_itemID = TAI.tracking_activity_itemID  " +
            "    AND TAI.trackingID = T.trackingID  " +
            "    AND T.navigation_modeID = 'Guided'  " +
            "    AND T.trackingID = TC.trackingID  " +
            "    AND TC.sequenceID = @sequenceID  " +
            "    AND UA.userID = @userID " +
            "    AND UA.user_actorID = LPP.user_actorID  " +
            "    AND LPP.disciplineID = @disciplineID  " +
            "    AND LPP.learning_project_pupilID = T.learning_projectID) SESSIONS  " +

            "WHERE UA.userID = @userID " +
            "    AND UA.user_actorID = LPP.user_actorID  " +
            "    AND LPP.disciplineID = @disciplineID  " +
            "    AND LPP.learning_project_pupilID = T.learning_projectID  " +
            "    AND T.navigation_modeID = 'Guided'  " +
            "    AND T.trackingID = TC.trackingID   " +
            "    AND TC.sequenceID = @sequenceID  " +
            "    AND T.trackingID = TAI.trackingID   " +
            "    AND TAI.tracking_activity_itemID = TWS.tracking_activity_itemID   " +
            "GROUP BY SESSIONS.total_done, SESSIONS.total_correct";

        #region SelectTrackingOnSequenceQuery
        private static string SelectTrackingOnSequenceQuery()
        {
            return SELECT_TRACKING_ON_SEQUENCE;
        }
        #endregion

        /// <summary>
        /// Fills a LearningItemTracking with time spent, items done and items correct for the
        /// sequence; when the query returns no row, the object is returned as constructed.
        /// </summary>
        LearningItemTracking IDaSequence.GetTrackingOnSequence(SelvivikId userId,
                                                               SelvivikId disciplineId,
                                                               SelvivikId sequenceId)
        {

            LearningItemTracking learningItemTracking = new LearningItemTracking();

            LogDAFactory.Current.Debug("Entering IDaSequence.GetTrackingOnSequence");
            System.Data.Common.DbConnection cnx = null;
            try
            {
                // Defines the connection
                cnx = SelectAndOpenConnection();

                using (System.Data.Common.DbCommand cmd =
                    DefineQuery(cnx,
                                SelectTrackingOnSequenceQuery())
                    )
                {
                    // Add the different parameters
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("sequenceID", DbType.String, sequenceId.ToString()));


                    // Executes the query
                    DataRow DR = ExecuteDataRow(cmd);

                    if (DR != null)
                    {
                        // Columns are read by the aliases defined in SELECT_TRACKING_ON_SEQUENCE;
                        // the item totals go through GetIntValue and the summed duration through
                        // GetLongValue.
                        learningItemTracking.ItemsCorrect = GetIntValue(DR["total_correct"].ToString());
                        learningItemTracking.ItemsDone = GetIntValue(DR["total_done"].ToString());
                        learningItemTracking.TimeSpent = GetLongValue(DR["total_duration"].ToString());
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
            catch (Exception exp)
            {
                throw new DataAccessException("Error in IDaSequence.GetTrackingOnSequence", exp);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetTrackingOnSequence");
                // Closes the connection
                CloseDBConnection(cnx);
            }

            return learningItemTracking;
        }

        #endregion

        #region GetTrackingOnLevel

        private const string SELECT_TRACKING_ON_LEVEL =
              "select sum(TWS.duration) total_duration, " +
              "       SESSIONS.total_done, " +
              "       SESSIONS.total_correct " +
              "FROM t_tracking T, j_tracking_cells TC, j_tracking_activities_items TAI, t_tracking_working_sessions TWS, j_learning_projects_pupils LPP, j_learning_paths_learning_projects LPLP, j_sequence_collections_levels SCL, j_users_actors UA, " +

              "(SELECT sum(TSI.items_done) total_done, " +
                      "sum(TSI.items_correct) total_correct  " +
              "FROM t_tracking_subactivities_items TSI, j_tracking_activities_items TAI, t_tracking T, j_tracking_cells TC, j_learning_paths_learning_projects LPLP, j_sequence_collections_levels SCL, j_learning_projects_pupils LPP, j_users_actors UA " +
              "WHERE TSI.tracking_activity_itemID = TAI.tracking_activity_itemID " +
              "   AND TAI.trackingID = T.trackingID " +
              "   AND T.trackingID = TC.trackingID " +
              "   AND T.navigation_modeID = 'Guided' " +
              "   AND UA.userID = @userID " +
              "   AND UA.user_actorID = LPP.user_actorID " +
              "   AND LPP.disciplineID = @disciplineID " +
              "   AND LPP.learning_project_pupilID = T.learning_projectID " +
              "   AND T.learning_projectID = LPLP.learning_project_pupilID " +
              "   AND LPLP.sequence_collectionID = SCL.sequence_collectionID " +
              "   AND SCL.learning_levelID = @learning_levelID " +
              "   AND TC.learning_pathID = LPLP.sequence_collectionID) SESSIONS " +

            "WHERE UA.userID = @userID " +
            "    AND UA.user_actorID = LPP.user_actorID " +
            "    AND LPP.disciplineID = @disciplineID " +
            "    AND LPP.learning_project_pupilID = T.learning_projectID " +
            "    AND T.navigation_modeID = 'Guided'  " +
            "    AND T.trackingID = TAI.trackingID   " +
            "    AND T.trackingID = TC.trackingID   " +
            "    AND TAI.tracking_activity_itemID = TWS.tracking_activity_itemID " +
            "    AND T.learning_projectID = LPLP.learning_project_pupilID " +
            "    AND LPLP.sequence_collectionID = SCL.sequence_collectionID " +
            "    AND SCL.learning_levelID = @learning_levelID  " +
            "    AND TC.learning_pathID = LPLP.sequence_collectionID " +
            "GROUP BY SESSIONS.total_done, SESSIONS.total_correct";

        #region SelectTrackingOnLevelQuery
        private static string SelectTrackingOnLevelQuery()
        {
            return SELECT_TRACKING_ON_LEVEL;
        }
        #endregion

        LearningItemTracking IDaSequence.GetTrackingOnLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId)
        {
            LearningItemTracking learningItemTracking = new LearningItemTracking();

            LogDAFactory.Current.Debug("Entering IDaSequence.GetTrackingOnLevel");
            System.Data.Common.DbConnection cnx = null;
            try
            {
                // Defines the connection
                cnx = SelectAndOpenConnection();

                using (System.Data.Common.DbCommand cmd =
                    DefineQuery(cnx,
                                SelectTrackingOnLevelQuery())
                    )
                {
                    // Add the different parameters
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString()));

                    // Executes the query
                    DataRow DR = ExecuteDataRow(cmd);

                    if (DR != null)
                    {
                        // The mapping matches GetTrackingOnSequence because both queries produce
                        // the same three column aliases.
                        learningItemTracking.ItemsCorrect = GetIntValue(DR["total_correct"].ToString());
                        learningItemTracking.ItemsDone = GetIntValue(DR["total_done"].ToString());
                        learningItemTracking.TimeSpent = GetLongValue(DR["total_duration"].ToString());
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
            catch (Exception exp)
            {
                throw new DataAccessException("Error in IDaSequence.GetTrackingOnLevel", exp);
            }
            finally
            {
                LogDAFactory.Current.Debug("End of IDaSequence.GetTrackingOnLevel");
                // Closes the connection
                CloseDBConnection(cnx);
            }

            return learningItemTracking;
        }

        #endregion

        #region IDataAccess Members

        /// <summary>
        /// Unused.
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        object IDaDataReader<object>.LoadById(SelvivikId objectId)
        {
            // The untyped generic reader and accessor members are not supported here; every one of
            // them throws DataAccessException, so callers must go through the IDaSequence methods.
            throw new DataAccessException("Method not implemented");
        }
    
        /// <summary>
        /// Unused.
        /// </summary>
        Collection<object> IDaDataReader<object>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }
    
        /// <summary>
        /// Unused
        /// </summary>
        /// <param name="myObject"></param>
        void IDaDataAccess<object>.Add(object myObject)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not yet implemented");
        }
        
        void IDaDataAccess<object>.Add(Collection<object> myObjects)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }
    
        /// <summary>
        /// Unused
        /// </summary>
        /// <param name="myObject"></param>
        void IDaDataAccess<object>.Change(object myObject)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }
    
        /// <summary>
        /// Unused
        /// </summary>
        /// <param name="objectId"></param>
        void IDaDataAccess<object>.Delete(SelvivikId objectId)
        {
            LogDAFactory.Current.Debug("Add method entry here");
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region BusinessDataMapping
        /// <summary>
        /// Maps a t_tracking_sequences row: reaching_end becomes the number of times the end was
        /// reached, and totally_made becomes the completion flag through TrueOrFalse applied to its
        /// text. Any failure, such as a missing column in the row, is replaced by a
        /// DataAccessException that does not attach the original exception.
        /// </summary>
        private static TrackingSequence ExecuteSequenceTrackingMapping(DataRow dr)
        {
            TrackingSequence trackingSequence =null;
            try
            {
                trackingSequence = new TrackingSequence();

                // Maps the object
                trackingSequence.NumberOfTimesEndOfSequenceHasBeenReached = GetIntValue(dr["reaching_end"].ToString());
                trackingSequence.SequenceCompletionNotified = TrueOrFalse(dr["totally_made"].ToString());
            }
            catch (Exception )
            {
                throw new DataAccessException("Unable to manage mapping in ExecuteSequenceTrackingMapping");
            }
            return trackingSequence;
        }

        /// <summary>
        /// Maps the rows of the view to sequence tracking views keyed by sequence id.
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        private static Dictionary<SelvivikId, SequenceTrackingView> ExecuteSequenceTrackingViewMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering ExecuteSequenceTrackingViewMapping for a DataView");

            Dictionary<SelvivikId, SequenceTrackingView> sequencesTracking = 
                new Dictionary<SelvivikId, SequenceTrackingView>();

            try
            {

                // An absent view, table or row collection skips the loop and returns the empty
                // dictionary.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    SequenceTrackingView sequenceTracking;
                    foreach (DataRow dataRow in dv.Table.Rows)
                    {
                        sequenceTracking = new SequenceTrackingView();
                        // The key is the SelvivikId built from the row's sequenceID text, the same
                        // value stored on the view.
                        sequenceTracking.SequenceId =
                            new SelvivikId(dataRow["sequenceID"].ToString());
                        sequenceTracking.ItemsDone = GetIntValue(dataRow["items_done_total"].ToString());
                        sequenceTracking.ItemsCorrect = GetIntValue(dataRow["items_correct_total"].ToString());
                        sequenceTracking.TimeSpent = GetLongValue(dataRow["duration_total"].ToString());
                        // Dictionary.Add throws ArgumentException for a key already present. The
                        // query's grouping gives one row per sequence; if a duplicate did occur,
                        // that exception is not caught here and GetSequenceTrackingViews wraps it
                        // in DataAccessException.
                        sequencesTracking.Add(sequenceTracking.SequenceId, sequenceTracking);
                    }
                }
            }
            catch (DataAccessException)
            {
                // Only DataAccessException is named, and it is rethrown unchanged; other exception
                // types also leave this method without being caught here.
                throw;
            }
            return sequencesTracking;
        }

        #endregion

        #endregion

        #region Constructor(s) / Destructor

        /// <summary>
        /// Passes to the DaTool base constructor whether this accessor should work inside a
        /// transaction.
        /// </summary>
        public DaSequence(bool needTransaction) : base(needTransaction) { }
        /// <summary>
        /// Hands an existing DbTransaction supplied by the caller to the base class, so this
        /// accessor's commands can take part in it.
        /// </summary>
        public DaSequence(System.Data.Common.DbTransaction reusableTransaction) : base(reusableTransaction) { }
        /// <summary>
        /// Relies on the base class defaults for connection and transaction handling.
        /// </summary>
        public DaSequence() : base() { }

        #endregion
    }


}
