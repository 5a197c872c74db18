/*
 * Serves the writing workshop's free-mode data by forwarding each IDaWriting query to the shared
 * free-mode base from DaFreeModeBaseFactory.CreateFactory(), always passing WorkshopType.Writing
 * as the workshop argument. It mirrors the vocabulary data access class above, but offers topics
 * where that class offers categories, lexical families and did-you-know items. Each forwarding
 * method logs and rethrows the data-access exceptions, wraps any other exception in a
 * DataAccessException, and writes a closing debug line. DaWritingFactory creates the instances and
 * exposes them as IDaWriting.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
  /// <summary>
  /// Concrete implementation of the 
  /// Data Access Free WorkingType: Writing
  /// </summary>
  public sealed class DaWriting : DaTool, IDaWriting
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="needTransaction">spec for new Transaction if false or not speicified</param>
    public DaWriting(bool needTransaction) : base(needTransaction) { }
    /// <summary>
    /// Passes an existing DbTransaction to the DaTool base instead of the needTransaction flag.
    /// </summary>
    public DaWriting(DbTransaction reusableTransaction) : base(reusableTransaction) { }
    /// <summary>
    /// Relies on the parameterless DaTool constructor for its transaction setting.
    /// </summary>
    public DaWriting() { }
    #endregion

    /// <exception cref="DataAccessException"></exception>
    TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
    {
      throw new DataAccessException("Method not implemented");
    }

    /// <exception cref="DataAccessException"></exception>
    Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
    {
      throw new DataAccessException("Method not implemented");
    }

    /// <summary>
    /// Gets the writing topics as TopicData from the base topic query, filtered by level range,
    /// discipline and required languages. As an explicit implementation, it can only be called
    /// through an IDaWriting reference.
    /// </summary>
    Collection<TopicData> IDaWriting.GetTopicItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages)
    {
      try
      {
        return DaFreeModeBaseFactory.CreateFactory().GetBaseTopicItems(WorkshopType.Writing, range, disciplineId, requiredLanguages);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        // The bare throw; keeps the original exception and stack trace, and sibling catch clauses
        // do not catch it again.
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaWriting.GetTopicItems", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaWriting.GetTopicItems", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaWriting.GetTopicItems", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        // Catches any DataAccessException not matched above, including other subclasses, and logs
        // it under the general name.
        LogDAFactory.Current.Error("DataAccessException Error in IDaWriting.GetTopicItems", ex);
        throw;
      }
      catch (Exception ex)
      {
        // Other exceptions are not logged here; they reach the caller as a DataAccessException
        // with the original as InnerException.
        throw new DataAccessException("Error in IDaWriting.GetTopicItems", ex);
      }
      finally
      {
        // Runs after a normal return and after every catch path, so it follows any error line
        // logged for the call.
        LogDAFactory.Current.Debug("End of IDaWriting.GetTopicItems");
      }
    }

    /// <summary>
    /// Gets Activities Groups
    /// </summary>
    Collection<ActivityTypeGroupData> IDaWriting.GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, SelvivikId userId)
    {
      try
      {
        // categoryId comes before userId here, the reverse of GetActivities. Both are SelvivikId,
        // so a swap would not be caught when compiling.
        return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(WorkshopType.Writing, range, disciplineId, categoryId, userId);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaWriting.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaWriting.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaWriting.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaWriting.GetActivitiesGroups", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaWriting.GetActivitiesGroups", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaWriting.GetActivitiesGroups");
      }
    }

    /// <summary>
    /// Gets the Activities
    /// </summary>
    Collection<ActivityInstanceItem> IDaWriting.GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
    {
      try
      {
        // The user and category ids are passed in this method's own order, userId then categoryId,
        // followed by the two activity filters unchanged.
        return DaFreeModeBaseFactory.CreateFactory().GetActivities(WorkshopType.Writing, range, disciplineId, userId, categoryId, activityTypeGroup, activityType);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaWriting.GetActivities", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaWriting.GetActivities", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaWriting.GetActivities", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaWriting.GetActivities", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaWriting.GetActivities", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaWriting.GetActivities");
      }
    }
  }

  /// <summary>
  /// Creates another layer of the abstract factory
  /// concrete factory
  /// </summary>
  public static class DaWritingFactory
  {
    /// <summary>
    /// Creates a brank new DaWriting
    /// </summary>
    public static IDaWriting CreateFactory()
    {
      // Each overload returns a new instance on every call; no instance is cached.
      return new DaWriting();
    }
    /// <summary>
    /// Creates a new Writing with the spec if a new transaction is required
    /// </summary>
    public static IDaWriting CreateFactory(bool needTransaction)
    {
      // needTransaction reaches the DaTool base constructor unchanged.
      return new DaWriting(needTransaction);
    }

    /// <summary>
    /// Creates a Writing with a dbtransaction
    /// </summary>
    public static IDaWriting CreateFactory(DbTransaction reusableTransaction)
    {
      // Mirrors the DbTransaction constructor, passing the given transaction straight through.
      return new DaWriting(reusableTransaction);
    }
  }
}
