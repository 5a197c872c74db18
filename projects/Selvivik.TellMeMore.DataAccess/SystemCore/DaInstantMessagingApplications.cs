/*
 * Reads instant messaging application entries from p_instant_messaging_applications and maps each
 * row to an InstantMessagingApplication holding an id and a name. Callers get the internal class
 * through DaInstantMessagingApplicationsFactory as IDaInstantMessagingApplications, with default,
 * needTransaction or existing-transaction construction of the DaTool base. LoadById and SelectAll
 * each open a connection, run one query, pass the result to an ExecuteMapping overload and close
 * the connection in finally. Not-found and other data-access exceptions reach the caller
 * unchanged, and anything else is wrapped in DataAccessException.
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
	internal sealed class DaInstantMessagingApplications : DaTool, IDaInstantMessagingApplications
	{
		#region Queries

        /// <summary>
        /// Lists only rows whose row_order is above zero, sorted ascending. For example, rows with
        /// row_order 2, 0 and 1 give the entries with 1 and then 2; the row with 0 is left out here
        /// but can still be loaded by id through SELECT.
        /// </summary>
        private const string SELECTALL = "SELECT * FROM p_instant_messaging_applications WHERE row_order > 0 ORDER BY row_order";
		private static string SelectAllQuery()
		{
			return SELECTALL;
		}

        /// <summary>
        /// Looks up one application by key, without the row_order filter that SELECTALL applies.
        /// </summary>
        private const string SELECT = "SELECT * FROM p_instant_messaging_applications WHERE instant_messaging_applicationID = @instant_messaging_applicationID";
		private static string SelectQuery()
		{
			return SELECT;
		}

		#endregion

		#region Interface

		InstantMessagingApplication IDaDataReader<InstantMessagingApplication>.LoadById(SelvivikId instantMessagingApplicationId)
		{
			LogDAFactory.Current.Debug("Entering in DaInstantMessagingApplications.LoadById.");

			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();

				using (DbCommand command = DefineQuery(dbConnection, SelectQuery()))
				{
                    // The parameter name matches the @instant_messaging_applicationID placeholder,
                    // and the id is sent as a string.
                    command.Parameters.Add(BuildSqlParameter("instant_messaging_applicationID", DbType.String, instantMessagingApplicationId.ToString()));
					
					LogDAFactory.Current.Debug("Executing Select query for the IM App " + instantMessagingApplicationId.ToString());
					DataRow dataRow = ExecuteDataRow(command);
					// If no row matches, the method throws DataAccessRecordNotFoundException
					// instead of returning null.
					if (dataRow != null)
					{						
						return DaInstantMessagingApplications.ExecuteMapping(dataRow);
					}

                    throw new DataAccessRecordNotFoundException("Unable to get the IM Application from the id " + instantMessagingApplicationId.ToString());
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				// Listed first so that a not-found result leaves as itself and is not wrapped by
				// the catch (Exception) at the end.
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
				throw new DataAccessException("Error while retreiving a single IM App", ex);
			}
			finally
			{
				// Logs and then closes the connection on every exit path, including the case where
				// opening failed and dbConnection is still null.
				LogDAFactory.Current.Debug("Ending DaInstantMessagingApplications.LoadById.");

				CloseDBConnection(dbConnection);
			}
		}

		Collection<InstantMessagingApplication> IDaDataReader<InstantMessagingApplication>.SelectAll()
		{
			LogDAFactory.Current.Debug("Entering in DaInstantMessagingApplications.SelectAll");

			DbConnection dbConnection = null;

			try
			{
				dbConnection = SelectAndOpenConnection();

				using (DbCommand command = DefineQuery(dbConnection, SelectAllQuery()))
				{
					LogDAFactory.Current.Debug("Executing Query to get all IM App");
					DataView dataView = ExecuteDataView(command);
					// A null view is treated as an error and raised as DataAccessException, which
					// the catch below passes through unchanged; a view with no rows instead maps
					// to an empty collection.
					if (dataView != null)
					{
						return DaInstantMessagingApplications.ExecuteMapping(dataView);
					}

					throw new DataAccessException("Error while retreiving all IM Applications");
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
				throw new DataAccessException("Error while retreiving a list of IM App", ex);
			}
			finally
			{
				LogDAFactory.Current.Debug("Ending DaInstantMessagingApplications.SelectAll");

				CloseDBConnection(dbConnection);
			}
		}

		#endregion

		#region Mapping

		/// <summary>
		/// Returns null for a null row; otherwise, any failure while reading a column or building
		/// the object becomes DataAccessException with the original as its inner exception.
		/// </summary>
		private static InstantMessagingApplication ExecuteMapping(DataRow dr)
		{
			if (dr != null)
			{
				LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataRow");

                InstantMessagingApplication instantMessagingApplication;
				try
				{
					instantMessagingApplication = new InstantMessagingApplication();
                    instantMessagingApplication.Id = new SelvivikId(dr["instant_messaging_applicationID"].ToString());
                    // Name receives the resourceID column text exactly as stored, with no resource
                    // lookup.
                    instantMessagingApplication.Name = dr["resourceID"].ToString();
				}
				catch (Exception ex)
				{
					throw new DataAccessException("Error while mapping values between DAL and Business Layer.", ex);
				}

				LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataRow");
				
				return instantMessagingApplication;
			}

			return null;
		}

        /// <summary>
        /// Builds the collection from the view's underlying table rows in table order and ignores
        /// any sort or filter on the view; a missing view, table or row collection gives an empty
        /// collection.
        /// </summary>
        private static Collection<InstantMessagingApplication> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering ExecuteMapping for a DataView");

            Collection<InstantMessagingApplication> instantMessagingApplications = new Collection<InstantMessagingApplication>();

			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
					{
                        instantMessagingApplications.Add(DaInstantMessagingApplications.ExecuteMapping(dr));
					}
				}
			}
			catch (DataAccessException)
			{
				// Only rethrows, since the row overload already wraps its own failures.
				throw;
			}

			LogDAFactory.Current.Debug("Ending ExecuteMapping for a DataView");

			return instantMessagingApplications;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Each constructor just forwards its argument, or nothing, to the matching DaTool
		/// constructor.
		/// </summary>
		public DaInstantMessagingApplications(bool needTransaction) : base(needTransaction)
		{
		}

		public DaInstantMessagingApplications(DbTransaction reusableTransaction) : base(reusableTransaction)
		{
		}

		public DaInstantMessagingApplications() : base()
		{
		}

		#endregion
	}

	/// <summary>
	/// Factory class implementing IDaInstantMessagingApplications
	/// </summary>
	public static class DaInstantMessagingApplicationsFactory
	{
		#region Factory Implementation

		/// <summary>
		/// Creates the factory.
		/// </summary>
        /// <returns>An instance of IDaInstantMessagingApplications</returns>
		public static IDaInstantMessagingApplications CreateFactory()
		{
			// Each overload returns a new instance, and the overload used selects the base
			// constructor and so the transaction mode.
			return new DaInstantMessagingApplications();
		}

		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="needTransaction">Determines if the instance supports a transaction.</param>
        /// <returns>An instance of IDaInstantMessagingApplications</returns>
		public static IDaInstantMessagingApplications CreateFactory(bool needTransaction)
		{
            return new DaInstantMessagingApplications(needTransaction);
		}

		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="reusableTransaction">An existing transaction.</param>
        /// <returns>An instance of IDaInstantMessagingApplications</returns>
		public static IDaInstantMessagingApplications CreateFactory(DbTransaction reusableTransaction)
		{
            return new DaInstantMessagingApplications(reusableTransaction);
		}

		#endregion
	}
}
