/*
 * Serves the Listening workshop of free mode by forwarding each query to the shared free-mode data
 * access object with WorkshopType.Listening fixed, so the same base code also answers the Speaking
 * and Thematic workshops with another workshop value. The queries cover primary categories, the
 * topics under a category, and the activity groups and activities of a category. Every query
 * method wraps its call in the same handler. It logs data-access exceptions and rethrows them
 * unchanged, turns any other exception into a DataAccessException, and writes a debug entry on
 * exit. The IDaDataReader members always throw.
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
	/// Data access concrete class to retrieve data for Free Mode Listening workshop
	/// </summary>
	public sealed class DaListening : DaTool, IDaListening, IDaDataReader<TopicData>
	{
		#region IDaDataReader<TopicData> Membres

		#region LoadById
		/// <summary>
		/// Explicit implementation, so it is reachable only through an
		/// IDaDataReader&lt;TopicData&gt; reference; it always throws DataAccessException, so a
		/// caller catching that type sees it like any other data-access failure.
		/// </summary>
		TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
		{
			throw new DataAccessException("Method not implemented");
		}
		#endregion
		#region SelectAll
		/// <summary>
		/// Likewise always throws; this class serves no listing of every topic.
		/// </summary>
		Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}
		#endregion
		#endregion

		#region IDaListening Membres

		#region GetPrimaryCategoryItems
		/// <summary>
		/// Returns the top-level categories of the Listening workshop filtered by level range,
		/// discipline and required languages; all three go unchanged to GetBaseCategoryItems, which
		/// therefore decides how null or empty values behave.
		/// </summary>
		Collection<CategoryData> IDaListening.GetPrimaryCategoryItems(
			LevelRange range, 
			SelvivikId disciplineId,
			Collection<string> requiredLanguages)
		{
			try
			{
				// A new free-mode data access object is made on each call with no arguments; the
				// WorkshopType.Listening value alone tells it which workshop to read.
				return DaFreeModeBaseFactory.CreateFactory().GetBaseCategoryItems(
					WorkshopType.Listening,
					range,
					disciplineId,
					requiredLanguages);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				// The four data-access handlers run from the specific types down to
				// DataAccessException; each logs an error naming the type and method, then
				// rethrows with throw; so the caller gets the original exception and its stack
				// trace.
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaListening.GetPrimaryCategoryItems", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaListening.GetPrimaryCategoryItems", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaListening.GetPrimaryCategoryItems", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaListening.GetPrimaryCategoryItems", ex);
				throw;
			}
			catch (Exception ex)
			{
				// Any other exception is wrapped with the original kept as inner exception, and
				// this branch does not log it, so callers can handle every failure as a
				// DataAccessException.
				throw new DataAccessException("Error in IDaListening.GetPrimaryCategoryItems", ex);
			}
			finally
			{
				// Runs after success and after every throw above, so one end entry is logged per
				// call whatever the outcome.
				Log.LogDAFactory.Current.Debug("End of IDaListening.GetPrimaryCategoryItems");
			}
		}
		#endregion

		#region GetListeningTopics
		/// <summary>
		/// Returns the topics under parentCategoryId for the Listening workshop; the parent id,
		/// range, discipline and languages are passed unchanged to GetChildrenTopicItems.
		/// </summary>
		Collection<TopicData> IDaListening.GetListeningTopics(
			LevelRange range,
			SelvivikId disciplineId,
			SelvivikId parentCategoryId,
			Collection<string> requiredLanguages)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetChildrenTopicItems(
					WorkshopType.Listening,
					range,
					disciplineId,
					parentCategoryId,
					requiredLanguages);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaListening.GetListeningTopics", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaListening.GetListeningTopics", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaListening.GetListeningTopics", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaListening.GetListeningTopics", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaListening.GetListeningTopics", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaListening.GetListeningTopics");
			}
		}
		#endregion

		#region GetActivitiesGroups
		/// <summary>
		/// Returns the activity type groups of one category for a user; categoryId is passed before
		/// userId here.
		/// </summary>
		Collection<ActivityTypeGroupData> IDaListening.GetActivitiesGroups(
			LevelRange range,
			SelvivikId disciplineId,
			SelvivikId categoryId,
			SelvivikId userId)
		{
			try
			{
				return DaFreeModeBaseFactory.CreateFactory().GetActivitiesGroups(
					WorkshopType.Listening,
					range,
					disciplineId,
					categoryId,
					userId);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaListening.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaListening.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaListening.GetActivitiesGroups", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaListening.GetActivitiesGroups", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaListening.GetActivitiesGroups", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaListening.GetActivitiesGroups");
			}
		}
		#endregion


		#region GetActivities
		/// <summary>
		/// Returns the activity instances for one group and activity type; userId precedes
		/// categoryId here, the reverse of GetActivitiesGroups, and since both are SelvivikId a
		/// swapped pair would still compile.
		/// </summary>
		Collection<ActivityInstanceItem> IDaListening.GetActivities(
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
					WorkshopType.Listening,
					range,
					disciplineId,
					userId,
					categoryId,
					activityTypeGroup,
					activityType);
			}
			catch (DataAccessRecordNotFoundException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessRecordNotFoundException Error in IDaListening.GetActivities", ex);
				throw;
			}
			catch (DataAccessTransactionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessTransactionException Error in IDaListening.GetActivities", ex);
				throw;
			}
			catch (DataAccessConnectionException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessConnectionException Error in IDaListening.GetActivities", ex);
				throw;
			}
			catch (DataAccessException ex)
			{
				Log.LogDAFactory.Current.Error("DataAccessException Error in IDaListening.GetActivities", ex);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error in IDaListening.GetActivities", ex);
			}
			finally
			{
				Log.LogDAFactory.Current.Debug("End of IDaListening.GetActivities");
			}
		}
		#endregion
		#endregion

		#region Constructor

		/// <summary>
		/// Gets an instance of the DaListening class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		public DaListening(Boolean needTransaction)
			: base(needTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaListening class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		public DaListening(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		/// <summary>
		/// Gets an instance of the DaListening class
		/// </summary>
		public DaListening()
		{
		}
		#endregion
	}
}
