/*
 * A concrete medium word association activity whose behavior comes mostly from
 * BoActivityMediumWordAssociation. The static constructor registers the activity type, index
 * answers, the number-of-distracters behavior and eight presentation modes; the base clamps that
 * number and uses it to choose and shuffle words. The only logic this class adds is
 * CleanTranscriptions. The base BuildSubActivityWithPresentationData calls it for every word after
 * reordering, so words from both GetSubActivityPresentation and RebuildSubActivity come back
 * without their grapheme transcription.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivityMediumWordAssociationWithoutReco Class.
    /// </summary>
    public class BoActivityMediumWordAssociationWithoutReco : BoActivityMediumWordAssociation<ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="activityParameters"></param>
        /// <param name="presentationActivityBehavior"></param>
        /// <param name="businessActivityBehavior"></param>
        /// <param name="translationLanguages"></param>
        /// <param name="activityReader"></param>
        public BoActivityMediumWordAssociationWithoutReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Runs once, before the type is first used, so these registrations are in place before any
        /// instance is built.
        /// </summary>
        static BoActivityMediumWordAssociationWithoutReco()
        {
            TypeOfActivity = ActivityType.MediumWordAssociationWithoutReco;
          
            // Registered as false. The base GetMistake keeps a separate NoAnswer branch, which its
            // own comment ties to HandlesNoAnswer being set.
            HandlesNoAnswer = false;

            // Index answers fit the base GetMistake. It casts the first answer to AnswerIndex and
            // checks whether that position in the shuffled mix holds item 0, the correct word.
            AddExpectedUserAnswerType(AnswerType.Index);

            // The base GetSubActivityData resets this value to 4 when it falls outside 0 to 4,
            // caps it at Words.Count - 1 and writes it back. For example, 6 with 3 words becomes 4
            // and then 2, which gives a chronometer of 2 * 2 = 4.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayWithoutSpeaker);
            
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayAndReadSlowWithoutSpeaker);

            // The two repetition modes are accepted in addition to the six display modes above.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RepetitionWithoutSpeaker);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RepetitionWithSpeaker);
        }

        /// <summary>
        /// Clean the Transcriptions dictionary.
        /// </summary>
        /// <param name="transcriptions">The Transcriptions dictionary to clean.</param>
        protected override void CleanTranscriptions(Dictionary<TranscriptionType, string> transcriptions)
        {
            // The base implementation does nothing, but calling it first keeps any cleanup it
            // performs. Dictionary.Remove then returns false rather than throwing when a word has
            // no grapheme entry.
            base.CleanTranscriptions(transcriptions);

            // graphemes
            transcriptions.Remove(TranscriptionType.Grapheme);
        }

        /// <summary>
        /// ComputeActivityData
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Catchphrase key first, instruction key second, both written into
            // Activity.Instruction.
            FillInstruction(Activity.Instruction, "STR_MEDIA_WORD_ASSOCIATION_CATCHPHRASE", "STR_MEDIA_WORD_ASSOCIATION_INSTRUCTION");
        }
    }
}
