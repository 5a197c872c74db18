/*
 * Serves conjugated verb activities through a single shared instance. ConstructBoActivity supplies
 * a BoActivityConjugatedVerbs to the base class, and GetActivityData turns the base class's
 * multi-verb presentation into a single-verb one. It copies the shared fields and takes the verb
 * id from the business object found by tracking id.
 */
#region Using

using Selvivik.Types;
using Selvivik.Tracing;
using System.Security.Permissions;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	/// <summary>
	/// Business process class dealing with the 
	/// <see cref="BoActivityConjugatedVerbs"/>.
	/// </summary>
	public class BpConjugatedVerb :
		BpActivityConsultationById<ActivityConjugatedVerbs, SubActivityConjugatedVerb>
	{
		#region Singleton

		/// <summary>
		/// Gets a reference to the only instance of <see cref="BpConjugatedVerb"/>.
		/// </summary>
		public static BpConjugatedVerb Instance
		{
			// The private constructor leaves this property as the only way callers outside the
			// class can obtain an instance.
			get { return Singleton<BpConjugatedVerb>.Instance; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Prevent clients from calling the default constructor.
		/// </summary>
		private BpConjugatedVerb()
		{
		}

		#endregion

		#region Public methods

		/// <inheritdoc />
		protected override BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb> ConstructBoActivity(
			SelvivikId activityId, ActivityParameters activityParameters,
			PresentationActivityBehaviorDictionary presentationActivityBehavior,
			BusinessActivityBehaviorDictionary businessActivityBehavior,
			Collection<string> translationLanguages,
			IActivityReader activityReader)
		{
			// The base class calls this factory hook to build the business object, and every
			// argument is passed through unchanged.
			return new BoActivityConjugatedVerbs(activityId, activityParameters, presentationActivityBehavior,
				businessActivityBehavior, translationLanguages, activityReader);
		}

		/// <summary>
		/// Get the data of the complete activity to be played.
		/// </summary>
		/// <param name="trackingActivityId">
		/// Identifier of the activity to be played.
		/// </param>
		/// <returns>
		/// Data of the activity.
		/// </returns>
		[PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
		[BpActivityAspect(FocusOnTranslationLanguage = true)]
		public ActivityPresentation<ActivityConjugatedVerb> GetActivityData(SelvivikId trackingActivityId, string translationLanguage)
		{
			// The base keyword is needed: this method has the same parameters as the inherited
			// GetActivityData and hides it, so an unqualified call would call itself.
			ActivityPresentation<ActivityConjugatedVerbs> multiVerb = base.GetActivityData(trackingActivityId, translationLanguage);
			// Only the fields assigned below are taken from the multi-verb activity; any other
			// field of ActivityConjugatedVerb keeps the value its constructor gives it.
			ActivityPresentation<ActivityConjugatedVerb> singleVerb = new ActivityPresentation<ActivityConjugatedVerb>();
			singleVerb.PresentationActivityBehavior = multiVerb.PresentationActivityBehavior;
			singleVerb.Activity = new ActivityConjugatedVerb();
			singleVerb.Activity.CourseLanguage = multiVerb.Activity.CourseLanguage;
			singleVerb.Activity.Instruction = multiVerb.Activity.Instruction;
			singleVerb.Activity.KeyboardCharacters = multiVerb.Activity.KeyboardCharacters;
			singleVerb.Activity.Links = multiVerb.Activity.Links;
			singleVerb.Activity.Moods = multiVerb.Activity.Moods;
			singleVerb.Activity.NumberOfItems = multiVerb.Activity.NumberOfItems;
			singleVerb.Activity.NumberOfSubActivities = multiVerb.Activity.NumberOfSubActivities;
			singleVerb.Activity.RecoLanguageId = multiVerb.Activity.RecoLanguageId;
			// The verb id is not read from multiVerb. It comes from a second lookup by tracking
			// id, and the cast throws InvalidCastException if that lookup returns another activity
			// type.
			singleVerb.Activity.VerbId = ((BoActivityConjugatedVerbs)GetBoActivityConsultationByTrackingId(
				trackingActivityId)).VerbId;

			return singleVerb;
		}

		#endregion
	}
}
