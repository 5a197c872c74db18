using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Security.Permissions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
	/// <summary>
	/// Navigation Mode Link :
	/// To be used for only navigate inside a context
	/// </summary>
	public class BpLinkMode
	{
		/// <summary>
		/// Gives the unique instance of the BusinessProcesses
		/// </summary>
		public static BpLinkMode Instance
		{
			// Every caller shares one instance held by Singleton, so this class keeps no per-user
			// state; everything needed arrives as parameters.
			get
			{
				// The constructor is private, so Singleton must be able to create the instance
				// through non-public access.
				return Selvivik.Types.Singleton<BpLinkMode>.Instance;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		private BpLinkMode()
		{
		}

		/// <summary>
		/// Follow generic link
		/// </summary>
		/// <param name="userId">User Id</param>
		/// <param name="trackingId">Tracking Id</param>
		/// <param name="navigationContext">Navigation Context</param>
		/// <param name="link">Link</param>
		/// <returns>Navigation links destination context</returns>
		[
		PrincipalPermission(SecurityAction.Demand, Role="Pupil")
		]
		public NavigationContextLink FollowLink(SelvivikId userId, SelvivikId trackingId, NavigationContext navigationContext, Link link)
		{
			// Only the DisciplineId is read from the navigation context; the destination context
			// is built entirely by BoNavigationLink from the user, the tracking and the link.
			BoNavigationLink boNavigationLink = new BoNavigationLink(userId, trackingId, navigationContext.DisciplineId, link);
			// The cast throws InvalidCastException if BoNavigationLink produces a context that is
			// not a NavigationContextLink.
			return (NavigationContextLink)boNavigationLink.Context;
		}

		/// <summary>
		/// Navigate to word Pronunciation
		/// </summary>
		/// <param name="userId">User Id</param>
		/// <param name="trackingId">Navigation Id</param>
		/// <param name="navigationContext">Tracking context</param>
		/// <param name="wordId">The word to pronounce</param>
		/// <returns>Navigation link destination context</returns>
		[
		PrincipalPermission(SecurityAction.Demand, Role="Pupil")
		]
		public NavigationContextLink GoToPronunciationOfOneWord(SelvivikId userId, SelvivikId trackingId, NavigationContext navigationContext, SelvivikId wordId)
		{
			Link link = new Link();
			// The word id itself becomes the activity id, so the link points straight at the word
			// rather than at a library section.
			link.ActivityType = Types.ActivityType.WordWork;
			link.ActivityId = wordId;
			// Actual link level, the same as for a verb's conjugation.
			link.LevelOfLink = LinkLevel.Actual;

			BoNavigationLink boNavigationLink = new BoNavigationLink(userId, trackingId, navigationContext.DisciplineId, link);
			return (NavigationContextLink)boNavigationLink.Context;
		}

		/// <summary>
		/// Navigate to Conjugated Verbs
		/// </summary>
		/// <param name="userId">User Id</param>
		/// <param name="trackingId">Tracking Id</param>
		/// <param name="navigationContext">Navigation Id</param>
		/// <param name="verbId">the verb</param>
		/// <returns>Navigation link destination context</returns> 
		[
		PrincipalPermission(SecurityAction.Demand, Role="Pupil")
		]
		public NavigationContextLink GoToConjugationOfOneVerb(SelvivikId userId, SelvivikId trackingId, NavigationContext navigationContext, SelvivikId verbId)
		{
			Link link = new Link();
			link.ActivityType = Types.ActivityType.ConjugationOfOneVerb;
			// Unlike the pronunciation link, the activity here is the discipline's conjugated
			// verbs library, the same section StartConjugatedVerbs opens. The verb is chosen by
			// the parameters set below.
			link.ActivityId = BoNavigationLibrary.GetLibraryActivityId(Types.ActivityType.ConjugatedVerbs, navigationContext.DisciplineId);
			link.LevelOfLink = LinkLevel.Actual;

			BusinessData.Content.ConjugatedVerbs.ConjugationOfOneVerbParameter parameters;
			parameters = new BusinessData.Content.ConjugatedVerbs.ConjugationOfOneVerbParameter();
			parameters.VerbId = verbId;
			// The verb id travels only in AdditionalLinkData, so whatever opens this link has to
			// read ConjugationOfOneVerbParameter to know which verb to show.
			link.AdditionalLinkData = parameters;

			BoNavigationLink boNavigationLink = new BoNavigationLink(userId, trackingId, navigationContext.DisciplineId, link);
			return (NavigationContextLink)boNavigationLink.Context;
		}
	}
}
