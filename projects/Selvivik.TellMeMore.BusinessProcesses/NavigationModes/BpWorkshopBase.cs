using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;

using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
/// <summary>
/// Base BP for workshop process, it encaspsulates the common functionnalities of all workshops process entry node.
/// </summary>
public class BpWorkshopBase
{
#region Private Methods
	/// <summary>
	/// Create NavigationContextFree for the given standard free mode activity
	/// </summary>
	/// <param name="disciplineId">discipline to launch the activity for</param>
	/// <param name="workshopType">type of workshop to launch the activity for</param>
	/// <param name="activityType">type of activity to launch</param>
	/// <param name="activityInstanceIds">activity instance ids to launch</param>
	/// <returns>NavigationContextFree for given standard activity</returns>
	private NavigationContextFree CreateNavigationContextStandardActivity (SelvivikId disciplineId, WorkshopType workshopType, ActivityType activityType, Collection<ActivityInstanceItem> activityInstanceIds)
	{
		// An empty list is rejected because the first entry becomes the context's ActivityId; with
		// no entries there is nothing to start.
		if (activityInstanceIds.Count == 0)
		{
			throw new InvalidArgumentsException ("Missing activity instance ids to create a NavigationContext");
		}

		NavigationContextFree resultInstance = new NavigationContextFree ();

		resultInstance.DisciplineId = disciplineId;
		resultInstance.TypeOfWorkshop = workshopType;
		resultInstance.ActivityType = activityType;
		// The first instance is the one launched, and it is also repeated as element 0 of
		// ActivityInstanceIds by the loop below, so for items A, B the context holds ActivityId A
		// and ActivityInstanceIds A, B.
		resultInstance.ActivityId = activityInstanceIds [0].ActivityInstanceId;

		for (int currentActivityInstanceId = 0; currentActivityInstanceId < activityInstanceIds.Count; currentActivityInstanceId++)
		{
			resultInstance.ActivityInstanceIds.Add (activityInstanceIds [currentActivityInstanceId].ActivityInstanceId);
		}

		return resultInstance;
	}

	/// <summary>
	/// Creates the navigation context for a grammar explaination
	/// </summary>
	/// <returns>The navigation context grammar explanation.</returns>
	/// <param name="disciplineId">Discipline id.</param>
	/// <param name="workshopType">Workshop type.</param>
	/// <param name="activityType">Activity type.</param>
	/// <param name="grammarPointsIds">Grammar points ids.</param>
	private NavigationContextFree CreateNavigationContextGrammarExplanation (SelvivikId disciplineId, WorkshopType workshopType, ActivityType activityType, Collection<ActivityInstanceItem> grammarPointsIds)
	{
		// At least one grammar point is required; an empty explanation context is rejected rather
		// than built.
		if (grammarPointsIds.Count == 0)
		{
			throw new InvalidArgumentsException ("Missing grammar points ids to create a NavigationContext");
		}

		NavigationContextFree resultInstance = new NavigationContextFree ();

		resultInstance.DisciplineId = disciplineId;
		resultInstance.TypeOfWorkshop = workshopType;
		resultInstance.ActivityType = activityType;
		// Unlike the standard case, the launched activity is not taken from the items but looked
		// up per discipline and activity type; the items only become parameters.
		resultInstance.ActivityId = BoWorkshopBase.GetFreeModeSpecificActivityId (disciplineId, activityType);
		// ActivityInstanceIds then holds exactly one entry, the looked-up activity, whatever the
		// number of grammar points.
		resultInstance.ActivityInstanceIds.Add (resultInstance.ActivityId);

		GrammarExplanationParameters activityParameters = new GrammarExplanationParameters ();

		for (int currentGrammarPointId = 0; currentGrammarPointId < grammarPointsIds.Count; currentGrammarPointId++)
		{
			// Each item's ActivityInstanceId is read as a grammar point id here, kept in the
			// caller's order, duplicates included.
			activityParameters.GrammarPoints.Add (grammarPointsIds [currentGrammarPointId].ActivityInstanceId);
		}

		// These are text resource keys, not displayed text; they select the instruction shown when
		// explanations are opened from free mode.
		activityParameters.InstructionSyntheticTextId = "STR_EXPLANATIONS_ON_LANGUAGE_FREE_MODE_ACCESS_CATCHPHRASE";
		activityParameters.InstructionDetailedTextId = "STR_EXPLANATIONS_ON_LANGUAGE_FREE_MODE_ACCESS_INSTRUCTION";

		resultInstance.ActivityParameters = activityParameters;

		return resultInstance;
	}

