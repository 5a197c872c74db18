using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[DataContract]
	public enum ActivityTypeGroupType
	{
		Undefined = 0,
		Support = 1,
		Grammar = 2,
		Vocabulary = 3,
		Speaking = 4,
		Writing = 5,
		Library = 6,
		Furthermore = 7,
		LinkedExercises = 8,
		Activities = 9,
		Activity = 10,
		AtgWriteSupport = 11,
		Category = 12,
		CulturalExercises = 13,
		Exercise = 14,
		Exercises = 15,
		GrammarRuleExamples = 16,
		GrammarRuleExplanations = 17,
		GrammaticalRule = 18,
		LanguageLab = 19,
		LibraryAndCulture = 20,
		ListeningExercise = 21,
		ListeningSupport = 22,
		RelatedExercice = 23,
		SingleQuestion = 24,
		ThematicFurthermore = 25,
		ThematicGrammarLinkedExercices = 26,
		ThematicLessonsExplanation = 27,
		ThematicSpeakingTraining = 28,
		ThematicSupport = 29,
		ThematicVocabularyLinkedExercices = 30,
		Trainers = 31,
		VocabularyExercices = 32,
		VocabularyLibrary = 33,
	}
}
