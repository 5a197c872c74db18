/*
 * Lists the numeric activity codes, one member per kind of activity, and exposes them under a
 * fixed data contract name. Each member is given an explicit number, so adding or reordering
 * members never shifts a code that is already stored. Unused numbers are left between some
 * members. Five names reuse the number of an earlier member: ConjugationOfOneVerb, Grammar,
 * HOW_Conjugated_Verb, HOW_Pronunciation_Word and WordWork. Once stored as an integer, such a name
 * can't be told apart from the member it copies. The enum holds no logic of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	/// <summary>
	/// Serializable lets the runtime formatters store the integer value. The DataContract namespace
	/// is the one DataContractSerializer would derive by default for a CLR namespace called
	/// LR.Model.Enums. As a result, data written with this contract keeps that name rather than one
	/// based on Selvivik.TellMeMore.Types, and renaming the C# namespace doesn't change the wire
	/// name.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/LR.Model.Enums")]
	public enum ActivityType
	{
		/// <summary>
		/// Undefined is 0, which is also the value of a new ActivityType field or of
		/// default(ActivityType). An activity whose type was never assigned therefore reads as
		/// Undefined rather than as a real activity.
		/// </summary>
		[EnumMember]
		Undefined = 0,
		[EnumMember]
		DialogueExpressionWithoutReco = 1,
		[EnumMember]
		DialogueExpressionWithReco = 2,
		[EnumMember]
		DialogueComprehensionWithoutReco = 3,
		[EnumMember]
		DialogueComprehensionWithReco = 4,
		[EnumMember]
		WordOrderWithoutReco = 5,
		[EnumMember]
		WordOrderWithReco = 6,
		[EnumMember]
		PronunciationSentence = 7,
		/// <summary>
		/// No member has the value 8. Under a data contract only values with an EnumMember name can
		/// be serialized. Casting 8, or another unused number such as 39, 40 or 59, to ActivityType
		/// and then serializing it with the data contract serializer fails instead of writing a
		/// number.
		/// </summary>
		[EnumMember]
		SentencePractice = 9,    // Phrases simples (type 12 dans les données de contenu)
		[EnumMember]
		WordAssociation = 10,
		[EnumMember]
		GrammarPractice = 11,   // Reformulez (Grammaire, Type 10 des exos de grammaire dans la base)
		[EnumMember]
		PronunciationPhoneme = 12,
		[EnumMember]
		PronunciationWord = 13,     // Liens prononciation/mot (Type 11 des exos de grammaire dans la base)
		[EnumMember]
		CrosswordsAudioDiffusion = 14,
		[EnumMember]
		CrosswordsTranslation = 15,
		[EnumMember]
		MediumWordAssociationWithReco = 16,
		[EnumMember]
		MediumWordAssociationWithoutReco = 17,
		[EnumMember]
		RightWordWithoutReco = 18,
		[EnumMember]
		RightWordWithReco = 19,
		[EnumMember]
		Dictation = 20,
		[EnumMember]
		FillInTheBlanks = 21,    // Mots substitués/Remplissez les blancs (FTB)
		[EnumMember]
		MysteryPhrase = 22,
		[EnumMember]
		FreeDialogue = 23,    // Libre pratique du dialogue (Burs) (Type 13 dans les données de contenu)
		[EnumMember]
		Riddle = 24,
		[EnumMember]
		Patchwork = 25,
		[EnumMember]
		Question = 26,
		[EnumMember]
		VideoSupport = 27,
		[EnumMember]
		GrammarLink = 28,
		[EnumMember]
		GrammarExplanation = 29,
		[EnumMember]
		ConjugatedVerbs = 30,
		[EnumMember]
		KeyVocabulary = 31,			// Vocabulaire clé
		[EnumMember]
		KeyGrammarExplanations = 32,	// Explications clés
		[EnumMember]
		Glossary = 33,
		[EnumMember]
		TextTransformation = 34,
		[EnumMember]
		RolePlayingDubbing = 35,
		[EnumMember]
		ConjugatedVerb = 36,
		[EnumMember]
		Writing = 37,
		[EnumMember]
		RolePlayingVideoSupport = 38,
		/// <summary>
		/// Numbering resumes at 41 after RolePlayingVideoSupport = 38. A new member needs a number
		/// that no member uses yet; reusing one silently turns it into an alias of an existing
		/// activity.
		/// </summary>
		[EnumMember]
		WordAndThemes = 41,
		[EnumMember]
		WordAndFunctions = 42,
		[EnumMember]
		FreeModeGlossary = 43,
		[EnumMember]
		MapPlacement = 44,
		[EnumMember]
		CulturalCards = 45,
		[EnumMember]
		Maps = 46,
		[EnumMember]
		MixedWordsAudioDiffusion = 47,
		[EnumMember]
		CulturalCard = 48,
		[EnumMember]
		Map = 49,
		[EnumMember]
		MixedWordsText = 50,
		// Game activities and the empty cell type, read by DataAccess (DaActivity, DaSequence).
		[EnumMember]
		FunShow = 51,
		[EnumMember]
		SongMatch = 52,
		[EnumMember]
		GrammarRocket = 53,
		[EnumMember]
		Nop = 54,
		[EnumMember]
		ANALYTICAL_RECORDER = 55,
		[EnumMember]
		ASSOCIATE_MEDIA = 56,
		[EnumMember]
		AUDIO_CARDS = 57,
		[EnumMember]
		AccompanySupports = 58,
		[EnumMember]
		ApplicationPointer = 60,
		[EnumMember]
		AtGuidedWriting = 61,
		[EnumMember]
		AtLetterWriting = 62,
		[EnumMember]
		AtTemplateWriting = 63,
		[EnumMember]
		BrowsingActivity = 65,
		[EnumMember]
		BuildingListening = 66,
		[EnumMember]
		BuildingReading = 67,
		[EnumMember]
		CROSSWORD = 68,
		[EnumMember]
		CTTParameterGrammar = 69,
		[EnumMember]
		Casting = 70,
		[EnumMember]
		CelebritiesInterviews = 71,
		[EnumMember]
		ChatBox = 72,
		[EnumMember]
		ClickOnGood = 75,
		[EnumMember]
		ClozeQuiz = 76,
		[EnumMember]
		ConjugateExercise = 77,
		[EnumMember]
		ConjugateSentence = 78,
		[EnumMember]
		ConjugateVerb = 79,
		[EnumMember]
		Conjugation = 80,
		/// <summary>
		/// ConjugationOfOneVerb is a second name for ConjugatedVerb (36), not a new code. The two
		/// compare equal, a switch can't have a case label for each, and converting 36 back to text
		/// may give either name.
		/// </summary>
		[EnumMember]
		ConjugationOfOneVerb = ConjugatedVerb,
		[EnumMember]
		ConjugationTable = 83,
		[EnumMember]
		Conjugator = 84,
		[EnumMember]
		ContentCountWords = 85,
		[EnumMember]
		ContentResource = 86,
		[EnumMember]
		ContrastStressPhrase = 87,
		[EnumMember]
		Conversation = 88,
		/// <summary>
		/// CROSSWORD (68) and Crossword (91) differ only by letter case but carry different codes.
		/// Any lookup from a name must be case-sensitive to tell them apart.
		/// </summary>
		[EnumMember]
		Crossword = 91,
		[EnumMember]
		CrosswordFlat = 93,
		[EnumMember]
		CrosswordFlatText = 94,
		[EnumMember]
		CrosswordGame = 95,
		[EnumMember]
		CulturalCardsExploring = 100,
		[EnumMember]
		CultureMultipleChoiceQuestion = 101,
		[EnumMember]
		CultureMultipleChoiceQuestionWithText = 102,
		[EnumMember]
		CultureMultipleChoiceQuestionWithoutUMF = 103,
		[EnumMember]
		DeclarativesRegister = 104,
		[EnumMember]
		Dialog = 105,
		[EnumMember]
		Dialogue = 106,
		[EnumMember]
		DialogueCompletion = 107,
		[EnumMember]
		DialogueComprehension = 108,
		[EnumMember]
		DialogueComprehensionReco = 109,
		[EnumMember]
		DialogueSelfLearning = 110,
		[EnumMember]
		DialogueWriting = 111,
		[EnumMember]
		DialogueWritingTest = 112,
		[EnumMember]
		Dialogues = 113,
		[EnumMember]
		Documentary = 115,
		[EnumMember]
		Drama = 116,
		[EnumMember]
		Dubbing = 117,
		[EnumMember]
		EnglishStressSwapPhrase = 118,
		[EnumMember]
		Entrainement_Oral_Interactif = 119,
		[EnumMember]
		Entrainement_Textuel_Interactif = 120,
		[EnumMember]
		EvaluationActivitySequence = 121,
		[EnumMember]
		EvaluationActivitySequenceType = 122,
		[EnumMember]
		EvaluationByDownwardsLevel = 123,
		[EnumMember]
		EvaluationByLevel = 124,
		[EnumMember]
		EvaluationByLevelAndTypeSequences = 125,
		[EnumMember]
		EvaluationBySkill = 126,
		[EnumMember]
		EvaluationBySkillAndLevel = 127,
		[EnumMember]
		EvaluationByTopic = 128,
		[EnumMember]
		EvaluationByTypeSequences = 129,
		[EnumMember]
		EvaluationByUpwardsLevel = 130,
		[EnumMember]
		EvaluationCertification = 131,
		[EnumMember]
		EvaluationCustom = 132,
		[EnumMember]
		EvaluationFinalTest = 133,
		[EnumMember]
		EvaluationPlacementTest = 134,
		[EnumMember]
		EvaluationTheich = 135,
		[EnumMember]
		ExerciseConcentratedStoryReading = 136,
		[EnumMember]
		ExerciseFlashcardsListening = 137,
		[EnumMember]
		ExerciseFlashcardsWriting = 138,
		[EnumMember]
		ExerciseGrammaticalTransformation = 139,
		[EnumMember]
		ExerciseListening = 140,
		[EnumMember]
		ExerciseSelectWritingGraphicalContext = 141,
		[EnumMember]
		ExerciseSelectWritingPhoneticContext = 142,
		[EnumMember]
		ExerciseSelectedWording = 143,
		[EnumMember]
		ExercisesSentenceCorrect = 144,
		[EnumMember]
		Explanation = 145,
		[EnumMember]
		ExplanationsToKnow = 146,
		[EnumMember]
		ExplorationCustom = 147,
		[EnumMember]
		ExplorationPlay = 148,
		[EnumMember]
		FLASH_CARDS = 149,
		[EnumMember]
		FillInTheBlanksT = 150,
		[EnumMember]
		FillWordPairHoles = 151,
		[EnumMember]
		FillingGaps = 152,
		[EnumMember]
		FilmSession = 153,
		[EnumMember]
		FindThePairsGame = 154,
		[EnumMember]
		FormsAmbiguity = 155,
		[EnumMember]
		Forum = 156,
		[EnumMember]
		FreeList = 157,
		[EnumMember]
		FullTranscriptionListen = 158,
		[EnumMember]
		FullTranscriptionListenAndRead = 159,
		[EnumMember]
		FullTranscriptionRead = 160,
		[EnumMember]
		G2PDrill = 161,
		[EnumMember]
		GlossarizedTextInformativeMultipleNeutralFormEntry = 162,
		[EnumMember]
		GlossarizedTextInformativeOneNeutralFormEntry = 163,
		[EnumMember]
		GlossarizedTextInformativeWithTranslation = 164,
		[EnumMember]
		GlossarizedTextInformativeWithoutTranslation = 165,
		[EnumMember]
		GlossaryKeyVocabulary = 166,
		/// <summary>
		/// Grammar is another name for GrammarExplanation (29), so the two are the same activity.
		/// GrammarExplanations (169) and GrammarKeyExplanations (172), despite the similar wording,
		/// are separate codes.
		/// </summary>
		[EnumMember]
		Grammar = GrammarExplanation,
		[EnumMember]
		GrammarExplanations = 169,
		[EnumMember]
		GrammarIntroduction = 171,
		[EnumMember]
		GrammarKeyExplanations = 172,
		[EnumMember]
		GrammarMonster = 174,
		[EnumMember]
		Grammar_Crosswords = 175,
		[EnumMember]
		Grammar_Go = 176,
		[EnumMember]
		Grammar_Steps = 177,
		[EnumMember]
		GrammaticalRule = 178,
		[EnumMember]
		GuidedModeConceptDictionary = 179,
		[EnumMember]
		GuidedModeCulture = 180,
		[EnumMember]
		GuidedModeDialogue = 181,
		[EnumMember]
		GuidedModeDictation = 182,
		[EnumMember]
		GuidedModeDocument = 183,
		[EnumMember]
		GuidedModeEvaluation = 184,
		[EnumMember]
		GuidedModeExploration = 185,
		[EnumMember]
		GuidedModeGrammar = 186,
		[EnumMember]
		GuidedModeLesson = 187,
		[EnumMember]
		GuidedModeReview = 188,
		[EnumMember]
		GuidedModeTraining = 189,
		[EnumMember]
		GuidedModeVideo = 190,
		[EnumMember]
		GuidedModeVocabulary = 191,
		[EnumMember]
		HIDDEN_CONTENT = 192,
		/// <summary>
		/// HOW_Conjugated_Verb is a third name for 36, alongside ConjugatedVerb and
		/// ConjugationOfOneVerb. Checking against any one of them matches all three.
		/// </summary>
		[EnumMember]
		HOW_Conjugated_Verb = ConjugatedVerb,
		/// <summary>
		/// HOW_Pronunciation_Word shares 13 with PronunciationWord and with WordWork further down.
		/// Enum.ToString on 13 may return any of those three names, so code should compare values
		/// rather than printed names.
		/// </summary>
		[EnumMember]
		HOW_Pronunciation_Word = PronunciationWord,
		[EnumMember]
		Hangman = 195,
		[EnumMember]
		HoleInTheSentenceWord = 196,
		[EnumMember]
		IlluDiscoveryListening = 197,
		[EnumMember]
		IlluDiscoveryReading = 198,
		[EnumMember]
		InformativeList = 199,
		[EnumMember]
		InstructionsDiscoveryReading = 200,
		[EnumMember]
		Lesson = 202,
		[EnumMember]
		LessonByLevel = 203,
		[EnumMember]
		LessonByTopic = 204,
		[EnumMember]
		LessonCustom = 205,
		[EnumMember]
		LessonMix = 206,
		[EnumMember]
		LetterCase = 207,
		[EnumMember]
		LetterChoice = 208,
		[EnumMember]
		Lexicon = 210,
		[EnumMember]
		Library = 211,
		[EnumMember]
		LinkGraphemesToSounds = 213,
		[EnumMember]
		LinkSounds = 214,
		[EnumMember]
		LinkSoundsToGraphemes = 215,
		[EnumMember]
		LinkSoundsToWords = 216,
		[EnumMember]
		LinkWords = 217,
		[EnumMember]
		LinkedExercises = 218,
		[EnumMember]
		LinkedExercisesMultipleChoiceQuestion = 219,
		[EnumMember]
		LinkedExercisesWordLibrary = 220,
		[EnumMember]
		ListeningComprehension = 221,
		[EnumMember]
		ListeningFindMistake = 222,
		[EnumMember]
		ListeningSpotTheDifference = 223,
		[EnumMember]
		Locate = 224,
		[EnumMember]
		LocateFacet = 225,
		[EnumMember]
		LocateFacetOutOfMultipleChoiceAnswerSentence = 226,
		[EnumMember]
		LocateMultipleChoice = 227,
		[EnumMember]
		LocateWord = 228,
		[EnumMember]
		LocateWords = 229,
		[EnumMember]
		MOVE_OBJECTS = 230,
		[EnumMember]
		MapConsultation = 231,
		[EnumMember]
		MapConsultationEnd = 232,
		[EnumMember]
		Matching = 235,
		[EnumMember]
		MatchingMultipleSentences = 236,
		[EnumMember]
		MediaWordAssociation = 237,
		[EnumMember]
		MediaWordAssociationReco = 238,
		[EnumMember]
		MemoryGame = 243,
		[EnumMember]
		MixedWords = 246,
		[EnumMember]
		MixedWordsAudio = 247,
		[EnumMember]
		ModuleEnding = 248,
		[EnumMember]
		MultipleChoice = 249,
		[EnumMember]
		MultipleChoiceQuestion = 250,
		[EnumMember]
		MultipleLanguageWordList = 251,
		/// <summary>
		/// None (253) is a code of its own and is not equal to Undefined (0). A check for a missing
		/// type written against one of them does not catch the other.
		/// </summary>
		[EnumMember]
		None = 253,
		[EnumMember]
		OnboardingLesson = 254,
		[EnumMember]
		OralProductionHCEMM = 255,
		[EnumMember]
		Paragraph = 256,
		[EnumMember]
		ParagraphSelfLearning = 257,
		[EnumMember]
		PersonalNotebook = 258,
		[EnumMember]
		PhonemeAndGraphem = 259,
		[EnumMember]
		Phonetics = 260,
		[EnumMember]
		PictureWord = 261,
		[EnumMember]
		Placement = 262,
		[EnumMember]
		PointingToPicture = 263,
		[EnumMember]
		PossibleTranslations = 264,
		[EnumMember]
		Presentation = 265,
		[EnumMember]
		PronouncePhonemes = 266,
		[EnumMember]
		PronouncePhrases = 267,
		[EnumMember]
		PronounceWords = 268,
		[EnumMember]
		PronunciationDrill = 269,
		[EnumMember]
		PronunciationExercise = 270,
		[EnumMember]
		PronunciationSentenceFile = 271,
		[EnumMember]
		Questionnaire = 272,
		[EnumMember]
		QuizRealia = 273,
		[EnumMember]
		QuizRule = 274,
		[EnumMember]
		RECORDER_COMPARE = 275,
		[EnumMember]
		ReadingCoachIntro = 276,
		[EnumMember]
		ReadingComprehension = 277,
		[EnumMember]
		ReadingFreeChoice = 278,
		[EnumMember]
		ReadingListen = 279,
		[EnumMember]
		Recorder = 280,
		[EnumMember]
		RepeatAfter1 = 281,
		[EnumMember]
		RepeatAfter2 = 282,
		[EnumMember]
		RepeatAfter3 = 283,
		[EnumMember]
		RepeatAfter4 = 284,
		[EnumMember]
		RepeatAfterVideoSupport = 285,
		[EnumMember]
		RestoreWord = 286,
		[EnumMember]
		ReverseDictionary = 287,
		[EnumMember]
		ReviewCustom = 288,
		[EnumMember]
		ReviewLevel = 289,
		[EnumMember]
		ReviewSchedule = 290,
		[EnumMember]
		ReviewTopic = 291,
		[EnumMember]
		RightWord = 292,
		[EnumMember]
		RightWordAudio = 293,
		[EnumMember]
		SECONDARY_MASTER = 296,
		[EnumMember]
		SentenceAndSoundWord = 297,
		[EnumMember]
		SentenceOrder = 298,
		[EnumMember]
		SorterWriting = 299,
		[EnumMember]
		SoundWordPair = 300,
		[EnumMember]
		SpeakerTurnPhrase = 302,
		[EnumMember]
		SpeakingBadSentence = 303,
		[EnumMember]
		SpeakingFindCorrectAnswer = 304,
		[EnumMember]
		SpeakingGaps = 305,
		[EnumMember]
		SpeakingListenAndRecord = 306,
		[EnumMember]
		SpeakingListenUp = 307,
		[EnumMember]
		SpeakingRepeat = 308,
		[EnumMember]
		SpeakingRetz = 309,
		[EnumMember]
		SpeakingRetzViewsWise = 310,
		[EnumMember]
		SpeakingSimon = 311,
		[EnumMember]
		SpotTheDifferencesExercise = 312,
		[EnumMember]
		StoryPage = 313,
		[EnumMember]
		Synonyms = 314,
		[EnumMember]
		TMMExercise = 315,
		[EnumMember]
		TMMGame = 316,
		[EnumMember]
		TableOfContent = 317,
		[EnumMember]
		TableSynoptique = 318,
		[EnumMember]
		TellMeMoreGrammarPhraseBuild = 319,
		[EnumMember]
		TellMeMoreMeaningPhraseBuild = 320,
		[EnumMember]
		TellMeMoreStructurePhraseBuild = 321,
		[EnumMember]
		TimeForReading = 322,
		[EnumMember]
		TixiMSF = 323,
		[EnumMember]
		TixiMSL = 324,
		[EnumMember]
		TopicWords = 325,
		[EnumMember]
		TrainingByLevel = 326,
		[EnumMember]
		TrainingByTopic = 327,
		[EnumMember]
		TrainingByTopicAndLevel = 328,
		[EnumMember]
		TrainingCustom = 329,
		[EnumMember]
		TrainingDictation = 330,
		[EnumMember]
		TranscriptionExercise = 331,
		[EnumMember]
		TranslationPhraseATT = 332,
		[EnumMember]
		TrueFalse = 333,
		[EnumMember]
		UNDETERMINED_LAST = 335,
		/// <summary>
		/// Undefined28 is an ordinary code (336) with no link to Undefined (0). It compares unequal
		/// to Undefined, and a default-initialized field never holds it.
		/// </summary>
		[EnumMember]
		Undefined28 = 336,
		[EnumMember]
		Video = 337,
		[EnumMember]
		VideoActivity = 338,
		[EnumMember]
		VideoComprehension = 339,
		[EnumMember]
		VideoGame = 340,
		[EnumMember]
		VideoLink = 341,
		[EnumMember]
		VideoQuestion = 342,
		[EnumMember]
		ViewOnlyGlossary = 344,
		[EnumMember]
		VocabularyContext = 345,
		[EnumMember]
		VocabularyToKnow = 346,
		[EnumMember]
		Word = 347,
		[EnumMember]
		WordHunt = 348,
		[EnumMember]
		WordOrder = 349,
		[EnumMember]
		WordOrderReco = 350,
		/// <summary>
		/// WordWork is the third alias of 13, equal to PronunciationWord and
		/// HOW_Pronunciation_Word.
		/// </summary>
		[EnumMember]
		WordWork = PronunciationWord,
		[EnumMember]
		Wordcamps_Crosswords = 353,
		[EnumMember]
		Wordcamps_MatchingGame = 354,
		[EnumMember]
		Wordcamps_MemorisationImages = 355,
		[EnumMember]
		Wordcamps_MemorisationWords = 356,
		[EnumMember]
		Wordcamps_SpeakAndWrite = 357,
		[EnumMember]
		Wordcamps_Vocabulary = 358,
		[EnumMember]
		Wordcamps_VocabularyActivationExercise = 359,
		[EnumMember]
		Wordcamps_WordDefinition = 360,
		[EnumMember]
		Wordcamps_WordDrill = 361,
		[EnumMember]
		Wordcamps_WordGame = 362,
		[EnumMember]
		WordsAmbiguity = 363,
		[EnumMember]
		WordsInAPicture = 364,
		[EnumMember]
		WordsInContext = 365,
		[EnumMember]
		WrittenExpected = 366,
		[EnumMember]
		ExerciseWithAnimation = 367,
		[EnumMember]
		GrammarPoint = 369,
		[EnumMember]
		SpotTheDifferencesExerciseWithImages = 370,
		[EnumMember]
		Notes = 371,
		[EnumMember]
		Media = 372,
		[EnumMember]
		Transcription = 373,
		/// <summary>
		/// At 374, Pronunciation is the highest value here. It is a different code from
		/// PronunciationSentence (7), PronunciationPhoneme (12) and PronunciationWord (13). A new
		/// member should take a number above 374 or one still unused.
		/// </summary>
		[EnumMember]
		Pronunciation = 374,
	}
}
