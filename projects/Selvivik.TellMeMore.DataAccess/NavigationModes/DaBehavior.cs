/*
 * Stores and reads per-cell activity behaviours in the j_cell_activity_behaviours table, serving
 * both the presentation and the business behaviour interfaces from one class. Writes go through
 * the private Add, which inserts one row per entry of whichever dictionary field the calling
 * interface method has just assigned, so the field must be set before Add runs. Change deletes a
 * cell's rows of one type and then re-inserts them from the new dictionary. LoadAll reads every
 * row of a cell, both types together, and sorts each row into a DaCellBehaviorsContainer. Each
 * database step opens its own connection and hands it to CloseDBConnection when done.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Log;

// ReSharper disable CheckNamespace
namespace Selvivik.TellMeMore.DataAccess.NavigationModes
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Each supported method keeps the same exception shape: DataAccessTransactionException,
    /// DataAccessConnectionException and DataAccessException pass through unchanged, and any other
    /// exception is wrapped in a DataAccessException whose message names the cell.
    /// </summary>
    internal sealed class DaBehavior : DaTool, IDaPresentationBehavior, IDaBusinessBehavior
    {
        #region Local Fields

        /// <summary>
        /// These two values are compared with the activity_behaviour_type column in LoadAll and
        /// passed as that column's filter in the DELETE, so they must match the stored type text
        /// exactly.
        /// </summary>
        private const string _business = "Business";
        private const string _presentation = "Presentation";

        #region Query Definitions

        /// <summary>
        /// One execution inserts one behaviour row; Add reuses this command for every dictionary
        /// entry and expects exactly one affected row each time.
        /// </summary>
        private const string INSERT = "INSERT INTO j_cell_activity_behaviours(activity_behaviourID, cellID, behaviour_value) VALUES (@activity_behaviourID, @cellID, @behaviour_value)";
        /// <summary>
        /// The subquery limits the delete to behaviour IDs of the given type, so clearing one type
        /// for a cell leaves the other type's rows in place.
        /// </summary>
        private const string DELETE = "DELETE FROM j_cell_activity_behaviours WHERE cellID = @cellId AND activity_behaviourID IN (SELECT activity_behaviourID FROM p_activity_behaviours WHERE activity_behaviour_type = @activity_behaviour_type)";
        /// <summary>
        /// The join supplies each row's type so LoadAll can route it to the business or the
        /// presentation dictionary.
        /// </summary>
        private const string SELECT_ALL = "SELECT J.*, P.activity_behaviour_type FROM j_cell_activity_behaviours J, p_activity_behaviours P WHERE J.activity_behaviourID = P.activity_behaviourID AND cellID = @cellID ORDER BY P.activity_behaviour_type";

        #endregion Query Definitions   

        /// <summary>
        /// Presentation Behavior dictionnary containing behaviors for a given Cell Id and Type of Behaviour.
        /// </summary>
        private PresentationActivityBehaviorDictionary _presentationActivity;

        /// <summary>
        /// Business Behavior dictionnary containing behaviors for a given Cell Id and Type of Behaviour.
        /// </summary>
        private BusinessActivityBehaviorDictionary _businessActivity; 
        #endregion Local Fields
        
        #region Common methods

        #region Query methods
        /// <summary>
        /// Select Query for the database
        /// </summary>
        /// <returns>Select Query</returns>
        private static string SelectAllQuery()
        {
            return SELECT_ALL;
        }

        /// <summary>
        /// Delete Query for the database
        /// </summary>
        /// <returns>Delete Query</returns>
        private static string DeleteQuery()
        {
            return DELETE;
        }

        /// <summary>
        /// Insert Query for the database
        /// </summary>
        /// <returns>Insert Query</returns>
        private static string InsertQuery()
        {
            return INSERT;
        }
        #endregion Query methods
        #endregion Common methods

        #region Not Supported Implementation
        #region PresentationBehaviour

        /// <summary>
        /// Each IDaDataReader and IDaDataAccess member without a cell id always throws, here and
        /// below; callers must use the interface overloads that take a SelvivikId.
        /// </summary>
        PresentationActivityBehaviorDictionary IDaDataReader<PresentationActivityBehaviorDictionary>.LoadById(SelvivikId cellId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<PresentationActivityBehaviorDictionary> IDaDataReader<PresentationActivityBehaviorDictionary>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

	    void IDaDataAccess<PresentationActivityBehaviorDictionary>.Add(PresentationActivityBehaviorDictionary presentationActivityBehavior)
        {
            throw new DataAccessException("Method not implemented. Please use the Add method with the CellId as additionnal parameter");
        }

        void IDaDataAccess<PresentationActivityBehaviorDictionary>.Add(Collection<PresentationActivityBehaviorDictionary> myObjects)
        {
			// The call is logged before the exception, so the attempt shows up in the debug log
			// even though nothing is written.
			LogDAFactory.Current.Debug("Add method entry here");
			throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<PresentationActivityBehaviorDictionary>.Change(PresentationActivityBehaviorDictionary presentationActivityBehavior)
        {
            throw new DataAccessException("Method not implemented. Please use the update method with a CellId");
        }
        #endregion PresentationBehaviour

        #region BusinessBehaviour

        BusinessActivityBehaviorDictionary IDaDataReader<BusinessActivityBehaviorDictionary>.LoadById(SelvivikId cellId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<BusinessActivityBehaviorDictionary> IDaDataReader<BusinessActivityBehaviorDictionary>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<BusinessActivityBehaviorDictionary>.Add(BusinessActivityBehaviorDictionary businessActivityBehavior)
        {
            throw new DataAccessException("Method not implemented. Please use the Add method with the CellId as additionnal parameter");
        }

        void IDaDataAccess<BusinessActivityBehaviorDictionary>.Add(Collection<BusinessActivityBehaviorDictionary> myObjects)
        {
			LogDAFactory.Current.Debug("Add method entry here");
			throw new DataAccessException("Method not implemented");
        }

        void IDaDataAccess<BusinessActivityBehaviorDictionary>.Change(BusinessActivityBehaviorDictionary businessActivityBehavior)
        {
            throw new DataAccessException("Method not implemented. Please use the update method with a CellId");
        }
        #endregion BusinessBehaviour

        #endregion Not Supported Implementation

        #region Supported Implementation

        #region IDaDataAccess
        /// <summary>
        /// Removes only this cell's presentation rows; DeleteBehaviour throws when no row matched,
        /// so an existing cell with no presentation rows also ends in a DataAccessException here.
        /// </summary>
        void IDaDataAccess<PresentationActivityBehaviorDictionary>.Delete(SelvivikId cellId)
        {
            try
            {
                if (!DeleteBehaviour(cellId, _presentation))
                {
                    throw new DataAccessException("Unable to delete the Presentation Behaviours for cell " + cellId);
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
                throw new DataAccessException("Unexpected error while deleting the Presentation Behaviours for cell " + cellId, ex);
            }
        }

        /// <summary>
        /// Same as the presentation Delete, but limited to rows whose type is Business.
        /// </summary>
        void IDaDataAccess<BusinessActivityBehaviorDictionary>.Delete(SelvivikId cellId)
        {
            try
            {
                if (!DeleteBehaviour(cellId, _business))
                {
                    throw new DataAccessException("Unable to delete the Business Behaviours for cell " + cellId);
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
                throw new DataAccessException("Unexpected error while deleting the Business Behaviours for cell " + cellId, ex);
            }
        }

        #endregion IDaDataAccess

        #region IDaPresentationBehavior
        /// <summary>
        /// Plain insert with no prior delete, so entries already stored for the cell stay and the
        /// new rows are added next to them.
        /// </summary>
        void IDaPresentationBehavior.Add(PresentationActivityBehaviorDictionary presentationBehavior, SelvivikId cellId)
        {
            try
            {
                // The private Add reads this field rather than a parameter, so it has to be
                // assigned before the call.
                _presentationActivity = presentationBehavior;
                Add(_presentation, cellId);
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
        }

        /// <summary>
        /// Replaces a cell's presentation behaviours by deleting them and inserting the new set.
        /// DeleteBehaviour throws when there were no rows to delete, so Change fails for a cell
        /// that has none yet, and Add is not reached. An empty dictionary leaves the cell with no
        /// presentation rows.
        /// </summary>
        void IDaPresentationBehavior.Change(PresentationActivityBehaviorDictionary presentationBehavior, SelvivikId cellId)
        {
            try
            {
                // The delete and the inserts each open their own connection through
                // DeleteBehaviour and Add.
                if (DeleteBehaviour(cellId, _presentation))
                {
                    _presentationActivity = presentationBehavior;
                    Add(_presentation, cellId);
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
                throw new DataAccessException("Unexpected exception while Changing a Presentation behavior.", ex);
            }
        }

        /// <summary>
        /// Returns both business and presentation behaviours of the cell, not only the presentation
        /// ones.
        /// </summary>
        DaCellBehaviorsContainer IDaPresentationBehavior.SelectAll(SelvivikId cellId)
        {
            return LoadAll(cellId);
        }
        #endregion IDaPresentationBehavior

        #region IDaBusinessBehavior
        /// <summary>
        /// Same flow as the presentation Add, reading from the business dictionary field instead.
        /// </summary>
        void IDaBusinessBehavior.Add(BusinessActivityBehaviorDictionary businessBehavior, SelvivikId cellId)
        {
            try
            {
				_businessActivity = businessBehavior;
                Add(_business, cellId);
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
        }

        /// <summary>
        /// Same delete-then-insert sequence as the presentation Change, limited to Business rows.
        /// </summary>
        void IDaBusinessBehavior.Change(BusinessActivityBehaviorDictionary businessBehavior, SelvivikId cellId)
        {
            try
            {
                if (DeleteBehaviour(cellId, _business))
                {
                    _businessActivity = businessBehavior;
                    Add(_business, cellId);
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
                throw new DataAccessException("Unexpected exception while Changing a Business behavior.", ex);
            }
        }

        /// <summary>
        /// Identical to the presentation SelectAll; both interfaces receive the same combined
        /// container.
        /// </summary>
        DaCellBehaviorsContainer IDaBusinessBehavior.SelectAll(SelvivikId cellId)
        {
            return LoadAll(cellId);
        }

        #endregion IDaBusinessBehavior  
      
        #endregion Supported Implementation

        #region Private Methods

        /// <summary>
        /// Delete all behaviors (presentation or business) for the given cell.
        /// </summary>
        /// <param name="cellId">Cell Id</param>
        /// <param name="type">Type of behaviours to remove</param>
        /// <returns>True if the Behaviours were deleted</returns>
        private bool DeleteBehaviour(SelvivikId cellId, string type)
        {
            // Only ever becomes true; every failing path throws instead of returning false.
            bool result = false;
            DbConnection conn = null;

            try
            {
                LogDAFactory.Current.Debug("Entering in Private DeleteBehaviour method.");

                // The connection is closed in the finally block whether the delete succeeds or
                // throws.
                conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, DeleteQuery()))
                {
                    // The cell id is sent as its string form, as in the SELECT and INSERT.
                    cmd.Parameters.Add(BuildSqlParameter("cellId", DbType.String, cellId.ToString()));
                    cmd.Parameters.Add(BuildSqlParameter("activity_behaviour_type", DbType.String, type));
					LogDAFactory.Current.Debug("DeleteBehaviour db execution");
                    // Zero affected rows is treated as an error, so deleting a type a cell never
                    // had throws rather than returning false.
                    if (ExecuteNonQuery(cmd) == 0)
                    {
                        throw new DataAccessException("Impossible to delete all Behaviours (" + type + ") for Cell " + cellId);
                    }
                    result = true;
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
                throw new DataAccessException("Unexpected error while deleting all Behaviours (" + type + ") for Cell " + cellId, ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting in Private DeleteBehaviour method.");
                // Runs after both success and failure; a null conn is passed through when opening
                // failed before assignment.
                CloseDBConnection(conn);
            }
            return result;
        }

        /// <summary>
        /// Load all behaviors for the given cell.
        /// </summary>
        /// <returns>Return the list of all behaviors in a dictionary format.</returns>
        private DaCellBehaviorsContainer LoadAll(SelvivikId cellId)
        {
			// An empty container is returned when the query yields no rows or no view.
			DaCellBehaviorsContainer result = new DaCellBehaviorsContainer();
			// Maps behaviour ID text to enum values, so each stored activity_behaviourID must be
			// found as a key here or the load fails.
			Dictionary<String, BusinessActivityBehaviorType> decypheredBusinessTypes = EnumToDictionary<BusinessActivityBehaviorType>();
			Dictionary<String, PresentationActivityBehaviorType> decypheredPresentationTypes = EnumToDictionary<PresentationActivityBehaviorType>();
			// These starting values are overwritten by every TryGetValue call and never reach the
			// container unchanged.
			BusinessActivityBehaviorType businessType = BusinessActivityBehaviorType.EnableSentenceTranslation;
			PresentationActivityBehaviorType presentationType = PresentationActivityBehaviorType.EnableConjugation;

			LogDAFactory.Current.Debug("Starting Private method LoadAll for cell " + cellId);

			DbConnection conn = null;
            try
            {
	            conn = SelectAndOpenConnection();

                using (DbCommand cmd = DefineQuery(conn, SelectAllQuery()))
                {
                    cmd.Parameters.Add(BuildSqlParameter("cellID", DbType.String, cellId.ToString()));
					LogDAFactory.Current.Debug("Executing SelectAllQuery Query");
    
					// The whole result set is loaded into a DataView before the loop, so rows are
					// processed after the command has run.
					DataView dataView = ExecuteDataView(cmd);

    	            // A null view, table or row collection is treated as no data and yields the
    	            // empty container.
    	            if (dataView != null && dataView.Table != null && dataView.Table.Rows != null)
    	            {
						int behaviourValue = 0;
						foreach (DataRow row in dataView.Table.Rows)
	                    {
							// Reset per row so a value parsed for the previous row is never
							// reused.
							behaviourValue = 0;
	                        
							// Only an exact match with Business goes to the business dictionary;
							// any other type text, not only Presentation, is read as presentation.
							if (row["activity_behaviour_type"].ToString() == _business)
							{
								// A value that is not a valid Int32, for example a decimal string
								// such as 2.5, stops the whole load with a DataAccessException
								// instead of skipping the row.
								if (Int32.TryParse(row["behaviour_value"].ToString(), out behaviourValue))
								{
									// An ID missing from the enum dictionary also aborts the load,
									// so one unknown row makes every behaviour of the cell
									// unreadable.
									if (decypheredBusinessTypes.TryGetValue(row["activity_behaviourID"].ToString(), out businessType))
									{
										// Goes to the container's business dictionary; a second
										// row with the same behaviour ID for the cell would reach
										// this Add again with the same key.
										result.Add(businessType, behaviourValue);
									}
									else
									{
										throw new DataAccessException("Could not convert " + row["activity_behaviourID"].ToString() + "to Enum");
									}
								}
								else
								{
									throw new DataAccessException("Could not convert " + row["behaviour_value"].ToString() + "to Int32 during Business Mapping Behaviour");
								}
							}
							else
							{
								// Presentation branch: the same parsing and lookup rules as the
								// business branch, using the presentation enum dictionary.
								if (Int32.TryParse(row["behaviour_value"].ToString(), out behaviourValue))
								{
									if (decypheredPresentationTypes.TryGetValue(row["activity_behaviourID"].ToString(), out presentationType))
									{
										result.Add(presentationType, behaviourValue);
									}
									else
									{
										throw new DataAccessException("Could not convert " + row["activity_behaviourID"].ToString() + "to Enum");
									}
								}
								else
								{
									throw new DataAccessException("Could not convert " + row["behaviour_value"].ToString() + "to Int32 during Presentation Mapping Behaviour");
								}
							}
	                    }
    	            }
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
                // DataAccessExceptions thrown inside the loop are caught by the clause above and
                // rethrown as they are, not wrapped here.
                throw new DataAccessException("Error while executing LoadAll for cell " + cellId, ex);
            }
            finally
            {
                LogDAFactory.Current.Debug("Exiting method Private LoadAll");
            
				// Runs after both success and failure, after the rows have already been copied
				// into the container.
				CloseDBConnection(conn);
	            
			}

			// Rows were read in type order, but each dictionary is keyed by enum value, so that
			// order only decides which dictionary is filled first.
			return result;
        }

        /// <summary>
        /// Add a behavior for a given Cell.
        /// The INSERT query will be built with a set of behaviors 
        /// contained in a dictionary.
        /// </summary>
        /// <param name="type">Type of behaviours to add</param>
		/// <param name="cellId">The cell id to which add the behavior</param>
        private void Add(string type, SelvivikId cellId)
        {
            DbConnection conn = null;
            // Holds the key and value of the entry being inserted, only so that the wrapped error
            // message can name the failing entry.
            string valTemp = string.Empty;
            try
            {
                conn = SelectAndOpenConnection();

                // One command is created and run once per entry, so an empty dictionary opens and
                // closes a connection without inserting anything.
                using (DbCommand cmd = DefineQuery(conn, InsertQuery()))
                {
                    // Any type other than the presentation constant writes the business
                    // dictionary.
                    if (type == _presentation)
                    {
                        foreach (KeyValuePair<PresentationActivityBehaviorType, Int32> behavior in _presentationActivity)
                        {
                            // Clearing first keeps exactly three parameters on the reused command;
                            // otherwise each pass would add a second set with the same names.
                            cmd.Parameters.Clear();
                            // For an entry whose key prints as K with value 3, this gives K_3; the
                            // invariant culture keeps the digits free of locale formatting.
                            valTemp = behavior.Key + "_" + behavior.Value.ToString(CultureInfo.InvariantCulture);
                            // The enum key itself is passed as a string parameter; LoadAll later
                            // looks the stored text up in the enum-name dictionary.
                            cmd.Parameters.Add(BuildSqlParameter("activity_behaviourID", DbType.String, behavior.Key));
                            cmd.Parameters.Add(BuildSqlParameter("cellID", DbType.String, cellId.ToString()));
                            cmd.Parameters.Add(BuildSqlParameter("behaviour_value", DbType.Int32, behavior.Value));

                            // Any count other than one aborts the loop; rows already inserted for
                            // earlier entries are not removed by this method.
                            if (ExecuteNonQuery(cmd) != 1)
                            {
                                throw new DataAccessException("Impossible to add a row");
                            }
                        }
                    }
                    else
                    {
                        // Business entries follow the same per-row insert as the presentation
                        // branch.
                        foreach (KeyValuePair<BusinessActivityBehaviorType, Int32> behavior in _businessActivity)
                        {
                            cmd.Parameters.Clear();
                            valTemp = behavior.Key + "_" + behavior.Value.ToString(CultureInfo.InvariantCulture);
                            cmd.Parameters.Add(BuildSqlParameter("activity_behaviourID", DbType.String, behavior.Key));
                            cmd.Parameters.Add(BuildSqlParameter("cellID", DbType.String, cellId.ToString()));
                            cmd.Parameters.Add(BuildSqlParameter("behaviour_value", DbType.Int32, behavior.Value));

                            if (ExecuteNonQuery(cmd) != 1)
                            {
                                throw new DataAccessException("Impossible to add a row");
                            }
                        }
                    }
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
                // A null dictionary field would fail at the foreach and end up here with an empty
                // valTemp in the message.
                throw new DataAccessException("Error while adding the behavior " + valTemp + " for Cell " + cellId, ex);
            }
            finally
            {
				LogDAFactory.Current.Debug("Add method exit here");
				// Runs on every path, including when an insert in the middle of the loop has
				// thrown.
				CloseDBConnection(conn);
            }
        }
        #endregion Private Methods
		
        #region Constructors / Destructor

        /// <summary>
        /// Primary Constructor for a Data Access Object for the Tables related to BehaviorType and Behavior.
        /// </summary>
        /// <remarks>
        /// Based on the DaTool.CloseDBConnection method, 
        /// the Db Connection is closed only if the boolean you give in parameter is false.
        /// So, be aware that you must always close your Db Connection if the boolean you give is "true". 
        /// This condition is normally used when you re-use a Db Transaction.
        /// </remarks>
        /// <param name="needTransaction">Boolean value to specify if the object will use a transaction object or a connection object during the entire life of the object.</param>
        public DaBehavior(bool needTransaction)
            : base(needTransaction)
        {
            // Both dictionaries start empty, so the fields are never null before an interface
            // method assigns them.
            this._presentationActivity = new PresentationActivityBehaviorDictionary();
            this._businessActivity = new BusinessActivityBehaviorDictionary();
        }

        /// <summary>
        /// Data Access with a transaction wich is reusable from an other object.
        /// </summary>
        /// <remarks>Please view remarks for main constructor.</remarks>
        /// <param name="reusableTransaction">Already existing transaction.</param>
        public DaBehavior(DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
            // Same empty initial dictionaries as the other constructors; only the base-class
            // connection or transaction setup differs.
            this._presentationActivity = new PresentationActivityBehaviorDictionary();
            this._businessActivity = new BusinessActivityBehaviorDictionary();
        }

        /// <summary>
        /// Empty Constructor for data access object
        /// </summary>
        public DaBehavior()
            : base()
        {
            // The parameterless base constructor sets up the default connection handling that each
            // of the three factory methods can rely on.
            this._presentationActivity = new PresentationActivityBehaviorDictionary();
            this._businessActivity = new BusinessActivityBehaviorDictionary();
        }
        #endregion  Constructors / Destructor
    }
}
