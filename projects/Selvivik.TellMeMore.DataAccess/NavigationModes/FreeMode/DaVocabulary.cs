/*
 * Serves the vocabulary workshop's free-mode data by forwarding each IDaVocabulary query to the
 * shared free-mode base from DaFreeModeBaseFactory.CreateFactory(), always passing
 * WorkshopType.Vocabulary as the workshop argument. Each of the five forwarding methods wraps its
 * call in the same pattern. The four data-access exception types are logged at error level and
 * rethrown unchanged, any other exception is wrapped in a DataAccessException, and a debug line
 * marks the end of the call. DaVocabularyFactory builds instances through one of the three
 * constructor forms and hands them out as IDaVocabulary. That interface type is how callers reach
 * the explicitly implemented members.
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
  /// Data Access Free WorkingType: Vocabulary
  /// </summary>
  public sealed class DaVocabulary : DaTool, IDaVocabulary
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="needTransaction">spec for new Transaction if false or not speicified</param>
    public DaVocabulary(bool needTransaction) : base(needTransaction) { }
    /// <summary>
    /// Passes an existing DbTransaction to the DaTool base instead of the needTransaction flag.
    /// </summary>
    public DaVocabulary(DbTransaction reusableTransaction) : base(reusableTransaction) { }
    /// <summary>
    /// Relies on the parameterless DaTool constructor for its transaction setting.
    /// </summary>
    public DaVocabulary() { }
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
    /// This is an explicit interface implementation, so it is reachable only through an
    /// IDaVocabulary reference such as the one DaVocabularyFactory returns. It gets the top-level
    /// categories from the base's category query, filtered by level range, discipline and required
    /// languages.
    /// </summary>
    Collection<CategoryData> IDaVocabulary.GetPrimaryCategoryItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages)
    {
      try
      {
        // A base object is fetched from its factory on every call and receives only the workshop
        // type and this method's own arguments.
        return DaFreeModeBaseFactory.CreateFactory().GetBaseCategoryItems(WorkshopType.Vocabulary, range, disciplineId, requiredLanguages);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        // The bare throw; rethrows the original exception with its stack trace, and the later
        // catch clauses in this try do not catch it again.
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaVocabulary.GetPrimaryCategoryItems", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaVocabulary.GetPrimaryCategoryItems", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaVocabulary.GetPrimaryCategoryItems", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        // Catches any DataAccessException not matched above, including subclasses other than the
        // three listed, and logs it under the general name.
        LogDAFactory.Current.Error("DataAccessException Error in IDaVocabulary.GetPrimaryCategoryItems", ex);
        throw;
      }
      catch (Exception ex)
      {
        // Anything else, for example a NullReferenceException from the base, is not logged here;
        // the caller gets a DataAccessException with the original as InnerException.
        throw new DataAccessException("Error in IDaVocabulary.GetPrimaryCategoryItems", ex);
      }
      finally
      {
        // Runs on a normal return and on every catch path, so the debug line comes after any error
        // line already written for this call.
        LogDAFactory.Current.Debug("End of IDaVocabulary.GetPrimaryCategoryItems");
      }
    }

    /// <summary>
    /// Gets the lexical families under one parent category. It uses the same filters as
    /// GetPrimaryCategoryItems plus parentCategoryId and is answered by the base's child-category
    /// query rather than the base-category query.
    /// </summary>
    Collection<CategoryData> IDaVocabulary.GetLexicalFamilyItems(LevelRange range, SelvivikId disciplineId, SelvivikId parentCategoryId, Collection<string> requiredLanguages)
    {
      try
      {
        return DaFreeModeBaseFactory.CreateFactory().GetChildrenCategoryItems(WorkshopType.Vocabulary, range, disciplineId, parentCategoryId, requiredLanguages);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaVocabulary.GetLexicalFamilyItems", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaVocabulary.GetLexicalFamilyItems", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaVocabulary.GetLexicalFamilyItems", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaVocabulary.GetLexicalFamilyItems", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaVocabulary.GetLexicalFamilyItems", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaVocabulary.GetLexicalFamilyItems");
      }
    }

    /// <summary>
    /// Gets Activities Groups
    /// </summary>
    Collection<ActivityTypeGroupData> IDaVocabulary.GetActivitiesGroups(LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, SelvivikId userId)
    {
      try
      {
        // Note the argument order here: categoryId comes before userId, while GetActivities takes
        // userId before categoryId. Swapping them would still compile, because both are
        // SelvivikId.
        return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(WorkshopType.Vocabulary, range, disciplineId, categoryId, userId);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaVocabulary.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaVocabulary.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaVocabulary.GetActivitiesGroups", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaVocabulary.GetActivitiesGroups", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaVocabulary.GetActivitiesGroups", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaVocabulary.GetActivitiesGroups");
      }
    }

    /// <summary>
    /// Gets the Activities
    /// </summary>
    Collection<ActivityInstanceItem> IDaVocabulary.GetActivities(LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
    {
      try
      {
        // The two activity filters, activityTypeGroup and activityType, are passed through
        // unchanged after the user and category ids.
        return DaFreeModeBaseFactory.CreateFactory().GetActivities(WorkshopType.Vocabulary, range, disciplineId, userId, categoryId, activityTypeGroup, activityType);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaVocabulary.GetActivities", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaVocabulary.GetActivities", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaVocabulary.GetActivities", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaVocabulary.GetActivities", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaVocabulary.GetActivities", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaVocabulary.GetActivities");
      }
    }

    /// <summary>
    /// Did-you-know types come back typed as CategoryData. They are read through the base's
    /// did-you-know query with the same level range, discipline and language filters as
    /// GetPrimaryCategoryItems.
    /// </summary>
    Collection<CategoryData> IDaVocabulary.GetDidYouKnowItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages)
    {
      try
      {
        return DaFreeModeBaseFactory.CreateFactory().GetBaseDidYouKnowTypesItems(WorkshopType.Vocabulary, range, disciplineId, requiredLanguages);
      }
      catch (DataAccessRecordNotFoundException ex)
      {
        LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaVocabulary.GetDidYouKnowItems", ex);
        throw;
      }
      catch (DataAccessTransactionException ex)
      {
        LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaVocabulary.GetDidYouKnowItems", ex);
        throw;
      }
      catch (DataAccessConnectionException ex)
      {
        LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaVocabulary.GetDidYouKnowItems", ex);
        throw;
      }
      catch (DataAccessException ex)
      {
        LogDAFactory.Current.Error("DataAccessException Error in IDaVocabulary.GetDidYouKnowItems", ex);
        throw;
      }
      catch (Exception ex)
      {
        throw new DataAccessException("Error in IDaVocabulary.GetDidYouKnowItems", ex);
      }
      finally
      {
        LogDAFactory.Current.Debug("End of IDaVocabulary.GetDidYouKnowItems");
      }
    }
  }

  /// <summary>
  /// Creates another layer of the abstract factory
  /// concrete factory
  /// </summary>
  public static class DaVocabularyFactory
  {
    /// <summary>
    /// Creates a brank new DaVocabulary
    /// </summary>
    public static IDaVocabulary CreateFactory()
    {
      // Each overload creates a new instance on every call; nothing is cached or shared between
      // callers.
      return new DaVocabulary();
    }
    /// <summary>
    /// Creates a new vocabulary with the spec if a new transaction is required
    /// </summary>
    public static IDaVocabulary CreateFactory(bool needTransaction)
    {
      // needTransaction reaches the DaTool base constructor unchanged.
      return new DaVocabulary(needTransaction);
    }

    /// <summary>
    /// Creates a vocabulary with a dbtransaction
    /// </summary>
    public static IDaVocabulary CreateFactory(DbTransaction reusableTransaction)
    {
      // Mirrors the DbTransaction constructor, passing the given transaction straight through.
      return new DaVocabulary(reusableTransaction);
    }
  }
}
