/*
 * Numbers the groupings of activities from Undefined = 0 to VocabularyLibrary = 33, each name with
 * its own value and no gaps. Unlike ActivityType and GrammarSection, it uses a data contract with
 * no explicit namespace. Its contract namespace therefore comes from the CLR namespace
 * Selvivik.TellMeMore.Types and would change if that namespace were renamed.
 */
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[DataContract]
	public enum ActivityTypeGroupType
	{
		/// <summary>
		/// An unset field holds Undefined (0). Names such as Grammar and Writing are unrelated to
		/// the same names in ActivityType, and their numbers don't match.
		/// </summary>
		[EnumMember]
		Undefined = 0,
		[EnumMember]
		Support = 1,
		[EnumMember]
		Grammar = 2,
		[EnumMember]
		Vocabulary = 3,
		[EnumMember]
		Speaking = 4,
		[EnumMember]
		Writing = 5,
		[EnumMember]
		Library = 6,
		[EnumMember]
		Furthermore = 7,
		[EnumMember]
		LinkedExercises = 8,
		[EnumMember]
		Activities = 9,
		[EnumMember]
		Activity = 10,
		[EnumMember]
		AtgWriteSupport = 11,
		[EnumMember]
		Category = 12,
		[EnumMember]
		CulturalExercises = 13,
		[EnumMember]
		Exercise = 14,
		[EnumMember]
		Exercises = 15,
		[EnumMember]
		GrammarRuleExamples = 16,
		[EnumMember]
		GrammarRuleExplanations = 17,
		[EnumMember]
		GrammaticalRule = 18,
		[EnumMember]
		LanguageLab = 19,
		[EnumMember]
		LibraryAndCulture = 20,
		[EnumMember]
		ListeningExercise = 21,
		[EnumMember]
		ListeningSupport = 22,
		[EnumMember]
		RelatedExercice = 23,
		[EnumMember]
		SingleQuestion = 24,
		[EnumMember]
		ThematicFurthermore = 25,
		[EnumMember]
		ThematicGrammarLinkedExercices = 26,
		[EnumMember]
		ThematicLessonsExplanation = 27,
		[EnumMember]
		ThematicSpeakingTraining = 28,
		[EnumMember]
		ThematicSupport = 29,
		[EnumMember]
		ThematicVocabularyLinkedExercices = 30,
		[EnumMember]
		Trainers = 31,
		[EnumMember]
		VocabularyExercices = 32,
		[EnumMember]
		VocabularyLibrary = 33,
	}
}
