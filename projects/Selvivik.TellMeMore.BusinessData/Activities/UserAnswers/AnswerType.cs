namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// List of the different ways a student can answer for an exercise item.
    /// </summary>
    public enum AnswerType
    {
        /// <summary>
        /// Means that it is the default value, it should never be used.
        /// </summary>
        Undefined,

        /// <summary>
        /// Student has not answered yet.
        /// </summary>
        NoAnswer,

        /// <summary>
        /// Represents that the answer is an index of selected sentence.
        /// </summary>
        Index,

        /// <summary>
        /// Represents that the answer the student given is composed of at least one element in an IEnumerable
        /// variable.
        /// </summary>
        Indexes,

        /// <summary>
        /// Represents that the answer is a grading based on a number and a RecoThreshold.
        /// </summary>
        RecoScore,

        /// <summary>
        /// Represents that the answer the student has written with the provided keyboard.
        /// </summary>
        WrittenProduction,

        /// <summary>
        /// Represents that the answer is the indexes of a sentence the student has added to her answer.
        /// </summary>
        Reordering,

        /// <summary>
        /// Represents that the final answer was a student production.
        /// </summary>
        OralProduction,

        /// <summary>
        /// Represents that the answer is an SelvivikId that directly indexes a sentence.
        /// </summary>
        Sentence,

        /// <summary>
        /// Represents that the answer is an order of free dialogue expressions.
        /// </summary>
        FreeDialogue,

        /// <summary>
        /// Used to note that the user has consulted the item that is being played in Detailed Report.
        /// </summary>
        Consulted,

        /// <summary>
        /// Represents that the answer is a grouping of sentences into categories.
        /// </summary>
        CategoryGroup,

        /// <summary>
        /// Represents that the answer is a list of sentences (the solution of an item).
        /// </summary>
        Sentences,
        AnswerIndex,
        AnswerIndexes,
        AnswerNoAnswer,
        AnswerOralProduction,
        AnswerRecoScore,
        AnswerRecoWording,
        AnswerReordering,
        AnswerSentences,
        AnswerWrittenProduction,
        Argument,
        BooleanQuestion,
        ByCategoryGroup,
        Category,
        Choice,
        CompliantPronunciation,
        Dialogue,
        IndexAnswer,
        Keyboard,
        List,
        Monologue,
        MultiChoiceQuestion,
        MultipleAnswers,
        OralRecording,
        Order,
        Processing,
        PronunciationRecoScore,
        RecognizedVocalRecording,
        Score,
        Sound,
        SoundDataId,
        Speech,
        SpeechEvaluator,
        StudentAnswer,
        Text,
        TextTransformation,
        WordAndFunctions,
        WordFunctionsAndCategories,
        MultipleChoice,
        // The consultation the consultation processes send (BpActivityConsultation, BpActivityConsultationById) under the
        // names the business objects expect it (the free mode glossary's, the maps'): one answer type under several names.
        Consultation = Consulted, AnswerConsultation = Consulted, CulturalCardThreshold = Consulted,
        GlossaryPresentation = Consulted, TouchscreenSequence = Consulted,
    }
}
