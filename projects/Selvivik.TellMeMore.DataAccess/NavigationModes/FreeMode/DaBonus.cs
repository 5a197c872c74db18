/*
 * Gets free-mode bonus topic items by passing the request to the shared free-mode base data
 * access, with the workshop type set to Bonus. The constructors pass the caller's transaction
 * choice to DaTool. GetTopicItems then runs the base query on CurrentTransaction. Known
 * data-access exceptions are logged and rethrown unchanged, and any other exception is wrapped.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System;

    /// <summary>
    /// Provides the core functionalities to retreive Free Mode Bonus 
    /// Navigation Items from the data layer.
    /// </summary>
    public sealed class DaBonus : DaTool, IDaBonus, IDaDataReader<TopicData>, IDaTransaction
    {
        #region IDaDataReader Implementation and Interface

        TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaBonus Implementation

        Collection<TopicData> IDaBonus.GetTopicItems(LevelRange range, SelvivikId disciplineId,
                                                     Collection<string> requiredLanguages)
        {
            // Each DataAccess exception type gets its own log entry and is then rethrown with a
            // bare throw, which keeps the original stack trace.
            try
            {
                // Bonus topics come from the shared free-mode query, with the workshop type
                // selecting the bonus content; it runs within this instance's transaction, if any.
                return DaFreeModeBaseFactory.CreateFactory(CurrentTransaction).GetBaseTopicItems(WorkshopType.Bonus, range, disciplineId,
                                                                               requiredLanguages);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaThematic.GetTopicItems", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaThematic.GetTopicItems", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaThematic.GetTopicItems", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaThematic.GetTopicItems", exception);
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped without being logged, so callers only have to
                // handle DataAccessException.
                throw new DataAccessException("Error in IDaThematic.GetTopicItems", ex);
            }
            finally
            {
                // This debug entry is written on every exit, whether the query succeeds or an
                // exception leaves the method.
                Log.LogDAFactory.Current.Debug("End of IDaThematic.GetTopicItems");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The flag is passed to DaTool, which decides whether this instance gets a transaction of
        /// its own for CurrentTransaction.
        /// </summary>
        public DaBonus(bool needTransaction) : base(needTransaction)
        {}

        /// <summary>
        /// Passing an existing transaction lets the bonus query take part in work the caller has
        /// already started on that transaction.
        /// </summary>
        public DaBonus(DbTransaction reusableTransaction) : base(reusableTransaction)
        {}

        /// <summary>
        /// This constructor makes no transaction request, so the base query runs on whatever
        /// CurrentTransaction DaTool provides by default.
        /// </summary>
        public DaBonus()
        {}
        #endregion
    }
}
