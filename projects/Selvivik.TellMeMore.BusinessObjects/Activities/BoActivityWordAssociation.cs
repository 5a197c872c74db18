/*
 * Configures the word-association exercise on top of the generic association base, with sentences
 * on both the source and destination sides. The static constructor sets the activity type,
 * declares that a missing answer is not handled, and lists the presentation orderings the activity
 * accepts. When the activity is initialized, ComputeActivityData picks the catchphrase and
 * instruction resource keys from the activity's instruction type. ComputeChronometerDuration sizes
 * the timer from the two lists of the first sub-activity.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordAssociation;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Both the source and destination element types are Sentence, so each pair links a sentence to
    /// a sentence.
    /// </summary>
    public class BoActivityWordAssociation : BoActivityAssociation<
        ActivityWordAssociation,
        SubActivityWordAssociation,
        Sentence,
        Sentence>
    {
        public BoActivityWordAssociation(SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        #region Static constructor

        static BoActivityWordAssociation()
        {
            TypeOfActivity = ActivityType.WordAssociation;
            // Unlike the word-order exercise, this activity declares that it does not handle a
            // missing answer.
            HandlesNoAnswer = false;

            // Only these eight orderings are registered as expected for this activity.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Random);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RandomUniform);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RandomPonderated);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Sequential);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandom);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandomUniform);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandomPonderated);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OptimalSequence);
        }

        #endregion Static constructor

        #region ComputeActivityData (initialization of the activity)

        /// <summary>
        /// Fill the Activity Instruction object according to the word association type.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Each supported type maps to its own catchphrase and instruction keys, and the last
            // two arguments stay null. Any other value stops initialization with
            // InvalidContentException naming the unsupported type.
            switch (Activity.InstructionType)
            {
                case WordAssociationType.Antonyms:
                    this.FillInstruction(Activity.Instruction, "STR_WORD_ASSOCIATION_CATCHPHRASE_Antonyms", "STR_WORD_ASSOCIATION_INSTRUCTION_Antonyms", null, null);
                    break;

                case WordAssociationType.Synonyms:
                    this.FillInstruction(Activity.Instruction, "STR_WORD_ASSOCIATION_CATCHPHRASE_Synonyms", "STR_WORD_ASSOCIATION_INSTRUCTION_synonyms", null, null);
                    break;

                case WordAssociationType.Topics:
                    this.FillInstruction(Activity.Instruction, "STR_WORD_ASSOCIATION_CATCHPHRASE_Topics", "STR_WORD_ASSOCIATION_INSTRUCTION_Topics", null, null);
                    break;
                default:
                    throw new InvalidContentException(ActivityType.WordAssociation, "Unsupported WordAssociation type : " + Activity.InstructionType);
            }
        }

        #endregion ComputeActivityData (initialization of the activity)

        #region ComputeChronometerDuration

        /// <summary>
        /// Computes the chronometer duration of a sub-activities, in seconds.
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            // Only sub-activity 0 is read, so the timer is sized from the first sub-activity
            // alone.
            var subActivityData = GetSubActivityData(0);

            // The timer allows three seconds per pair that can be formed, plus one second. With 4
            // source and 5 destination items this gives 1 + 3 * 4 = 13 seconds, and if either list
            // is empty the result is 1.
            return 1 + 3 * (Math.Min(subActivityData.SourceList.Count, subActivityData.DestinationList.Count));
        }

        #endregion ComputeChronometerDuration
    }
}
