/*
 * Serves the glossary activity to pupils as a singleton business process and routes each request
 * to a BoActivityGlossary business object. Each filter, count and search method resolves that
 * object from a tracking activity id, casts it and delegates, so filtering logic lives in the
 * business object rather than here. GetSubActivityDataById and GetAndConsultWords instead rebuild
 * the activity from the tracking record, with the mode's behaviors and the caller's translation
 * language, validate it, and return only the SubActivity part of each presentation. Those two
 * methods rethrow business errors as they are and wrap any other exception in a BusinessException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessObjects;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Tracing;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
   /// <summary>
   /// Business process for the activity glossary
   /// </summary>
   public class BpGlossary : 
      BpActivityConsultationById<ActivityGlossary, SubActivityGlossary>
   {
      #region Constructor - Singleton Pattern

      /// <summary>
      /// Singleton
      /// </summary>
      public static BpGlossary Instance { get { return Singleton<BpGlossary>.Instance; } }

      /// <summary>
      /// Private constructor 
      /// </summary>
      private BpGlossary () : base () {}

      #endregion

      #region Methods

      /// <summary>
      /// <see cref = "BpActivity{ActivityGlossary, SubActivityGlossary}.ConstructBoActivity" />
      /// </summary>
      protected override BoActivity<ActivityGlossary, SubActivityGlossary> ConstructBoActivity (
         SelvivikId activityId, 
         ActivityParameters activityParameters,
         PresentationActivityBehaviorDictionary presentationActivityBehavior,
         BusinessActivityBehaviorDictionary businessActivityBehavior,
         System.Collections.ObjectModel.Collection<string> translationLanguage,
         IActivityReader activityReader)
      {
         // The base class calls this hook to build the business object; the casts to
         // BoActivityGlossary elsewhere in this class depend on this override returning that type.
         return new BoActivityGlossary (activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader); 
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.GetAlphabetAvailabilitiesForFilter"/>
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public Collection<LetterAvailability> GetAlphabetAvailabilitiesForFilter (SelvivikId trackingActivityId, SelvivikId familyId, LibraryLevel level)
      {
         // The cast throws InvalidCastException if the object resolved for this tracking id is
         // another activity type; there is no try/catch, so such errors reach the caller
         // unwrapped.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         // familyId and level are passed through unchanged; the business object decides which
         // letters are available.
         return boActivityGlossary.GetAlphabetAvailabilitiesForFilter (familyId, level);
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.CanDisplayAllWords"/>
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public bool CanDisplayAllWords (SelvivikId trackingActivityId, SelvivikId familyId, LibraryLevel level)
      {
         // Same lookup and cast as the other filter methods, so the same tracking id yields the
         // same glossary object for each call.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         return boActivityGlossary.CanDisplayAllWords (familyId, level);
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.FilterWordsByFamilyAndLevel"/>
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public Collection<SelvivikId> FilterWordsByFamilyAndLevel (SelvivikId trackingActivityId, SelvivikId familyId, LibraryLevel level)
      {
         // Same lookup and cast as above; any error propagates unwrapped.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         return boActivityGlossary.FilterWordsByFamilyAndLevel (familyId, level);
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.FilterWordsByFamilyAndLevel(SelvivikId, LibraryLevel, string)"/>
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public Collection<SelvivikId> FilterWordsByFamilyLevelAndLetter (SelvivikId trackingActivityId, SelvivikId familyId, LibraryLevel level, string letter)
      {
         // Same lookup as the other filter methods; the extra letter argument is only used in the
         // next call.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         // Adding the letter argument selects the three-parameter overload of
         // FilterWordsByFamilyAndLevel rather than a separately named method.
         return boActivityGlossary.FilterWordsByFamilyAndLevel (familyId, level, letter);
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.GetWordsCountForFamilyAndLevelFilter" />
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public int GetWordsCountForFamilyAndLevelFilter (SelvivikId trackingActivityId, SelvivikId familyId, LibraryLevel level)
      {
         // Same lookup and cast as above; any error propagates unwrapped.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         return boActivityGlossary.GetWordsCountForFamilyAndLevelFilter (familyId, level);
      }

      /// <summary>
      /// See <see cref="BoActivityGlossary.FindWordsStartingWith" />
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public Collection<SelvivikId> FindWordsStartingWith (SelvivikId trackingActivityId, string pattern)
      {
         // The pattern is passed on without any check here, so a null or empty pattern is handled,
         // or rejected, by the business object.
         BoActivityGlossary boActivityGlossary = (BoActivityGlossary) GetBoActivityConsultationByTrackingId (trackingActivityId);

         return boActivityGlossary.FindWordsStartingWith (pattern);
      }
      #endregion

      #region Abstract and virtual methods implementation

      /// <summary>
      /// <see cref = "BpActivityConsultationById{ActivityGlossary, SubActivityGlossary}.ConsultSubActivity" />
      /// </summary>
      protected override void ConsultSubActivity (SelvivikId trackingActivityId, SelvivikId subActivityId, UserAnswer userAnswer)
      {
         // empty method as we do not need to consult for glossary
      }

      /// <summary>
      /// <see cref = "BpActivityConsultationById{ActivityGlossary, SubActivityGlossary}.GetSubActivityDataById" />
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public override SubActivityGlossary GetSubActivityDataById (
         SelvivikId trackingActivityId,
         SelvivikId subActivityId,
         string translationLanguage)
      {
         // Everything below runs inside this try, so callers receive either a BusinessException or
         // the result.
         try
         {
            // The tracking record supplies the activity id, navigation context and options used by
            // every following step.
            BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity (trackingActivityId);

            // The mode is derived from the navigation context; its behavior dictionaries depend on
            // the tracking activity's TellMeMoreOptions.
            BoMode boMode = BoModeFactory.CreateBoMode (boTrackingActivity.NavigationContext);

            // Unlike the filter methods, this builds the activity afresh from the tracking record
            // with the caller's translation language instead of resolving it by tracking id.
            BoActivityGlossary boActivityGlossary = (BoActivityGlossary) CreateBoActivityConsultationById (
               boTrackingActivity.ActivityId, 
               boTrackingActivity.NavigationContext.ActivityParameters, 
               boMode.PresentationActivityBehaviors (boTrackingActivity.TellMeMoreOptions), 
               boMode.BusinessActivityBehaviors (boTrackingActivity.TellMeMoreOptions),
               translationLanguage);

            // Runs before any sub-activity is read, so if it throws, no word data is fetched.
            ValidateConsistentCallsOnActivityType (boMode, boActivityGlossary);

            SubActivityPresentation<SubActivityGlossary> subActivityPresentation = 
               boActivityGlossary.GetSubActivityPresentation (subActivityId);

			   // Only the SubActivity of the presentation is returned; the rest of the
			   // presentation object is dropped.
			   return subActivityPresentation.SubActivity;
         }
         catch (BusinessException)
         {
            // Rethrowing with a bare throw keeps the original stack and avoids wrapping a
            // BusinessException inside another.
            throw;
         }
         catch (Exception inner)
         {
            // Any other failure, including the cast above, becomes a BusinessException with a null
            // first argument and the original exception as inner.
            throw new BusinessException (null, inner);
         }
      }

      /// <summary>
      /// Gets the glossary words with the given identifiers
      /// </summary>
      [PrincipalPermission (SecurityAction.Demand, Role = "Pupil")]
      [TMMAccountingTracing]
      [TMMTracing (TraceEventLevel.Informational, true, true)]
      public IList<SubActivityGlossary> GetAndConsultWords (
         SelvivikId trackingActivityId, 
         IList<SelvivikId> wordsIds, 
         string translationLanguage)
      {
         // Performs the same setup steps as GetSubActivityDataById, then reads many words at once
         // against one activity object.
         try
         {
            BoTrackingActivity boTrackingActivity = BoTrackingActivityFactory.CreateTrackingActivity (trackingActivityId);

            BoMode boMode = BoModeFactory.CreateBoMode (boTrackingActivity.NavigationContext);

            BoActivityGlossary boActivityGlossary = (BoActivityGlossary) CreateBoActivityConsultationById (
               boTrackingActivity.ActivityId, 
               boTrackingActivity.NavigationContext.ActivityParameters, 
               boMode.PresentationActivityBehaviors (boTrackingActivity.TellMeMoreOptions), 
               boMode.BusinessActivityBehaviors (boTrackingActivity.TellMeMoreOptions),
               translationLanguage);

            ValidateConsistentCallsOnActivityType (boMode, boActivityGlossary);

            // The array is sized from wordsIds.Count and filled by index, so results keep the
            // order of the ids and duplicate ids give duplicate entries. An empty list still
            // builds the activity and returns an empty array. A null list throws
            // NullReferenceException, which is wrapped below.
            IList<SubActivityGlossary> subActivityPresentations = new SubActivityGlossary[wordsIds.Count];
            for (int i = 0; i < wordsIds.Count; i++)
            {
               // Each id is looked up separately; if any lookup throws, the whole call fails and
               // no partial list is returned.
               SubActivityPresentation<SubActivityGlossary> subActivityPresentation =
                  boActivityGlossary.GetSubActivityPresentation (wordsIds [i]);
               subActivityPresentations [i] = subActivityPresentation.SubActivity;
            }

            // The result is a fixed-size array exposed as IList, so Add or Remove on it throws
            // NotSupportedException.
            return subActivityPresentations;
         }
         catch (BusinessException)
         {
            // Business errors from any word lookup pass through unchanged.
            throw;
         }
         catch (Exception inner)
         {
            // Non-business failures from setup or any word lookup are wrapped the same way as in
            // GetSubActivityDataById.
            throw new BusinessException (null, inner);
         }
      }

      #endregion
   }
}
