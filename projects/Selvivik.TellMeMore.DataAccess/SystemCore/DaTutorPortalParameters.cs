/*
 * Stores and reads three on/off tutor-portal flags for a host as rows in j_parameters_objects,
 * each linking a parameter ID to the host's ID and limited to the "PortalTutor" parameter zone.
 * LoadById first confirms the host exists, selects the host's parameter IDs in that zone and hands
 * them to ExecuteMapping, which turns each known ID into a true flag. Add replaces the host's
 * settings: it deletes every zone row for the host, then calls AddRow once per enabled flag on the
 * same open connection. Delete removes the zone rows alone. Each public path closes its connection
 * in a finally block, lets data-access exceptions through unchanged and wraps any other exception
 * in a DataAccessException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    internal sealed class DaTutorPortalParameters : DaTool, IDaTutorPortalParameters
    {
        #region Queries

        /// <summary>
        /// Links one parameter ID to one object ID, so each statement should affect exactly one
        /// row; AddRow checks that count.
        /// </summary>
        const string INSERT = "INSERT INTO j_parameters_objects(parameterID, objectID) VALUES(@parameterID, @objectID)";
        /// <summary>
        /// The subquery limits the delete to parameters of the given zone, so rows that the same
        /// object holds in other zones stay in place.
        /// </summary>
        const string DELETE = "DELETE FROM j_parameters_objects WHERE objectID = @objectID AND parameterID IN (SELECT parameterID FROM p_parameters WHERE parameter_zoneID = @parameter_zoneID)";
        /// <summary>
        /// The join to p_parameters filters by zone; only the parameterID column is returned, and
        /// ExecuteMapping reads it by that name.
        /// </summary>
        const string SELECT = "SELECT J.parameterID FROM j_parameters_objects AS J, p_parameters AS P WHERE J.parameterID = P.parameterID AND J.objectID = @objectID AND P.parameter_zoneID = @parameter_zoneID";

        #endregion

        #region Private methods

        #region SelectQuery

        private static string SelectQuery()
        {
            return SELECT;
        }

        #endregion

        #region DeleteQuery

        private static string DeleteQuery()
        {
            return DELETE;
        }

        #endregion

        #region InsertQuery

        private static string InsertQuery()
        {
            return INSERT;
        }

        #endregion

        #region TutorPortalParameters IDaDataReader.LoadById(SelvivikId hostId)

        /// <summary>
        /// The host check runs before any connection is opened, so an unknown host raises
        /// DataAccessRecordNotFoundException, while a known host with no rows yields all three
        /// flags false.
        /// </summary>
        TutorPortalParameters IDaDataReader<TutorPortalParameters>.LoadById(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering TutorPortalParameters.LoadById");
            
            IDaHost daHost = DaHostFactory.CreateFactory();
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId);
            } 
            
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
                {
                    // The host ID is bound in its string form, the same form Add and Delete bind,
                    // so reads find the rows that writes produced.
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    // This zone literal must stay identical in LoadById, Delete and Add, or reads
                    // and writes would address different sets of rows.
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, "PortalTutor"));
                
                    LogDAFactory.Current.Debug("Executing the SelectQuery");
                    DataView dv = ExecuteDataView(cmd);

                    return ExecuteMapping(dv);
                }
            }
            catch (DataAccessTransactionException)
            {
                // Data-access exceptions propagate unchanged, and only other exception types reach
                // the final catch, where they are wrapped.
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
                // Runs on success, on return and on exception; cnx is still null here if opening
                // the connection failed.
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending TutorPortalParameters.LoadById");
            }
        }

        #endregion

        #region Collection<TutorPortalParameters> IDaDataReader.SelectAll()

        Collection<TutorPortalParameters> IDaDataReader<TutorPortalParameters>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region void IDaDataAccess.Add(TutorPortalParameters myObject)

        void IDaDataAccess<TutorPortalParameters>.Add(TutorPortalParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(TutorPortalParameters clientObject, SelvivikID hostId)");
        }

        #endregion

        #region void IDaDataAccess.Add(Collection<TutorPortalParameters> myObjects)

        void IDaDataAccess<TutorPortalParameters>.Add(Collection<TutorPortalParameters> myObjects)
        {
            throw new DataAccessException("Method not implemented. Please use method Add(TutorPortalParameters clientObject, SelvivikID hostId)");
        }

        #endregion

        #region void IDaDataAccess.Change(TutorPortalParameters myObject)

        void IDaDataAccess<TutorPortalParameters>.Change(TutorPortalParameters myObject)
        {
            throw new DataAccessException("Method not implemented. Use Add method to change the entire parameters."); 
        }

        #endregion

        #region void IDaDataAccess.Delete(SelvivikId hostId)

        /// <summary>
        /// Unlike LoadById and Add, this path does not check that the host exists, and the
        /// affected-row count is ignored, so deleting for a host with no rows is not an error.
        /// </summary>
        void IDaDataAccess<TutorPortalParameters>.Delete(SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering IDaDataAccess.Delete");

            DbConnection cnx = null;
            try
            {
                cnx = SelectAndOpenConnection();
                
                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, "PortalTutor"));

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
            catch (Exception ex)
            {
                throw new DataAccessException("Error while deleting the TutorPortalParameters", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending IDaDataAccess.Delete");
            }

        }

        #endregion

        #region void IDaTutorPortalParameters.Add(TutorPortalParameters parameters, SelvivikId hostId)

        /// <summary>
        /// Writes the whole set at once: with Consultation true, Creation false and Modification
        /// true, the host ends with exactly two rows. With all three false it ends with none, which
        /// LoadById maps back to all false.
        /// </summary>
        void IDaTutorPortalParameters.Add(TutorPortalParameters parameters, SelvivikId hostId)
        {
            LogDAFactory.Current.Debug("Entering DaTutorPortalParameters.Add embedding hostID");

            IDaHost daHost = DaHostFactory.CreateFactory();
            if (!daHost.HostExists(hostId))
            {
                throw new DataAccessRecordNotFoundException("Cannot get data for this host ID : " + hostId);
            } 
            
            DbConnection cnx = null;

            try
            {
                cnx = SelectAndOpenConnection();
                
                // Deleting first removes rows for flags that are now off and keeps a re-save from
                // inserting the same parameter row twice.
                using (DbCommand cmd = DefineQuery(cnx, DeleteQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("parameter_zoneID", DbType.String, "PortalTutor"));
                    
                    LogDAFactory.Current.Debug("Deleting the data");
                    ExecuteNonQuery(cmd);
                }
                
                if (parameters.EnableMessageTypesConsultation)
                {
                    // The connection opened above is passed on and reused; AddRow neither opens
                    // nor closes it, and the finally block below closes it.
                    AddRow(ref cnx, "TutorEnableMessageTypesConsultation", hostId.ToString());
                }

                if (parameters.EnableMessageTypesCreation)
                {
                    AddRow(ref cnx, "TutorEnableMessageTypesCreation", hostId.ToString());
                }

                if (parameters.EnableMessageTypesModification)
                {
                    AddRow(ref cnx, "TutorEnableMessageTypesModification", hostId.ToString());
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
                throw new DataAccessException("Error while adding an object", ex);
            }
            finally
            {
                CloseDBConnection(cnx);
                LogDAFactory.Current.Debug("Ending DaTutorPortalParameters.Add embedding hostID");
            }
        }

        #endregion

        #region void AddRow(ref DbConnection cnx, string parameterId, string hostId)

        /// <summary>
        /// Needs an already open connection from the caller. Any failure, including an affected
        /// count other than one, leaves as a DataAccessException naming the parameter and the host.
        /// </summary>
        private void AddRow(ref DbConnection cnx, string parameterId, string hostId)
        {
            LogDAFactory.Current.Debug("Entering DaTutorPortalParameters.AddRow");

            try
            {
                using (DbCommand cmd = DefineQuery(cnx, InsertQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("parameterID", DbType.String, parameterId));
                    cmd.Parameters.Add(BuildSqlParameter("objectID", DbType.String, hostId));
                    
                    LogDAFactory.Current.Debug("Executing the InsertQuery");
                    // A result of 0, or of more than 1, means the insert did not add exactly the
                    // single expected link.
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId + ". Return value of ExecuteNonQuery is incorrect.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Cannot add parameter " + parameterId + " for host " + hostId, ex);
            }

            LogDAFactory.Current.Debug("Ending DaTutorPortalParameters.AddRow");
        }

        #endregion

        #region TutorPortalParameters ExecuteMapping(DataView dv)

        /// <summary>
        /// The result starts with all flags false and only switches flags on, so row order does not
        /// matter and duplicate rows have no extra effect.
        /// </summary>
        private static TutorPortalParameters ExecuteMapping(DataView dv)
        {
            LogDAFactory.Current.Debug("Entering DaTutorPortalParameters.ExecuteMapping(DataView)");
            
            TutorPortalParameters tutorPortalParameters = new TutorPortalParameters();
            tutorPortalParameters.EnableMessageTypesConsultation = false;
            tutorPortalParameters.EnableMessageTypesCreation = false;
            tutorPortalParameters.EnableMessageTypesModification = false;

            try
            {
                // A null view, table or row collection is not an error and yields the all-false
                // object.
                if ((dv != null) && (dv.Table != null) && (dv.Table.Rows != null))
                {
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        // A DBNull value turns into an empty string, which matches no case and is
                        // skipped like any unknown parameter ID.
                        string parameterID = row["parameterID"].ToString();
                        
                        switch(parameterID)
                        {
                            // These three IDs must match the literals that Add writes through
                            // AddRow, or a saved flag would read back as false.
                            case "TutorEnableMessageTypesConsultation":
                                tutorPortalParameters.EnableMessageTypesConsultation = true;
                                break;
                            case "TutorEnableMessageTypesCreation":
                                tutorPortalParameters.EnableMessageTypesCreation = true;
                                break;
                            case "TutorEnableMessageTypesModification":
                                tutorPortalParameters.EnableMessageTypesModification = true;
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

            LogDAFactory.Current.Debug("Ending DaTutorPortalParameters.ExecuteMapping(DataView)");
            return tutorPortalParameters;
        }

        #endregion

        #endregion

        #region Constructors  
      
        /// <summary>
        /// The constructors only pass their transaction setting on to DaTool, which opens and
        /// closes the connections this class uses.
        /// </summary>
        public DaTutorPortalParameters(bool needTransaction) 
            : base(needTransaction) { }
        public DaTutorPortalParameters(DbTransaction reusableTransaction) 
            : base(reusableTransaction) { }
        public DaTutorPortalParameters() 
            : base() { } 
	    #endregion
    }
}
