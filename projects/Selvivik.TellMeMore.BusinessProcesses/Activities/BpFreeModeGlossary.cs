/*
 * Exposes the free-mode glossary operations of a pupil's activity session. Every public method
 * here requires the caller to hold the "Pupil" role, looks up the session's business object by its
 * tracking activity id through the base class, casts it to BoActivityFreeModeGlossary and passes
 * its remaining arguments on. ConstructBoActivity supplies objects of that same type, so the
 * lookup and the cast line up.
 */
#region

using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    public class BpFreeModeGlossary : BpActivityConsultationById<ActivityGlossaryWithFamilies, SubActivityGlossary>
    {
        public static BpFreeModeGlossary Instance
        {
            get { return Singleton<BpFreeModeGlossary>.Instance; }
        }

        /// <summary>
        /// The constructor is private, so instances come only through Instance.
        /// </summary>
        private BpFreeModeGlossary()
        {
        }

        /// <summary>
        /// Factory override: the base class calls this to build the business object for an
        /// activity, and it returns the glossary-specific type that the public methods later cast
        /// back to.
        /// </summary>
        protected override BoActivity<ActivityGlossaryWithFamilies, SubActivityGlossary> ConstructBoActivity
        (SelvivikId activityId,
         ActivityParameters activityParameters,
         PresentationActivityBehaviorDictionary presentationActivityBehavior,
         BusinessActivityBehaviorDictionary businessActivityBehavior,
         Collection<string> translationLanguage,
         BusinessData.Content.ContentAccess.IActivityReader activityReader)
        {
            return new BoActivityFreeModeGlossary(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }

        /// <summary>
        /// PrincipalPermission with SecurityAction.Demand throws a SecurityException when the
        /// current thread principal is not in the "Pupil" role, before the body runs. If the object
        /// found for the tracking id is not a BoActivityFreeModeGlossary, the cast throws
        /// InvalidCastException.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<SelvivikId> GetListOfWords(SelvivikId trackingActivityId)
        {
            return
                ((BoActivityFreeModeGlossary) GetBoActivityConsultationByTrackingId(trackingActivityId)).
                    GetListOfWords();
        }

        /// <summary>
        /// Narrows by both family and a letter string. The overload below takes the family alone.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<SelvivikId> FilterWordsByFamily(SelvivikId trackingActivityId, SelvivikId familyId, string letter)
        {
            return
                ((BoActivityFreeModeGlossary) GetBoActivityConsultationByTrackingId(trackingActivityId)).
                    FilterWordsByFamily(familyId, letter);
        }

        /// <summary>
        /// Answers for one family only; the result comes from the business object, not from this
        /// class.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public bool CanDisplayAllWords(SelvivikId trackingActivityId, SelvivikId familyId)
        {
            return
                ((BoActivityFreeModeGlossary) GetBoActivityConsultationByTrackingId(trackingActivityId)).
                    CanDisplayAllWords(familyId);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public int GetWordsCountForFamilyFilter(SelvivikId trackingActivityId, SelvivikId familyId)
        {
            return
                ((BoActivityFreeModeGlossary) GetBoActivityConsultationByTrackingId(trackingActivityId)).
                    GetWordsCountForFamilyFilter(familyId);
        }

        /// <summary>
        /// Family-only overload of the filter above, with no letter argument.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<SelvivikId> FilterWordsByFamily(SelvivikId trackingActivityId, SelvivikId familyId)
        {
            return
                ((BoActivityFreeModeGlossary)GetBoActivityConsultationByTrackingId(trackingActivityId)).
                    FilterWordsByFamily(familyId);
        }

        /// <summary>
        /// Returns one availability entry per letter for the given family, so a caller can tell
        /// which letters have words under that filter.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<LetterAvailability> GetAlphabetAvailabilitiesForFilter(SelvivikId trackingActivityId,SelvivikId familyId)
        {
            return ((BoActivityFreeModeGlossary)GetBoActivityConsultationByTrackingId(trackingActivityId)).GetAlphabetAvailabilitiesForFilter(familyId);
        }
    }
}
