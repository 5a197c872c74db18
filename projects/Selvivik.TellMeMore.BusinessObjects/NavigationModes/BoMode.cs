/*
 * Supplies a navigation mode's activity behaviours and item count, and builds the behaviour sets
 * for each kind of activity. Concrete modes supply the navigation context, their own behaviour
 * sets and the real item count, which NumberOfItems computes once and then reuses. Two static
 * helpers build a behaviour set by reflection: they find the BoActivity<,> subclass whose
 * TypeOfActivity matches, read its named static list, and give each listed behaviour either the
 * mode's value or 1. Two static switch tables map each ActivityType to a fixed set of business or
 * presentation behaviours, filling a few values from the pupil's options and throwing
 * NotImplementedException for any type they do not list.
 */
namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
    using Selvivik.TellMeMore.BusinessData.Navigation.Context;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// Class implementing the features of a navigation mode in TellMeMore.
    /// The main role of the BoMode is to compute the behavior of the activities depending on the context (FM/GM, evaluation/training, etc).
    /// It provides also the number of items in the current set.
    /// </summary>
    public abstract class BoMode
    {
        /// <summary>
        /// The cached number of items, negative while it has not been computed.
        /// </summary>
        private int _numberOfItems = -1;

        /// <summary>
        /// Gets the navigation context of the nav mode.
        /// </summary>
        /// <value>The navigation context.</value>
        public abstract NavigationContext NavigationContext { get; }

        /// <summary>
        /// Retrieve the static behaviors of the business activities.
        /// </summary>
        /// <param name="options">
        /// The settings of a pupil.
        /// These are used to determine some behaviors.
        /// For instance, the same view should be rendered a bit differently depending on these settings.
        /// </param>
        /// <returns>A <see cref="BusinessActivityBehaviorDictionary"/> containing the real values of the behaviors.</returns>
        public abstract BusinessActivityBehaviorDictionary BusinessActivityBehaviors(PupilTellMeMoreOptions options);

        /// <summary>
        /// Retrieve the static behaviors of presentation activities.
        /// </summary>
        /// <param name="options">
        /// The settings of a pupil.
        /// These are used to determine some behaviors.
        /// For instance, the same view should be rendered a bit differently depending on the settings.
        /// </param>
        /// <returns>A <see cref="PresentationActivityBehaviorDictionary"/> containing the real values of the behaviors.</returns>
        public abstract PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions options);

        /// <summary>
        /// Actually compute the number of items of a given mode.
        /// User <see cref="NumberOfItems"/> instead to retrieve the cached value.
        /// </summary>
        /// <returns>The real number of items in the activity.</returns>
        public abstract int ComputeNumberOfItems();

        /// <summary>
        /// Gets the cached the number of items in the nav mode.
        /// </summary>
        /// <value>The number of items in this nav mode.</value>
        public int NumberOfItems
        {
            // The count is computed on the first read, and later reads return the stored value
            // without calling ComputeNumberOfItems again. Nothing in this class resets the cache,
            // so a change to the underlying set after the first read is not seen through this
            // property.
            get
            {
                // Zero counts as computed, because only negative values mean not yet computed. If
                // ComputeNumberOfItems itself returns a negative number, every later read calls it
                // again. Example: a first read that computes 0 stores 0, and the second read
                // returns 0 straight away.
                if (_numberOfItems < 0)
                {
                    // Hands the work to the concrete mode's override, which decides how the items
                    // are counted.
                    _numberOfItems = ComputeNumberOfItems();   
                }

                // Gives back the cached value, which was either set just now or on an earlier
                // read.
                return _numberOfItems;
            }
        } 

        /// <summary>
        /// Gets the activity parameters of the nav mode (if any).
        /// </summary>
        /// <value>The activity parameters.</value>
        public ActivityParameters ActivityParameters
        {
            // Not cached: every read goes through the abstract NavigationContext property again,
            // so it follows whatever context the concrete mode returns at that moment.
            get
            {
                // If the concrete mode's NavigationContext returns null, this member access throws
                // a NullReferenceException.
                return NavigationContext.ActivityParameters;
            }
        }

        /// <summary>
        /// The behaviours that the business object of a content type expects (the lists its class constructor fills,
        /// BoActivity.ExpectedBusinessBehaviors / ExpectedPresentationBehaviors, which BoActivity checks), each set to 1
        /// as guided cells hold them, or to the value the mode type's behaviours give it (the switches below, e.g. the
        /// pupil's written expression tolerance): free, library and link mode have no cell to read them from, and the
        /// mode types' sets hold other behaviours besides, which the business objects refuse.
        /// </summary>
        protected static BusinessActivityBehaviorDictionary GetExpectedBusinessActivityBehaviors(ActivityType activityType, BusinessActivityBehaviorDictionary modeBehaviors = null)
        {
            // A new dictionary is built on every call, so callers may change the result without
            // touching any shared state.
            BusinessActivityBehaviorDictionary behaviors = new BusinessActivityBehaviorDictionary();
            // ExpectedBehaviors returns a non-generic sequence. The foreach variable's declared
            // type makes C# cast each element to BusinessActivityBehaviorType. When no activity
            // class matches, the sequence is empty and the method returns an empty dictionary.
            foreach (BusinessActivityBehaviorType behavior in ExpectedBehaviors(activityType, "ExpectedBusinessBehaviors"))
            {
                // Each expected key takes the mode's value if modeBehaviors has it, and 1
                // otherwise. Keys that appear only in modeBehaviors are dropped. Example: an
                // expected list of TextCorrectionTolerance and RandomOrder, with modeBehaviors
                // holding TextCorrectionTolerance = 3, gives TextCorrectionTolerance = 3 and
                // RandomOrder = 1. A null modeBehaviors gives 1 for every key.
                behaviors.Add(behavior, modeBehaviors != null && modeBehaviors.ContainsKey(behavior) ? modeBehaviors[behavior] : 1);
            }
            // The key set always equals the activity class's expected list, whatever modeBehaviors
            // held.
            return behaviors;
        }

        /// <summary>
        /// Presentation counterpart of GetExpectedBusinessActivityBehaviors, and it follows the
        /// same rules. It reads the list named ExpectedPresentationBehaviors and keeps only the
        /// keys in that list. Each kept key takes the value from modeBehaviors, or 1 when
        /// modeBehaviors is null or lacks that key.
        /// </summary>
        protected static PresentationActivityBehaviorDictionary GetExpectedPresentationActivityBehaviors(ActivityType activityType, PresentationActivityBehaviorDictionary modeBehaviors = null)
        {
            // A new dictionary on every call, owned by the caller.
            PresentationActivityBehaviorDictionary behaviors = new PresentationActivityBehaviorDictionary();
            // The foreach casts each element of the untyped list to
            // PresentationActivityBehaviorType. If no class matches the activity type, the loop
            // body never runs.
            foreach (PresentationActivityBehaviorType behavior in ExpectedBehaviors(activityType, "ExpectedPresentationBehaviors"))
            {
                // Example: expected Arrows and RecoThreshold, with modeBehaviors holding
                // RecoThreshold = 60 and Toolbar = 1, give Arrows = 1 and RecoThreshold = 60.
                // Toolbar is not in the expected list, so it is left out.
                behaviors.Add(behavior, modeBehaviors != null && modeBehaviors.ContainsKey(behavior) ? modeBehaviors[behavior] : 1);
            }
            // Returns exactly the expected keys, each set to the mode's value or 1.
            return behaviors;
        }

        /// <summary>
        /// The named static list of the BoActivity&lt;,&gt; whose TypeOfActivity (set by its class constructor) is the type.
        /// </summary>
        private static System.Collections.IEnumerable ExpectedBehaviors(ActivityType activityType, string listName)
        {
            // One verb's conjugation has no business object of its own: BpConjugatedVerb builds the conjugated verbs' one.
            activityType = activityType == ActivityType.ConjugatedVerb ? ActivityType.ConjugatedVerbs : activityType;
            // Scans every type in the assembly that declares BoMode, on every call, with no cache.
            // Only classes from this assembly can be found. Assembly.GetTypes throws
            // ReflectionTypeLoadException if any type in the assembly cannot be loaded.
            foreach (Type type in typeof(BoMode).Assembly.GetTypes())
            {
                // The walk starts at the candidate type itself and climbs BaseType until it
                // reaches a constructed BoActivity<,> or runs out of base types.
                Type generic = type;
                // The test compares generic type definitions, so any BoActivity with concrete type
                // arguments matches. The walk stops at the first such base, which is the one whose
                // static properties are read below.
                while (generic != null && !(generic.IsGenericType && generic.GetGenericTypeDefinition() == typeof(Activities.BoActivity<,>)))
                {
                    // Reaching null means the type does not derive from BoActivity<,>.
                    generic = generic.BaseType;
                }
                // Skips types that do not derive from BoActivity<,>, abstract classes, and open
                // generic types such as the BoActivity<,> definition itself. Only concrete, fully
                // closed activity classes are considered.
                if (generic == null || type.IsAbstract || type.ContainsGenericParameters)
                {
                    // A skipped type goes no further, and its static constructor is not run.
                    continue;
                }
                // Forces the concrete class's static constructor to run before its base's static
                // properties are read, because that constructor sets TypeOfActivity and fills the
                // expected lists. C# keeps a separate set of static members for each closed
                // constructed generic type. The values read below therefore belong to this class's
                // own BoActivity<,> base.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                // Reads the static TypeOfActivity property of the closed base. A null target is
                // passed because the property is static, and the boxed result is unboxed to
                // ActivityType for the comparison.
                if ((ActivityType)generic.GetProperty("TypeOfActivity").GetValue(null, null) == activityType)
                {
                    // The first match ends the scan. If two concrete classes report the same
                    // activity type, which list comes back depends on the order of
                    // Assembly.GetTypes, and that order is not specified.
                    return (System.Collections.IEnumerable)generic.GetProperty(listName).GetValue(null, null);
                }
            }
            // An empty array means no class matched, so both GetExpected helpers return empty
            // dictionaries.
            return new object[0];
        }

        /// <summary>
        /// Create an object representing the behavior of a given activity type
        /// </summary>
        /// <param name="activityType">The type of the activity.</param>
        /// <param name="options">The learning mode options.</param>
        /// <returns>
        /// A <see cref="BusinessActivityBehaviorDictionary"/> containing the real values of 
        /// all the behaviors for this activity type 
        /// and for the options settings provided in parameter above.
        /// </returns>
        public static BusinessActivityBehaviorDictionary GetBusinessActivityBehaviors(ActivityType activityType, PupilTellMeMoreOptions options)
        {
            // A new dictionary on each call. Each case adds its keys once before reaching a break,
            // so no key is added twice.
            BusinessActivityBehaviorDictionary behaviors = new BusinessActivityBehaviorDictionary();
            // Every goto case ActivityType.Lesson jumps to a label that only breaks. Such a jump
            // ends the switch with whatever the case added, and none of the cases runs into
            // another case's additions.
            switch (activityType)
            {
                // Lesson activity - it has no mother tongue text, but a foreign language text part.
                case ActivityType.LessonMix:
                    // LessonMix ends with MotherTongueTranslation = 1 as its only business
                    // behaviour.
                    behaviors.Add(BusinessActivityBehaviorType.MotherTongueTranslation, 1);
                    // Jumps to the Lesson label, which only breaks.
                    goto case ActivityType.Lesson;
                // LessonByLevel gets the same single entry as LessonMix.
                case ActivityType.LessonByLevel:
                    // MotherTongueTranslation is set to 1 by four cases: LessonMix, LessonByLevel,
                    // LessonByTopic and ReviewSchedule.
                    behaviors.Add(BusinessActivityBehaviorType.MotherTongueTranslation, 1);
                    goto case ActivityType.Lesson;
                // LessonByTopic adds RandomOrder as well. Only this case and ReviewSchedule add
                // RandomOrder.
                case ActivityType.LessonByTopic:
                    behaviors.Add(BusinessActivityBehaviorType.MotherTongueTranslation, 1);
                    // RandomOrder is stored as -1, not 1. Example: LessonByTopic returns
                    // MotherTongueTranslation = 1 and RandomOrder = -1.
                    behaviors.Add(BusinessActivityBehaviorType.RandomOrder, -1);
                    goto case ActivityType.Lesson;
                // ReviewSchedule produces the same two entries as LessonByTopic.
                case ActivityType.ReviewSchedule:
                    behaviors.Add(BusinessActivityBehaviorType.MotherTongueTranslation, 1);
                    behaviors.Add(BusinessActivityBehaviorType.RandomOrder, -1);
                    goto case ActivityType.Lesson;
                // Dictation is one of four cases that read the options, together with
                // TrainingDictation, TrainingByTopic and TrainingByLevel. A null options object
                // throws a NullReferenceException only in those four cases.
                case ActivityType.Dictation:
                    // The tolerance is copied from the pupil's WrittenExpressionTolerance as it
                    // stands. Example: a tolerance of 2 gives TextCorrectionTolerance = 2.
                    behaviors.Add(BusinessActivityBehaviorType.TextCorrectionTolerance, options.WrittenExpressionTolerance);
                    goto case ActivityType.Lesson;
                // PersonalNotebook breaks at once, so its result is an empty dictionary.
                case ActivityType.PersonalNotebook:
                    break;
                // ReviewTopic and ReviewLevel are the only cases that add RandomSelection. Both
                // set it to -1.
                case ActivityType.ReviewTopic:
                    behaviors.Add(BusinessActivityBehaviorType.RandomSelection, -1);
                    goto case ActivityType.Lesson;
                // Same single entry as ReviewTopic.
                case ActivityType.ReviewLevel:
                    behaviors.Add(BusinessActivityBehaviorType.RandomSelection, -1);
                    goto case ActivityType.Lesson;

                // Training activities
                // Dictation trainings (both "Free Mode" and "Guided Mode"): each written expression must be correctly spelled.
                case ActivityType.TrainingDictation:
                    // TrainingDictation returns just the tolerance entry taken from the options.
                    behaviors.Add(BusinessActivityBehaviorType.TextCorrectionTolerance, options.WrittenExpressionTolerance);
                    goto case ActivityType.Lesson;
                // Training by topic free mode
                case ActivityType.TrainingByTopic:
                    // Same tolerance entry as TrainingDictation.
                    behaviors.Add(BusinessActivityBehaviorType.TextCorrectionTolerance, options.WrittenExpressionTolerance);
                    goto case ActivityType.Lesson;
                //Training by level free mode
                case ActivityType.TrainingByLevel:
                    // Same tolerance entry again, which makes four cases whose result depends on
                    // the options.
                    behaviors.Add(BusinessActivityBehaviorType.TextCorrectionTolerance, options.WrittenExpressionTolerance);
                    goto case ActivityType.Lesson;

                // Evaluation Activities
                default:
                    // Any ActivityType value not named in a case label lands here, including a
                    // number cast to ActivityType that matches no declared member. C# does not
                    // care where default sits among the labels, so the cases after it are still
                    // matched first.
                    throw new NotImplementedException();
                // Do not add an activity that has no business behaviors.

                case ActivityType.EvaluationByTopic:
                    // This and the labels down to the end of the switch break without adding
                    // anything, so each of those types gets an empty but valid business set
                    // instead of an exception.
                    break;
                case ActivityType.EvaluationByLevel:
                    break;
                case ActivityType.EvaluationActivitySequence:
                    break;
                case ActivityType.EvaluationByDownwardsLevel:
                    break;
                case ActivityType.EvaluationByUpwardsLevel:
                    break;
                case ActivityType.EvaluationBySkill:
                    break;
                case ActivityType.Lesson:
                    // Lesson is also the target of every goto above, so this break is where all
                    // the non-empty cases end.
                    break;
                case ActivityType.Undefined:
                    // Undefined is accepted and gives an empty set; it does not fall to the
                    // default exception.
                    break;
                // Three stacked labels share one break, so these types all get an empty set.
                case ActivityType.EvaluationTheich:
                case ActivityType.ExplorationPlay:
                case ActivityType.GuidedModeConceptDictionary:
                    break;
                case ActivityType.EvaluationByTypeSequences:
                    break;
                case ActivityType.EvaluationByLevelAndTypeSequences:
                    break;
                case ActivityType.EvaluationActivitySequenceType:
                    break;
                // These stacked labels, from TrainingByTopicAndLevel down to
                // EvaluationBySkillAndLevel, share the single break below and all return an empty
                // set.
                case ActivityType.TrainingByTopicAndLevel:
                case ActivityType.GuidedModeLesson:
                case ActivityType.GuidedModeTraining:
                case ActivityType.PronunciationExercise:
                case ActivityType.GuidedModeEvaluation:
                case ActivityType.GuidedModeReview:
                case ActivityType.GuidedModeDictation:
                case ActivityType.GuidedModeExploration:
                case ActivityType.GuidedModeVideo:
                case ActivityType.GuidedModeDocument:
                case ActivityType.GuidedModeCulture:
                case ActivityType.GuidedModeGrammar:
                case ActivityType.GuidedModeDialogue:
                case ActivityType.GuidedModeVocabulary:
                case ActivityType.EvaluationPlacementTest:
                case ActivityType.EvaluationFinalTest:
                case ActivityType.EvaluationCertification:
                case ActivityType.TrainingCustom:
                case ActivityType.LessonCustom:
                case ActivityType.EvaluationCustom:
                case ActivityType.ReviewCustom:
                case ActivityType.ExplorationCustom:
                case ActivityType.EvaluationBySkillAndLevel:
                    break;
            }

            // Returns either an empty dictionary or the entries of exactly one case; the options
            // are read only in the four tolerance cases.
            return behaviors;
        }

        /// <summary>
        /// Create an object representing the presentation behavior of a given activity type
        /// </summary>
        /// <param name="activityType">The type of the activity.</param>
        /// <param name="options">The learning mode options.</param>
        /// <returns>
        /// A <see cref="PresentationActivityBehaviorDictionary"/> containing the real values of  
        /// all the behaviors for this activity type 
        /// and for the options settings provided in parameter above.
        /// </returns>
        public static PresentationActivityBehaviorDictionary GetPresentationActivityBehaviors(ActivityType activityType, PupilTellMeMoreOptions options)
        {
            // A new dictionary on every call. Each case adds a given key at most once before it
            // ends at the break, so no duplicate key is added.
            PresentationActivityBehaviorDictionary behaviors = new PresentationActivityBehaviorDictionary();
            // Every goto case ActivityType.Undefined jumps to the shared break at the end of the
            // switch, which ends it with only that case's entries.
            switch (activityType)
            {
                // Lesson activity - it has no mother tongue text, but a foreign language text part.
                case ActivityType.LessonMix:
                    // LessonMix gets the six flags most cases share (Arrows, Sound, US, UK,
                    // NameCheck, Keyboard), plus ReqReveal and ReqMTReveal, all set to 1. It reads
                    // no options.
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    // ReqReveal and ReqMTReveal are added only by LessonMix, LessonByLevel,
                    // LessonByTopic and ReviewSchedule.
                    behaviors.Add(PresentationActivityBehaviorType.ReqReveal, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqMTReveal, 1);
                    // Jumps to the Undefined label, which only breaks.
                    goto case ActivityType.Undefined;
                // LessonByLevel gets the LessonMix set plus RecoThreshold.
                case ActivityType.LessonByLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqReveal, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqMTReveal, 1);
                    // The explicit cast stores the pupil's speech recognition threshold as an int.
                    // If that option is a floating-point value, C# drops the fraction, so 72.9
                    // gives 72. RecoThreshold is added by ten cases in this switch.
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    goto case ActivityType.Undefined;
                // LessonByTopic matches LessonMix exactly: eight flags, no RecoThreshold, and the
                // options are not read.
                case ActivityType.LessonByTopic:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqReveal, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqMTReveal, 1);
                    goto case ActivityType.Undefined;
                // ReviewSchedule matches LessonByLevel: eight flags plus RecoThreshold.
                case ActivityType.ReviewSchedule:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqReveal, 1);
                    behaviors.Add(PresentationActivityBehaviorType.ReqMTReveal, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    goto case ActivityType.Undefined;
                // Dictation gets the six shared flags and the chronometer pair, but no reveal
                // flags and no RecoThreshold.
                case ActivityType.Dictation:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    // The chronometer flag is stored as 1 or 0, not as a boolean. The duration is
                    // added whatever the flag is. Example: UseChronometer false and
                    // ChronometerDuration 30 give UseChronometer = 0 and ChronometerDuration = 30.
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    // The duration is copied as it is, with no range check here.
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                    // personal notebook : words wich are recorded
                    case ActivityType.PersonalNotebook:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    // Toolbar is set by four cases: PersonalNotebook,
                    // EvaluationActivitySequenceType, EvaluationActivitySequence and
                    // ExplorationPlay.
                    behaviors.Add(PresentationActivityBehaviorType.Toolbar, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Edit, 1);
                    goto case ActivityType.Undefined;
                // ReviewTopic gets the six shared flags and the chronometer pair.
                case ActivityType.ReviewTopic:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // ReviewLevel starts with the same eight entries as ReviewTopic.
                case ActivityType.ReviewLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    // ReviewLevel adds RecoThreshold on top of the chronometer pair. ReviewTopic,
                    // just above, adds only the chronometer pair, so the two reviews differ in
                    // voice checking.
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    goto case ActivityType.Undefined;
// Training activities
                case ActivityType.TrainingDictation:
                    // TrainingDictation gets only the six shared flags and reads no options. Its
                    // written tolerance is set in the business set instead.
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // Training by topic free mode
                case ActivityType.TrainingByTopic:
                    // TrainingByTopic gets the six shared flags and the chronometer pair. Example:
                    // UseChronometer true with a duration of 45 gives UseChronometer = 1 and
                    // ChronometerDuration = 45.
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                //Training by level free mode
                case ActivityType.TrainingByLevel:
                    // TrainingByLevel gets the same eight entries as TrainingByTopic.
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // Evaluation Activities
                case ActivityType.EvaluationByTopic:
                    // EvaluationByTopic gets the six shared flags and the chronometer pair, with
                    // no RecoThreshold.
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                case ActivityType.EvaluationByLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    // EvaluationByLevel and EvaluationByLevelAndTypeSequences are the evaluation
                    // cases that add both RecoThreshold and the chronometer pair. The order of the
                    // Add calls does not affect which keys end up present.
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationByTypeSequences gets the same eight entries as EvaluationByTopic.
                case ActivityType.EvaluationByTypeSequences:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationByLevelAndTypeSequences gets the six shared flags, the chronometer
                // pair and RecoThreshold, which gives eleven entries.
                case ActivityType.EvaluationByLevelAndTypeSequences:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    // RecoThreshold is added last here. Its value still comes from the same
                    // threshold option as in the other cases.
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    goto case ActivityType.Undefined;
                // The two activity-sequence evaluations add a Toolbar and RecoThreshold but no
                // chronometer entries. This is unlike the by-topic and by-level evaluations.
                case ActivityType.EvaluationActivitySequenceType:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    behaviors.Add(PresentationActivityBehaviorType.Toolbar, 1);
                    goto case ActivityType.Undefined;
                // Same eight entries as EvaluationActivitySequenceType.
                case ActivityType.EvaluationActivitySequence:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    behaviors.Add(PresentationActivityBehaviorType.Toolbar, 1);
                    goto case ActivityType.Undefined;
                // EvaluationByDownwardsLevel gets the six shared flags and the chronometer pair.
                case ActivityType.EvaluationByDownwardsLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationByUpwardsLevel gets the same eight entries as the downwards variant.
                case ActivityType.EvaluationByUpwardsLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1: 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationBySkill gets UK = 1 as its only entry and reads no options.
                case ActivityType.EvaluationBySkill:
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    goto case ActivityType.Undefined;
                // EvaluationTheich also gets UK = 1 alone.
                case ActivityType.EvaluationTheich:
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    goto case ActivityType.Undefined;
                // ExplorationPlay gets the same entries as the two activity-sequence evaluations:
                // the six shared flags, RecoThreshold and Toolbar.
                case ActivityType.ExplorationPlay:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    behaviors.Add(PresentationActivityBehaviorType.Toolbar, 1);
                    goto case ActivityType.Undefined;
                // GuidedModeConceptDictionary gets only Arrows and UK, the same pair as
                // GuidedModeGrammar.
                case ActivityType.GuidedModeConceptDictionary:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    goto case ActivityType.Undefined;
                // TrainingByTopicAndLevel gets the six shared flags and the chronometer pair.
                case ActivityType.TrainingByTopicAndLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // GuidedModeLesson gets the six shared flags and the chronometer pair.
                case ActivityType.GuidedModeLesson:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // GuidedModeTraining gets the same eight entries as GuidedModeLesson.
                case ActivityType.GuidedModeTraining:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // Only the pronunciation exercise adds Record, Playback and Waveform, together
                // with RecoThreshold taken from the pupil's threshold.
                case ActivityType.PronunciationExercise:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.RecoThreshold, (int) options.SpeechRecognitionThreshold);
                    behaviors.Add(PresentationActivityBehaviorType.Record, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Playback, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Waveform, 1);
                    goto case ActivityType.Undefined;
                // GuidedModeEvaluation gets the six shared flags and the chronometer pair.
                case ActivityType.GuidedModeEvaluation:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // GuidedModeReview gets the same eight entries.
                case ActivityType.GuidedModeReview:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // GuidedModeDictation gets the same eight entries.
                case ActivityType.GuidedModeDictation:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // GuidedModeExploration gets only the six shared flags and reads no options.
                case ActivityType.GuidedModeExploration:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // GuidedModeGrammar gets only Arrows and UK.
                case ActivityType.GuidedModeGrammar:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    goto case ActivityType.Undefined;
                // GuidedModeDialogue gets Arrows, Sound, US and NameCheck. It leaves out UK and
                // Keyboard, which almost every other case with entries includes.
                case ActivityType.GuidedModeDialogue:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    goto case ActivityType.Undefined;
                // GuidedModeVocabulary gets the six shared flags and nothing that depends on the
                // options.
                case ActivityType.GuidedModeVocabulary:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // EvaluationPlacementTest gets the six shared flags and the chronometer pair.
                case ActivityType.EvaluationPlacementTest:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationFinalTest gets the same eight entries as the placement test.
                case ActivityType.EvaluationFinalTest:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // EvaluationCertification gets the same eight entries.
                case ActivityType.EvaluationCertification:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // TrainingCustom gets only the six shared flags, so a null options object is
                // accepted here.
                case ActivityType.TrainingCustom:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // LessonCustom gets only the six shared flags.
                case ActivityType.LessonCustom:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // EvaluationCustom gets the six shared flags and the chronometer pair.
                case ActivityType.EvaluationCustom:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                // ReviewCustom gets only the six shared flags.
                case ActivityType.ReviewCustom:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // ExplorationCustom gets only the six shared flags.
                case ActivityType.ExplorationCustom:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    goto case ActivityType.Undefined;
                // EvaluationBySkillAndLevel gets the six shared flags and the chronometer pair.
                // EvaluationBySkill, by contrast, gets UK alone.
                case ActivityType.EvaluationBySkillAndLevel:
                    behaviors.Add(PresentationActivityBehaviorType.Arrows, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Sound, 1);
                    behaviors.Add(PresentationActivityBehaviorType.US, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UK, 1);
                    behaviors.Add(PresentationActivityBehaviorType.NameCheck, 1);
                    behaviors.Add(PresentationActivityBehaviorType.Keyboard, 1);
                    behaviors.Add(PresentationActivityBehaviorType.UseChronometer, options.UseChronometer ? 1 : 0);
                    behaviors.Add(PresentationActivityBehaviorType.ChronometerDuration, options.ChronometerDuration);
                    goto case ActivityType.Undefined;
                default:
                    // Any ActivityType not named above ends here, as in the business table. Its
                    // position before the last labels does not change how the other labels are
                    // matched.
                    throw new NotImplementedException();
                // These five types add nothing and return an empty set. Undefined doubles as the
                // shared exit for every goto above.
                case ActivityType.Lesson:
                case ActivityType.GuidedModeVideo:
                case ActivityType.GuidedModeDocument:
                case ActivityType.GuidedModeCulture:
                case ActivityType.Undefined:
                    break; 
            }

            // Returns the single case's entries, or an empty dictionary for the five types that
            // add nothing.
            return behaviors;
        }
    }
}
