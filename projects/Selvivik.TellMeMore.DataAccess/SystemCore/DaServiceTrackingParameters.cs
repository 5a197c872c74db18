/*
 * Reads, inserts, updates and deletes the service tracking parameters of a host in
 * t_hosts_service_tracking_parameters, keyed by host ID. Each operation opens its own connection
 * through the DaTool base, builds a parameterized command from one of the constant queries, runs
 * it, and closes the connection in a finally block. The three durations are TimeSpan values in the
 * business object and are written to the database as their TotalSeconds doubles; on load,
 * ExecuteMapping turns the column values back into TimeSpans. The data access exception types are
 * rethrown unchanged, while any other exception is wrapped in a DataAccessException that keeps the
 * original as inner exception.
 */
using System;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.Log;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Data access for "Service Tracking Parameters" object.
	/// </summary>
	internal sealed class DaServiceTrackingParameters : DaTool, IDaServiceTrackingParameters
	{
		/// <summary>
		/// Select query for ServiceTrackingParameters object.
		/// </summary>
		private const string SELECT = "SELECT * FROM t_hosts_service_tracking_parameters " +
									  "WHERE hostID=@hostID";

		/// <summary>
		/// Insert query for ServiceTrackingParameters object.
		/// </summary>
		private const string INSERT = "INSERT INTO t_hosts_service_tracking_parameters" +
									  "(parameterID, hostID, detailed_tracking_retention_duration, synthetic_tracking_retention_duration, inactived_delay_tracking) " +
									  "VALUES " +
									  "(@parameterID, @hostID, @detailed_tracking_retention_duration, @synthetic_tracking_retention_duration, @inactived_delay_tracking)";

		/// <summary>
		/// Update query for ServiceTrackingParameters object.
		/// </summary>
		private const string UPDATE = "UPDATE t_hosts_service_tracking_parameters SET detailed_tracking_retention_duration=@detailed_tracking_retention_duration, synthetic_tracking_retention_duration=@synthetic_tracking_retention_duration, inactived_delay_tracking=@inactived_delay_tracking " +
									  "WHERE hostID=@hostID";

		/// <summary>
		/// Delete query for ServiceTrackingParameters object.
		/// </summary>
		private const string DELETE = "DELETE FROM t_hosts_service_tracking_parameters WHERE hostID = @hostID";

		/// <summary>
		/// The four accessors only return the constant SQL, and every operation below obtains its
		/// query text through them.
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

		#region IDaDataReader<ServiceTrackingParameters>
		/// <summary>
		/// Returns the parameters stored for the given host, binding the host ID in its string
		/// form, the same form Add and Change write. When the select gives no row, a
		/// DataAccessRecordNotFoundException is raised rather than returning null.
		/// </summary>
		ServiceTrackingParameters
			IDaDataReader<ServiceTrackingParameters>.LoadById(SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering DaServiceTrackingParameters.LoadById");

			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();
				using (DbCommand selectCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, SelectQuery()))
				{
					selectCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("hostID",
						System.Data.DbType.String, hostId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectQuery");
					// A null row is the not-found case that is handled just below.
					System.Data.DataRow dataRow = ExecuteDataRow(selectCommand);

					if (dataRow != null)
					{
						return ExecuteMapping(dataRow);
					}
					else
					{
						throw new DataAccessRecordNotFoundException("Unable to get data for this hostId.");
					}
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				// The specific data access exceptions are rethrown as they are, so a caller can
				// tell a missing record, a transaction failure or a connection failure apart from
				// a general error. Only other exception types reach the wrapping catch at the end.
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
				// Any unexpected exception, for example from parameter building or mapping,
				// becomes a DataAccessException with the original kept as inner exception.
				throw new DataAccessException("Error while retrieving a single " +
				"ServiceTrackingParameters", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaServiceTrackingParameters.LoadById");
				// Runs on every exit, including the return from inside the using block and any
				// throw, so each call closes the connection it opened. Here the debug line is
				// written before the close, whereas Add and Change log after it.
				CloseDBConnection(dbConnection);
			}
		}

		System.Collections.ObjectModel.Collection<ServiceTrackingParameters>
			IDaDataReader<ServiceTrackingParameters>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}
		#endregion

		#region IDaDataAccess<ServiceTrackingParameters>

		void IDaDataAccess<ServiceTrackingParameters>.Add(ServiceTrackingParameters myObject)
		{
			throw new DataAccessException("Method not implemented");
		}

		void IDaDataAccess<ServiceTrackingParameters>.Add(System.Collections.ObjectModel.Collection<ServiceTrackingParameters> myObjects)
		{
			throw new DataAccessException("Method not implemented");
		}

		void IDaDataAccess<ServiceTrackingParameters>.Change(ServiceTrackingParameters myObject)
		{
			throw new DataAccessException("Method not implemented");
		}

		/// <summary>
		/// Removes every row stored for the host. Zero affected rows counts as failure, and the
		/// DataAccessException raised for it is caught by the DataAccessException clause and
		/// rethrown as is, so it is not wrapped a second time.
		/// </summary>
		void IDaDataAccess<ServiceTrackingParameters>.Delete(SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering IDaServiceTrackingParameters.Delete");
			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();
				using (DbCommand deleteCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, DeleteQuery()))
				{
					deleteCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("hostID",
						System.Data.DbType.String, hostId.ToString()));

					LogDAFactory.Current.Debug("Executing the DeleteQuery");
					if (ExecuteNonQuery(deleteCommand) < 1)
						throw new DataAccessException("Impossible to delete a ServiceTrackingParameters");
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
				throw new DataAccessException("Error while deleting the ServiceTrackingParameters object", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending IDaServiceTrackingParameters.Delete");
				CloseDBConnection(dbConnection);
			}
		}
		#endregion

		#region IDaServiceTrackingParameters
		/// <summary>
		/// Inserts a new row for the host with a freshly generated GUID string as parameterID. Two
		/// calls for the same host therefore give two rows that share the hostID but have different
		/// parameterIDs, and Change and Delete, which filter on hostID only, act on all of them.
		/// </summary>
		void IDaServiceTrackingParameters.Add(ServiceTrackingParameters parameters, SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering IDaServiceTrackingParameters.Add");
			DbConnection dbConnection = null;
			try
			{
				dbConnection = SelectAndOpenConnection();
				using (DbCommand insertCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, InsertQuery()))
				{
					insertCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("parameterID",
						DbType.String, Guid.NewGuid().ToString()));

					insertCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("hostID",
						DbType.String, hostId.ToString()));

					// Durations are written as total seconds in a double: a
					// DetailedTrackingRetentionDuration of 2 days becomes 172800.0, and 90 minutes
					// becomes 5400.0. Fractions of a second are kept, because TotalSeconds is
					// itself a double.
					insertCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("detailed_tracking_retention_duration",
						DbType.Double, parameters.DetailedTrackingRetentionDuration.TotalSeconds));

					insertCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("synthetic_tracking_retention_duration",
						DbType.Double, parameters.SyntheticTrackingRetentionDuration.TotalSeconds));

					insertCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("inactived_delay_tracking",
						DbType.Double, parameters.InactivatedDelayTracking.TotalSeconds));

					LogDAFactory.Current.Debug("Executing the InsertQuery");
					ExecuteNonQuery(insertCommand);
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
				throw new DataAccessException("Error while adding a " +
				"ServiceTrackingParameters", ex);
			}
			finally
			{
				CloseDBConnection(dbConnection);
				LogDAFactory.Current.Debug("Ending IDaServiceTrackingParameters.Add");
			}
		}

		/// <summary>
		/// Overwrites the three durations of all rows for the host, using the same seconds encoding
		/// as Add. The host ID is used only in the WHERE clause and parameterID stays as it was.
		/// The affected row count is not inspected, so a host with no row does not raise an error
		/// here, unlike Delete.
		/// </summary>
		void IDaServiceTrackingParameters.Change(ServiceTrackingParameters parameters, SelvivikId hostId)
		{
			LogDAFactory.Current.Debug("Entering IDaServiceTrackingParameters.Change");
			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();
				using (DbCommand updateCommand = DataAccess.Core.DaTool.DefineQuery(dbConnection, UpdateQuery()))
				{
					updateCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("hostID",
						DbType.String, hostId.ToString()));

					updateCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("detailed_tracking_retention_duration",
						DbType.Double, parameters.DetailedTrackingRetentionDuration.TotalSeconds));

					updateCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("synthetic_tracking_retention_duration",
						DbType.Double, parameters.SyntheticTrackingRetentionDuration.TotalSeconds));

					updateCommand.Parameters.Add(
						DataAccess.Core.DaTool.BuildSqlParameter("inactived_delay_tracking",
						DbType.Double, parameters.InactivatedDelayTracking.TotalSeconds));

					LogDAFactory.Current.Debug("Executing the UpdateQuery");
					ExecuteNonQuery(updateCommand);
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
				throw new DataAccessException("Error while updating a ServiceTrackingParameters", ex);
			}
			finally
			{
				CloseDBConnection(dbConnection);
				LogDAFactory.Current.Debug("Ending IDaServiceTrackingParameters.Change");
			}
		}
		#endregion
		/// <summary>
		/// Construct a business object from datarows.
		/// </summary>
		/// <param name="dr">DataRow.</param>
		/// <returns>A business object made of the data from datarows.</returns>
		private static ServiceTrackingParameters ExecuteMapping(System.Data.DataRow dr)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");
			if (dr != null)
			{
				ServiceTrackingParameters result = null;

				try
				{
					result = new ServiceTrackingParameters();

					// Each column value is converted to its string form and passed to
					// TransformTimeSpanToBusiness, so loading relies on that helper reading back
					// the seconds values that Add and Change store.
					result.DetailedTrackingRetentionDuration =
						DataAccess.Core.DaTool.TransformTimeSpanToBusiness(
						dr["detailed_tracking_retention_duration"].ToString());

					result.SyntheticTrackingRetentionDuration =
						DataAccess.Core.DaTool.TransformTimeSpanToBusiness(
						dr["synthetic_tracking_retention_duration"].ToString());

					result.InactivatedDelayTracking =
						DataAccess.Core.DaTool.TransformTimeSpanToBusiness(
						dr["inactived_delay_tracking"].ToString());

				}
				catch (Exception e)
				{
					// Any failure while building the object, such as a column missing from the
					// row, is reported as a mapping DataAccessException with the original as inner
					// exception.
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", e);
				}

				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
				return result;

			}
			else
			{
				// A null row maps to null. LoadById checks for null before calling, so through
				// that path the result is never null.
				return null;
			}
		}

		#region Constructor
		/// <summary>
		/// Initialize a new instance of the <see cref="DaServiceTrackingParameters"/> class.
		/// </summary>
		/// <param name="needTransaction">Indicates if a transaction is needed. </param>
		public DaServiceTrackingParameters(bool needTransaction)
			: base(needTransaction)
		{

		}

		/// <summary>
		/// Initialize a new instance of the <see cref="DaServiceTrackingParameters"/> class.
		/// </summary>
		/// <param name="reusableTransaction"> Indicates if the transaction must be reused.</param>
		public DaServiceTrackingParameters(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{

		}

		/// <summary>
		/// Initialize a new instance of the <see cref="DaServiceTrackingParameters"/> class.
		/// </summary>
		public DaServiceTrackingParameters()
		{

		}
		#endregion
	}
}
