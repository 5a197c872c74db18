/*
 * Serves the Thematic workshop of free mode, which has no category level. GetTopicItems reads the
 * base topics directly, LoadById with languages fetches one topic, and GetActivityGroups and
 * GetActivities read the groups and activities of a topic. Each call goes to the shared free-mode
 * data access object with WorkshopType.Thematic fixed. GetTopicItems and GetActivities log
 * data-access errors and a debug end entry. LoadById and GetActivityGroups only rethrow or wrap.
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
	/// Data access concrete class to retrieve data for Free Mode Thematic workshop
	/// </summary>
	public sealed class DaThematic : DaTool, IDaThematic, IDaDataReader<TopicData>
	{
		#region IDaDataReader<TopicData> Membres

		#region LoadById
		/// <summary>
		/// Always throws; the message points callers to the IDaThematic LoadById that also takes
		/// the required languages.
		/// </summary>
		TopicData IDaDataReader<TopicData>.LoadById(SelvivikId topicId)
		{
			throw new DataAccessException("Method not implemented. Use LoadById with 2 parameters");
		}
		#endregion
		#region SelectAll
		/// <summary>
		/// Always throws DataAccessException; no listing of every thematic topic is served.
		/// </summary>
		Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
		{
			throw new DataAccessException("Method notimplemented");
		}
		#endregion

		#endregion
		#region IDaThematic Membres

		#region GetTopicItems
		/// <summary>
		/// Base topics of the Thematic workshop for a level range, discipline and language set,
		/// read through GetBaseTopicItems rather than a category query since this workshop starts
		/// at topics.
		/// </summary>
		Collection<TopicData> IDaThematic.GetTopicItems(
			LevelRange range,
			SelvivikId disciplineId,
			Collection<string> requiredLanguages)
		{
			try
			{
				// New delegate object per call, with no arguments given to its creation.
				return DaFreeModeBaseFactory.CreateFactory().GetBaseTopicItems(
					WorkshopType.Thematic,
					range,
					disciplineId,
					requiredLanguages);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaThematic.GetTopicItems", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaThematic.GetTopicItems", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaThematic.GetTopicItems", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaThematic.GetTopicItems", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaThematic.GetTopicItems", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaThematic.GetTopicItems");
			}
		}
		#endregion

		#region LoadById
		/// <summary>
		/// Loads one topic by id for the Thematic workshop, keeping only content in the required
		/// languages as decided by GetTopicItem; note topicId comes before the workshop type in
		/// this call.
		/// </summary>
		TopicData IDaThematic.LoadById(SelvivikId topicId, Collection<string> requiredLanguages)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetTopicItem(topicId, WorkshopType.Thematic, requiredLanguages);
			}
			catch (DataAccessRecordNotFoundException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessTransactionException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessConnectionException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessException)
			{
				// let it pass
				throw;
			}
			catch (Exception ex)
			{
				// Only exceptions outside the data-access types are converted here; nothing in
				// this method logs, and with no finally block no end entry is written.
				throw new DataAccessException("Error while retrieving a Topic Item for the Thematic Workshop", ex);
			}
		}
		#endregion

		#region GetActivityGroups
		/// <summary>
		/// Activity type groups of one topic for a user.
		/// </summary>
		Collection<ActivityTypeGroupData> IDaThematic.GetActivityGroups(
			LevelRange range, 
			SelvivikId disciplineId, 
			SelvivikId topicId,
			SelvivikId userId)
		{
			try
			{
				// topicId fills the argument that the Listening and Speaking classes fill with a
				// category id.
				return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(
					WorkshopType.Thematic,
					range,
					disciplineId,
					topicId, 
					userId);
			}
			catch (DataAccessRecordNotFoundException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessTransactionException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessConnectionException)
			{
				// let it pass
				throw;
			}
			catch (DataAccessException)
			{
				// let it pass
				throw;
			}
			catch (Exception ex)
			{
				// Non-data-access exceptions are wrapped with the original as inner exception and
				// are not logged.
				throw new DataAccessException("Error while retrieving a Topic Item for the Thematic Workshop", ex);
			}
		}
		#endregion
		#region GetActivities
		/// <summary>
		/// Activity instances for one group and activity type; userId comes before categoryId here,
		/// the reverse of GetActivityGroups.
		/// </summary>
		Collection<ActivityInstanceItem> IDaThematic.GetActivities(
			LevelRange range, 
			SelvivikId disciplineId, 
			SelvivikId userId, 
			SelvivikId categoryId,
			ActivityTypeGroupType activityTypeGroup,
			ActivityType activityType)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetActivities(
					WorkshopType.Thematic,
					range,
					disciplineId,
					userId,
					categoryId, 
					activityTypeGroup,
					activityType);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				// Logged and rethrown with throw; so the caller still sees the original exception
				// type and stack trace.
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaThematic.GetActivities", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaThematic.GetActivities", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaThematic.GetActivities", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaThematic.GetActivities", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaThematic.GetActivities", ex);
			}
			finally
			{
				// Runs whether the call returns or throws, so one end entry is logged per call.
				Log.LogDAFactory.Current.Debug("End of IDaThematic.GetActivities");
			}
		}
		#endregion
		#endregion
		#region Constructor

		/// <summary>
		/// Gets an instance of the DaThematic class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		public DaThematic(Boolean needTransaction)
			: base(needTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaThematic class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		public DaThematic(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaThematic class
		/// </summary>
		public DaThematic()
		{
		}
		#endregion
	}
}
