/*
 * Serves the Speaking workshop of free mode, where the category level is the communication medium,
 * by passing each query to the shared free-mode data access object with WorkshopType.Speaking
 * fixed. GetCommunicationMediumItems reads the base categories and GetCommunicationMediumTopics
 * reads the topics under one of them. GetActivitiesGroups and GetActivities then read what belongs
 * to a category. Each query logs and rethrows data-access exceptions, wraps anything else in
 * DataAccessException, and logs a debug entry when it ends. The IDaDataReader members always
 * throw.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;

using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
	/// <summary>
	/// Data access concrete class to retrieve data for Free Mode Speaking workshop
	/// </summary>
	public sealed class DaSpeaking : DaTool, IDaSpeaking, IDaDataReader<TopicData>
	{
		#region IDaDataReader<TopicData> Membres

		#region LoadById
		/// <summary>
		/// Not used or implemented
		/// </summary>
		TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
		{
			// Throws DataAccessException on every call, so only the IDaSpeaking queries return
			// Speaking topics.
			throw new DataAccessException("Method not implemented");
		}
		#endregion

		#region SelectAll
		/// <summary>
		/// Not used or implemented
		/// </summary>
		Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
		{
			// Also throws on every call; reaching it through IDaDataReader<TopicData> always
			// fails.
			throw new DataAccessException("Method not implemented");
		}
		#endregion
		#endregion
		#region IDaSpeaking Membres

		#region GetCommunicationMediumTopics
		/// <summary>
		/// Topics whose parent is parentCategoryId, that is the topics of one communication medium;
		/// the arguments reach GetChildrenTopicItems unchanged.
		/// </summary>
		Collection<TopicData> IDaSpeaking.GetCommunicationMediumTopics(
			LevelRange range,
			SelvivikId disciplineId,
			SelvivikId parentCategoryId,
			Collection<string> requiredLanguages)
		{
			try
			{
				// A fresh delegate object is created for every call; only WorkshopType.Speaking
				// separates this from the Listening topic query.
				return DaFreeModeBaseFactory.CreateFactory().GetChildrenTopicItems(
					WorkshopType.Speaking,
					range,
					disciplineId,
					parentCategoryId,
					requiredLanguages);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				// Data-access exceptions are logged with their type and this method name and
				// rethrown with throw; so the original type and stack trace survive for the
				// caller.
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaSpeaking.GetCommunicationMediumTopics", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaSpeaking.GetCommunicationMediumTopics", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaSpeaking.GetCommunicationMediumTopics", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaSpeaking.GetCommunicationMediumTopics", ex);
				throw;
			}
			catch (Exception ex)
			{
				// Exceptions outside the data-access types are not logged here; they are wrapped
				// with the original as inner exception, so callers only need to catch
				// DataAccessException.
				throw new DataAccessException("Error in IDaSpeaking.GetCommunicationMediumTopics", ex);
			}
			finally
			{
				// Runs on success and after every catch, giving exactly one end entry per call.
				Log.LogDAFactory.Current.Debug("End of IDaSpeaking.GetCommunicationMediumTopics");
			}
		}
		#endregion

		#region GetCommunicationMediumItems
		/// <summary>
		/// Base categories of the Speaking workshop, treated as communication media, filtered by
		/// level range, discipline and required languages and read through GetBaseCategoryItems.
		/// </summary>
		Collection<CategoryData> IDaSpeaking.GetCommunicationMediumItems(
			LevelRange range,
			SelvivikId disciplineId,
			Collection<string> requiredLanguages)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetBaseCategoryItems(
					WorkshopType.Speaking,
					range,
					disciplineId,
					requiredLanguages);
			}
			catch(DataAccessRecordNotFoundException ex)
			{
				// The specific types come first; once DataAccessException is caught, the later
				// branches are not tried.
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaSpeaking.GetCommunicationMediumItems", ex);
				throw;
			}
			catch(DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaSpeaking.GetCommunicationMediumItems", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaSpeaking.GetCommunicationMediumItems", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaSpeaking.GetCommunicationMediumItems", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaSpeaking.GetCommunicationMediumItems", ex);
			}
			finally	
			{
				Log.LogDAFactory.Current.Debug("End of IDaSpeaking.GetCommunicationMediumItems");
			}
		}
		#endregion

		#region GetActivitiesGroups
		/// <summary>
		/// Activity type groups of one communication medium for a user, with categoryId passed
		/// before userId.
		/// </summary>
		Collection<ActivityTypeGroupData> IDaSpeaking.GetActivitiesGroups(
			LevelRange range,
			SelvivikId disciplineId,
			SelvivikId categoryId,
			SelvivikId userId)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(
					WorkshopType.Speaking,
					range,
					disciplineId,
					categoryId,
					userId);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaSpeaking.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaSpeaking.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaSpeaking.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaSpeaking.GetActivitiesGroups", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaSpeaking.GetActivitiesGroups", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaSpeaking.GetActivitiesGroups");
			}
		}
		#endregion

		#region GetActivities
		/// <summary>
		/// Activity instances of one group and activity type for a user; the argument order has
		/// userId before categoryId, unlike GetActivitiesGroups, and a swap of these two SelvivikId
		/// values would compile unnoticed.
		/// </summary>
		Collection<ActivityInstanceItem> IDaSpeaking.GetActivities(
			LevelRange range,
			SelvivikId disciplineId,
			SelvivikId userId,
			SelvivikId categoryId,
			ActivityTypeGroupType activityTypeGroup,
			ActivityType activityType)
		{
			try
			{
				// All six arguments go unchanged to the shared GetActivities after the workshop
				// value, in the same order as received.
				return DaFreeModeBaseFactory.CreateFactory().GetActivities(
					WorkshopType.Speaking,
					range,
					disciplineId,
					userId,
					categoryId,
					activityTypeGroup,
					activityType);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaSpeaking.GetActivities", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaSpeaking.GetActivities", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaSpeaking.GetActivities", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaSpeaking.GetActivities", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaSpeaking.GetActivities", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaSpeaking.GetActivities");
			}
		}
		#endregion
		#endregion

		#region Constructor

		/// <summary>
		/// Gets an instance of the DaSpeaking class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		public DaSpeaking(Boolean needTransaction)
			: base(needTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaSpeaking class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		public DaSpeaking(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaSpeaking class
		/// </summary>
		public DaSpeaking()
		{
		}
		#endregion
	}
}
