using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif à l'élément activité de type Verbes conjugués.
    /// </summary>
    public class BpConjugatedVerbs : BpActivityConsultationById<ActivityConjugatedVerbs, SubActivityConjugatedVerb>
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpConjugatedVerbs Instance
        {
            // Callers reach this process only through this property, because the constructor is
            // private. The aspects' BoType also names the business object class that line 49
            // builds.
            get { return Singleton<BpConjugatedVerbs>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpConjugatedVerbs()
        {
        }

        /// <summary>
        /// Construit un BoActivity.
        /// </summary>
        /// <param name="activityId">Identifiant de l'activité.</param>
        /// <param name="activityParameters">Parameters.</param>
        /// <param name="presentationActivityBehavior">PresentationActivityBehavior.</param>
        /// <param name="businessActivityBehavior">BusinessActivityBehavior.</param>
        /// <param name="translationLanguage">Langue de traduction.</param>
        /// <param name="activityReader">Reader.</param>
        /// <returns>Le BoActivity construit.</returns>
        protected override BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, IActivityReader activityReader)
        {
            // The public methods below cast the consulted object back to
            // BoActivityConjugatedVerbs. If this returned any other BoActivity subtype, those
            // casts would throw InvalidCastException at run time.
            return new BoActivityConjugatedVerbs(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
        }

        /// <summary>
        /// Filtre les verbes du dictionnaire en fonction de leurs long texte 
        /// dont le début correspond au motif de recherche.
        /// </summary>
        /// <param name="trackingActivityId">L'identifiant de l'activité de suivi.</param>
        /// <param name="searchPattern">Le motif de recherche.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpAspect(Level = LibraryLevel.Activity, Name = TmmConstants.NameActivity, ActivityIdParameterName = "trackingActivityId", BoMethod = "FindVerbs", BoType = typeof(BoActivityConjugatedVerbs))]
        [BpReader(false)]
        public Collection<Verb> FindVerbs(SelvivikId trackingActivityId, string searchPattern)
        {
            Collection<Verb> verbs;
            // The cast works only because ConstructBoActivity always builds a
            // BoActivityConjugatedVerbs. Keep the two in step, and keep the BoType in the aspect
            // on this method in step as well.
            BoActivityConjugatedVerbs boActivityConsultation = (BoActivityConjugatedVerbs)GetBoActivityConsultationByTrackingId(trackingActivityId);

            // The prefix match on the verbs' long text is done by the business object. A null or
            // empty pattern goes through unchanged, so this layer adds no rule of its own for it.
            verbs = boActivityConsultation.FindVerbs(searchPattern);
            return verbs;
        }

        /// <summary>
        /// Retourne les verbes correspondant à un niveau donné.
        /// </summary>
        /// <param name="trackingActivityId">L'identifiant de l'activité de suivi.</param>
        /// <param name="level">Le niveau recherché.</param>
        /// <returns>La liste des verbes.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        [BpAspect(Level = LibraryLevel.Activity, Name = TmmConstants.NameActivity, ActivityIdParameterName = "trackingActivityId", BoMethod = "GetVerbsFilteredByLevel", BoType = typeof(BoActivityConjugatedVerbs))]
        [BpReader(false)]
        public Collection<Verb> GetVerbsFilteredByLevel(SelvivikId trackingActivityId, LibraryLevel level)
        {
            Collection<Verb> verbs;
            // This cast makes the same assumption as in FindVerbs: the tracking id must lead to an
            // activity built by this process.
            BoActivityConjugatedVerbs boActivityConsultation =(BoActivityConjugatedVerbs) GetBoActivityConsultationByTrackingId(trackingActivityId);

            // The level is passed through unchanged. Any filtering rule and the result for a level
            // with no verbs come from the business object.
            verbs = boActivityConsultation.GetVerbsFilteredByLevel(level);
            return verbs;
        }
    }
}
