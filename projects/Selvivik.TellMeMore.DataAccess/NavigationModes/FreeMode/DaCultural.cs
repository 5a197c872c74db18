/*
 * Serves the cultural workshop of free-mode navigation: every IDaCultural method fixes the
 * workshop type to Cultural and forwards its arguments to a base component that
 * DaFreeModeBaseFactory.CreateFactory() builds anew on each call. Two methods then filter the
 * returned collection in place before handing it back. Each query method handles errors the same
 * way: data-access exceptions are logged under a method label and rethrown, any other exception is
 * wrapped in a DataAccessException, and a debug entry is written when the call ends. The
 * constructors hand transaction settings to DaTool, but none of the queries here passes
 * CurrentTransaction to the factory.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System;

    /// <summary>
    /// Provides the core functionalities to retreive Free Mode Cultural 
    /// Navigation Items from the data layer.
    /// </summary>
    public sealed class DaCultural : DaTool, IDaCultural, IDaDataReader<TopicData>, IDaTransaction
    {
        #region IDaDataReader Implementation and Interface

        /// <summary>
        /// The generic reader is not supported here; use the range-based IDaCultural methods
        /// instead.
        /// </summary>
        TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
        {
            // Throwing rather than returning null means a caller that uses this class through
            // IDaDataReader fails at once instead of working with an empty topic.
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// Throws rather than returning an empty collection, so a caller cannot take "not
        /// supported" to mean "no topics".
        /// </summary>
        Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaCultural Implementation

        /// <summary>
        /// The primary categories depend only on the level range, the discipline and the required
        /// languages; no user or parent id takes part in this query.
        /// </summary>
        Collection<CategoryData> IDaCultural.GetPrimaryCategoryItems(LevelRange range, SelvivikId disciplineId,
                                                                     Collection<string> requiredLanguages)
        {      
            // The catch blocks run from the most specific data-access exception to the least, so
            // each subclass is logged under its own label before the general DataAccessException
            // catch can take it.
            try
            {
                // Primary categories use the shared base query with the cultural workshop type.
                return DaFreeModeBaseFactory.CreateFactory().GetBaseCategoryItems(WorkshopType.Cultural, range,
                                                                                  disciplineId, requiredLanguages);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // Logging here and then using a bare throw keeps the original exception type and
                // stack trace for the caller, while the log still gets the failure under this
                // method's name.
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetPrimaryCategoryItems",exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetPrimaryCategoryItems", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetPrimaryCategoryItems", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetPrimaryCategoryItems", exception);
                throw;
            }
            catch (Exception ex)
            {
                // Only exceptions outside the DataAccessException family get here; they are
                // wrapped with the cause kept as the inner exception, and this path writes no
                // error entry, only the debug line in finally.
                throw new DataAccessException("Error in IDaCultural.GetPrimaryCategoryItems", ex);
            }
            finally
            {
                // The finally block runs after a return, a rethrow or a wrap, so every call writes
                // exactly one end-of-method debug entry.
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetPrimaryCategoryItems");
            }
        }

        /// <summary>
        /// Despite its name, this method does not return the activities behind linked-exercise
        /// groups; it returns the cultural activity groups for the topic and user with the
        /// LinkedExercises groups removed. Example: groups typed [Standard, LinkedExercises,
        /// Standard] come back as the two Standard groups, in their original order.
        /// </summary>
        Collection<ActivityTypeGroupData> IDaCultural.
                                              GetActivitiesFromLinkedExercisesGroup(LevelRange range,
                                                                                    SelvivikId disciplineId,
                                                                                    SelvivikId topicId,
                                                                                    SelvivikId userId)
        {
            // Declared before the try so the filter and the return work on one reference; if the
            // query throws, every catch rethrows or throws, so this null is never returned after a
            // failure.
            Collection<ActivityTypeGroupData> activityTypeGroupItems = null;

            try
            {
                // A null or empty result is returned as it is, without filtering.
                activityTypeGroupItems =
                    DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(WorkshopType.Cultural, range, disciplineId,
                                                                              topicId, userId);
                
                //Some exercise groups are for ExerciseLinkedParent, in which case we need to load them,
                //as activities are not displayed, only navigation children are. That operation is done
                //in the UI layer, to avoid infinite loop between the back end and the UI.
                //To make sure this code is not used in case somebody adds a new kind of navigation group
                //we continue loading exercises groups, but if the TypeOfActivityTypeGroup is 
                //ExerciseLinkedParent, we remove it from the returned collection.
                if (activityTypeGroupItems != null && activityTypeGroupItems.Count > 0)
                {
                    // The loop runs backwards so RemoveAt does not shift items that have not yet
                    // been checked.
                    for (int i = (activityTypeGroupItems.Count - 1); i >= 0; i--)
                    {
                        // Only LinkedExercises groups are dropped; every other group type,
                        // including any added later, passes through.
                        if (activityTypeGroupItems[i].TypeOfActivityTypeGroup == ActivityTypeGroupType.LinkedExercises)
                        {
                            // The collection returned by the base component is changed in place.
                            // Worked trace with three groups where index 1 is LinkedExercises: i=2
                            // is kept, i=1 is removed and the item at index 2 shifts down to index
                            // 1, but it was already checked, and then i=0 is kept.
                            activityTypeGroupItems.RemoveAt(i);
                        }
                    }
                }

                // The caller gets null if the query returned null, an empty collection if it
                // returned one or every group was removed, and otherwise the filtered groups.
                return activityTypeGroupItems;
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // Not-found failures from the group query are logged and passed on unchanged, so
                // the caller decides whether a missing topic is an error.
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetActivitiesFromLinkedExercisesGroup",exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetActivitiesFromLinkedExercisesGroup", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetActivitiesFromLinkedExercisesGroup", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetActivitiesFromLinkedExercisesGroup", exception);
                throw;
            }
            catch (Exception ex)
            {
                // Besides failures inside the query, this also covers any non-data-access
                // exception raised while building the base component or while removing items.
                throw new DataAccessException("Error in IDaCultural.GetActivitiesFromLinkedExercisesGroup", ex);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetActivitiesFromLinkedExercisesGroup");
            }
        }

        /// <summary>
        /// The grouping kind is fixed to Subcategory, so the groups returned are the subcategories
        /// found under parentTopicId for the user, the range and the required languages.
        /// </summary>
        Collection<CategoryTypeGroupData> IDaCultural.GetActivitiesGroupsByCategory(LevelRange range,
                                                                                    SelvivikId disciplineId,
                                                                                    SelvivikId parentTopicId,
                                                                                    SelvivikId userId,
                                                                                    Collection<string>
                                                                                        requiredLanguages)
        {
            try
            {
                // Subcategory grouping is requested under the given parent topic.
                Collection<CategoryTypeGroupData> activityTypeGroupItems =
                    DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroupsByCategory(WorkshopType.Cultural,
                                                                                        TypeOfIndexedItemGroup.
                                                                                            Subcategory, range,
                                                                                        disciplineId, parentTopicId,
                                                                                        userId, requiredLanguages);

                //If the parent category is returned with the subcategories we need to remove it
                //from the collection.
                if (activityTypeGroupItems != null)
                {
                    // The loop runs backwards so that removing an item never skips the next one.
                    for (int i = (activityTypeGroupItems.Count - 1); i >= 0; i--)
                    {
                        // Ids are compared by their string form, which removes every item matching
                        // the parent, including duplicates.
                        if (activityTypeGroupItems[i].Id.ToString() == parentTopicId.ToString())
                        {
                            // Worked example: with parentTopicId whose string form is "7" and
                            // returned ids "7", "12" and "15", only the item with id "7" is
                            // dropped and the caller gets "12" and "15".
                            activityTypeGroupItems.RemoveAt(i);
                        }
                    }
                }

                // The result may be null, since the filter above is skipped when the query returns
                // nothing.
                return activityTypeGroupItems;
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // As in the other methods, the not-found exception is rethrown after logging, so a
                // missing parent topic reaches the caller as an exception rather than as an empty
                // collection.
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetActivitiesGroupsByCategory", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetActivitiesGroupsByCategory", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetActivitiesGroupsByCategory", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetActivitiesGroupsByCategory", exception);
                throw;
            }
            catch (Exception ex)
            {
                // The wrapped cause stays reachable as the inner exception, for example a failure
                // raised while the ids are converted to strings in the filter above.
                throw new DataAccessException("Error in IDaCultural.GetActivitiesGroupsByCategory", ex);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetActivitiesGroupsByCategory");                
            }
        }

        /// <summary>
        /// No group type is passed, so activities of the given type from every group in the
        /// category come back in one collection, and no filtering is applied after the query.
        /// </summary>
        Collection<ActivityInstanceItem> IDaCultural.GetActivities(LevelRange range, SelvivikId disciplineId,
                                                                   SelvivikId userId, SelvivikId categoryId,
                                                                   ActivityType activityType)
        {
            try
            {
                // Returns activities from every group in the category; use
                // GetCulturalActivitiesByType to limit the result to one group type.
                return DaFreeModeBaseFactory.CreateFactory().GetActivitiesForAllGroups(WorkshopType.Cultural, range,
                                                          disciplineId, userId, categoryId, activityType);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetActivities",exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaCultural.GetActivities", ex);
            }
            finally
            {
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetActivities");
            }
        }

        /// <summary>
        /// Unlike GetActivities, this query also takes a group type, so only activities from groups
        /// of that type are returned.
        /// </summary>
        Collection<ActivityInstanceItem> IDaCultural.GetCulturalActivitiesByType(LevelRange range,
                                                                                 SelvivikId disciplineId,
                                                                                 SelvivikId userId, SelvivikId categoryId,
                                                                                 ActivityType activityType,
                                                                                 ActivityTypeGroupType activityTypeGroup)
        {
          // The result of the exclusive query is returned as it is, with no filtering after the
          // query.
          try
            {
                // Note the argument order: the group type comes before the activity type, which is
                // the reverse of this method's own parameters.
                return DaFreeModeBaseFactory.CreateFactory().GetActivitiesExclusive(WorkshopType.Cultural, range,
                                                          disciplineId, userId, categoryId, activityTypeGroup, activityType);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // This method logs under the label GetActivities, so its error and debug entries
                // cannot be told apart in the log from those of the method above.
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetActivities", exception);
                throw;
            }
            catch (Exception ex)
            {
                // The wrap message also names GetActivities, so the inner exception and the stack
                // trace are what show which of the two methods failed.
                throw new DataAccessException("Error in IDaCultural.GetActivities", ex);
            }
            finally
            {
                // This end-of-call line uses the same text as the one in GetActivities.
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetActivities");
            }          
        }

        /// <summary>
        /// Takes the same inputs as GetPrimaryCategoryItems but returns the "did you know" entries,
        /// typed as categories, for the cultural workshop.
        /// </summary>
        Collection<CategoryData> IDaCultural.GetDidYouKnowItems(LevelRange range, SelvivikId disciplineId,
                                                                Collection<string> requiredLanguages)
        {
            // Nothing is filtered or checked after the query; a null or empty result goes straight
            // back to the caller.
            try
            {
               // "Did you know" items are loaded as categories through the same cultural workshop
               // query.
               return DaFreeModeBaseFactory.CreateFactory().GetBaseDidYouKnowTypesItems(WorkshopType.Cultural, range,
                                                             disciplineId, requiredLanguages);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // Logged and then rethrown unchanged, the same handling as in the other query
                // methods.
                Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaCultural.GetDidYouKnowItems",exception);
                throw;
            }
            catch (DataAccessTransactionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaCultural.GetDidYouKnowItems", exception);
                throw;
            }
            catch (DataAccessConnectionException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaCultural.GetDidYouKnowItems", exception);
                throw;
            }
            catch (DataAccessException exception)
            {
                Log.LogDAFactory.Current.Error("DataAccessException Error in IDaCultural.GetDidYouKnowItems", exception);
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error in IDaCultural.GetDidYouKnowItems", ex);
            }
            finally
            {
                // Logged whether the query succeeds or throws.
                Log.LogDAFactory.Current.Debug("End of IDaCultural.GetDidYouKnowItems");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The flag is stored by DaTool; the queries in this class build their base component with
        /// CreateFactory() and do not pass any transaction to it.
        /// </summary>
        public DaCultural(bool needTransaction) : base(needTransaction)
        {}

        /// <summary>
        /// The given transaction is kept by DaTool as this instance's transaction, but the queries
        /// in this class do not pass CurrentTransaction to CreateFactory(), so it is not handed to
        /// them.
        /// </summary>
        public DaCultural(DbTransaction reusableTransaction) : base(reusableTransaction)
        {}

        /// <summary>
        /// No transaction is set up here; each query still creates its own base component through
        /// the default factory.
        /// </summary>
        public DaCultural()
        {}
        #endregion
    }
}
