/*
 * Stores a host's two pupil-portal switches, resources center and best-pupils podium, as rows in
 * j_parameters_objects, one row for each switch that is on, each linking a parameterID to the host
 * id as objectID. All three queries are confined to parameters whose p_parameters zone is
 * PortalPupil, with the zone bound from _parameterZoneID. Saving replaces the whole set: Add
 * clears the zone's rows and then calls AddRow for each true flag. LoadById selects the rows, and
 * ExecuteMapping converts the presence of a row into true. Each public call opens its own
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
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
		internal sealed class DaPupilPortalParameters : DaTool, IDaPupilPortalParameters
		{
			private const string _parameterZoneID = "PortalPupil";
			
			const string INSERT = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
			const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
			const string SELECT = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";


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

			#region IDaDataReader<PupilPortalParameters> Members

			/// <summary>
			/// The host check runs before the try, so an unknown host raises
			/// DataAccessRecordNotFoundException unwrapped and without opening a connection. A
			/// known host with no rows yields an object with both flags false, never null.
			/// </summary>
			PupilPortalParameters IDaDataReader<PupilPortalParameters>.LoadById(SelvivikId hostId)
			{
				LogDAFactory.Current.Debug("Entering DaPupilPortalParameters.LoadById");

				IDaHost DaHost = DaHostFactory.CreateFactory();
				//check existence
				if (!DaHost.HostExists(hostId))
						throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());

				DbConnection cnx = null;

				try
				{
						cnx = base.SelectAndOpenConnection();
						using (DbCommand dbSelectCommand = DefineQuery(cnx, SelectQuery()))
						{
								dbSelectCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
								dbSelectCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

								LogDAFactory.Current.Debug("Executing the SelectQuery");
								DataView myDataSet = ExecuteDataView(dbSelectCommand);

								return ExecuteMapping(myDataSet);
						}
				}
				catch (DataAccessTransactionException)
				{
						// Exceptions that are already a data-access type are rethrown as they are;
						// only other exceptions are wrapped in a DataAccessException, with the
						// original as inner exception.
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
						throw new DataAccessException("Error while retreiving a single object", ex);
				}
				finally
				{
						// cnx is still null here when SelectAndOpenConnection itself threw.
						CloseDBConnection(cnx);
						
						LogDAFactory.Current.Debug("Ending DaPupilPortalParameters.LoadById");
				}
			}

			/// <summary>
			/// Always throws, so callers load settings one host at a time through LoadById.
			/// </summary>
			Collection<PupilPortalParameters> IDaDataReader<PupilPortalParameters>.SelectAll()
			{
				throw new DataAccessException("Method not implemented");
			}

			#endregion

			#region IDaDataAccess<PupilPortalParameters> Members

			/// <summary>
			/// These generic writes always throw because they carry no host id; saving goes through
			/// IDaPupilPortalParameters.Add, which rewrites the whole set.
			/// </summary>
			void IDaDataAccess<PupilPortalParameters>.Add(PupilPortalParameters myObject)
			{
				throw new DataAccessException("Method not implemented. Please use method Add(PupilPortalParameters clientObject, SelvivikID hostId)");
			}

			void IDaDataAccess<PupilPortalParameters>.Add(Collection<PupilPortalParameters> myObjects)
			{
				throw new DataAccessException("Method not implemented. Please use method Add(PupilPortalParameters clientObject, SelvivikID hostId)");
			}

			void IDaDataAccess<PupilPortalParameters>.Change(PupilPortalParameters myObject)
			{
				throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters.");
			}

			/// <summary>
			/// Clears every PortalPupil row for the id with no host existence check and ignores the
			/// affected-row count, so calling it for an unknown host is silent.
			/// </summary>
			void IDaDataAccess<PupilPortalParameters>.Delete(SelvivikId hostId)
			{
				LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

				DbConnection cnx = null;

				try
				{
						cnx = base.SelectAndOpenConnection();
						using (DbCommand dbDeleteCommand = DefineQuery(cnx, DeleteQuery()))
						{
								dbDeleteCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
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
						throw new DataAccessException("Error while deleting the PupilPortalParameters", ex);
				}
				finally
				{
						CloseDBConnection(cnx);
						
						LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
				}
			}

			#endregion

			#region IDaPupilPortalParameters Members

			/// <summary>
			/// Example: EnableResourcesCenter false and EnableBestPupilsPodium true deletes the
			/// existing PortalPupil rows and inserts only EnableBestPupilsPodium. Deleting first
			/// lets a switch that was turned off lose its row and keeps a switch left on from being
			/// inserted twice.
			/// </summary>
			void IDaPupilPortalParameters.Add(PupilPortalParameters parameters, SelvivikId hostId)
			{
				LogDAFactory.Current.Debug("Entering DaPupilPortalParameters.Add embedding hostID");

				IDaHost DaHost = DaHostFactory.CreateFactory();
				//check existence
				if (!DaHost.HostExists(hostId))
						throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId.ToString());

				DbConnection cnx = null;

				try
				{
						cnx = base.SelectAndOpenConnection();
						using (DbCommand dbDeleteCommand = DefineQuery(cnx, DeleteQuery()))
						{
							dbDeleteCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
							dbDeleteCommand.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, _parameterZoneID));

							LogDAFactory.Current.Debug("Deleting the data");
							base.ExecuteNonQuery(dbDeleteCommand);
						}

						// Both inserts run on the connection opened above; AddRow needs it open
						// and leaves closing it to the finally block here.
						if (parameters.EnableResourcesCenter)
							AddRow(ref cnx, "EnableResourcesCenter", hostId.ToString());

						if (parameters.EnableBestPupilsPodium)
							AddRow(ref cnx, "EnableBestPupilsPodium", hostId.ToString());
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

						LogDAFactory.Current.Debug("Ending DaPupilPortalParameters.Add embedding hostID");
				}
			}
			#endregion

			/// <summary>
			/// Inserts a single row and requires exactly one affected row; any other count is
			/// raised as a DataAccessException.
			/// </summary>
			private void AddRow(ref DbConnection cnx, string parameterId, string hostId)
			{
				LogDAFactory.Current.Debug("Entering DaPupilPortalParameters.AddRow");

				try
				{
						using (DbCommand dbInsertCommand = DefineQuery(cnx, InsertQuery()))
						{
								dbInsertCommand.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
								dbInsertCommand.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId));

								LogDAFactory.Current.Debug("Executing the InsertQuery");
								if (base.ExecuteNonQuery(dbInsertCommand) != 1)
										throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId + ". Return value of ExecuteNonQuery is incorrect.");
						}
				}
				catch (Exception ex)
				{
						// The count-check exception thrown inside the try also lands here, so
						// callers always see this outer message with the real cause nested.
						throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId, ex);
				}

				LogDAFactory.Current.Debug("Ending DaPupilPortalParameters.AddRow");
			}

			/// <summary>
			/// Flags default to false and are switched on by matching parameterID rows. For
			/// example, a view holding only EnableResourcesCenter gives EnableResourcesCenter true
			/// and EnableBestPupilsPodium false. Unrecognised ids are skipped, repeated ids are
			/// harmless, and a null view leaves both flags false.
			/// </summary>
			private static PupilPortalParameters ExecuteMapping(DataView dv)
			{
				LogDAFactory.Current.Debug("Entering DaPupilPortalParameters.ExecuteMapping(DataView)");

				PupilPortalParameters clientObject = new PupilPortalParameters();
				clientObject.EnableResourcesCenter = false;
				clientObject.EnableBestPupilsPodium = false;

				try
				{
						if (dv != null && dv.Table != null && dv.Table.Rows != null)
						{
								foreach (DataRow dr in dv.Table.Rows)
								{
										switch (dr["parameterID"].ToString())
										{
												case "EnableResourcesCenter":
														clientObject.EnableResourcesCenter = true;
														break;
												case "EnableBestPupilsPodium":
														clientObject.EnableBestPupilsPodium = true;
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

				LogDAFactory.Current.Debug("Ending DaPupilPortalParameters.ExecuteMapping(DataView)");

				return clientObject;
			}

			#region Constructors
			/// <summary>
			/// Each constructor forwards its transaction choice to DaTool unchanged.
			/// </summary>
			public DaPupilPortalParameters(bool needTransaction): base(needTransaction)
			{
			}
			public DaPupilPortalParameters(DbTransaction reusableTransaction) : base(reusableTransaction)
			{
			}
			public DaPupilPortalParameters(): base()
			{
			}
			#endregion
		}
}
