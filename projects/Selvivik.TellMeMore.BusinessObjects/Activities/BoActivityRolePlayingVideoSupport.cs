using System;
using System.Collections.ObjectModel;

using Selvivik.LanguageRules;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// Business Object RolePlayingVideoSupport.
	/// It's not a game or an approval: Consultation
	/// </summary>
	public class BoActivityRolePlayingVideoSupport : BoActivityConsultation<ActivityRolePlayingVideoSupport, SubActivityRolePlayingVideoSupport>
	{
		/// <summary>
		/// Initializes a new instance of the BoActivityRolePlayingVideoSupport class
		/// </summary>
		/// <param name="activityId">Identifier of the activity</param>
		/// <param name="activityParameters">Parameters used to generate the activity</param>
		/// <param name="presentationActivityBehavior">The behavior to use for the presentation</param>
		/// <param name="businessActivityBehavior">The behavior to use for the business</param>
		/// <param name="translationLanguages">List of the languages that can be used for
		///                                    the translation features</param>
		/// <param name="activityReader">An IActivityReader implementation object used to read the
		///                              activity lessons from the content</param>
		public BoActivityRolePlayingVideoSupport(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader) { }

		/// <summary>
		/// Runs once per type. This is a viewing-only activity, so it accepts only Consultation
		/// answers.
		/// </summary>
		static BoActivityRolePlayingVideoSupport()
		{
			// Active the fact that is approval activity by setting the following fields:
			TypeOfActivity = ActivityType.RolePlayingVideoSupport;
			// False means an empty answer is not a state this activity handles.
			HandlesNoAnswer = false;
			AddExpectedUserAnswerType(AnswerType.Consultation);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NormalMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SmartMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DifficultyTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PhonemesTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpotlightPhrase);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PronunciationTrainer);
		}


		/// <summary>
		/// Compute the activity data
		/// </summary>
		protected override void ComputeActivityData()
		{
			// A single instruction is filled, for watching the film.
			FillInstruction(Activity.InstructionWatchFilm, "STR_FILM_SESSION_CATCHPHRASE", "STR_FILM_SESSION_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_FILM_SESSION_TIP");
		}

		/// <summary>
		/// Compute the subActivity at subActivityIndex.
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity to access</param>
		/// <returns>The subActivity of index subActivityIndex</returns>
		public override SubActivityRolePlayingVideoSupport ComputeSubActivityData(int subActivityIndex)
		{
			// No reordering is done. Only the separators are set, using the same rules as the
			// dubbing presentation.
			SubActivityRolePlayingVideoSupport subActivity = GetSubActivityData(subActivityIndex);
			subActivity.LocutionsSeparator = CultureRules.GetSpace(ActivityLanguage);
			// Only the first translation language is used, so TranslationLanguages must hold at
			// least one entry.
			subActivity.LocalizedLocutionsSeparator = CultureRules.GetSpace(TranslationLanguages[0]);
			return subActivity;
		}
	}
}
