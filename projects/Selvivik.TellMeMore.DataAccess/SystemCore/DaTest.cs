/*
 * Stores and reads pupils' test results in the t_pupils_tests table. Add first resolves the
 * pupil's learning project from the user and discipline, then inserts one row with a fresh id and
 * the current time. The two GetTestsForUser overloads join through the learning-project and
 * user-actor tables, fill a DataView, and turn each row into a TestResult through the two
 * ExecuteMapping overloads. Each public operation opens its own connection and closes it in
 * finally, and rethrows data-access exceptions unchanged. Any other exception is wrapped in a
 * DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Class DaTest.
    /// </summary>
    public sealed class DaTest : DaTool, IDaTest
    {
        #region Query

        /// <summary>
        /// Every column is bound by parameter; pupil_testID and creation_date are filled by Add
        /// itself, not taken from the TestResult.
        /// </summary>
        private const string INSERT = "INSERT INTO t_pupils_tests(pupil_testID, learning_project_pupilID, creation_date, pupil_test_typeID, score, max_score) " +
                                                         "VALUES(@pupil_testID, @learning_project_pupilID, @creation_date, @pupil_test_typeID, @score, @max_score)";

        /// <summary>
        /// A test reaches a user through two joins: test to learning-project pupil by
        /// learning_project_pupilID, then to the user actor by user_actorID. Results are filtered
        /// on userID and disciplineID, newest first.
        /// </summary>
        private const string SELECT_TESTS_FOR_USER =
            "SELECT t.* from t_pupils_tests t inner join j_learning_projects_pupils p on t.learning_project_pupilID = p.learning_project_pupilID inner join j_users_actors a on p.user_actorID = a.user_actorID where a.userID=@userID and p.disciplineID=@disciplineID ORDER BY creation_date DESC";

        /// <summary>
        /// Same joins and ordering as the untyped query, with an extra filter on pupil_test_typeID,
        /// bound from the TestType name.
        /// </summary>
        private const string SELECT_TYPED_TESTS_FOR_USER =
            "SELECT t.* from t_pupils_tests t inner join j_learning_projects_pupils p on t.learning_project_pupilID = p.learning_project_pupilID inner join j_users_actors a on p.user_actorID = a.user_actorID where t.pupil_test_typeID=@pupil_test_typeID and a.userID=@userID and p.disciplineID=@disciplineID ORDER BY creation_date DESC";

        private static string SelectTestsForUserQuery()
        {
            return SELECT_TESTS_FOR_USER;
        }

        private static string SelectTypedTestsForUserQuery()
        {
            return SELECT_TYPED_TESTS_FOR_USER;
        }

        // ReSharper disable once InconsistentNaming
        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion

        #region IDataAccess<TestResult> Members

        /// <summary>
        /// The generic data-access members are not supported here: each one throws
        /// DataAccessException, so callers must use the IDaTest members instead.
        /// </summary>
        TestResult IDaDataReader<TestResult>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<TestResult> IDaDataReader<TestResult>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<TestResult>.Add(TestResult myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<TestResult>.Add(Collection<TestResult> myObjects)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<TestResult>.Change(TestResult myObject)
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<TestResult>.Delete(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }
        #endregion

        #region IDaTest Members
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IDaTest reference,
        /// as returned by DaTestFactory. test.Date is not stored; the row's date comes from
        /// GetUtcCurrentDateTime at insert time.
        /// </summary>
        void IDaTest.Add(TestResult test, SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Starting IDaTest.Add, userId " + userId + ",  disciplineId " + disciplineId);

            DbConnection conn = null;
            try
            {
                // Resolved before any connection is opened here. If this lookup throws, conn is
                // still null when finally calls CloseDBConnection.
                SelvivikId learningProjectId = DaLearningProjectFactory.CreateFactory().GetLearningProjectIdFromPupil(userId, disciplineId);

                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, InsertQuery()))
                {
                    // A new GUID per call means repeated calls with the same result insert
                    // separate rows rather than replacing one.
                    cmd.Parameters.Add(BuildSqlParameter("pupil_testID", DbType.String, Guid.NewGuid().ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("learning_project_pupilID", DbType.String, learningProjectId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("creation_date", DbType.DateTime, GetUtcCurrentDateTime()));
                    // The enum name is stored as text; ExecuteMapping parses that same name back
                    // with StringToEnum.
                    cmd.Parameters.Add(BuildSqlParameter("pupil_test_typeID", DbType.String, test.TestType.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("score", DbType.Double, test.Score));
                    cmd.Parameters.Add(BuildSqlParameter("max_score", DbType.Double, test.MaxScore));


                    // Anything but exactly one affected row is treated as failure. For example, 0
                    // rows raises DataAccessRecordNotFoundException, which the catch below
                    // rethrows as is.
                    if (1 != ExecuteNonQuery(cmd))
                    {
                        throw new DataAccessRecordNotFoundException(
                            "Unable to add TestResult, userId " + userId + ",  disciplineId " + disciplineId);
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
                throw new DataAccessException("Error while executing IDaTest.Add", exception);
            }
            finally
            {
                // Runs on success and on every exception path, so the connection is always handed
                // back to CloseDBConnection, even when it was never opened.
                LogDAFactory.Current.Debug("Ending IDaTest.Add");
                CloseDBConnection(conn);
            }
        }

        /// <summary>
        /// Returns an empty collection when ExecuteDataView gives null, so callers of this overload
        /// never receive null from a normal return.
        /// </summary>
        Collection<TestResult> IDaTest.GetTestsForUser(SelvivikId userId, SelvivikId disciplineId)
        {
            LogDAFactory.Current.Debug("Starting IDaTest.GetTestsForUser");

            DbConnection conn = null;
            try
            {
                // The connection is opened before the command is built because DefineQuery is
                // given conn to attach the command to.
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, SelectTestsForUserQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    
                    DataView dv = ExecuteDataView(cmd);

                    // A non-null view with no rows also gives an empty collection, through
                    // ExecuteMapping.
                    if (dv != null)
                    {
                        return ExecuteMapping(dv);
                    }
                    return new Collection<TestResult>();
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
                throw new DataAccessException("Error while executing IDaTest.GetTestsForUser", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTest.GetTestsForUser");
                CloseDBConnection(conn);
            }
        }

        /// <summary>
        /// Unlike the two-argument overload, this one returns null when ExecuteDataView gives null.
        /// Callers must check for null as well as for an empty collection.
        /// </summary>
        Collection<TestResult> IDaTest.GetTestsForUser(SelvivikId userId, SelvivikId disciplineId, TestType type)
        {
            LogDAFactory.Current.Debug("Starting IDaTest.GetTestsForUser");

            DbConnection conn = null;
            try
            {
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, SelectTypedTestsForUserQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("userID", DbType.String, userId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()));
                    // Must match the stored text exactly as written by Add, which uses the same
                    // TestType.ToString form.
                    cmd.Parameters.Add(BuildSqlParameter("pupil_test_typeID", DbType.String, type.ToString()));
                                       
                    DataView dv = ExecuteDataView(cmd);

                    if (dv != null)
                    {
                        return ExecuteMapping(dv);
                    }
                    // Null here, not an empty collection.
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
            catch (Exception exception)
            {
                throw new DataAccessException("Error while executing IDaTest.GetTestsForUser", exception);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending IDaTest.GetTestsForUser");
                CloseDBConnection(conn);
            }
        }
        #endregion

        /// <summary>
        /// Execute the mapping between DB and Business objects.
        /// </summary>
        /// <param name="dr">The DataRow object.</param>
        private static TestResult ExecuteMapping(DataRow dr)
        {
            // Returns null for a null row; otherwise every field is read by column name, so a
            // renamed column fails inside the try and is reported as a mapping error.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

            var test = new TestResult();

            if (dr != null)
            {
                try
                {
                    // Date comes from creation_date, which Add filled from the current UTC time
                    // rather than from the original TestResult.
                    test.Date = DaTool.TransformToValidDateFormat(dr["creation_date"]);
                    // The second argument is passed as true, as it stands. An unknown type name
                    // throws here and gets wrapped below.
                    test.TestType = DaTool.StringToEnum<TestType>(dr["pupil_test_typeID"].ToString(), true);
                    // Written as DbType.Double but read back through the string form of the
                    // column, via GetFloatValue.
                    test.Score = DaTool.GetFloatValue(dr["score"].ToString());
                    test.MaxScore = DaTool.GetFloatValue(dr["max_score"].ToString());

                }
                catch (Exception myException)
                {
                    // Any parsing failure in the four assignments ends up here, so callers see one
                    // DataAccessException type with the original as its inner exception.
                    throw new DataAccessException(
                        "Error while mapping values between DAL and Business Layer.", myException);
                }

                return test;
            }
            return null;
        }

        /// <summary>
        /// Execute the mapping between DB and Business objects.
        /// </summary>
        /// <param name="dv">The DataView object.</param>
        private static Collection<TestResult> ExecuteMapping(DataView dv)
        {
            // Iterates dv.Table.Rows, the underlying table, so row order is the table's order and
            // any filter or sort set on the view itself is not applied. For example, three rows
            // returned by the query give three TestResults in that same order.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            var listTests = new Collection<TestResult>();

            try
            {
                // A null view or table yields an empty collection rather than an exception.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // ExecuteMapping(DataRow) only returns null for a null row. Rows taken
                        // from the table are not null, so each added item is a filled TestResult.
                        listTests.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException)
            {
                throw;
            }
            return listTests;
        }
        #region Constructor

        /// <summary>
        /// Creates a new DaTest, with or without a transaction.
        /// </summary>
        /// <param name="needTransaction">If true, open a transaction. If false, doesn't open a transaction</param>
        public DaTest(bool needTransaction)
            : base(needTransaction)
        {
        }

        /// <summary>
        /// Creates a new DaTest with a reusable transaction.
        /// </summary>
        /// <param name="reusableTransaction">The reusable transaction.</param>
        public DaTest(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
        }

        /// <summary>
        /// Used by the parameterless DaTestFactory.CreateFactory, and it relies on the base class's
        /// default constructor for its transaction setup.
        /// </summary>
        public DaTest()
        {
        }
        #endregion

    }
}
