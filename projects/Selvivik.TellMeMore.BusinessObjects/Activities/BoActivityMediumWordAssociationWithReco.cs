using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Business object for the Word Association With Reco activity.
    /// </summary>
    public class BoActivityMediumWordAssociationWithReco : BoActivityMediumWordAssociation<ActivityMediumWordAssociationWithReco, SubActivityMediumWordAssociationWithReco>
    {
        /// <summary>
        /// Initializes a new instance of the BoActivityMediumWordAssociationWithReco class.
        /// </summary>
        /// <param name="activityId">
        /// The activity identifier.
        /// </param>
        /// <param name="activityParameters">
        /// The exercise parameters.
        /// </param>
        /// <param name="presentationActivityBehavior">
        /// Allow to know which type of behavior corresponds to the activity.
        /// </param>
        /// <param name="businessActivityBehavior">
        /// Allow to know which type of behavior corresponds to the business object.
        /// </param>
        /// <param name="translationLanguages">
        /// The languages to use for translations.
        /// </param>
        /// <param name="activityReader">
        /// Reader of an activity from the activity file.
        /// </param>
        public BoActivityMediumWordAssociationWithReco(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        {
        }

        /// <summary>
        /// Get the subActivity with its final data of index given. 
        ///  In particular, the data of this subActivity are known, as everything has been mixed when needed.
        /// </summary>
        /// <param name="subActivityIndex">
        /// Index of the subActivity requested.
        /// </param>
        /// <returns>
        /// The subActivity requested.
        /// </returns>
        protected override SubActivityMediumWordAssociationWithReco GetSubActivityData(int subActivityIndex)
        {
            // The base call returns the subactivity after mixing, so the filtering below works on
            // its final word order.
            SubActivityMediumWordAssociationWithReco subActivity = base.GetSubActivityData(subActivityIndex);

            // Remove word that didn't have a transcription type reco
            for (int i = subActivity.Words.Count - 1; i >= 0; i--)
            {
                // Words and WordsWithArticle are parallel lists: an index in one must name the
                // same word in the other, so both lose the same entry together.
                if (!subActivity.Words[i].Transcriptions.ContainsKey(TranscriptionType.Reco))
                {
                    // The loop runs from the last index down so that removing an entry does not
                    // shift the indexes still to be visited.
                    subActivity.Words.RemoveAt(i);
                    subActivity.WordsWithArticle.RemoveAt(i);
                }
            }

            // Check if the value of NUMBER_OF_NO_ANSWER don't exceed the words count and
            //  if not, update it.
            int numberOfNoAnswer = BusinessActivityBehavior[BusinessActivityBehaviorType.NumberOfNoAnswer];
            // NumberOfNoAnswer must stay below the number of usable words. For example, with 5
            // words and a setting of 5 or more, it is lowered to 4. If every word was removed, the
            // count is 0 and the setting becomes -1.
            if (numberOfNoAnswer >= subActivity.Words.Count)
            {
                // This writes to the shared behavior dictionary, so the lowered value also applies
                // to every later call, not only to this subactivity.
                BusinessActivityBehavior[BusinessActivityBehaviorType.NumberOfNoAnswer] =
                    subActivity.Words.Count - 1;
            }

            // Words without a Reco transcription have been removed, so every word returned here
            // can be used by speech recognition.
            return subActivity;
        }

        /// <summary>
        /// Known the activity, compute the total of expected business 
        ///  behaviors and expected presentation behaviors. 
        /// In particular, specify if the business object handle no answers or not.
        /// Also, add types of user answers the business object can receive.
        /// </summary>
        static BoActivityMediumWordAssociationWithReco()
        {
            // The static constructor fills the activity type, flags and expected lists before any
            // instance is used; the methods below rely on these declarations.
            TypeOfActivity = ActivityType.MediumWordAssociationWithReco;
            // No-answer handling is enabled here: a lone NoAnswer is scored as a skipped word, and
            // the number of allowed no-answers is a business behavior.
            HandlesNoAnswer = true;

            // Add business behaviors.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.NumberOfNoAnswer);
            // Read by the base (BoActivityMediumWordAssociation), as in the variant without recognition.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters);

            // Add presentation behaviors.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ClockwiseDial);
            // Only behaviors added here are expected by this business object; a behavior missing
            // from this list is not treated as part of this activity.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Distractor);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.GlobalFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.InstructionDialog);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnLearningPath);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Random);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Record);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Sound);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Visibility);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);

            // Add Answer types.
            AddExpectedUserAnswerType(BusinessData.Activities.UserAnswers.AnswerType.Index);
            // Index answers pick words by position, so they depend on the word order set by the
            // mix.
            AddExpectedUserAnswerType(BusinessData.Activities.UserAnswers.AnswerType.RecoScore);
            AddExpectedUserAnswerType(BusinessData.Activities.UserAnswers.AnswerType.OralProduction);
        }

        /// <summary>
        /// Compute local data of the activity.
        ///  In MDA, this method fills instruction.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // The catchphrase key is shared with the plain word association activity; only the
            // instruction key is specific to the Reco variant.
            FillInstruction(
                Activity.Instruction,
                "STR_MEDIA_WORD_ASSOCIATION_CATCHPHRASE",
                "STR_MEDIA_WORD_ASSOCIATION_RECO_INSTRUCTION");
        }

        /// <summary>
        /// Based on PresentationData (which is provided either by the GUI or
        ///  the first form of GetSubActivityPresentation()), build the PedagogyData 
        ///  for this Business Object.
        /// </summary>
        /// <param name="subActivity">Selected subactivity.</param>
        /// <param name="presentationData">Presentation data that will be used to applied some behaviors.</param>
        protected override void BuildSubActivityWithPresentationData(
            SubActivityMediumWordAssociationWithReco subActivity,
            PresentationData presentationData)
        {
            // The base call applies the mix to the words first; WordsWithArticle is then reordered
            // with the same indexes so the two lists stay aligned.
            base.BuildSubActivityWithPresentationData(subActivity, presentationData);

            // Words with articles + transcriptions behavior
            CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(
                subActivity.WordsWithArticle,
                ((MixCollectionIndexes)presentationData).Items);

            // Transcriptions are cleaned only after reordering, so each cleaned entry is already
            // in its final position.
            foreach (Sentence wordWithArticle in subActivity.WordsWithArticle)
            {
                CleanTranscriptions(wordWithArticle.Transcriptions);
            }
        }
    }
}