	/// <summary>
	/// Creates the navigation context for a glossary
	/// </summary>
	/// <returns>The navigation context for a glossary.</returns>
	/// <param name="disciplineId">Discipline id.</param>
	/// <param name="workshopType">Workshop type.</param>
	/// <param name="activityType">Activity type.</param>
	/// <param name="glossaryWordsIds">Words ids.</param>
	private NavigationContextFree CreateNavigationContextGlossary (SelvivikId disciplineId, WorkshopType workshopType, ActivityType activityType, Collection<ActivityInstanceItem> glossaryWordsIds)
	{
		// At least one word is required; an empty glossary context is rejected before any lookup
		// is made.
		if (glossaryWordsIds.Count == 0)
		{
			throw new InvalidArgumentsException ("Missing words ids to create a NavigationContext");
		}

		NavigationContextFree resultInstance = new NavigationContextFree ();

		resultInstance.DisciplineId = disciplineId;
		resultInstance.TypeOfWorkshop = workshopType;
		resultInstance.ActivityType = activityType;
		// As for grammar explanations, the launched activity comes from the discipline-level
		// lookup, and the word ids go into the parameters instead.
		resultInstance.ActivityId = BoWorkshopBase.GetFreeModeSpecificActivityId (disciplineId, activityType);
		resultInstance.ActivityInstanceIds.Add (resultInstance.ActivityId);

		switch (workshopType)
		{
#pragma warning disable 612, 618
			case WorkshopType.OldBonus:
				throw new NotSupportedException ();
#pragma warning restore 612, 618

			default:
				ListOfWords activityParameters = new ListOfWords ();
				// The word list carries the course language of the discipline so words are
				// resolved in that language.
				activityParameters.CourseLanguage = BoDiscipline.GetLanguageForDiscipline (disciplineId);

				for (int currentWordId = 0; currentWordId < glossaryWordsIds.Count; currentWordId++)
				{
					activityParameters.Words.Add (glossaryWordsIds [currentWordId].ActivityInstanceId);
				}
				resultInstance.ActivityParameters = activityParameters;
				break;
		} 

		return resultInstance;
	}


#endregion Private Methods

#region Protected Methods
	/// <summary>
	/// Create context to start the activity.
	/// </summary>
	/// <returns>The context to start the activity.</returns>
	/// <param name="disciplineId">Discipline id.</param>
	/// <param name="workshopType">Workshop type.</param>
	/// <param name="activityType">Activity type.</param>
	/// <param name="activityInstanceIds">Activity instance ids.</param>
	protected NavigationContextFree CreateContext (SelvivikId disciplineId, WorkshopType workshopType, ActivityType activityType, Collection<ActivityInstanceItem> activityInstanceIds)
	{
		// Grammar explanations and glossaries get parameter-based contexts; every other activity
		// type launches its first instance directly. All three paths throw when the item list is
		// empty.
		switch (activityType)
		{
			case ActivityType.GrammarExplanation:
				return CreateNavigationContextGrammarExplanation (disciplineId, workshopType, activityType, activityInstanceIds);

			case ActivityType.Glossary:
			case ActivityType.FreeModeGlossary:
				return CreateNavigationContextGlossary (disciplineId, workshopType, activityType, activityInstanceIds);

			default:
				return CreateNavigationContextStandardActivity (disciplineId, workshopType, activityType, activityInstanceIds);
		}
	}
#endregion Protected Methods
}
}
