/*
 * Reads time zone entries from p_time_zones and maps each row to a TimeZoneData with an id, a name
 * looked up as a resource for the current UI culture, and an offset converted from the stored
 * text. Callers get the internal class through DaTimeZonesFactory as IDaTimeZones. SelectAll
 * returns every zone and LoadById fetches one by time_zoneID; both open a connection through the
 * DaTool base, map the result with ExecuteMapping and close the connection in finally. Data-access
 * exceptions pass through unchanged, and other exceptions are wrapped in DataAccessException.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	internal sealed class DaTimeZones : DaTool, IDaTimeZones
	{
		#region Queries

        /// <summary>
        /// Has no row_order filter, so every zone is listed, sorted ascending by row_order.
        /// </summary>
        private const string SELECTALL = "SELECT * FROM p_time_zones ORDER BY row_order";
		private static string SelectAllQuery()
		{
			return SELECTALL;
		}

        private const string SELECT = "SELECT * FROM p_time_zones WHERE time_zoneID = @time_zoneID";
		private static string SelectQuery()
		{
			return SELECT;
		}

		#endregion

		#region Interface

		TimeZoneData IDaDataReader<TimeZoneData>.LoadById(SelvivikId timeZoneId)
		{
			LogDAFactory.Current.Debug("Entering in DaTimeZones.LoadById.");

			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();

				using (DbCommand command = DefineQuery(dbConnection, SelectQuery()))
				{
                    // The parameter name matches the @time_zoneID placeholder, and the id is sent
                    // as its string form.
                    command.Parameters.Add(BuildSqlParameter("time_zoneID", DbType.String, timeZoneId.ToString()));
					
					LogDAFactory.Current.Debug("Executing Select query for the time zone " + timeZoneId.ToString());
					DataRow dataRow = ExecuteDataRow(command);
					// A null row means the id matched nothing, which ends in
					// DataAccessRecordNotFoundException.
					if (dataRow != null)
					{						
						return DaTimeZones.ExecuteMapping(dataRow);
					}

                    throw new DataAccessRecordNotFoundException("Unable to get the time zone from the id " + timeZoneId.ToString());
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				// Rethrown as is, so the final catch (Exception) does not wrap a not-found result.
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
				throw new DataAccessException("Error while retreiving a single Time Zone", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaTimeZones.LoadById.");

				// Closes the connection on success, on the not-found throw and on every wrapped
				// error.
				CloseDBConnection(dbConnection);
			}
		}

		Collection<TimeZoneData> IDaDataReader<TimeZoneData>.SelectAll()
		{
			LogDAFactory.Current.Debug("Entering in DaTimeZones.SelectAll");

			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();

				using (DbCommand command = DefineQuery(dbConnection, SelectAllQuery()))
				{
					LogDAFactory.Current.Debug("Executing Query to get all timezones");
					DataView dataView = ExecuteDataView(command);
					// A null view is raised as DataAccessException, while a view with no rows
					// gives an empty collection.
					if (dataView != null)
					{
						return DaTimeZones.ExecuteMapping(dataView);
					}

					throw new DataAccessException("Error while retreiving all Time zones");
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
				throw new DataAccessException("Error while retreiving a list of time zones", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending in DaTimeZones.SelectAll");

				CloseDBConnection(dbConnection);
			}
		}

		#endregion

		#region Mapping

		/// <summary>
		/// Returns null for a null row; failures while reading the id or converting the offset are
		/// wrapped in DataAccessException, but a failed name lookup is not.
		/// </summary>
		private static TimeZoneData ExecuteMapping(DataRow dr)
		{
			if (dr != null)
			{
				LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

				TimeZoneData timeZone;
				try
				{
					timeZone = new TimeZoneData();
					timeZone.Id = new SelvivikId(dr["time_zoneID"].ToString());
					// This inner catch discards any exception from the name lookup, so a missing
					// resource or a failing lookup leaves Name as the TimeZoneData constructor set
					// it and the row still maps.
					try
					{
						// Fetches the text using the current thread's UI culture name, such as
						// fr-FR, and the row's ResourceID, calling DaResourceFactory.CreateFactory
						// again for every row.
						timeZone.Name = Selvivik.TellMeMore.DataAccess.Resources.DaResourceFactory.CreateFactory().GetResource(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, dr["ResourceID"].ToString());
					}
					catch (Exception)
					{
					}
					// The offset conversion sits outside the inner catch, so an exception while
					// converting the time_zone text fails the whole row as DataAccessException.
					timeZone.TimeZoneOffset = TransformTimeSpanToBusiness(dr["time_zone"].ToString());
				}
				catch (Exception ex)
				{
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
				}

				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
				
				return timeZone;
			}

			return null;
		}

		/// <summary>
		/// Maps the underlying table rows in table order and ignores any view sort or filter; a
		/// missing view, table or row collection yields an empty collection.
		/// </summary>
		private static Collection<TimeZoneData> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

			Collection<TimeZoneData> timeZones = new Collection<TimeZoneData>();

			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
						timeZones.Add(DaTimeZones.ExecuteMapping(dr));
					}
				}
			}
			catch (DataAccessException)
			{
				// Only rethrows, since row mapping failures already arrive as DataAccessException.
				throw;
			}

			LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

			return timeZones;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Each constructor simply hands its argument, or nothing, to the matching DaTool
		/// constructor.
		/// </summary>
		public DaTimeZones(bool needTransaction) : base(needTransaction)
		{
		}

		public DaTimeZones(DbTransaction reusableTransaction) : base(reusableTransaction)
		{
		}

		public DaTimeZones() : base()
		{
		}

		#endregion
	}

	/// <summary>
	/// Factory class implementing IDaTimeZones
	/// </summary>
	public static class DaTimeZonesFactory
	{
		#region Factory Implementation

		/// <summary>
		/// Creates the factory.
		/// </summary>
        /// <returns>An instance of IDaTimeZones</returns>
		public static IDaTimeZones CreateFactory()
		{
			// Returns a new instance on each call, and the overload chosen decides which base
			// constructor and transaction mode it uses.
			return new DaTimeZones();
		}

		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="needTransaction">Determines if the instance supports a transaction.</param>
        /// <returns>An instance of IDaTimeZones</returns>
		public static IDaTimeZones CreateFactory(bool needTransaction)
		{
            return new DaTimeZones(needTransaction);
		}

		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="reusableTransaction">An existing transaction.</param>
        /// <returns>An instance of IDaTimeZones</returns>
		public static IDaTimeZones CreateFactory(DbTransaction reusableTransaction)
		{
            return new DaTimeZones(reusableTransaction);
		}

		#endregion
	}
}
