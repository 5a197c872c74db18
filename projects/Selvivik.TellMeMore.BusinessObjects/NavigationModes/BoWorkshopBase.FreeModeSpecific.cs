using System;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
	public abstract partial class BoWorkshopBase
	{
		/// <summary>
		/// Gets the activity a free mode workshop launches for the given activity type, in the
		/// language of the discipline: the grammar for grammar explanations, the free mode glossary
		/// for the glossary.
		/// </summary>
		public static SelvivikId GetFreeModeSpecificActivityId(SelvivikId disciplineId, ActivityType activityType)
		{
			switch (activityType)
			{
				case ActivityType.GrammarExplanation:
					return ContentReaderFactory.GetGrammarActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
				case ActivityType.Glossary:
				case ActivityType.FreeModeGlossary:
					return ContentReaderFactory.GetFreeModeGlossaryActivityId(BoDiscipline.GetLanguageForDiscipline(disciplineId));
				default:
					throw new NotSupportedException();
			}
		}
	}
}
