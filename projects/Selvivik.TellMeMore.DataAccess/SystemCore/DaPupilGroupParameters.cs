/*
 * Stores and reads the settings of two kinds of pupil group: classrooms and administrative groups.
 * Each group has one row of values in t_pupils_groups_parameters, plus one row in
 * j_parameters_objects for each yes/no option that is switched on. The explicit
 * IDaPupilGroupParameters methods first check that the id is the right kind of group. They then
 * call AddToGroup, ChangeParameters or LoadById, and each of these opens its own connection and
 * closes it in a finally block. DataAccess exceptions pass up unchanged, and any other exception
 * is wrapped in a DataAccessException. The generic IDaDataReader and IDaDataAccess members always
 * throw, so callers must use the group-specific methods.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Resources;

using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Manage the parameters of pupil groups. Is the interface of this DA containts the minimum of the command against this data
	/// </summary>
	internal sealed class DaPupilGroupParameters : DaTool, IDaPupilGroupParameters
	{
		//////////////////////////////////////////////////
		///             Public Method
		//////////////////////////////////////////////////

		#region Public Method

		public DaPupilGroupParameters(bool needTransaction) : base(needTransaction){}
		/// <summary>
		/// Each constructor only forwards to DaTool. This class never reads the flag or the
		/// transaction itself.
		/// </summary>
		public DaPupilGroupParameters(DbTransaction reusableTransaction) : base(reusableTransaction){}
		/// <summary>
		/// The parameterless form uses DaTool's parameterless constructor.
		/// </summary>
		public DaPupilGroupParameters(){}

		#endregion

		#region IDaPupilGroupParameters Members

		/// <summary>
		/// Returns true only when DaAdministrativeGroup accepts the id. Catch clauses are tried top
		/// to bottom. The three DataAccess types are rethrown as they are, so callers can still
		/// tell a transaction or connection failure apart. Everything else becomes a
		/// DataAccessException with a message for this operation.
		/// </summary>
		bool IDaPupilGroupParameters.GroupIsAnAdministrativeGroup(SelvivikId administrativeGroupId)
		{
			try
			{
				// GroupAndTypeCorrect creates a fresh DaAdministrativeGroup for each call.
				return GroupAndTypeCorrect(administrativeGroupId, GroupType.AdministrativeGroup);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				// The original exception is kept as the inner exception.
				throw new DataAccessException("Error while trying to define if the SelvivikId is an Administrative group", exception);
			}
		}

		/// <summary>
		/// Same pattern as GroupIsAnAdministrativeGroup, but the check goes through DaClassroom.
		/// </summary>
		bool IDaPupilGroupParameters.GroupIsAClassroom(SelvivikId classroomId)
		{
			try
			{
				return GroupAndTypeCorrect(classroomId, GroupType.Classroom);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while trying to define if the SelvivikId is a classroom", exception);
			}
		}

		/// <summary>
		/// LoadById uses SELECT_CLASSROOM, which joins on t_classrooms. An id with no classroom
		/// row, or a classroom with no stored values, gives no row, and that is reported as a
		/// DataAccessException.
		/// </summary>
		PupilGroupParameters IDaPupilGroupParameters.LoadByClassroom(SelvivikId classroomId)
		{
			try
			{
				return LoadById(classroomId, GroupType.Classroom);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while loading the parameters for a Classroom", exception);
			}
		}

		/// <summary>
		/// Uses the query that joins on t_clients_administrative_groups, so the id must exist there
		/// as an administrative group.
		/// </summary>
		PupilGroupParameters IDaPupilGroupParameters.LoadByAdministrativeGroup(SelvivikId administrativeGroupId)
		{
			try
			{
				return LoadById(administrativeGroupId, GroupType.AdministrativeGroup);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while loading the parameters for a Pedagogic Group", exception);
			}
		}

		/// <summary>
		/// Checks the group kind before anything is written, so an id of the wrong kind leaves the
		/// database untouched.
		/// </summary>
		void IDaPupilGroupParameters.AddToClassroom(PupilGroupParameters pupilGroupParameters, SelvivikId classroomId)
		{
			try
			{
				if (GroupAndTypeCorrect(classroomId,GroupType.Classroom))
				{
					AddToGroup(pupilGroupParameters, classroomId);
				}
				else 
				{
					// This exception is raised inside the try, so the catch(DataAccessException)
					// clause below rethrows it without wrapping it again.
					throw new DataAccessException("The provided classroom is not a classroomId.");
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while adding Datas for a Classroom", exception);
			}
			finally
			{
				// The finally clause logs the end of the call whether it succeeded or threw.
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.AddToClassroom");
			}
		}

		/// <summary>
		/// Same flow as AddToClassroom, but the id is checked as an administrative group.
		/// </summary>
		void IDaPupilGroupParameters.AddToAdministrativeGroup(PupilGroupParameters pupilGroupParameters, SelvivikId administrativeGroupId)
		{
			try
			{
				if (GroupAndTypeCorrect(administrativeGroupId,GroupType.AdministrativeGroup))
				{
					AddToGroup(pupilGroupParameters, administrativeGroupId);
				}
				else 
				{
					throw new DataAccessException("The provided Administrative Group is not an AdministrativeGroupId.");
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while adding Datas for an Administrative group", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.AddToAdministrativeGroup");
			}
		}

		/// <summary>
		/// ChangeParameters only updates the existing values row, so the classroom is expected to
		/// already have one from AddToClassroom.
		/// </summary>
		void IDaPupilGroupParameters.ChangeParametersForClassroom(PupilGroupParameters pupilGroupParameters, SelvivikId classroomId)
		{
			try
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Starting IDaPupilGroupParameters.ChangeParametersForClassroom.");
				// The kind check runs before the update, delete and insert steps, so a wrong id
				// changes nothing.
				if(GroupAndTypeCorrect(classroomId, GroupType.Classroom))
				{
					ChangeParameters(pupilGroupParameters, classroomId);
				}
				else 
				{
					throw new DataAccessException("The provided Classroom is not a classroomId.");}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while adding Datas for a Classroom", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.ChangeParametersForClassroom");
			}
		}

		/// <summary>
		/// Same flow as ChangeParametersForClassroom, but for an administrative group.
		/// </summary>
		void IDaPupilGroupParameters.ChangeParametersForAdministrativeGroup(PupilGroupParameters pupilGroupParameters, SelvivikId administrativeGroupId)
		{
			try
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Starting IDaPupilGroupParameters.ChangeParametersForAdministrativeGroup.");
				if (GroupAndTypeCorrect(administrativeGroupId, GroupType.AdministrativeGroup))
				{
					ChangeParameters(pupilGroupParameters, administrativeGroupId);
				}
				else 
				{
					throw new DataAccessException("The provided Administrative Group is not an administrativeGroupId.");
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while adding Datas for an Administrative group", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.ChangeParametersForAdministrativeGroup");
			}
		}

		void IDaPupilGroupParameters.DeleteParametersForClassroom(PupilGroupParameters pupilGroupParameters, SelvivikId classroomId)
		{
			try
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Starting IDaPupilGroupParameters.DeleteParametersForClassroom.");
				if(GroupAndTypeCorrect(classroomId, GroupType.Classroom))
				{
					ChangeParameters(pupilGroupParameters, classroomId);
				}
				else 
				{
					throw new DataAccessException("The provided Classroom is not a classroomId.");
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while deleting parameters for a classroom", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending IDaPupilGroupParameters.DeleteParametersForClassroom");
			}
		}

		void IDaPupilGroupParameters.DeleteParametersForAdministrativeGroup(PupilGroupParameters pupilGroupParameters, SelvivikId administrativeGroupId)
		{
			try
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Starting IDaPupilGroupParameters.DeleteParametersForAdministrativeGroup.");
				if(GroupAndTypeCorrect(administrativeGroupId, GroupType.AdministrativeGroup))
				{
					ChangeParameters(pupilGroupParameters, administrativeGroupId);
				}
				else 
				{
					throw new DataAccessException("The provided Administrative Group is not a administrativeGroupId.");
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while deleting parameters for an administrative Group", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending IDaPupilGroupParameters.DeleteParametersForAdministrativeGroup");
			}
		}
		#endregion

		#region IDaDataReader<PupilGroupParameters> Members

		/// <summary>
		/// Loading needs the group kind to pick the join query, which a bare id does not supply, so
		/// this member always throws.
		/// </summary>
		PupilGroupParameters IDaDataReader<PupilGroupParameters>.LoadById(SelvivikId groupId)
		{
			throw new DataAccessException("Method not implemented. Please use LoadByClassroom or LoadByAdministrativeGroup to load your business object.");
		}

		/// <summary>
		/// Always throws; there is no query here for reading every group's settings.
		/// </summary>
		Collection<PupilGroupParameters> IDaDataReader<PupilGroupParameters>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}
		#endregion

		#region IDaDataAccess<PupilGroupParameters> Members

		/// <summary>
		/// Adding needs a target group id, which this signature lacks, so this member always
		/// throws.
		/// </summary>
		void IDaDataAccess<PupilGroupParameters>.Add(PupilGroupParameters myObject)
		{
			throw new DataAccessException("Method not implemented. Please use methods AddToClassroom or AddToAdministrativeGroup (PupilGroupParameters parameter, SelvivikID groupId)");
		}

		/// <summary>
		/// The collection overload throws the same way, before looking at any item.
		/// </summary>
		void IDaDataAccess<PupilGroupParameters>.Add(Collection<PupilGroupParameters> myObjects)
		{
			throw new DataAccessException("Method not implemented. Please use methods AddToClassroom or AddToAdministrativeGroup (PupilGroupParameters parameter, SelvivikID groupId)");
		}

		/// <summary>
		/// Always throws; changes go through the methods that take a group id.
		/// </summary>
		void IDaDataAccess<PupilGroupParameters>.Change(PupilGroupParameters myObject)
		{
			throw new DataAccessException("Method not implemented. Use ChangeParametersForClassroom or ChangeParametersForAdministrativeGroup methods to change the entire parameters.");
		}

		/// <summary>
		/// Always throws, whatever id is given.
		/// </summary>
		void IDaDataAccess<PupilGroupParameters>.Delete(SelvivikId groupId)
		{
			throw new DataAccessException("Method not implemented. Use DeleteParametersForClassromm or DeleteParametersForAdministrativeGroup methods to change the entire parameters.");
		}

		#endregion

		//////////////////////////////////////////////////
		///             Private Method
		//////////////////////////////////////////////////

		#region Private Method

			#region SQL Query Method
			private const string _parameterZoneID			= "PupilGroupParameters";

			/// <summary>
			/// Adds one link per option that is switched on. parameterID holds the option name
			/// itself, for example "EnableObjectiveGrid".
			/// </summary>
			private const string INSERT						= 
				"INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
			/// <summary>
			/// Holds the non-flag values. pupil_group_parameterID gets a new GUID in AddToGroup,
			/// and objectID is the group id.
			/// </summary>
			private const string INSERT_GROUP_PARAMETERS	= 
				"INSERT INTO t_pupils_groups_parameters(pupil_group_parameterID, "+
				"objectID, objective_gridID, template_libraryID, reco_mode, working_reminder_delay) " +
				"VALUES(@pupil_group_parameterID, @objectID, @objective_gridID, @template_libraryID,"+
				" @reco_mode, @working_reminder_delay)";

			/// <summary>
			/// Removes only links whose parameter belongs to the given zone, so links of other
			/// zones on the same object are kept.
			/// </summary>
			private const string DELETE						=
				"DELETE FROM j_parameters_objects WHERE objectID = @objectID "+
				"AND parameterID IN "+ 
				"(SELECT parameterID FROM p_parameters"+
				" WHERE parameter_zoneID = @parameter_zoneID)";

			private const string DELETE_GROUP_PARAMETERS	= 
				"DELETE FROM t_pupils_groups_parameters WHERE objectID = @objectID";

			/// <summary>
			/// The zone is written here as a literal equal to _parameterZoneID, so rows from other
			/// zones never reach ExecuteMapping.
			/// </summary>
			private const string SELECT						= 
				"SELECT J.parameterID " + 
				"FROM j_parameters_objects AS J, p_parameters AS P "+
				"WHERE J.parameterID = P.parameterID AND " +
				"J.objectID = @objectID AND " +
				"P.parameter_zoneID = 'PupilGroupParameters'"; 

			/// <summary>
			/// The join keeps only rows whose objectID is also a classroomID. This is what makes
			/// LoadById fail for an id of the wrong kind.
			/// </summary>
			private const string SELECT_CLASSROOM			= 
				"SELECT P.* FROM t_pupils_groups_parameters AS P, t_classrooms AS G" +
				" WHERE G.classroomID = P.objectID AND " + 
				" P.objectID = @groupID";   

			/// <summary>
			/// Same as SELECT_CLASSROOM, but joined on client_administrative_groupID.
			/// </summary>
			private const string SELECT_ADMIN_GROUP			= 
				"SELECT P.* FROM t_pupils_groups_parameters AS P, t_clients_administrative_groups AS G" +
				" WHERE G.client_administrative_groupID = P.objectID AND " + 
				" P.objectID = @groupID";   

			/// <summary>
			/// Leaves pupil_group_parameterID and objectID unchanged and matches the row by
			/// objectID alone.
			/// </summary>
			private const string UPDATE_GROUP_PARAMETERS	= 
				"UPDATE t_pupils_groups_parameters " +
					"SET "+
						"objective_gridID = @objective_gridID, "+
						"template_libraryID = @template_libraryID, "+
						"reco_mode = @reco_mode, "+
						"working_reminder_delay = @working_reminder_delay "+
					"WHERE "+
						"objectID = @objectID";

			/// <summary>
			/// These accessors return the constants as they are.
			/// </summary>
			private static string  UpdateGroupParametersQuery()
			{
				return(UPDATE_GROUP_PARAMETERS);
			}

			private static string SelectQuery()
			{
				return(SELECT);
			}

			private static string SelectAdministrativeGroupQuery()
			{
				return(SELECT_ADMIN_GROUP);
			}

			private static string SelectClassroomQuery()
			{
				return(SELECT_CLASSROOM);
			}

			private static string DeleteQuery()
			{
				return(DELETE);
			}

			private static string InsertQuery()
			{
				return(INSERT);
			}

			private static string InsertGroupParameterQuery()
			{
				return(INSERT_GROUP_PARAMETERS);
			}

			#endregion

		/// <summary>
		/// Picks the validator in GroupAndTypeCorrect and the select query in LoadById. Its name
		/// also appears in log and error text.
		/// </summary>
		private enum GroupType:int
		{
			Classroom, 
			AdministrativeGroup
		}

		/// <summary>
		/// Rewrites a group's settings in three steps on one connection. It updates the values row,
		/// deletes every link of this zone, then inserts one link for each option that is on. The
		/// delete must come before the inserts, or links kept from the last save would sit beside
		/// the new ones. Example: with only EnableObjectiveGrid and SendTestResultToPupil on, the
		/// delete clears all old links and exactly two inserts follow.
		/// </summary>
		private void ChangeParameters(PupilGroupParameters pupilGroupParameters, SelvivikId objectId)
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.ChangeParameters ");
			// cnx is declared before the try so the finally block can close it. If opening fails,
			// it is still null when CloseDBConnection receives it.
			DbConnection cnx = null;
			try
			{
				cnx					= SelectAndOpenConnection();

				using (DbCommand queryCommand = DefineQuery(cnx ,UpdateGroupParametersQuery()))
				{
					// Ids are bound as their ToString text, the same form LoadById binds for its
					// lookups.
					queryCommand.Parameters.Add(BuildSqlParameter("objectID",					DbType.String,
						objectId.ToString()));
					queryCommand.Parameters.Add(BuildSqlParameter("objective_gridID",			DbType.String, 
						pupilGroupParameters.ObjectiveGridId.ToString()));
					queryCommand.Parameters.Add(BuildSqlParameter("template_libraryID",			DbType.String, 
						pupilGroupParameters.TemplatesLibraryId.ToString()));
					// No is stored as 0 and Yes as 1. On read, "1" maps to Yes and anything
					// else to No.
					if (pupilGroupParameters.RecoMode == RecoMode.No)
					{
						queryCommand.Parameters.Add(BuildSqlParameter("reco_mode",					DbType.Int16,  
							0));
					}
					else
					{
						queryCommand.Parameters.Add(BuildSqlParameter("reco_mode",					DbType.Int16,  
							1));
					}				
					// The delay is stored as a number of seconds; for example, 90 minutes is
					// written as 5400. LoadById reads the stored text back through
					// TransformTimeSpanToBusiness.
					queryCommand.Parameters.Add(BuildSqlParameter("working_reminder_delay",		DbType.Double, 
						pupilGroupParameters.WorkingReminderDelay.TotalSeconds));

					Selvivik.Log.LogDAFactory.Current.Debug("Updating the first part of the parameters.");
					base.ExecuteNonQuery(queryCommand);
				}		
				// Delete the current parameters
				using (DbCommand queryCommand = DefineQuery(cnx, DeleteQuery()))
				{
					queryCommand.Parameters.Add(BuildSqlParameter("objectID",			DbType.String, 
						objectId.ToString()));
					// The zone id keeps the delete from touching links that belong to other
					// parameter zones.
					queryCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID",	DbType.String, 
						_parameterZoneID));
					Selvivik.Log.LogDAFactory.Current.Debug("Deleting the current parameters before a new insert");
					base.ExecuteNonQuery(queryCommand);
				}
				// An option that is off gets no row, and ExecuteMapping reads a missing row as
				// false. Each name written here must match a case label in ExecuteMapping, or it
				// will not load back.
				if (pupilGroupParameters.EnableFormationCertificate)
				{
					// AddRow reuses the open connection. It does not assign the reference, so cnx
					// is still the connection closed below.
					AddRow(ref cnx, "EnableFormationCertificate",objectId.ToString());	
				}
				if (pupilGroupParameters.EnableObjectiveGrid)
				{
					AddRow(ref cnx, "EnableObjectiveGrid",		objectId.ToString());	
				}
				if (pupilGroupParameters.EnableWorkingReminder)
				{
					AddRow(ref cnx, "EnableWorkingReminder",	objectId.ToString());	
				}
				if (pupilGroupParameters.PositioningTestMandatory)
				{
					AddRow(ref cnx, "PositioningTestMandatory",	objectId.ToString());	
				}
				if (pupilGroupParameters.SendDetailedReportToPupil)
				{
					AddRow(ref cnx, "SendDetailedReportToPupil",objectId.ToString());	
				}
				if (pupilGroupParameters.SendLearningPathTestResult)
				{
					AddRow(ref cnx, "SendLearningPathTestResult",objectId.ToString());	
				}
				if (pupilGroupParameters.SendTestResultToPupil)
				{
					AddRow(ref cnx, "SendTestResultToPupil",	objectId.ToString());	
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while changing parameters of a PupilGroupParameters", exception);
			}
			finally
			{
				// Runs on success and on failure, so the connection opened above is always handed
				// to CloseDBConnection.
				CloseDBConnection(cnx);
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.ChangeParameters");
			}
		}
	
		/// <summary>
		/// Used for a group's first save. It inserts the values row under a new GUID, then one link
		/// per option that is on. Unlike ChangeParameters, it runs no delete first.
		/// </summary>
		private void AddToGroup(PupilGroupParameters pupilGroupParameters, SelvivikId objectId )
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.AddToGroup");
			DbConnection cnx = null;
			try
			{
				cnx					= SelectAndOpenConnection();

				using (DbCommand queryCommand	= DefineQuery(cnx ,InsertGroupParameterQuery() ))
				{					
					// A new GUID per call is used as the row's own id. The group is found through
					// objectID.
					queryCommand.Parameters.Add(BuildSqlParameter("pupil_group_parameterID",	DbType.String,
						Guid.NewGuid().ToString()));
					queryCommand.Parameters.Add(BuildSqlParameter("objectID",					DbType.String,
						objectId.ToString()));
					queryCommand.Parameters.Add(BuildSqlParameter("objective_gridID",			DbType.String, 
						pupilGroupParameters.ObjectiveGridId.ToString()));
					queryCommand.Parameters.Add(BuildSqlParameter("template_libraryID",			DbType.String, 
						pupilGroupParameters.TemplatesLibraryId.ToString()));
					if (pupilGroupParameters.RecoMode == RecoMode.No)
					{
						queryCommand.Parameters.Add(BuildSqlParameter("reco_mode",					DbType.Int16,  
							0));
					}
					else
					{
						queryCommand.Parameters.Add(BuildSqlParameter("reco_mode",					DbType.Int16,  
							1));
					}					
					queryCommand.Parameters.Add(BuildSqlParameter("working_reminder_delay",		DbType.Double, 
						pupilGroupParameters.WorkingReminderDelay.TotalSeconds));

					Selvivik.Log.LogDAFactory.Current.Debug("Storing the first part of the parameters.");
					base.ExecuteNonQuery(queryCommand);
				}		
				// The option names and their order match ChangeParameters, so both writers produce
				// the same links for the same object.
				if (pupilGroupParameters.EnableFormationCertificate)
				{
					AddRow(ref cnx, "EnableFormationCertificate",	objectId.ToString());	
				}
				if (pupilGroupParameters.EnableObjectiveGrid)
				{
					AddRow(ref cnx, "EnableObjectiveGrid",			objectId.ToString());	
				}
				if (pupilGroupParameters.EnableWorkingReminder)
				{
					AddRow(ref cnx, "EnableWorkingReminder",		objectId.ToString());	
				}
				if (pupilGroupParameters.PositioningTestMandatory)
				{
					AddRow(ref cnx, "PositioningTestMandatory",		objectId.ToString());	
				}
				if (pupilGroupParameters.SendDetailedReportToPupil)
				{
					AddRow(ref cnx, "SendDetailedReportToPupil",	objectId.ToString());	
				}
				if (pupilGroupParameters.SendLearningPathTestResult)
				{
					AddRow(ref cnx, "SendLearningPathTestResult",	objectId.ToString());	
				}
				if (pupilGroupParameters.SendTestResultToPupil)
				{
					AddRow(ref cnx, "SendTestResultToPupil",		objectId.ToString());	
				}
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while adding parameters to a PupilGroupParameters", exception);
			}
			finally
			{
				CloseDBConnection(cnx);
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.AddToGroup");
			}
		}

		/// <summary>
		/// Reads in two steps. First it reads the values row through the join for this group kind,
		/// which also checks that the group exists and is of that kind. Then it reads the zone's
		/// links to find which options are on.
		/// </summary>
		private PupilGroupParameters LoadById(SelvivikId objectId, GroupType type)
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.LoadById for a " + type.ToString());
			DbConnection cnx = null;
			// This empty instance is replaced by the one ExecuteMapping builds. It is returned
			// only if that code is never reached, which does not happen on success.
			PupilGroupParameters pupilGroupParameters = new PupilGroupParameters();
			try
			{
				cnx					= SelectAndOpenConnection();

				// Any kind other than AdministrativeGroup uses the classroom query.
				string selectedQuery = SelectClassroomQuery();
				if(type == GroupType.AdministrativeGroup)
				{
					selectedQuery = SelectAdministrativeGroupQuery();
				}
			
				DataRow dr;
				using (DbCommand queryCommand = DefineQuery(cnx ,selectedQuery))
				{
					queryCommand.Parameters.Add(BuildSqlParameter("groupID",			DbType.String, 
						objectId.ToString()));
					Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectQuery.");
					dr = base.ExecuteDataRow(queryCommand);

					// A null row is treated as failure, and the kind and id are put in the
					// message. The catch(DataAccessException) below rethrows it unchanged.
					if (dr == null)
					{
						throw new DataAccessException("Impossible to get information concerning "+type.ToString()+ " " + objectId.ToString()+". The request failed.");
					}				
				}
				using (DbCommand queryCommand = DefineQuery(cnx ,SelectQuery() ))
				{
					queryCommand.Parameters.Add(BuildSqlParameter("objectID",			DbType.String, 
						objectId.ToString()));
					Selvivik.Log.LogDAFactory.Current.Debug("Executing the SelectQuery.");
					// Each row in the view carries one parameterID, the name of an option that is
					// on.
					DataView dataView	= base.ExecuteDataView(queryCommand);

					// ExecuteMapping creates a new object, with the options set from the view and
					// the other fields left as constructed.
					pupilGroupParameters = ExecuteMapping(dataView);
				}
				// The values are applied after ExecuteMapping because that call builds a fresh
				// object. Doing them first would lose them.
				ExecuteSecondaryMapping(dr, ref pupilGroupParameters);

				return (pupilGroupParameters);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while retreiving a single PupilGroupParameters", exception);
			}
			finally
			{
				CloseDBConnection(cnx);
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.LoadById for a " + type.ToString());
			}
		}

		/// <summary>
		/// Asks the matching group data-access class whether the id is a group of that kind,
		/// creating a new instance on each call. The default branch leaves the result false, and is
		/// reached only by a GroupType value outside the two named members.
		/// </summary>
		private static bool GroupAndTypeCorrect(SelvivikId groupId, GroupType type)
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.GroupAndTypeCorrect for a type " +type.ToString());
			bool returnValue = false;
			try
			{
				switch(type)
				{
					case GroupType.Classroom  :
					{
						IDaClassroom daClassroom			= new DaClassroom();
						returnValue							= daClassroom.GroupIsACorrectClassroom(groupId);
						daClassroom							= null;
						break;
					}
					case GroupType.AdministrativeGroup :
					{
						IDaAdministrativeGroup daAdminGroup = new DaAdministrativeGroup();
						returnValue							= daAdminGroup.GroupIsACorrectAdministrativeGroup(groupId);
						daAdminGroup						= null;
						break;
					}
					default:
					{
						break;
					}
				} 
				return (returnValue);
			}
			catch(DataAccessTransactionException)
			{
				throw;
			}
			catch(DataAccessConnectionException)
			{
				throw;
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while trying to check an SelvivikId as a specific group", exception);
			}
			finally
			{
				Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.GroupAndTypeCorrect");
			}
		
		}

		/// <summary>
		/// Inserts one link from an option name to a group id. Any result other than exactly one
		/// affected row counts as failure.
		/// </summary>
		private void AddRow(ref DbConnection cnx, string parameterID, string hostId)
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.AddRow");

			try
			{
				using (DbCommand queryCommand = DefineQuery(cnx ,InsertQuery()))
				{
					queryCommand.Parameters.Add(BuildSqlParameter("parameterID",		DbType.String, parameterID));
					queryCommand.Parameters.Add(BuildSqlParameter("objectID",			DbType.String, hostId));
					Selvivik.Log.LogDAFactory.Current.Debug("Executing the InsertQuery.");
					// Example: a result of 0 raises the exception below with the option name and
					// host id in its text.
					if( base.ExecuteNonQuery(queryCommand) != 1)
					{
						throw new DataAccessException("Cannot add parameter " + parameterID + " for host " + hostId.ToString()+
							". Return value of ExecuteNonQuery is incorrect.");					
					}
				}
			}
			catch(Exception exception)
			{
				// Every exception is wrapped here, including the count check's own
				// DataAccessException. The callers' catch(DataAccessException) then passes this
				// wrapper up unchanged.
				throw new DataAccessException("Cannot add parameter " + parameterID + " for host " + hostId.ToString(),exception);
			}
			Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.AddRow");
		}

		/// <summary>
		/// Copies the values columns from the row into the object. A null object raises an
		/// exception that the catch below wraps again. A missing column or a bad value is wrapped
		/// the same way.
		/// </summary>
		private static void ExecuteSecondaryMapping(DataRow dr, ref PupilGroupParameters pupilGroupParameters)
		{	
			Selvivik.Log.LogDAFactory.Current.Debug("Entering in the secondaryMapping");
			try
			{
				if (pupilGroupParameters != null)
				{
					// Both ids are rebuilt from the column text with the SelvivikId constructor.
					pupilGroupParameters.ObjectiveGridId = new SelvivikId(dr["objective_gridID"].ToString());
					pupilGroupParameters.TemplatesLibraryId = new SelvivikId(dr["template_libraryID"].ToString());
					// reco_mode is compared as text, so only a stored value whose text is exactly
					// "1" gives Yes.
					if(dr["reco_mode"].ToString() == "1")
					{
						pupilGroupParameters.RecoMode = RecoMode.Yes;
					}
					else
					{
						pupilGroupParameters.RecoMode  = RecoMode.No;
					}
					// Writers store this column as total seconds, and TransformTimeSpanToBusiness
					// turns that text back into the delay.
					pupilGroupParameters.WorkingReminderDelay = TransformTimeSpanToBusiness(dr["working_reminder_delay"].ToString());
				}
				else
				{
					throw new DataAccessException("a pupilGroupParameter cannot be null while entering in the secondary mapping.");
				}
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error during the secondary mapping",exception);
			}
			Selvivik.Log.LogDAFactory.Current.Debug("ending the secondaryMapping");
		}

		/// <summary>
		/// Turns link rows into the seven options. Each option starts false and becomes true when a
		/// row with its exact name appears. Unknown names are ignored, and repeated names change
		/// nothing. Example: rows "EnableObjectiveGrid" and "SendTestResultToPupil" give those two
		/// true and the other five false.
		/// </summary>
		private static PupilGroupParameters ExecuteMapping(DataView dv)
		{
			Selvivik.Log.LogDAFactory.Current.Debug("Entering DaPupilGroupParameters.ExecuteMapping(DataView)");
			PupilGroupParameters pupilGroupParameters= new PupilGroupParameters();
			pupilGroupParameters.EnableFormationCertificate	= false;
			pupilGroupParameters.EnableObjectiveGrid			= false;
			pupilGroupParameters.EnableWorkingReminder			= false;
			pupilGroupParameters.PositioningTestMandatory		= false;
			pupilGroupParameters.SendDetailedReportToPupil		= false;
			pupilGroupParameters.SendLearningPathTestResult	= false;
			pupilGroupParameters.SendTestResultToPupil			= false;


			try
			{
				// A null view, table or row collection skips the loop, so every option stays
				// false.
				if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
				{
					
					string currentParam;
					foreach (DataRow currentRow in dv.Table.Rows)
					{
						// The match is exact and case-sensitive, so the name must equal the string
						// AddRow was given.
						currentParam = currentRow["parameterID"].ToString();
						switch(currentParam)
						{
							case "EnableFormationCertificate": 
								pupilGroupParameters.EnableFormationCertificate = true;
								break;
							case "EnableObjectiveGrid": 
								pupilGroupParameters.EnableObjectiveGrid = true;
								break;
							case "EnableWorkingReminder": 
								pupilGroupParameters.EnableWorkingReminder = true;
								break;
							case "PositioningTestMandatory": 
								pupilGroupParameters.PositioningTestMandatory = true;
								break;
							case "SendDetailedReportToPupil": 
								pupilGroupParameters.SendDetailedReportToPupil = true;
								break;
							case "SendLearningPathTestResult": 
								pupilGroupParameters.SendLearningPathTestResult = true;
								break;
							case "SendTestResultToPupil": 
								pupilGroupParameters.SendTestResultToPupil = true;
								break;
						} 
					}
				}
			}
			catch(DataAccessException)
			{
				throw;
			}
			catch(Exception exception)
			{
				throw new DataAccessException("Error while executing mapping", exception);
			}
			Selvivik.Log.LogDAFactory.Current.Debug("Ending DaPupilGroupParameters.ExecuteMapping(DataView)");
			// Only the options are set here. The id, template, reco and delay fields are filled
			// afterwards by ExecuteSecondaryMapping in LoadById.
			return(pupilGroupParameters);
		}
		#endregion
	}
}
