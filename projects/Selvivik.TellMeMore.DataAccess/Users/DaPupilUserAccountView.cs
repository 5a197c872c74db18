/*
 * Reads pupil account views from the database and turns each result row into a
 * PupilUserAccountView. LoadById runs one fixed query for a single pupil. SelectAll picks one of
 * twelve fixed join queries from which ids are null, SelectByFilter builds one SQL statement from
 * the ids that are set after checking that each exists, and SelectByTutorAndDiscipline runs its
 * own fixed query. Each of these methods opens a connection, closes it in a finally block, and
 * lends it to any private helper it calls. Every row goes through ExecuteMapping, which reads
 * columns by name.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Text;

using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>Manages the Pupil account view data</summary>
    internal sealed class DaPupilUserAccountView : DaTool, IDaPupilUserAccountView
    {
        /// <summary>C'tor</summary>
        public DaPupilUserAccountView(bool needTransaction) : base(needTransaction) { }

        /// <summary>C'tor</summary>
        public DaPupilUserAccountView(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        /// <summary>C'tor</summary>
        public DaPupilUserAccountView() { }

        /// <summary>
        /// All the fixed queries share this column list. ExecuteMapping reads the columns by name,
        /// so any column it reads must stay in every query; t_parameters_pupils is taken whole
        /// through T.*.
        /// </summary>
        private const string SELECT = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID WHERE O.user_actorID=@user_actorID";

        /// <summary>
        /// Filtering happens inside the INNER JOIN condition on j_users_actors_objects rather than
        /// in a WHERE clause. A pupil linked to several objects can appear once for each matching
        /// link.
        /// </summary>
        private const string SELECT_BY_CLIENT = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @clientID";

        /// <summary>
        /// The pupil reaches the administrative group through each of its object links, matched on
        /// O.user_actor_objectID. Nothing limits the client, and there is no DISTINCT, so a pupil
        /// in the group through two links comes back twice.
        /// </summary>
        private const string SELECT_BY_ADMIN_GROUP = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID INNER JOIN j_clients_administrative_groups_users AS AG ON AG.user_actor_objectID = O.user_actor_objectID AND AG.client_administrative_groupID = @administrative_groupID";

        /// <summary>
        /// This joins the pupil's actor row straight to the pedagogic group table and uses no
        /// j_users_actors_objects row. A pupil with no linked object can still appear here, which
        /// is not true for the admin-group or client queries.
        /// </summary>
        private const string SELECT_BY_PEDAGO_GROUP = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID";

        /// <summary>
        /// The classroom is matched on the pupil's user_actorID in j_classrooms_hr_managers, with
        /// no object link. Like every fixed query, it does not test active_user, so active and
        /// inactive pupils both come back.
        /// </summary>
        private const string SELECT_BY_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        /// <summary>
        /// The host is reached through the pupil's linked objects joined to t_clients, so only
        /// links whose object is a client count.
        /// </summary>
        private const string SELECT_BY_HOST = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID INNER JOIN t_clients AS C ON O.objectID = C.clientID AND C.hostID = @hostID";

        /// <summary>
        /// Both joins hang off A.user_actorID, so a pupil must be in the group and in the
        /// classroom. The rows multiply: two matching group rows times three classroom rows gives
        /// six copies of one pupil.
        /// </summary>
        private const string SELECT_BY_PEDAGO_GROUP_AND_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        /// <summary>
        /// The admin-group join goes through the object link and the pedagogic-group join goes
        /// through the actor row. Both must match for the pupil to appear, so the two filters
        /// combine as AND.
        /// </summary>
        private const string SELECT_BY_ADMIN_GROUP_AND_PEDAGO_GROUP = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID INNER JOIN j_clients_administrative_groups_users AS AG ON AG.user_actor_objectID = O.user_actor_objectID AND AG.client_administrative_groupID = @administrative_groupID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID";

        private const string SELECT_BY_ADMIN_GROUP_AND_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID INNER JOIN j_clients_administrative_groups_users AS AG ON AG.user_actor_objectID = O.user_actor_objectID AND AG.client_administrative_groupID = @administrative_groupID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        /// <summary>
        /// This chains all three membership joins. A pupil appears once for every combination of
        /// matching admin-group link, pedagogic-group row and classroom row.
        /// </summary>
        private const string SELECT_BY_ADMIN_GROUP_PEDAGO_GROUP_AND_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID INNER JOIN j_clients_administrative_groups_users AS AG ON AG.user_actor_objectID = O.user_actor_objectID AND AG.client_administrative_groupID = @administrative_groupID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        /// <summary>
        /// The client condition sits in the join on j_users_actors_objects, as in SELECT_BY_CLIENT,
        /// and the pedagogic-group join is added next to it. Both must match.
        /// </summary>
        private const string SELECT_BY_CLIENT_AND_PEDAGO_GROUP = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @clientID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID";

        private const string SELECT_BY_CLIENT_AND_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @clientID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        private const string SELECT_BY_CLIENT_PEDAGO_GROUP_AND_CLASS_ROOM = @"SELECT U.userID, U.creation_date, U.user_name, U.first_name, U.last_name, U. time_zoneID, U.email_address, U.password_modified, U.connection_parameter_sent, U.languageID, U.phone_number, U.instant_messagingID, U.instant_messaging_applicationID, T.*, A.active_user FROM t_users AS U INNER JOIN j_users_actors AS A ON U.userID = A.userID AND A.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON A.user_actorID = T.user_actorID INNER JOIN j_users_actors_objects AS O ON A.user_actorID = O.user_actorID AND O.objectID = @clientID INNER JOIN j_pedagogic_groups_services_providers AS PGSP ON PGSP.user_actorID = A.user_actorID AND PGSP.pedagogic_groupID = @pedagogic_groupID INNER JOIN j_classrooms_hr_managers AS CRM ON CRM.user_actorID = A.user_actorID AND CRM.classroomID = @classroomID";

        /// <summary>
        /// Unlike the other queries, this selects U.* and filters the discipline on both the
        /// tutor's teaching project and the pupil's learning project. A pupil is returned only when
        /// both sides refer to the same discipline.
        /// </summary>
        private const string SELECT_BY_TUTOR_DISCIPLINE = @"SELECT U.*, T.*, JUA.active_user FROM t_users AS U INNER JOIN j_users_actors AS JUA ON U.userID = JUA.userID AND JUA.actorID = 'Pupil' INNER JOIN t_parameters_pupils AS T ON T.user_actorID = JUA.user_actorID INNER JOIN j_learning_projects_pupils AS JLPP ON JLPP.user_actorID = JUA.user_actorID INNER JOIN j_pupils_tutors_projects AS JPTP ON JPTP.learning_project_pupilID = JLPP.learning_project_pupilID INNER JOIN j_teaching_projects_tutors AS JTPT ON JTPT.teaching_project_tutorID = JPTP.teaching_project_tutorID WHERE JTPT.user_actorID = @tutorID AND JTPT.disciplineID = @disciplineID AND JLPP.disciplineID = @disciplineID";

        #region Generate queries

        /// <summary>
        /// Each query method below returns its constant unchanged. The SQL text is fixed at compile
        /// time, so changing a filter means editing the matching constant and keeping its @ names
        /// in line with the helper that binds them.
        /// </summary>
        private static String SelectQuery()
        {
            // The query binds @user_actorID. Because it joins j_users_actors_objects, a pupil with
            // no linked object returns no row.
            return SELECT;
        }

        private static String SelectByClientQuery()
        {
            // The client id is tested inside the join rather than in a WHERE clause. With INNER
            // JOIN the set of rows is the same either way.
            return SELECT_BY_CLIENT;
        }

        private static String SelectByAdminGroupQuery()
        {
            return SELECT_BY_ADMIN_GROUP;
        }

        private static String SelectByAdminGroupAndPedagoGroupQuery()
        {
            return SELECT_BY_ADMIN_GROUP_AND_PEDAGO_GROUP;
        }

        private static String SelectByAdminGroupAndClassroomQuery()
        {
            return SELECT_BY_ADMIN_GROUP_AND_CLASS_ROOM;
        }

        private static String SelectByAdminGroupPedagoGroupAndClassRoomQuery()
        {
            return SELECT_BY_ADMIN_GROUP_PEDAGO_GROUP_AND_CLASS_ROOM;
        }

        private static String SelectByClientAndPedagoGroupQuery()
        {
            return SELECT_BY_CLIENT_AND_PEDAGO_GROUP;
        }

        private static String SelectByClientAndClassroomQuery()
        {
            return SELECT_BY_CLIENT_AND_CLASS_ROOM;
        }

        private static String SelectByClientPedagoGroupAndClassRoomQuery()
        {
            return SELECT_BY_CLIENT_PEDAGO_GROUP_AND_CLASS_ROOM;
        }

        private static String SelectByHostQuery()
        {
            return SELECT_BY_HOST;
        }

        /// <summary>
        /// This returns the pedagogic-group-only query, used by SelectAll when no admin group or
        /// client is given.
        /// </summary>
        private static String SelectByPedagoGroupQuery()
        {
            return SELECT_BY_PEDAGO_GROUP;
        }

        /// <summary>
        /// This returns the classroom-only query, used by SelectAll when no admin group or client
        /// is given.
        /// </summary>
        private static String SelectByClassRoomQuery()
        {
            return SELECT_BY_CLASS_ROOM;
        }

        /// <summary>
        /// This returns the pedagogic-group plus classroom query for the case with no admin group
        /// or client.
        /// </summary>
        private static String SelectByPedagoGroupAndClassRoomQuery()
        {
            return SELECT_BY_PEDAGO_GROUP_AND_CLASS_ROOM;
        }

        private static String SelectByTutorAndDisciplineQuery()
        {
            return SELECT_BY_TUTOR_DISCIPLINE;
        }

        #endregion

        #region CRUD (read) : SELECT functions

        #region Implement IDaDataReader

        /// <summary>
        /// Looks up one pupil by the user_actorID of its pupil actor row, not by userID. If no row
        /// comes back, the method throws DataAccessRecordNotFoundException instead of returning
        /// null.
        /// </summary>
        PupilUserAccountView IDaDataReader<PupilUserAccountView>.LoadById(SelvivikId pupilId)
        {
            // Entry and exit are logged at Debug level, and the exit message is written in the
            // finally block so it appears on every path.
            LogDAFactory.Current.Debug("Entering DaPupilUserAccountView.LoadById");

            // cnx starts as null so the finally block has a variable to pass even when opening the
            // connection fails.
            DbConnection cnx = null;

            try
            {
                // The connection is opened inside the try, so a failure to open is handled by the
                // catch clauses below.
                cnx = SelectAndOpenConnection();

                // DefineQuery ties the command to this connection. The using block disposes the
                // command before the finally block closes the connection.
                using (DbCommand command = DefineQuery(cnx, SelectQuery()))
                {
                    // The id is bound as text under the name user_actorID, which matches the
                    // @user_actorID placeholder in SELECT.
                    command.Parameters.Add(BuildSqlParameter("user_actorID", System.Data.DbType.String, pupilId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    // ExecuteDataRow hands back a single row or null. The null case is what leads
                    // to the not-found exception below.
                    DataRow dr = ExecuteDataRow(command);

                    // Mapping only happens for a non-null row, so the null return of
                    // ExecuteMapping(DataRow) is never passed on by this method.
                    if (dr != null)
                        return ExecuteMapping(dr);

                    // This is thrown inside the try block. The first catch clause rethrows it as
                    // is, so the generic handler below does not wrap it.
                    throw new DataAccessRecordNotFoundException("Unable to get data for the pupil : " + pupilId.ToString());
                }
            }
            catch (DataAccessRecordNotFoundException) { throw; }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception readException)
            {
                // Anything not already a data-access exception, including a mapping failure that
                // is not one, is wrapped here with the original as the inner exception.
                throw new DataAccessException("Error while retreiving a single PupilUserAccountView", readException);
            }
            finally 
            {
                // Runs on every path, including the not-found throw, so the connection opened
                // above is always closed.
                base.CloseDBConnection(cnx);
                // This log line runs after the connection is closed.
                LogDAFactory.Current.Debug("Ending DaPupilUserAccountView.LoadById");
            }
        }

        /// <summary>
        /// The interface member is present, but calling it always throws.
        /// </summary>
        Collection<PupilUserAccountView> IDaDataReader<PupilUserAccountView>.SelectAll()
        {
            // Because this throws DataAccessException rather than returning an empty collection, a
            // caller cannot mistake it for a query that found no pupils.
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        /// <summary>
        /// Builds one dynamic query from whichever filters are set. An id counts as set only when
        /// it is non-null and its string form is not empty, so an empty id behaves like no filter.
        /// Each set id is checked for existence first, and a missing one throws
        /// DataAccessRecordNotFoundException before any connection is opened.
        /// </summary>
        Collection<PupilUserAccountView> IDaPupilUserAccountView.SelectByFilter(SelvivikId hostId, SelvivikId clientId, SelvivikId adminGroupId, SelvivikId pedagogicGroupId, SelvivikId classroomId, ActiveStateFilter activeState)
        {
            // These flags decide both which existence checks run and which joins and parameters
            // are added below, so the SQL text and the parameter list stay in step.
            bool hostIsSet = (hostId != null && hostId.ToString().Length > 0);
            // Each flag applies the same rule: a null id or one whose string form is empty leaves
            // the flag false. That removes both its existence check and its SQL fragment.
            bool clientIsSet = (clientId != null && clientId.ToString().Length > 0);
            bool adminGroupIsSet = (adminGroupId != null && adminGroupId.ToString().Length > 0);
            bool pedagoGroupIsSet = (pedagogicGroupId != null && pedagogicGroupId.ToString().Length > 0);
            bool classroomIsSet = (classroomId != null && classroomId.ToString().Length > 0);

            // These existence checks each go through their own data-access object, outside this
            // method's connection and try block, so their exceptions reach the caller without
            // being wrapped.
            if (hostIsSet)
            {
                // The checks run in a fixed order: host, client, admin group, pedagogic group,
                // classroom. If both the host and the client are missing, only the host message is
                // thrown.
                IDaHost daHost = DaHostFactory.CreateFactory();
                // Each check creates its own data-access object through a factory and does not use
                // this method's connection, which has not been opened yet.
                if (!daHost.HostExists(hostId))
                {
                    throw new DataAccessRecordNotFoundException("Cannot get data for this hostID : " + hostId);
                }
            }

            if (clientIsSet)
            {
                IDaClient daClient = DaClientFactory.CreateFactory();
                // This check only confirms that the client exists. Whether it belongs to the given
                // host is left to the SQL, so a mismatch yields an empty collection rather than an
                // exception.
                if (!daClient.ClientExists(clientId))
                {
                    throw new DataAccessRecordNotFoundException("Cannot get data for this ClientID : " + clientId);
                }
            }

            if (adminGroupIsSet)
            {
                IDaAdministrativeGroup daAdminGroup = DaAdministrativeGroupFactory.CreateFactory();
                // An unknown administrative group stops the method here, which differs from
                // SelectAll, where an unknown id just gives no rows.
                if (!daAdminGroup.AdministrativeGroupExists(adminGroupId))
                {
                    throw new DataAccessRecordNotFoundException("Cannot get data for this adminGroupID : " + adminGroupId);
                }
            }

            if (pedagoGroupIsSet)
            {
                IDaPedagogicGroup daPedagoGroup = DaPedagogicGroupFactory.CreateFactory();
                // This existence check runs even when the classroom is also set, so both ids must
                // exist before any SQL is built.
                if (!daPedagoGroup.PedagogicGroupExists(pedagogicGroupId))
                {
                    throw new DataAccessRecordNotFoundException("Cannot get data for this pedagoGroupID : " + pedagogicGroupId);
                }
            }

            if (classroomIsSet)
            {
                IDaClassroom daClassRoom = DaClassroomFactory.CreateFactory();
                // The classroom is the last check. After it passes, every set id is known to
                // exist.
                if (!daClassRoom.ClassroomExists(classroomId))
                {
                    throw new DataAccessRecordNotFoundException("Cannot get data for this classRoomID : " + classroomId);
                }
            }

            // The connection variable is declared after the checks, so a failed check never opens
            // or closes a connection.
            DbConnection cnx = null;

            try
            {
                // This Debug line is written only after all existence checks pass. A not-found
                // exception above leaves no Entering entry in the log.
                LogDAFactory.Current.Debug("Entering SelectByFilter");

                // The FROM list uses comma joins, and every join condition lives in sqlWhere. A
                // table added here needs its matching condition appended to sqlWhere, or the
                // result becomes a cross product.
                StringBuilder sqlFrom = new StringBuilder("FROM t_users AS U, j_users_actors AS JUA, t_parameters_pupils AS T ");
                // Every WHERE fragment ends with a trailing space, so the next fragment can start
                // with "AND" and concatenate without a separator.
                StringBuilder sqlWhere = new StringBuilder("WHERE U.userID = JUA.userID AND JUA.actorID = 'Pupil' AND JUA.user_actorID = T.user_actorID ");

                // ActiveStateFilter values other than ActiveOnly and InactiveOnly add no condition, so
                // both active and inactive pupils are returned.
                if (activeState == ActiveStateFilter.ActiveOnly)
                {
                    // active_user is compared with the number 1 here. ExecuteMapping reads the
                    // same column back through DaTool.TrueOrFalse.
                    sqlWhere.Append("AND JUA.active_user = 1 ");
                }
                else if (activeState == ActiveStateFilter.InactiveOnly)
                {
                    // InactiveOnly keeps only rows whose active_user is 0.
                    sqlWhere.Append("AND JUA.active_user = 0 ");
                }

                // The client filter goes through the client table, which lets the host condition
                // be added on the same row. Without a client, the host is reached through any
                // linked client.
                if (clientIsSet)
                {
                    // The two tables are appended once, whether or not the host is also set, so
                    // the aliases JUAO and C each occur a single time in the FROM list.
                    sqlFrom.Append(", j_users_actors_objects AS JUAO, t_clients AS C");

                    // With both ids set, client and host are tested on the same C row. A client
                    // from another host matches no row, even though both ids passed their
                    // existence checks.
                    if (hostIsSet)  //  if clientID and hostID are set
                        sqlWhere.Append("AND C.clientID = @clientID AND C.hostID = @hostID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
                    else sqlWhere.Append("AND C.clientID = @clientID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
                }
                else if (hostIsSet)
                {
                    // This is the same table pair as the client branch. It is added only when no
                    // client is set, so the aliases never appear twice.
                    sqlFrom.Append(", j_users_actors_objects AS JUAO, t_clients AS C");
                    // A pupil linked to several clients of the host produces one row per link
                    // before the SELECT DISTINCT collapses them.
                    sqlWhere.Append("AND C.hostID = @hostID AND C.clientID = JUAO.objectID AND JUAO.user_actorID = JUA.user_actorID ");
                }
                if (adminGroupIsSet)
                {
                    // The admin-group table is appended independently of the client and host
                    // branches, so this works with or without JUAO present.
                    sqlFrom.Append(", j_clients_administrative_groups_users AS JCAGU");
                    // The placeholder here is @client_administrative_groupID. The parameter added
                    // below must use that exact name, not the administrative_groupID used by the
                    // fixed queries.
                    sqlWhere.Append("AND JCAGU.user_actor_objectID = JUA.user_actorID AND JCAGU.client_administrative_groupID = @client_administrative_groupID ");
                }
                // Group and classroom both filter on group_objectID; when both are set the
                // classroom uses its own learning-project joins.
                if (pedagoGroupIsSet || classroomIsSet)
                {
                    // A single pair of learning-project tables serves the pedagogic-group filter,
                    // or the classroom filter when that is set alone.
                    sqlFrom.Append(", j_learning_projects_pupils AS JLPP, j_pupils_tutors_projects AS JPTP");
                    // These conditions link the pupil to its learning projects and then to the
                    // tutor projects whose group_objectID is tested next.
                    sqlWhere.Append("AND JUA.user_actorID = JLPP.user_actorID AND JLPP.learning_project_pupilID = JPTP.learning_project_pupilID ");

                    if (pedagoGroupIsSet)
                    {
                        // The pedagogic group is compared with group_objectID of the tutor-project
                        // row reached through the pupil's learning project.
                        sqlWhere.Append("AND JPTP.group_objectID = @pedagogic_groupID ");
                    }
                    if (classroomIsSet)
                    {
                        if (pedagoGroupIsSet)
                        {
                            // A second alias pair lets the classroom match on a different project
                            // row. With one JPTP row, group_objectID would have to equal both
                            // @pedagogic_groupID and @classroomID, which only two equal ids
                            // satisfy.
                            sqlFrom.Append(", j_learning_projects_pupils AS JLPPC, j_pupils_tutors_projects AS JPTPC");
                            // The classroom branch repeats the pupil-to-project join conditions
                            // for the new aliases. Without them, JLPPC and JPTPC would not be tied
                            // to this pupil and would multiply rows.
                            sqlWhere.Append("AND JUA.user_actorID = JLPPC.user_actorID AND JLPPC.learning_project_pupilID = JPTPC.learning_project_pupilID AND JPTPC.group_objectID = @classroomID ");
                        }
                        else sqlWhere.Append("AND JPTP.group_objectID = @classroomID ");
                    }
                }

                // DISTINCT collapses the repeated rows that the one-to-many project joins produce
                // for a pupil linked through several projects.
                string sqlquery = "SELECT DISTINCT U.*, T.*, JUA.active_user  " + sqlFrom.ToString() + " " + sqlWhere.ToString();

                // Only fixed SQL fragments are concatenated; every id value is bound as a
                // parameter below.
                LogDAFactory.Current.Info("A dynamic SQL Query has been created : " + sqlquery);

                // The connection is opened only after the SQL text is complete, just before the
                // command needs it.
                cnx = SelectAndOpenConnection();

                // The full dynamic SQL has already been logged at Info level above, so the exact
                // statement that runs can be found in the log.
                using (DbCommand command = DefineQuery(cnx, sqlquery))
                {
                    // Parameters are added in the same cases as the flags above. The parameter
                    // names must match the @ names used in the WHERE fragments.
                    if (hostIsSet)
                        command.Parameters.Add(BuildSqlParameter("hostID", System.Data.DbType.String, hostId.ToString()));

                    // The clientID parameter is bound whenever the client flag is set, and both
                    // client branches above reference @clientID.
                    if (clientIsSet)
                        command.Parameters.Add(BuildSqlParameter("clientID", System.Data.DbType.String, clientId.ToString()));

                    // The name must match the @client_administrative_groupID placeholder in the
                    // admin-group fragment.
                    if (adminGroupIsSet)
                        command.Parameters.Add(BuildSqlParameter("client_administrative_groupID", System.Data.DbType.String, adminGroupId.ToString()));

                    // One @classroomID parameter serves either placeholder form, JPTP or JPTPC,
                    // whichever the branch above wrote.
                    if (classroomIsSet)
                        command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                    // One @pedagogic_groupID parameter serves the JPTP condition in every case
                    // where the pedagogic group is set.
                    if (pedagoGroupIsSet)
                        command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));

                    LogDAFactory.Current.Debug("Executing the Select Query");

                    // The DataView is mapped in full. With no matching pupils the result is an
                    // empty collection, not an exception.
                    DataView dv = ExecuteDataView(command);
                    return ExecuteMapping(dv);
                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // Any other exception, such as a failure in ExecuteDataView, is wrapped with the
                // dynamic-query message.
                throw new DataAccessException("Error while executing the dynamic Query.", ex);
            }
            finally
            {
                // This closes the connection opened above. When the exception came from opening
                // it, cnx is still null.
                base.CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending SelectByFilter");
            }
        }

        /// <summary>gets all the pupils account view for a client (belonging to the current host).</summary>
        /// <exception cref="DataAccessException">Thrown when an error has occurred.</exception>
        Collection<PupilUserAccountView> IDaPupilUserAccountView.SelectAll(SelvivikId hostId, SelvivikId clientId, SelvivikId adminGroupId, SelvivikId pedagogicGroupId, SelvivikId classroomId)
        {
            // Unlike SelectByFilter, this method checks no ids for existence. An unknown id simply
            // matches no rows.
            LogDAFactory.Current.Debug("Entering DaPupilUserAccountView.SelectAllByClient");

            DbConnection cnx = null;

            try
            {
                // One connection is opened here and handed to whichever helper runs. The finally
                // block closes it, so the helpers never close it themselves.
                cnx = SelectAndOpenConnection();

                // The branches use plain null tests, so an id with an empty string form counts as
                // set here and is bound as an empty string. The admin group takes priority: when
                // it is set, clientId and hostId are ignored.
                if (adminGroupId != null)
                {
                    // Within each branch the four tests cover every null or non-null combination
                    // of pedagogic group and classroom.
                    if (pedagogicGroupId == null && classroomId == null)
                    {
                        // Each helper receives the already-open connection. Exceptions from the
                        // helpers are not caught inside them and reach the catch clauses of this
                        // method.
                        return this.SelectByAdminGroup(ref cnx, adminGroupId);
                    }

                    if (pedagogicGroupId != null && classroomId == null)
                    {
                        // With the admin group and pedagogic group set, the classroom is null and
                        // the two-filter query is used.
                        return this.SelectByAdminGroupAndPedagoGroup(ref cnx, adminGroupId, pedagogicGroupId);
                    }

                    if (pedagogicGroupId == null && classroomId != null)
                    {
                        // With the admin group and classroom set and the pedagogic group null,
                        // this runs the admin-group plus classroom query.
                        return this.SelectByAdminGroupAndClassroom(ref cnx, adminGroupId, classroomId);
                    }

                    if (pedagogicGroupId != null && classroomId != null)
                    {
                        // All three ids are set, so this runs the three-join admin-group query.
                        return this.SelectByAdminGroupPedagoGroupAndClassroom(ref cnx, adminGroupId, pedagogicGroupId, classroomId);
                    }
                }
                else if (clientId != null)
                {
                    // The client branch is reached only when adminGroupId is null. hostId is still
                    // ignored here.
                    if (pedagogicGroupId == null && classroomId == null)
                    {
                        // With only the client set, this returns every pupil with an object link
                        // to that client.
                        return this.SelectByClient(ref cnx, clientId);
                    }

                    if (pedagogicGroupId != null && classroomId == null)
                    {
                        // With the client and pedagogic group set, this runs the client plus
                        // pedagogic-group query.
                        return this.SelectByClientAndPedagoGroup(ref cnx, clientId, pedagogicGroupId);
                    }

                    if (pedagogicGroupId == null && classroomId != null)
                    {
                        // With the client and classroom set, this runs the client plus classroom
                        // query.
                        return this.SelectByClientAndClassRoom(ref cnx, clientId, classroomId);
                    }

                    if (pedagogicGroupId != null && classroomId != null)
                    {
                        // With the client, pedagogic group and classroom all set, this runs the
                        // three-filter client query.
                        return this.SelectByClientPedagoGroupAndClassroom(ref cnx, clientId, pedagogicGroupId, classroomId);
                    }
                }
                else
                {
                    // With no group, client, classroom or host, the method throws rather than
                    // selecting every pupil.
                    if (pedagogicGroupId == null && classroomId == null)
                    {
                        // A host is needed only on this path, where no admin group, client,
                        // pedagogic group or classroom is given.
                        if (hostId == null)
                        {
                            // This exception is a DataAccessException, so the catch clauses below
                            // rethrow it unchanged instead of wrapping it.
                            throw new DataAccessException("Error while retreiving all PupilUserAccountView.");
                        }

                        // Only here is hostId used, to return pupils linked to any client of that
                        // host.
                        return this.SelectByHost(ref cnx, hostId);
                    }

                    if (pedagogicGroupId != null && classroomId == null)
                    {
                        // Without an admin group or client, the pedagogic group alone decides the
                        // result, across every client. hostId is not applied.
                        return this.SelectByPedagoGroup(ref cnx, pedagogicGroupId);
                    }

                    if (pedagogicGroupId == null && classroomId != null)
                    {
                        // With only the classroom set, this lists its pupils regardless of client
                        // or host.
                        return this.SelectByClassroom(ref cnx, classroomId);
                    }

                    if (pedagogicGroupId != null && classroomId != null)
                    {
                        // With the pedagogic group and classroom set, the rows come from the
                        // two-join query with no client or host limit.
                        return this.SelectByPedagoGroupAndClassroom(ref cnx, pedagogicGroupId, classroomId);
                    }
                }
                // This line is reached only if none of the branches above returned.
                return new Collection<PupilUserAccountView>();
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception readException)
            {
                // Mapping or query failures that are not data-access exceptions are wrapped with
                // this message.
                throw new DataAccessException("Error while retreiving all PupilUserAccountView of a client", readException);
            }
            finally
            {
                // The connection is closed once here for whichever helper ran, and also when the
                // host-missing exception was thrown.
                base.CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaPupilUserAccountView.SelectAllByClient");
            }
        }

        /// <summary>Method retrieving the Pupils' data by a tutor Id and a discipline Id</summary>
        Collection<PupilUserAccountView> IDaPupilUserAccountView.SelectByTutorAndDiscipline(SelvivikId tutorId, SelvivikId disciplineId)
        {
            // The tutor check below runs outside the try block, so its not-found exception reaches
            // the caller unwrapped and no connection is opened.
            LogDAFactory.Current.Debug("Entering DaPupilUserAccountView.SelectByTutorAndDiscipline");

            // Only the tutor is checked for existence. An unknown discipline gives an empty
            // collection.
            IDaTutor daTutor = DaTutorFactory.CreateFactory();
            if (!daTutor.TutorExists(tutorId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this tutor ID : " + tutorId);
            }

            DbConnection cnx = null;

            try
            {
                // The connection is opened only after the tutor check has passed.
                cnx = SelectAndOpenConnection();

                using (DbCommand command = DefineQuery(cnx, SelectByTutorAndDisciplineQuery()))
                {
                    // Binds the tutor id that the query compares with JTPT.user_actorID.
                    command.Parameters.Add(BuildSqlParameter("tutorID", System.Data.DbType.String, tutorId.ToString()));
                    // One disciplineID parameter fills both @disciplineID references, in the
                    // tutor's teaching project and in the pupil's learning project.
                    command.Parameters.Add(BuildSqlParameter("disciplineID", System.Data.DbType.String, disciplineId.ToString()));

                    LogDAFactory.Current.Debug("Executing the SelectByTutorAndDisciplineQuery");

                    // A pupil tied to the tutor through several projects in the discipline comes
                    // back once per project row, since this query has no DISTINCT.
                    DataView dv = ExecuteDataView(command);
                    // Every row is mapped, so the result can hold repeated views of one pupil.
                    return ExecuteMapping(dv);
                }
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception readException)
            {
                // Wraps unexpected failures, such as a null disciplineId failing in ToString, as a
                // DataAccessException.
                throw new DataAccessException("Error while retreiving all PupilUserAccountView of a tutor and a discipline", readException);
            }
            finally 
            {
                base.CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaPupilUserAccountView.SelectByTutorAndDiscipline");
            }
        }

        /// <summary>
        /// The connection is passed by ref but never reassigned here. The caller still owns it and
        /// closes it.
        /// </summary>
        private Collection<PupilUserAccountView> SelectByAdminGroup(ref DbConnection cnx, SelvivikId adminGroupId)
        {
            // This runs on the caller's open connection and opens no connection of its own.
            using (DbCommand command = DefineQuery(cnx, SelectByAdminGroupQuery()))
            {
                // The name administrative_groupID matches the placeholder in
                // SELECT_BY_ADMIN_GROUP.
                command.Parameters.Add(BuildSqlParameter("administrative_groupID", System.Data.DbType.String, adminGroupId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                // An empty result maps to an empty collection, which SelectAll returns as is.
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByAdminGroupAndPedagoGroup(ref DbConnection cnx, SelvivikId adminGroupId, SelvivikId pedagogicGroupId)
        {
            // Both parameters below must be present, because the query joins on
            // @administrative_groupID and @pedagogic_groupID.
            using (DbCommand command = DefineQuery(cnx, SelectByAdminGroupAndPedagoGroupQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("administrative_groupID", System.Data.DbType.String, adminGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByAdminGroupAndClassroom(ref DbConnection cnx, SelvivikId adminGroupId, SelvivikId classroomId)
        {
            // This binds @administrative_groupID and @classroomID for the admin-group plus
            // classroom query.
            using (DbCommand command = DefineQuery(cnx, SelectByAdminGroupAndClassroomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("administrative_groupID", System.Data.DbType.String, adminGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByAdminGroupPedagoGroupAndClassroom(ref DbConnection cnx, SelvivikId adminGroupId, SelvivikId pedagogicGroupId, SelvivikId classroomId)
        {
            // This helper binds all three ids, matching the three joined membership tables.
            using (DbCommand command = DefineQuery(cnx, SelectByAdminGroupPedagoGroupAndClassRoomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("administrative_groupID", System.Data.DbType.String, adminGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByClient(ref DbConnection cnx, SelvivikId clientId)
        {
            // This binds @clientID, which the query tests in the join on j_users_actors_objects.
            using (DbCommand command = DefineQuery(cnx, SelectByClientQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("clientID", System.Data.DbType.String, clientId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByClientAndPedagoGroup(ref DbConnection cnx, SelvivikId clientId, SelvivikId pedagogicGroupId)
        {
            // This binds the client and pedagogic group for the combined join query.
            using (DbCommand command = DefineQuery(cnx, SelectByClientAndPedagoGroupQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("clientID", System.Data.DbType.String, clientId.ToString()));
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByClientAndClassRoom(ref DbConnection cnx, SelvivikId clientId, SelvivikId classroomId)
        {
            // This binds the client and classroom. Their joins reach the pupil through different
            // tables, the object link and the classroom table.
            using (DbCommand command = DefineQuery(cnx, SelectByClientAndClassroomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("clientID", System.Data.DbType.String, clientId.ToString()));
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByClientPedagoGroupAndClassroom(ref DbConnection cnx, SelvivikId clientId, SelvivikId pedagogicGroupId, SelvivikId classroomId)
        {
            // The three ids are bound one for each join condition in the query.
            using (DbCommand command = DefineQuery(cnx, SelectByClientPedagoGroupAndClassRoomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("clientID", System.Data.DbType.String, clientId.ToString()));
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByHost(ref DbConnection cnx, SelvivikId hostId)
        {
            // The host id is compared with t_clients.hostID, reached through each of the pupil's
            // object links.
            using (DbCommand command = DefineQuery(cnx, SelectByHostQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("hostID", System.Data.DbType.String, hostId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByPedagoGroup(ref DbConnection cnx, SelvivikId pedagogicGroupId)
        {
            // This binds @pedagogic_groupID alone. No client or host limits the rows.
            using (DbCommand command = DefineQuery(cnx, SelectByPedagoGroupQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByClassroom(ref DbConnection cnx, SelvivikId classroomId)
        {
            // This binds @classroomID alone for the classroom-only query.
            using (DbCommand command = DefineQuery(cnx, SelectByClassRoomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        private Collection<PupilUserAccountView> SelectByPedagoGroupAndClassroom(ref DbConnection cnx, SelvivikId pedagogicGroupId, SelvivikId classroomId)
        {
            // This binds the pedagogic group and classroom together for the two-join query.
            using (DbCommand command = DefineQuery(cnx, SelectByPedagoGroupAndClassRoomQuery()))
            {
                command.Parameters.Add(BuildSqlParameter("pedagogic_groupID", System.Data.DbType.String, pedagogicGroupId.ToString()));
                command.Parameters.Add(BuildSqlParameter("classroomID", System.Data.DbType.String, classroomId.ToString()));

                LogDAFactory.Current.Debug("Executing the Select Query");
                DataView dv = ExecuteDataView(command);

                return ExecuteMapping(dv);
            }
        }

        #endregion

        #region Business/DAL mapping helper functions

        /// <summary>Maps the DAL data to the business object instance</summary>
        /// <param name="dr">dataRow containing the data</param>
        /// <returns>Returns a filled business data instance</returns>
        private static PupilUserAccountView ExecuteMapping(DataRow dr)
        {
            // A null row returns null instead of throwing. LoadById checks for null itself before
            // calling this.
            if (dr != null)
            {
                // Mapping logs its own Debug entry and exit for every row, so a large result
                // writes two log lines per pupil.
                LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

                // data is declared outside the try so it can be returned after the catch block.
                PupilUserAccountView data = null;

                //mapping 
                try
                {
                    //Load user account view
                    data = new PupilUserAccountView();
                    // A value conversion that fails, or a missing column, is wrapped by the catch
                    // below into a DataAccessException.
                    data.UserAccountId = new SelvivikId(dr["userID"].ToString());
                    // The flag columns are read as text and converted by DaTool.TrueOrFalse.
                    data.UserAccountConnectionParametersSent = DaTool.TrueOrFalse(dr["connection_parameter_sent"].ToString());
                    data.UserAccountPasswordModified = DaTool.TrueOrFalse(dr["password_modified"].ToString());
                    // For NULL text columns, DBNull.ToString() gives an empty string, so a NULL
                    // first name or email maps to "" rather than null.
                    data.UserAccountUserName = dr["user_name"].ToString();
                    data.UserAccountFirstName = dr["first_name"].ToString();
                    data.UserAccountLastName = dr["last_name"].ToString();
                    data.UserAccountEmailAddress = dr["email_address"].ToString();
                    // This is a direct cast, so a DBNull creation_date fails and is reported as a
                    // mapping error.
                    data.UserAccountCreationDate = (DateTime)dr["creation_date"];
                    // A NULL time_zoneID or languageID becomes a SelvivikId built from an empty
                    // string, not a null id.
                    data.UserAccountTimeZoneId = new SelvivikId(dr["time_zoneID"].ToString());
                    data.UserAccountInterfaceLanguageId = new SelvivikId(dr["languageID"].ToString());
                    data.UserAccountPhoneNumber = dr["phone_number"].ToString();
                    data.UserAccountInstantMessagingId = dr["instant_messagingID"].ToString();
                    data.UserAccountInstantMessagingApplication = dr["instant_messaging_applicationID"].ToString();

                    // load pupil account
                    data.PupilActive = DaTool.TrueOrFalse(dr["active_user"].ToString());
                    // Most columns from education_level on are absent from the explicit U column
                    // list of the fixed queries, so they can only arrive through T.*.
                    data.PupilEducationLevel = dr["education_level"].ToString();
                    // Enum.Parse accepts either the member name or its numeric text. A stored
                    // value that matches neither throws, and that exception becomes a mapping
                    // error.
                    data.PupilPupilCreationMode = (PupilCreationMode)Enum.Parse(typeof(PupilCreationMode), dr["pupil_creation_modeID"].ToString());
                    // A NULL pupil_locationID turns into an empty string, which Enum.Parse
                    // rejects, so the row fails as a mapping error.
                    data.PupilPupilLocation = (PupilLocation)Enum.Parse(typeof(PupilLocation), dr["pupil_locationID"].ToString());
                    // Enum.Parse is case-sensitive here, so stored text must match the RecoMode
                    // member name exactly.
                    data.PupilRecoMode = (RecoMode)Enum.Parse(typeof(RecoMode), dr["reco_mode"].ToString());

                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
                }

                // The exit log is reached only when every field mapped without an exception.
                LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");

                return data;
            }

            // This is reached only for a null row. Rows taken from a DataTable are never null, so
            // the DataView overload never adds null.
            return null;
        }

        /// <summary>Maps the DAL data to the business object instance</summary>
        /// <param name="dv">dataView containing the data</param>
        /// <returns>Returns a filled business data instance</returns>
        private static Collection<PupilUserAccountView> ExecuteMapping(DataView dv)
        {
            // This overload serves every list query, whether it uses a fixed or a dynamic
            // statement.
            LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            // The collection is created before any check, so every caller receives a collection,
            // never null.
            Collection<PupilUserAccountView> data = new Collection<PupilUserAccountView>();

            try
            {
                // A null view, table or row set produces an empty collection rather than null.
                if (dv != null && dv.Table != null && dv.Table.Rows != null)
                {
                    // Rows are read from the underlying table, not through the view, so any
                    // RowFilter or Sort set on the DataView does not change which rows are mapped
                    // or their order.
                    foreach (DataRow dr in dv.Table.Rows)
                    {
                        // Each row goes through the single-row mapper, so one bad row aborts the
                        // whole list with a DataAccessException.
                        data.Add(ExecuteMapping(dr));
                    }
                }
            }
            catch (DataAccessException) { throw; }

            // This exit log is written only when every row mapped. On failure the exception leaves
            // before it.
            LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

            // Rows keep the order in which the query returned them, and duplicates from the joins
            // are kept.
            return data;
        }

        #endregion
    }
}
