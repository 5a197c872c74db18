/*
 * Stores and reads the LearningPathManagementOptions of a host or a tutor as rows in
 * j_parameters_objects that link an owner id to parameter ids, limited to parameters in this
 * class's zone of p_parameters. Each owner-specific entry point first checks that the owner exists
 * through the host or tutor data access. It then calls the shared private LoadByObjectId, Add or
 * Delete, which take only the object id, so hosts and tutors use the same rows. An option is true
 * when its parameter row exists and false when it is absent, so Add replaces the zone's rows: it
 * deletes them, then inserts one row per enabled option on the same connection. ExecuteMapping
 * turns the fetched parameter ids back into flags.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Concrete class for IDaLearningPathManagementOptions
	/// </summary>
	internal sealed class DaLearningPathManagementOptions : DaTool, IDaLearningPathManagementOptions
	{
		#region Constants
		/// <summary>
		/// This zone id scopes every delete and select to this feature's parameters, so other
		/// parameters linked to the same object are left untouched.
		/// </summary>
		private const string _parameterZoneID = "LearningPathManagementOptions";
		#endregion

		#region Queries
		private const string INSERT		= "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
		/// <summary>
		/// The subquery limits the delete to parameter ids in the given zone, and the zone is bound
		/// as a parameter.
		/// </summary>
		private const string DELETE		= "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
		/// <summary>
		/// The zone is concatenated into the text as a compile-time constant rather than bound, so
		/// the select needs only the objectID parameter.
		/// </summary>
		private const string SELECT		= "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = '" + _parameterZoneID + "'";

		private static string SelectQuery()
		{
			return SELECT;
		}

		private static string DeleteQuery()
		{
			return DELETE;
		}

		private static string InsertQuery()
		{
			return INSERT;
		}
		#endregion

		#region IDaDataReader<LearningPathManagementOptions> Members
		LearningPathManagementOptions IDaDataReader<LearningPathManagementOptions>.LoadById(SelvivikId objectId)
		{
			throw new DataAccessException("Method not implemented");
		}

		Collection<LearningPathManagementOptions> IDaDataReader<LearningPathManagementOptions>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}
		#endregion

		#region IDaDataAccess<LearningPathManagementOptions> Members
		/// <summary>
		/// The generic Add, Change and Delete members throw DataAccessException. Writes go through
		/// AddToHost, AddToTutor, DeleteFromHost and DeleteFromTutor, which know the kind of owner.
		/// </summary>
		void IDaDataAccess<LearningPathManagementOptions>.Add(LearningPathManagementOptions myObject)
		{
			throw new DataAccessException("Method not implemented. Please use method Add(LearningPathManagementOptions parameter, SelvivikID hostId)");
		}

		void IDaDataAccess<LearningPathManagementOptions>.Add(Collection<LearningPathManagementOptions> myObjects)
		{
			throw new DataAccessException("Method not implemented. Please use method Add(LearningPathManagementOptions parameter, SelvivikID hostId)");
		}

		void IDaDataAccess<LearningPathManagementOptions>.Change(LearningPathManagementOptions myObject)
		{
			throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
		}

		void IDaDataAccess<LearningPathManagementOptions>.Delete(SelvivikId objectId)
		{
			throw new DataAccessException("Method not implemented. Use DeleteFromHost or DeleteFromTutor.");
		}
		#endregion

		#region IDaLearningPathManagementOptions Members
		void IDaLearningPathManagementOptions.AddToHost(LearningPathManagementOptions learningPathManagementOptions, SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.Add");
			// The existence check uses a separate IDaHost created through the factory's
			// parameterless overload, not this instance.
			IDaHost da = DaHostFactory.CreateFactory();

			// Check if Host exists
			if (!da.HostExists(hostId))
				throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId.ToString());

			// Once the host is known to exist, the shared Add replaces its option rows. The same
			// private Add serves tutors below.
			Add(learningPathManagementOptions, hostId);

			LogDAFactory.Current.Debug("Ending LearningPathManagementOptions.Add");
		}

		void IDaLearningPathManagementOptions.AddToTutor(LearningPathManagementOptions learningPathManagementOptions, SelvivikId tutorId)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.Add");
			IDaTutor da = DaTutorFactory.CreateFactory();

			// Check if Tutor exists
			if (!da.TutorExists(tutorId))
				throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());

			Add(learningPathManagementOptions, tutorId);

			LogDAFactory.Current.Debug("Ending LearningPathManagementOptions.Add");
		}

		LearningPathManagementOptions IDaLearningPathManagementOptions.LoadByHostId(SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.LoadByHostId");
			IDaHost da = DaHostFactory.CreateFactory();

			// Check if Host exists
			if (!da.HostExists(hostId))
				throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId.ToString());

			// An existing host with no stored rows yields options with every flag false, not a
			// not-found error.
			LearningPathManagementOptions learningPathManagementOptions = LoadByObjectId(hostId);

			LogDAFactory.Current.Debug("Ending DaLearningPathManagementOptions.LoadByHostId");
			return learningPathManagementOptions;
		}

		LearningPathManagementOptions IDaLearningPathManagementOptions.LoadByTutorId(SelvivikId tutorId)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.LoadByTutorId");
			IDaTutor da = DaTutorFactory.CreateFactory();

			// Check if Tutor exists
			if (!da.TutorExists(tutorId))
				throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());

			LearningPathManagementOptions learningPathManagementOptions = LoadByObjectId(tutorId);

			LogDAFactory.Current.Debug("Ending DaLearningPathManagementOptions.LoadByTutorId");
			return learningPathManagementOptions;
		}

		void IDaLearningPathManagementOptions.DeleteFromHost(SelvivikId hostId)
		{
			IDaHost da = DaHostFactory.CreateFactory();

			// Check if Host exists
			if (!da.HostExists(hostId))
				throw new DataAccessRecordNotFoundException("This hostID does not exist : " + hostId.ToString());

			// This removes only this zone's rows for the host. Any of its other parameter links
			// stay in place.
			Delete(hostId);
		}

		void IDaLearningPathManagementOptions.DeleteFromTutor(SelvivikId tutorId)
		{
			IDaTutor da = DaTutorFactory.CreateFactory();

			// Check if Tutor exists
			if (!da.TutorExists(tutorId))
				throw new DataAccessRecordNotFoundException("This TutorID does not exist : " + tutorId.ToString());

			Delete(tutorId);
		}
		#endregion

		private LearningPathManagementOptions LoadByObjectId(SelvivikId objectId)
		{
			DbConnection cnx = null;

			try
			{
				// Open connection
				cnx = SelectAndOpenConnection();

				using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
				{
					// Only objectID is bound, because the zone is already part of the query text.
					cmd.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, objectId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectQuery.");
					DataView dv = ExecuteDataView(cmd);

					return ExecuteMapping(dv);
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
			catch (Exception e)
			{
				throw new DataAccessException("Error while retreiving a single LearningPathManagementOptions", e);
			}
			finally
			{
				CloseDBConnection(cnx);
			}
		}

		private void Add(LearningPathManagementOptions learningPathManagementOptions, SelvivikId objectId)
		{
			DbConnection cnx = null;

			try
			{
				// Open connection
				cnx = SelectAndOpenConnection();

				#region Delete
				// Deleting the zone's rows first makes Add a replace, so a flag set to false is
				// stored by leaving its row out.
				using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
				{
					cmd.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
					cmd.Parameters.Add(DaTool.BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

					LogDAFactory.Current.Debug("Deleting the data.");
					// The row count is ignored, since an owner with no stored options has nothing
					// to delete.
					ExecuteNonQuery(cmd);
				}
				#endregion

				// For example, EnableSendLearningPathToPupil set to true leaves one row with that
				// parameter id. Set to false, it leaves none, and ExecuteMapping reads that back
				// as false.
				if (learningPathManagementOptions.EnableSendLearningPathToPupil)
					AddRow(ref cnx, "EnableSendLearningPathToPupil", objectId.ToString());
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
			catch (Exception e)
			{
				throw new DataAccessException("Error while adding a LearningPathManagementOptions", e);
			}
			finally
			{
				CloseDBConnection(cnx);
				LogDAFactory.Current.Debug("Ending LearningPathManagementOptions.Add");
			}
		}

		/// <summary>
		/// cnx is passed by reference so the insert runs on the connection Add opened. Add's
		/// finally block closes it.
		/// </summary>
		private void AddRow(ref DbConnection cnx, string parameterId, string objectId)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.AddRow");

			try
			{
				using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
				{
					cmd.Parameters.Add(DaTool.BuildSqlParameter("parameterID", DbType.String, parameterId));
					cmd.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, objectId));

					LogDAFactory.Current.Debug("Executing the InsertQuery.");
					// Exactly one inserted row is expected. Any other count throws.
					if (ExecuteNonQuery(cmd) != 1)
						throw new DataAccessException("Cannot add parameter " + parameterId + " for object " + objectId.ToString() + ". Return value of ExecuteNonQuery is incorrect.");
				}
			}
			catch (Exception e)
			{
				// This catch wraps every exception, including the DataAccessException thrown just
				// above. A count failure therefore reaches callers as a DataAccessException whose
				// inner exception holds the original message.
				throw new DataAccessException("Cannot add parameter " + parameterId + " for object " + objectId.ToString(), e);
			}
			LogDAFactory.Current.Debug("Ending DaLearningPathManagementOptions.AddRow");
		}

		private void Delete(SelvivikId objectId)
		{
			LogDAFactory.Current.Debug("Entering IDaLearningPathManagementOptions.Delete");
			DbConnection cnx = null;

			try
			{
				// Open connection
				cnx = SelectAndOpenConnection();

				// After this delete, LoadByObjectId for the same object returns every flag false.
				using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
				{
					cmd.Parameters.Add(DaTool.BuildSqlParameter("objectID", DbType.String, objectId.ToString()));
					cmd.Parameters.Add(DaTool.BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

					LogDAFactory.Current.Debug("Deleting the data.");
					ExecuteNonQuery(cmd);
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
			catch (Exception e)
			{
				throw new DataAccessException("Error while deleting the LearningPathManagementOptions", e);
			}
			finally
			{
				CloseDBConnection(cnx);
				LogDAFactory.Current.Debug("Ending IDaLearningPathManagementOptions.Delete");
			}
		}

		#region Mapping
		private static LearningPathManagementOptions ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering DaLearningPathManagementOptions.ExecuteMapping(DataView)");
			LearningPathManagementOptions learningPathManagementOptions = new LearningPathManagementOptions();
			// Flags default to false and are set only by matching rows, so an empty result gives
			// all false.
			learningPathManagementOptions.EnableSendLearningPathToPupil = false;

			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						string columnValue = string.Empty;

						columnValue = dr["parameterID"].ToString();
						// Unknown parameter ids are ignored, and a duplicate row only sets the
						// same flag again.
						switch (columnValue)
						{
							case "EnableSendLearningPathToPupil":
								learningPathManagementOptions.EnableSendLearningPathToPupil = true;
								break;
							default:
								break;
						}
					}
				}
			}
			catch (DataAccessException)
			{
				// DataAccessException passes through. Any other mapping error, such as a missing
				// parameterID column, is wrapped with the original as its cause.
				throw;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error while executing mapping", e);
			}

			LogDAFactory.Current.Debug("Ending DaLearningPathManagementOptions.ExecuteMapping(DataView)");
			return learningPathManagementOptions;
		}
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="needTransaction">True/False</param>
		public DaLearningPathManagementOptions(bool needTransaction)
			: base(needTransaction)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reusableTransaction">reusableTransaction</param>
		public DaLearningPathManagementOptions(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DaLearningPathManagementOptions()
		{
		}
	}
}
