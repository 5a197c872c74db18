using System.Collections.ObjectModel;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode

{
    /// <summary>
    /// Grammar Data Access layer for Free Mode navigation.
    /// </summary>
    public sealed class DaGrammar : DaTool, IDaGrammar, IDaDataReader<TopicData>, IDaTransaction
    {

        #region (Not) Implemented

        /// <summary>
        /// (Not) Implemented LoadById method.
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
        {
            // Not yet implemented method
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// (Not) Implemented SelectAll method.
        /// </summary>
        /// <returns></returns>
        Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
        {
            // Not yet implemented method
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaGrammar implementation

        /// <summary>
        /// Interface implementation for GetPrimaryCategoryItems.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <param name="requiredLanguages"></param>
        /// <returns></returns>
        Collection<CategoryData> IDaGrammar.GetPrimaryCategoryItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages)
        {
            // Grammar is fixed as the workshop type, so the shared base category query returns
            // only grammar categories.
            try
            {
                //Creates concrete DA using the default factory with specified ingredients
                return DaFreeModeBaseFactory.CreateFactory().GetBaseCategoryItems(
                    WorkshopType.Grammar,
                    range,
                    disciplineId,
                    requiredLanguages);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException dRNFex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaGrammar.GetPrimaryCategoryItems", dRNFex);

                // The error is logged before the bare rethrow, which keeps the original type and
                // stack trace for the caller.
                throw;
            }
            catch (DataAccessTransactionException dTNex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaGrammar.GetPrimaryCategoryItems", dTNex);

                // Each typed catch logs under its own label so the kind of failure shows in the
                // log.
                throw;
            }
            catch (DataAccessConnectionException dCex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaGrammar.GetPrimaryCategoryItems", dCex);

                throw;
            }
            catch (DataAccessException dGex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessException Error in IDaGrammar.GetPrimaryCategoryItems", dGex);

                // Catches any DataAccessException not caught above; it must stay after its
                // subclasses, or those catches could not be reached.
                throw;
            }
            catch (System.Exception ex)
            {
                // Any non-data-access exception is wrapped with its cause kept, so callers only
                // ever need to catch DataAccessException. These wrapped failures are not logged
                // here.
                throw new DataAccessException("Error in IDaGrammar.GetPrimaryCategoryItems", ex);
            }
            finally
            {
                //debug message
                LogDAFactory.Current.Debug("End of IDaGrammar.GetPrimaryCategoryItems");
            }
        }

        /// <summary>
        /// Interface implementation for GetSubcategoriesOrRulesItems.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <param name="parentCategoryId"></param>
        /// <param name="requiredLanguages"></param>
        /// <returns></returns>
        Collection<CategoryData> IDaGrammar.GetSubcategoriesOrRulesItems(
            LevelRange range,
            SelvivikId disciplineId,
            SelvivikId parentCategoryId,
            Collection<string> requiredLanguages)
        {
            // Returns the children of parentCategoryId under the Grammar workshop, either
            // subcategories or rules.
            try
            {
                //Creates concrete DA using the default factory with specified ingredients
                return DaFreeModeBaseFactory.CreateFactory().GetChildrenCategoryItems(
                    WorkshopType.Grammar,
                    range,
                    disciplineId,
                    parentCategoryId,
                    requiredLanguages);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException dRNFex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaGrammar.GetSecondaryCategoryItems", dRNFex);

                // Log entries for this method are written under the name
                // GetSecondaryCategoryItems, so search the log by that name.
                throw;
            }
            catch (DataAccessTransactionException dTNex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaGrammar.GetSecondaryCategoryItems", dTNex);

                throw;
            }
            catch (DataAccessConnectionException dCex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaGrammar.GetSecondaryCategoryItems", dCex);

                throw;
            }
            catch (DataAccessException dGex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessException Error in IDaGrammar.GetSecondaryCategoryItems", dGex);

                throw;
            }
            catch (System.Exception ex)
            {
                // The cause is kept as the inner exception.
                throw new DataAccessException("Error in IDaGrammar.GetSecondaryCategoryItems", ex);
            }
            finally
            {
                //debug message
                LogDAFactory.Current.Debug("End of IDaGrammar.GetSecondaryCategoryItems");
            }
        }

        /// <summary>
        /// Interface implementation for GetActivitiesGroups.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <param name="topicId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        Collection<ActivityTypeGroupData> IDaGrammar.GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId topicId, SelvivikId userId)
        {
            // The user id is passed on with the grammar workshop type and the topic.
            try
            {
                //Creates concrete DA using the default factory with specified ingredients
                return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(
                    WorkshopType.Grammar,
                    range,
                    disciplineId,
                    topicId,
                    userId);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException dRNFex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaGrammar.GetActivitiesGroups", dRNFex);

                // Logged and then rethrown with a bare throw, which keeps the stack trace.
                throw;
            }
            catch (DataAccessTransactionException dTNex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaGrammar.GetActivitiesGroups", dTNex);

                throw;
            }
            catch (DataAccessConnectionException dCex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaGrammar.GetActivitiesGroups", dCex);

                throw;
            }
            catch (DataAccessException dGex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessException Error in IDaGrammar.GetActivitiesGroups", dGex);

                throw;
            }
            catch (System.Exception ex)
            {
                // Wrapped failures are not logged here; only the end-of-call debug line below is
                // written.
                throw new DataAccessException("Error in IDaGrammar.GetActivitiesGroups", ex);
            }
            finally
            {
                //debug message
                LogDAFactory.Current.Debug("End of IDaGrammar.GetActivitiesGroups");
            }
        }

        /// <summary>
        /// Interface implementation for GetActivities.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <param name="userId"></param>
        /// <param name="categoryId"></param>
        /// <param name="activityTypeGroup"></param>
        /// <param name="activityType"></param>
        /// <returns></returns>
        Collection<ActivityInstanceItem> IDaGrammar.GetActivities(
            LevelRange range,
            SelvivikId disciplineId,
            SelvivikId userId,
            SelvivikId categoryId,
            ActivityTypeGroupType activityTypeGroup,
            ActivityType activityType)
        {
            // The group and the type narrow the activities inside the category for this user.
            try
            {
                //Creates concrete DA using the default factory with specified ingredients
                return DaFreeModeBaseFactory.CreateFactory().GetActivities(
                    WorkshopType.Grammar,
                    range,
                    disciplineId,
                    userId,
                    categoryId,
                    activityTypeGroup,
                    activityType);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException dRNFex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaGrammar.GetActivities", dRNFex);

                throw;
            }
            catch (DataAccessTransactionException dTNex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaGrammar.GetActivities", dTNex);

                throw;
            }
            catch (DataAccessConnectionException dCex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaGrammar.GetActivities", dCex);

                throw;
            }
            catch (DataAccessException dGex)
            {
                //Log error message
                LogDAFactory.Current.Error("DataAccessException Error in IDaGrammar.GetActivities", dGex);

                throw;
            }
            catch (System.Exception ex)
            {
                // The cause is kept as the inner exception, so the source failure stays visible to
                // the caller.
                throw new DataAccessException("Error in IDaGrammar.GetActivities", ex);
            }
            finally
            {
                //debug message
                LogDAFactory.Current.Debug("End of IDaGrammar.GetActivities");
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="needTransaction"></param>
        public DaGrammar(bool needTransaction) : base(needTransaction) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reusableTransaction"></param>
        public DaGrammar(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DaGrammar() { }
    }

    /// <summary>
    /// Factory static class for Id data access layer that contains actions reserved to Free Mode.
    /// </summary>
    public static class DaGrammarFactory
    {
        /// <summary>
        /// Static factory method that creates an instance of DaGrammar that does not need transaction.
        /// </summary>
        public static IDaGrammar CreateFactory()
        {
            // Without a transaction, each call builds its own base component through the default
            // factory.
            return (new DaGrammar());
        }

        /// <summary>
        /// Static factory method that creates an instance of DaGrammar that needs transaction.
        /// </summary>
        public static IDaGrammar CreateFactory(bool needTransaction)
        {
            // The flag reaches DaTool, but none of the grammar queries here read it.
            return (new DaGrammar(needTransaction));
        }

        /// <summary>
        /// Static factory method that creates an instance of DaGrammar that needs reusable transaction.
        /// </summary>
        public static IDaGrammar CreateFactory(DbTransaction reusableTransaction)
        {
            // The transaction is stored by DaTool; the grammar queries above always use the
            // default factory without it.
            return (new DaGrammar(reusableTransaction));
        }
    }

}
