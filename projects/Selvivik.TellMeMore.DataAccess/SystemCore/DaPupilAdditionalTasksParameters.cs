/*
 * Stores a tutor's two additional-task switches as rows of j_parameters_objects, one row for each
 * switch that is on, each row pairing a parameterID with the tutor id in text form as objectID.
 * Only parameters whose p_parameters zone is PupilAdditionalTasksParameters are touched, so rows
 * for the same id in other zones are left alone. Saving replaces the whole set: Add deletes the
 * zone's rows, then AddRow inserts one row per true flag. LoadById reads the rows back, and
 * ExecuteMapping turns the presence of a row into true. Each public operation opens its own
 * connection and closes it in finally.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	internal sealed class DaPupilAdditionalTasksParameters : DaTool, IDaPupilAdditionalTasksParameters
	{
		const string _parameterZoneID = "PupilAdditionalTasksParameters";

		const string INSERT = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
		const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
		/// <summary>
		/// Unlike DELETE, this query writes the zone name as a literal, so it has to stay equal to
		/// _parameterZoneID or loads and saves will address different rows.
		/// </summary>
		const string SELECT = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = 'PupilAdditionalTasksParameters'";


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

		#region IDaDataReader<AdditionalTasksParameters> Members

		/// <summary>
		/// The tutor check runs before the try, so an unknown id fails with
		/// DataAccessRecordNotFoundException before any connection is opened. The result is never
		/// null: with no rows, both flags come back false.
		/// </summary>
		AdditionalTasksParameters IDaDataReader<AdditionalTasksParameters>.LoadById(SelvivikId tutorId)
		{
			LogDAFactory.Current.Debug("Entering DaPupilAdditionalTasksParameters.LoadById");

			IDaTutor DaTutor = DaTutorFactory.CreateFactory();
			//check existence
			if (!DaTutor.TutorExists(tutorId))
				throw new DataAccessRecordNotFoundException("Cannot get data for this TutorID : " + tutorId.ToString());

			DbConnection cnx = null;

			try
			{
				cnx = base.SelectAndOpenConnection();
				using (DbCommand dbSelectCommand = DefineQuery(cnx, SelectQuery()))
				{
					dbSelectCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectQuery.");
					DataView myDataSet = ExecuteDataView(dbSelectCommand);

					return ExecuteMapping(myDataSet);
				}
			}
			catch (DataAccessTransactionException)
			{
				// Data-access exceptions, including those raised by ExecuteMapping, pass through
				// unchanged; any other exception is wrapped below with the original as inner
				// exception.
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
				throw new DataAccessException("Error while retreiving a single AdditionalTasksParameters", ex);
			}
			finally
			{
				// cnx is still null here if SelectAndOpenConnection itself threw.
				CloseDBConnection(cnx);

				LogDAFactory.Current.Debug("Ending DaPupilAdditionalTasksParameters.LoadById");
			}
		}

		Collection<AdditionalTasksParameters> IDaDataReader<AdditionalTasksParameters>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}

		#endregion

		#region IDaDataAccess<AdditionalTasksParameters> Members

		/// <summary>
		/// The generic Add and Change overloads always throw because they carry no tutor id;
		/// IDaPupilAdditionalTasksParameters.Add takes the id and rewrites the whole set.
		/// </summary>
		void IDaDataAccess<AdditionalTasksParameters>.Add(AdditionalTasksParameters myObject)
		{
			throw new DataAccessException("Method not implemented. Please use method Add(AdditionalTasksParameters parameter, SelvivikID tutorId)");
		}

		void IDaDataAccess<AdditionalTasksParameters>.Add(Collection<AdditionalTasksParameters> myObjects)
		{
			throw new DataAccessException("Method not implemented. Please use method Add(AdditionalTasksParameters parameter, SelvivikID tutorId)");
		}

		void IDaDataAccess<AdditionalTasksParameters>.Change(AdditionalTasksParameters myObject)
		{
			throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
		}

		/// <summary>
		/// Removes all of this zone's rows for the id without checking that the tutor exists and
		/// ignores the affected-row count, so an unknown id deletes nothing and raises no error.
		/// After this call, LoadById reports both flags false.
		/// </summary>
		void IDaDataAccess<AdditionalTasksParameters>.Delete(SelvivikId tutorId)
		{
			LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

			DbConnection cnx = null;

			try
			{
				cnx = base.SelectAndOpenConnection();
				using (DbCommand dbDeleteCommand = DefineQuery(cnx, DeleteQuery()))
				{
					dbDeleteCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
					dbDeleteCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

					LogDAFactory.Current.Debug("Deleting the data.");
					base.ExecuteNonQuery(dbDeleteCommand);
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
				throw new DataAccessException("Error while deleting the AdditionalTasksParameters", ex);
			}
			finally
			{
				CloseDBConnection(cnx);

				LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
			}
		}

		#endregion

		#region IDaPupilAdditionalTasksParameters Members

		/// <summary>
		/// Example: with EnablePupilOptionsAccess true and MessageTypesCreation false, the old zone
		/// rows are deleted and a single EnablePupilOptionsAccess row is inserted. The delete has
		/// to come first: a flag turned off then loses its row, and a flag left on is not inserted
		/// twice.
		/// </summary>
		void IDaPupilAdditionalTasksParameters.Add(AdditionalTasksParameters additionalTasksParameters, SelvivikId tutorId)
		{
			LogDAFactory.Current.Debug("Entering DaPupilAdditionalTasksParameters.Add");

			IDaTutor DaTutor = DaTutorFactory.CreateFactory();
			//check existence
			if (!DaTutor.TutorExists(tutorId))
				throw new DataAccessRecordNotFoundException("Cannot get data for this TutorID : " + tutorId.ToString());

			DbConnection cnx = null;

			try
			{
				cnx = base.SelectAndOpenConnection();
				using (DbCommand dbDeleteCommand = DefineQuery(cnx, DeleteQuery()))
				{
					dbDeleteCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId.ToString()));
					dbDeleteCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

					LogDAFactory.Current.Debug("Deleting the data.");
					ExecuteNonQuery(dbDeleteCommand);
				}

				// The inserts reuse the connection already open in cnx; a false flag simply gets
				// no row.
				if (additionalTasksParameters.EnablePupilOptionsAccess)
					AddRow(ref cnx, "EnablePupilOptionsAccess", tutorId.ToString());

				if (additionalTasksParameters.MessageTypesCreation)
					AddRow(ref cnx, "MessageTypesCreation", tutorId.ToString());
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
				throw new DataAccessException("Error while adding an object", ex);
			}
			finally
			{
				CloseDBConnection(cnx);

				LogDAFactory.Current.Debug("Ending DaPupilAdditionalTasksParameters.Add");
			}
		}
		#endregion

		/// <summary>
		/// Inserts one parameter row on a connection the caller has opened and still owns; this
		/// method does not close it. An affected-row count other than one is treated as a failure.
		/// </summary>
		private void AddRow(ref DbConnection cnx, string parameterID, string tutorId)
		{
			LogDAFactory.Current.Debug("Entering DaPupilAdditionalTasksParameters.AddRow");

			try
			{
				using (DbCommand dbInsertCommand = DefineQuery(cnx, InsertQuery()))
				{
					dbInsertCommand.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterID));
					dbInsertCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, tutorId));

					LogDAFactory.Current.Debug("Executing the InsertQuery.");
					if (ExecuteNonQuery(dbInsertCommand) != 1)
						throw new DataAccessException("Cannot add parameter " + parameterID + " for Tutor " + tutorId.ToString() + ". Return value of ExecuteNonQuery is incorrect.");
				}
			}
			catch (Exception ex)
			{
				// This also catches the DataAccessException thrown just above, so every failure
				// leaves here rewrapped, with the cause as inner exception.
				throw new DataAccessException("Cannot add parameter " + parameterID + " for Tutor " + tutorId.ToString(), ex);
			}

			LogDAFactory.Current.Debug("Ending DaPupilAdditionalTasksParameters.AddRow");
		}

		/// <summary>
		/// Both flags start false and a flag is set only when its parameterID appears. Missing rows
		/// therefore mean off, unknown ids are ignored, and duplicate rows change nothing. A null
		/// view or table also yields both flags false.
		/// </summary>
		private static AdditionalTasksParameters ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering DaPupilAdditionalTasksParameters.ExecuteMapping(DataView)");

			AdditionalTasksParameters clientObject = new AdditionalTasksParameters();
			clientObject.MessageTypesCreation = false;
			clientObject.EnablePupilOptionsAccess = false;

			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						switch(dr["parameterID"].ToString())
						{
							case "MessageTypesCreation":
								clientObject.MessageTypesCreation = true;
								break;
							case "EnablePupilOptionsAccess":
								clientObject.EnablePupilOptionsAccess = true;
								break;
						}
					}
				}
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error while executing mapping", ex);
			}

			LogDAFactory.Current.Debug("Ending DaPupilAdditionalTasksParameters.ExecuteMapping(DataView)");

			return clientObject;
		}

		#region Constructors
		/// <summary>
		/// Each constructor passes its transaction choice straight to DaTool, matching the three
		/// factory overloads.
		/// </summary>
		public DaPupilAdditionalTasksParameters(bool needTransaction)
				: base(needTransaction)
		{
		}
		public DaPupilAdditionalTasksParameters(DbTransaction reusableTransaction)
				: base(reusableTransaction)
		{
		}
		public DaPupilAdditionalTasksParameters()
			: base()
		{
		}
		#endregion
	}
}
