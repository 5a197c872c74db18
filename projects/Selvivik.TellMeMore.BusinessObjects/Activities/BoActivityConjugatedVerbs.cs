#region Using Directives

using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Conjugated verbs activity business object
    /// </summary>
    public class BoActivityConjugatedVerbs : BoActivityConsultationById<ActivityConjugatedVerbs, SubActivityConjugatedVerb>
    {
        #region Constructors & Destructor
        /// <summary>
        /// Static constructor.
        /// This initializes the types of Activity, the types of PresentationBehavior
        /// available for this activity and the types of UserAnswers expected for this activity.
        /// None of this should/could be changed after the initialization, so it's all defined
        /// here in the static constructor.
        /// </summary>
        static BoActivityConjugatedVerbs()
        {
            // Static per closed generic type, so these settings apply to every conjugated-verbs
            // instance.
            BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb>.TypeOfActivity
                = ActivityType.ConjugatedVerbs;

            // Consulting requires an answer; a missing answer is not handled.
            BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb>.HandlesNoAnswer = false;

            //Define expected user answer types
            BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb>.AddExpectedUserAnswerType(
                AnswerType.AnswerConsultation);

            //Define expected presentation behaviors
            BoActivity<ActivityConjugatedVerbs, SubActivityConjugatedVerb>.AddExpectedPresentationBehavior(
                PresentationActivityBehaviorType.Instruction);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public BoActivityConjugatedVerbs(
                        SelvivikId activityId,
                        ActivityParameters activityParameters,
                        PresentationActivityBehaviorDictionary presentationActivityBehavior,
                        BusinessActivityBehaviorDictionary businessActivityBehavior,
                        Collection<string> translationLanguages,
                        IActivityReader activityReader)
            :
             base(activityId,
            activityParameters,
            presentationActivityBehavior,
            businessActivityBehavior,
            translationLanguages,
            activityReader)
        { }

        #endregion

        #region Members

        /// <summary>
        /// Non-null only when the activity was created with a ConjugationOfOneVerbParameter, i.e.
        /// for a single verb. Null means the whole verb list is browsed.
        /// </summary>
        private SelvivikId _verbId;

        #endregion

        #region FindVerbs

        /// <summary>
        /// If verb id is filled method throw exception because it can't be read cause activity is individual
        /// otherwise it is called.
        /// </summary>
        /// <returns></returns>
        public Collection<Verb> FindVerbs(string searchPattern)
        {
            //Can't be called if individual
            if (_verbId != null)
            {
                // Search is valid only in list mode, without a fixed verb.
                throw new BusinessException("Can't call FindVerbs with one verb");
            }

            // The pattern is cleaned in place for the course language, and the glossary prefixes
            // it returns are passed on so the reader can strip them when matching.
            Collection<string> prefixToRemoveList = CultureRules.CleanSearchPatternAndGetGlossaryPrefixes(ref searchPattern,
                                                                                    this.Activity.CourseLanguage);
            // The activity reader must implement IConjugation, or this cast throws.
            return ((IConjugation)ActivityReader).FindVerbs(searchPattern, prefixToRemoveList);
        }
        #endregion

        #region GetVerbsFilteredByLevel

        /// <summary>
        /// If verb id is filled method throw exception because it can't be read cause activity is individual
        /// otherwise it is called.
        /// </summary>
        /// <returns></returns>
        public Collection<Verb> GetVerbsFilteredByLevel(LibraryLevel level)
        {
            //Can't be called if individual
            if (_verbId != null)
            {
                // Same list-mode rule as FindVerbs; the message text names FindVerbs here as well.
                throw new BusinessException("Can't call FindVerbs with one verb");
            }
            return ((IConjugation)ActivityReader).GetVerbsFilteredByLevel(level);
        }
        #endregion

        #region protected overrid methods
        protected override void ComputeActivityData()
        {
            FillInstruction(
                Activity.Instruction,
                "STR_CONJUGATION_CATCHPHRASE",
                "STR_CONJUGATION_INSTRUCTION",
                null,
                null);
            // Levels are filled only in list mode (no verb id), and never with the all-levels entry.
            // Otherwise Levels is nulled.
            if (_verbId == null)
            {
                FillActivityLevels(Activity.Levels, LibraryLevelsUsed.DoNotShowAllLevels);
            }
            else
            {
                Activity.Levels = null;
            }
        }

        public override SubActivityConjugatedVerb ComputeSubActivityData(SelvivikId subActivityId)
        {
            return GetSubActivityData(subActivityId);
        }
        #endregion // protected override methods

        #region Properties

        /// <summary>
        /// If verb id is null the getter throws an exception.
        /// Otherwise return verb id.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Design required for activity type")]
        public SelvivikId VerbId
        {
            get
            {
                // Throws in list mode, so callers must know the activity holds a single verb
                // before reading this.
                if (_verbId == null)
                {
                    throw new BusinessException("Don't get VerbId on ConjugatedVerbs.");
                }

                return _verbId;
            }
        }
        #endregion

        #region ActivityParameters

        /// <summary>
        /// Instance has been initialized as needed.
        /// If it's an ok type of parameters we resolve it
        /// </summary>
        /// <exception cref="BusinessException">
        /// Thrown if parameters is not of the expected type.
        /// </exception>
        protected override ActivityParameters ActivityParameters
        {
            set
            {
                //If value is null, no parameter given with new of activity so set id to null
                if (value == null)
                {
                    // With no parameters the activity runs in list mode.
                    _verbId = null;
                    return;
                }

                //verbId is expected
                ConjugationOfOneVerbParameter conjugationOfOneVerbParameter = value
                                                as ConjugationOfOneVerbParameter;
                // Any non-null parameter of another type is rejected rather than ignored.
                if (conjugationOfOneVerbParameter == null)
                {
                    throw new Selvivik.TellMeMore.BusinessExceptions.BusinessException
                        ("Bad ActivityParameters type given for conjugatedVerbs. Must be ConjugationOfOneVerbParameter.");
                }
                _verbId = conjugationOfOneVerbParameter.VerbId;
            }
        }
        #endregion // activityparameters
    }
}
