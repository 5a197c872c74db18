using System.Collections.ObjectModel;
using System.Security.Permissions;

using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Tracking;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
	/// <summary>
	/// Business process for the bonus workshop.
	/// </summary>
	public class BpBonusWorkshop : BpWorkshopBase
	{
		#region Singleton handling

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance of BpBonusWorkshop.</value>
		public static BpBonusWorkshop Instance
		{
			get 
			{ 
				return Singleton<BpBonusWorkshop>.Instance; 
			} 
		}
		#endregion Singleton handling
		#region Constructor

		/// <summary>
		/// Prevents a default instance of the <see cref="BpBonusWorkshop"/> class from being created.
		/// </summary>
		private BpBonusWorkshop ()
		{
		}
		#endregion Constructor
		
		#region Public methods

		/// <summary>
		/// Gets the topics.
		/// </summary>
		/// <returns>The topics.</returns>
		/// <param name="userId">User Identifier.</param>
		/// <param name="disciplineId">Discipline Identifier.</param>
		[PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
		public Collection<TopicItem> GetTopics (SelvivikId userId, SelvivikId disciplineId)
		{
			// The course language is resolved first because the topic source is built for that
			// discipline and language.
			string courseLanguage = BoDiscipline.GetLanguageForDiscipline (disciplineId);
			SelvivikId currentLevel = BoNavigation.GetCurrentLevel (userId, disciplineId);

			BoBonusWorkshop boBonusWorkshop = new BoBonusWorkshop (disciplineId, courseLanguage);

			return boBonusWorkshop.GetTopics (disciplineId, currentLevel);
		}
		
		/// <summary>
		/// Computes the navigation context for launching a topic from such topic id.
		/// </summary>
		/// <returns>The navigation context.</returns>
		/// <param name="userId">User Identifier.</param>
		/// <param name="disciplineId">Discipline Identifier.</param>
		/// <param name="topicId">Topic Identifier.</param>
		[PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
		public NavigationContextFree ComputeNavigationContext (SelvivikId userId, SelvivikId disciplineId, SelvivikId topicId)
		{
			// Only the user id is checked here; the discipline and topic ids are passed on as
			// given.
			if ( (userId == null) || (userId.Equals (SelvivikId.Empty)) )
			{
				throw new InvalidSelvivikIdException (SelvivikId.Empty, "Missing userId for ComputeNavigationContext");
			}
			// The topic is looked up among those available at the learner's current level, so a
			// topic that exists but does not suit that level is reported as not found.
			SelvivikId currentLevel = BoNavigation.GetCurrentLevel (userId, disciplineId);
			string courseLanguage = BoDiscipline.GetLanguageForDiscipline (disciplineId);
			BoBonusWorkshop boBonusWorkshop = new BoBonusWorkshop (disciplineId, courseLanguage);
			Collection<TopicItem> topics = boBonusWorkshop.GetTopics (disciplineId, currentLevel);

			TopicItem topic = null;
			// The first topic with a matching id wins; later duplicates are ignored.
			for (int topicCounter = 0; topicCounter < topics.Count; topicCounter++)
			{
				if (topicId.Equals (topics [topicCounter].Id) == true)
				{
					topic = topics [topicCounter];
					break;
				}
			}

			if (topic == null)
			{
				throw new InvalidArgumentsException ("Topic not found to launch ComputeNavigationContext");

			}

			// create list of activity instance ids
			Collection<ActivityInstanceItem> ids = new Collection<ActivityInstanceItem> ();
			// A topic maps to a single activity instance, so the list passed on always holds
			// exactly one item; for grammar or glossary topics that id is then used as the grammar
			// point or word id.
			ActivityInstanceItem id = new ActivityInstanceItem ();
			id.ActivityInstanceId = topic.ActivityInstanceId;
			ids.Add (id);

			// The workshop type is always Bonus here, so the OldBonus branch of the glossary path
			// is never reached from this class.
			return CreateContext (disciplineId, WorkshopType.Bonus, topic.TypeOfActivity, ids);
		}
		#endregion Public methods
	}
}
