/*
 * Reads and writes the technical support detail of a group (availability hours, phone number,
 * instant messaging application and instant messaging id) as one row of
 * t_groups_technical_support_details keyed by group_objectID. Each public operation comes in a
 * classroom and a pedagogic group form: it first checks the id with a separate DaClassroom or
 * DaPedagogicGroup, and only then opens a connection through the DaTool base. It then hands that
 * connection to one private Insert, Update, Select or Delete helper, which builds a parameterized
 * command from a constant SQL string. The connection is closed in a finally block. Exceptions of
 * the DataAccess family pass through unchanged, and any other exception is wrapped in a
 * DataAccessException. The generic IDaDataReader and IDaDataAccess members only throw.
 */
using System;
using System.Data;
using System.Data.Common;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using System.Collections.ObjectModel;
using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Declaration of the DaTechnicalSupportDetail class, and therefore the methods
    /// that will be used while loading and saving the corresponding business layer
    /// object (TechnicalSupportDetail) from and to the database.
    /// </summary>
    #region DaTechnicalSupportDetail class
    internal sealed class DaTechnicalSupportDetail : DaTool, IDaTechnicalSupportDetail
    {
        #region Constants
        /// <summary>
        /// The VALUES list has no column list, so SQL assigns values to the table's columns in
        /// their declared order. Reordering these parameters, or adding a column to the table,
        /// changes which column each value lands in. The first two parameters are both bound to the
        /// group id by InsertData.
        /// </summary>
        private const string INSERT = "INSERT INTO t_groups_technical_support_details VALUES(@group_technical_support_detailID, @group_objectID, @disponibility_hours, @phone_number, @instant_messaging_applicationID, @instant_messagingID)";
        /// <summary>
        /// Deletes by group, not by detail id, so every detail row of the group is removed in one
        /// statement. DeleteData accepts any non-zero row count.
        /// </summary>
        private const string DELETE = "DELETE FROM t_groups_technical_support_details WHERE group_objectID = @group_objectID";
        /// <summary>
        /// The key column group_objectID is matched in WHERE and never changed. UpdateData treats
        /// any affected-row count other than exactly one as an error.
        /// </summary>
        private const string UPDATE = "UPDATE t_groups_technical_support_details SET " +
                    "disponibility_hours = @disponibility_hours, " +
                    "phone_number = @phone_number, " +
                    "instant_messaging_applicationID = @instant_messaging_applicationID, " +
                    "instant_messagingID = @instant_messagingID " +
                     "WHERE group_objectID = @group_objectID";
        /// <summary>
        /// Returns all columns, but ExecuteMapping reads only the four detail columns by name.
        /// Renaming any of those columns breaks the mapping at run time rather than at compile
        /// time.
        /// </summary>
        private const string SELECT = "SELECT * FROM t_groups_technical_support_details WHERE group_objectID = @group_objectID";
        #endregion

        #region Query Creation methods

        /// <summary>
        /// These four accessors return the constants unchanged. Each private data method gets its
        /// SQL text only through them.
        /// </summary>
        private static string SelectQuery()
        {
            return SELECT;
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

        #endregion Query Creation methods

        #region IDaDataReader<TechnicalSupportDetail> Implementation

        /// <summary>
        /// Not Implemented
        /// </summary>
        TechnicalSupportDetail Core.IDaDataReader<TechnicalSupportDetail>.LoadById(Selvivik.Types.SelvivikId groupId)
        {
            // Loading by a bare id is refused with a DataAccessException, because a detail is only
            // reachable through a classroom or pedagogic group id.
            throw new DataAccessException("Method not implemented. Use methods LoadByClassroom or LoadByPedagogicGroup");
        }

        /// <summary>
        /// Listing every detail is likewise refused with a DataAccessException.
        /// </summary>
        Collection<TechnicalSupportDetail> Core.IDaDataReader<TechnicalSupportDetail>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaDataAccess<TechnicalSupportDetail> Implementation

        /// <summary>
        /// All four generic IDaDataAccess members throw a DataAccessException. Writes must go
        /// through the group-specific AddTo, ChangeFrom and DeleteFrom methods below.
        /// </summary>
        void Core.IDaDataAccess<TechnicalSupportDetail>.Add(TechnicalSupportDetail technicalSupportDetail)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        void Core.IDaDataAccess<TechnicalSupportDetail>.Add(Collection<TechnicalSupportDetail> technicalSupportDetails)
        {
            throw new DataAccessException("Method not implemented");
        }

        void Core.IDaDataAccess<TechnicalSupportDetail>.Change(TechnicalSupportDetail technicalSupportDetail)
        {
            throw new DataAccessException("Method not implemented");
        }

        void Core.IDaDataAccess<TechnicalSupportDetail>.Delete(Selvivik.Types.SelvivikId technicalSupportDetailId)
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaTechnicalSupportDetail Implementation

        /// <summary>
        /// Validates the classroom id, then inserts a new detail row for it on a freshly opened
        /// connection.
        /// </summary>
        void IDaTechnicalSupportDetail.AddToClassroom(TechnicalSupportDetail technicalSupportDetail, Selvivik.Types.SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.AddToClassroom");
            DbConnection dbConnection = null;
            try
            {
                IDaClassroom classroom = new DaClassroom();
                // The check runs before any connection is opened. An invalid id therefore throws
                // while dbConnection is still null, and CloseDBConnection in finally receives
                // null.
                if (classroom.GroupIsACorrectClassroom(classroomId))
                {
                    classroom = null;
                    // The connection is opened here and handed by reference to the private helper.
                    // This method owns it and is the one that closes it.
                    dbConnection = SelectAndOpenConnection();
                    InsertData(ref dbConnection, technicalSupportDetail, classroomId);
                }
                else
                {
                    classroom = null;
                    // This exception is thrown inside the try, so it is caught by the
                    // DataAccessException clause below and rethrown as is, not wrapped with the
                    // generic message.
                    throw new DataAccessException("The Id provided as a ClassroomId is incorrect.");
                }

            }
            catch (DataAccessTransactionException)
            {
                // The three DataAccess catch clauses rethrow with throw; to keep the original
                // exception and stack trace. Only exceptions outside that family reach the
                // wrapping clause.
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
            catch (Exception es)
            {
                // Any other failure, including one raised by the validating DaClassroom call,
                // becomes a DataAccessException that carries the original as its inner exception.
                throw new DataAccessException("Error while Adding a TechnicalSupport Detail to a Classroom", es);
            }
            finally
            {
                // Runs on success and on every failure path, so the connection opened above never
                // outlives the call.
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.AddToClassroom");
            }
        }

        /// <summary>
        /// Same flow as AddToClassroom, except the id is validated as a pedagogic group through a
        /// new DaPedagogicGroup.
        /// </summary>
        void IDaTechnicalSupportDetail.AddToPedagogicGroup(TechnicalSupportDetail technicalSupportDetail, Selvivik.Types.SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.AddToPedagogicGroup");
            DbConnection dbConnection = null;
            try
            {
                IDaPedagogicGroup pedagogicGroup = new DaPedagogicGroup();
                // This DaPedagogicGroup comes from its parameterless constructor. It is not given
                // this instance's connection or transaction.
                if (pedagogicGroup.GroupIsACorrectPedagogicGroup(pedagogicGroupId))
                {
                    pedagogicGroup = null;
                    dbConnection = SelectAndOpenConnection();
                    InsertData(ref dbConnection, technicalSupportDetail, pedagogicGroupId);
                }
                else
                {
                    pedagogicGroup = null;
                    throw new DataAccessException("The Id provided as a PedagogicGroupId is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while Adding a TechnicalSupport Detail to a Pedagogic Group", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.AddToPedagogicGroup");
            }
        }

        /// <summary>
        /// Validates the classroom id, then returns the mapped detail row for it.
        /// </summary>
        TechnicalSupportDetail IDaTechnicalSupportDetail.LoadByClassroom(Selvivik.Types.SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.LoadByClassroom");
            DbConnection dbConnection = null;
            try
            {
                IDaClassroom classroom = new DaClassroom();
                if (classroom.GroupIsACorrectClassroom(classroomId))
                {
                    classroom = null;
                    dbConnection = SelectAndOpenConnection();
                    // The return value leaves only after finally has run, so the connection is
                    // already closed when the caller receives the object. That object holds plain
                    // strings copied out of the DataRow.
                    return SelectData(ref dbConnection, classroomId);
                }
                else
                {
                    classroom = null;
                    throw new DataAccessException("The Id provided as a ClassroomId is incorrect.");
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
            catch (Exception es)
            {
                // A failure to find a row does not reach this clause. SelectData raises it as a
                // DataAccessException, which passes through unchanged.
                throw new DataAccessException("Error while Selecting a TechnicalSupport Detail for a Classroom", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.LoadByClassroom");
            }
        }

        /// <summary>
        /// Pedagogic group counterpart of LoadByClassroom, with the same validation, connection
        /// handling and error translation.
        /// </summary>
        TechnicalSupportDetail IDaTechnicalSupportDetail.LoadByPedagogicGroup(Selvivik.Types.SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.LoadByPedagogicGroup");
            DbConnection dbConnection = null;
            try
            {
                IDaPedagogicGroup pedagogicGroup = new DaPedagogicGroup();
                if (pedagogicGroup.GroupIsACorrectPedagogicGroup(pedagogicGroupId))
                {
                    pedagogicGroup = null;
                    dbConnection = SelectAndOpenConnection();
                    return SelectData(ref dbConnection, pedagogicGroupId);
                }
                else
                {
                    pedagogicGroup = null;
                    throw new DataAccessException("The Id provided as a PedagogicGroupId is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while Selecting a TechnicalSupport Detail for a Pedagogic Group", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.LoadByPedagogicGroup");
            }
        }

        /// <summary>
        /// Validates the classroom id, then overwrites the existing detail row of that classroom.
        /// If the classroom has no row yet, UpdateData throws because zero rows are affected.
        /// </summary>
        void IDaTechnicalSupportDetail.ChangeFromClassroom(TechnicalSupportDetail technicalSupportDetail, Selvivik.Types.SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.ChangeFromClassroom");
            DbConnection dbConnection = null;
            try
            {
                IDaClassroom classroom = new DaClassroom();
                if (classroom.GroupIsACorrectClassroom(classroomId))
                {
                    classroom = null;
                    dbConnection = SelectAndOpenConnection();
                    // Only the four detail columns are written, and the row is found through the
                    // classroom id passed here, not through any id held by technicalSupportDetail.
                    UpdateData(ref dbConnection, technicalSupportDetail, classroomId);
                }
                else
                {
                    classroom = null;
                    throw new DataAccessException("The Id provided as a ClassroomId is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while Updating a TechnicalSupport Detail to a Classroom", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.ChangeFromClassroom");
            }
        }

        /// <summary>
        /// Pedagogic group counterpart of ChangeFromClassroom. It is subject to the same
        /// exactly-one-row rule.
        /// </summary>
        void IDaTechnicalSupportDetail.ChangeFromPedagogicGroup(TechnicalSupportDetail technicalSupportDetail, Selvivik.Types.SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.ChangeFromPedagogicGroup");
            DbConnection dbConnection = null;
            try
            {
                IDaPedagogicGroup pedagogicGroup = new DaPedagogicGroup();
                if (pedagogicGroup.GroupIsACorrectPedagogicGroup(pedagogicGroupId))
                {
                    pedagogicGroup = null;
                    dbConnection = SelectAndOpenConnection();
                    UpdateData(ref dbConnection, technicalSupportDetail, pedagogicGroupId);
                }
                else
                {
                    pedagogicGroup = null;
                    throw new DataAccessException("The Id provided as a PedagogicGroupId is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while Updating a TechnicalSupport Detail to a PedagogicGroup", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.ChangeFromPedagogicGroup");
            }
        }

        /// <summary>
        /// Validates the classroom id, then removes its detail rows. If no row exists, DeleteData
        /// reports it as an error.
        /// </summary>
        void IDaTechnicalSupportDetail.DeleteFromClassroom(Selvivik.Types.SelvivikId classroomId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.DeleteFromClassroom");
            DbConnection dbConnection = null;
            try
            {
                IDaClassroom classroom = new DaClassroom();
                if (classroom.GroupIsACorrectClassroom(classroomId))
                {
                    classroom = null;
                    dbConnection = SelectAndOpenConnection();
                    // Only the group id is needed, because the DELETE statement filters on
                    // group_objectID alone.
                    DeleteData(ref dbConnection, classroomId);
                }
                else
                {
                    classroom = null;
                    throw new DataAccessException("The Id provided as a ClassroomId is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while deleting a TechnicalSupport Detail for a Classroom", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.DeleteFromClassroom");
            }
        }

        /// <summary>
        /// Pedagogic group counterpart of DeleteFromClassroom.
        /// </summary>
        void IDaTechnicalSupportDetail.DeleteFromPedagogicGroup(Selvivik.Types.SelvivikId pedagogicGroupId)
        {
            LogDAFactory.Current.Debug("Entering IDaTechnicalSupportDetail.DeleteFromPedagogicGroup");
            DbConnection dbConnection = null;
            try
            {
                IDaPedagogicGroup pedagogicGroup = new DaPedagogicGroup();
                if (pedagogicGroup.GroupIsACorrectPedagogicGroup(pedagogicGroupId))
                {
                    pedagogicGroup = null;
                    dbConnection = SelectAndOpenConnection();
                    DeleteData(ref dbConnection, pedagogicGroupId);
                }
                else
                {
                    pedagogicGroup = null;
                    throw new DataAccessException("The Id provided as a pedagogic group is incorrect.");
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
            catch (Exception es)
            {
                throw new DataAccessException("Error while deleting a TechnicalSupport Detail for a Pedagogic group", es);
            }
            finally
            {
                CloseDBConnection(dbConnection);
                LogDAFactory.Current.Debug("Ending IDaTechnicalSupportDetail.DeleteFromPedagogicGroup");
            }
        }
        #endregion

        #region Private Data access

        /// <summary>
        /// Builds the INSERT on the caller's open connection and requires that exactly one row be
        /// written. The caller remains responsible for closing the connection.
        /// </summary>
        private void InsertData(ref DbConnection cnx, TechnicalSupportDetail tsd, Selvivik.Types.SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering private method InsertData");
            try
            {
                using (DbCommand cmd = DaTool.DefineQuery(cnx, InsertQuery()))
                {
                    // The group id is converted to its string form with ToString and bound as
                    // DbType.String for both the detail id and the group id. That makes each id
                    // text equal to the group's own id.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("group_technical_support_detailID", DbType.String, groupId.ToString()));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));
                    // Detail properties are bound directly as strings in the same order as the
                    // VALUES list of INSERT.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("disponibility_hours", DbType.String, tsd.HoursOfAvailability));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("phone_number", DbType.String, tsd.PhoneNumber));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("instant_messaging_applicationID", DbType.String, tsd.InstantMessagingApplication));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("instant_messagingID", DbType.String, tsd.InstantMessagingId));

                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // An insert that reports any count other than one, for example zero because of
                    // a trigger or a provider returning -1, raises a DataAccessException inside
                    // the try. That exception is rethrown unchanged by the catch below.
                    if(base.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Error while adding a TechnicalSupportDetail ! ExecuteNonQuery doesn't return 1.");
                }
            }
            catch (DataAccessTransactionException)
            {
                // re-throw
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while adding an TechnicalSupportDetail", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending  private method InsertData");
            }
        }

        /// <summary>
        /// Binds the group id and the four detail values to UPDATE and enforces a single affected
        /// row.
        /// </summary>
        private void UpdateData(ref DbConnection cnx, TechnicalSupportDetail tsd, Selvivik.Types.SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering private method UpdateData");
            try
            {
                using (DbCommand cmd = DaTool.DefineQuery(cnx, UpdateQuery()))
                {
                    // Parameter names must match the @ names in UPDATE. Their order here is not
                    // significant to the statement text.
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("disponibility_hours", DbType.String, tsd.HoursOfAvailability));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("phone_number", DbType.String, tsd.PhoneNumber));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("instant_messaging_applicationID", DbType.String, tsd.InstantMessagingApplication));
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("instant_messagingID", DbType.String, tsd.InstantMessagingId));

                    LogDAFactory.Current.Debug("Executing the Update");
                    // For example, a group with no detail row gives 0, and a group with two rows
                    // gives 2. Both raise a DataAccessException.
                    if (base.ExecuteNonQuery(cmd) != 1)
                        throw new DataAccessException("Error while updating a TechnicalSupportDetail ! ExecuteNonQuery doesn't return 1.");

                }
            }
            catch (DataAccessTransactionException)
            {
                // re-throw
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while Updating an TechnicalSupportDetail", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending  private method UpdateData");
            }
        }

        /// <summary>
        /// Runs SELECT for one group and turns the first row returned by ExecuteDataRow into a
        /// TechnicalSupportDetail.
        /// </summary>
        private TechnicalSupportDetail SelectData(ref DbConnection cnx, Selvivik.Types.SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering private method SelectData");
            try
            {
                using (DbCommand cmd = DaTool.DefineQuery(cnx, SelectQuery()))
                {
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the Select");
                    // The result depends on the base class's ExecuteDataRow. Only its null result
                    // is handled specially here.
                    DataRow dr = base.ExecuteDataRow(cmd);

                    // A null row is turned into an exception, so LoadByClassroom and
                    // LoadByPedagogicGroup never hand null back to their callers.
                    if (dr == null)
                        throw new DataAccessException("Error while Selecting a TechnicalSupportDetail !");

                    // The DbCommand is disposed by the using block after the mapping has copied
                    // the values out of the row.
                    return ExecuteMapping(dr);
                }
            }
            catch (DataAccessTransactionException)
            {
                // re-throw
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while Selecting an TechnicalSupportDetail", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending  private method SelectData");
            }
        }

        /// <summary>
        /// Deletes every detail row for the group and fails only when none was removed.
        /// </summary>
        private void DeleteData(ref DbConnection cnx, Selvivik.Types.SelvivikId groupId)
        {
            LogDAFactory.Current.Debug("Entering private method DeleteData");
            try
            {
                using (DbCommand cmd = DaTool.DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(DaTool.BuildSqlParameter("group_objectID", DbType.String, groupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the delete");
                    // Unlike Insert and Update, which need exactly one row, this accepts any
                    // positive count. Two rows for one group are both deleted without error.
                    if (base.ExecuteNonQuery(cmd) == 0)
                        throw new DataAccessException("Error while Deleting a TechnicalSupportDetail ! No row has been deleted");
                }
            }
            catch (DataAccessTransactionException)
            {
                // re-throw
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
            catch (Exception e)
            {
                throw new DataAccessException("Error while deleting an TechnicalSupportDetail", e);
            }
            finally
            {
                LogDAFactory.Current.Debug("Ending  private method DeleteData");
            }
        }

        /// <summary>
        /// Copies the four columns by name into a new TechnicalSupportDetail, leaving its other
        /// members at their defaults.
        /// </summary>
        private static TechnicalSupportDetail ExecuteMapping(DataRow dr)
        {
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
            TechnicalSupportDetail lTechSuppDet = new TechnicalSupportDetail();

            // SelectData has already rejected a null row before calling here. This branch only
            // matters for other callers of the method.
            if (dr != null)
            {
                try
                {
                    // Values pass through ToString, so a database NULL arrives as DBNull's string
                    // form and not as a null reference. A missing column raises an exception that
                    // the catch below wraps.
                    lTechSuppDet.HoursOfAvailability = dr["disponibility_hours"].ToString();
                    lTechSuppDet.InstantMessagingApplication = dr["instant_messaging_applicationID"].ToString();
                    lTechSuppDet.InstantMessagingId = dr["instant_messagingID"].ToString();
                    lTechSuppDet.PhoneNumber = dr["phone_number"].ToString();
                }
                catch (Exception e)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
                }
            }
            else
            {
                return null;
            }
            return lTechSuppDet;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each constructor forwards its argument to the matching DaTool constructor. Transaction
        /// handling is decided there, not in this class.
        /// </summary>
        public DaTechnicalSupportDetail(bool needTransaction) : base(needTransaction) { }
        public DaTechnicalSupportDetail(DbTransaction reusableTransaction) : base(reusableTransaction) { }
        /// <summary>
        /// Uses DaTool's parameterless constructor. This is the form the factory's parameterless
        /// CreateFactory returns.
        /// </summary>
        public DaTechnicalSupportDetail() { }
        #endregion
    }
    #endregion
}
