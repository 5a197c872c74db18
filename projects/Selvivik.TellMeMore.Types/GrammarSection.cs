/*
 * Numbers grammar and language areas from Undefined = 0 to Writing = 34, each a distinct value
 * with no gaps. It uses the same LR.Model.Enums contract namespace as ActivityType, so both
 * serialize under that name rather than one derived from Selvivik.TellMeMore.Types.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/LR.Model.Enums")]
	public enum GrammarSection
	{
		[EnumMember]
		Undefined = 0,
		[EnumMember]
		VocabularySemantics = 1,
		[EnumMember]
		Grammar = 2,
		[EnumMember]
		Morphology = 3,
		[EnumMember]
		Syntax = 4,
		[EnumMember]
		StructureUse = 5,
		[EnumMember]
		Conjugation = 6,
		[EnumMember]
		PhonologyPhonetics = 7,
		[EnumMember]
		Spelling = 8,
		[EnumMember]
		Sociolinguistics = 9,
		[EnumMember]
		Adjectves = 10,
		[EnumMember]
		Adverbs = 11,
		/// <summary>
		/// All, and likewise Any and Nothing further down, are single values like the rest. The
		/// enum is not marked as flags, so they don't combine with or contain other sections.
		/// </summary>
		[EnumMember]
		All = 12,
		[EnumMember]
		Any = 13,
		[EnumMember]
		Correction = 14,
		[EnumMember]
		Culture = 15,
		[EnumMember]
		Discourse = 16,
		[EnumMember]
		FamilyGrammar = 17,
		[EnumMember]
		MultimediaAndsSource = 18,
		[EnumMember]
		Nothing = 19,
		[EnumMember]
		Nouns = 20,
		[EnumMember]
		PhraseGrammar = 21,
		[EnumMember]
		Pronouns = 22,
		[EnumMember]
		Question = 23,
		[EnumMember]
		SentenceGrammar = 24,
		[EnumMember]
		StudyMaterialandOverview = 25,
		[EnumMember]
		Verbs = 26,
		[EnumMember]
		VerbsConditionalSubjonctive = 27,
		[EnumMember]
		VerbsImperativeInfinitive = 28,
		[EnumMember]
		VerbsIndicative = 29,
		[EnumMember]
		VerbsParticiples = 30,
		[EnumMember]
		Vocabulary = 31,
		[EnumMember]
		WordGrammar = 32,
		[EnumMember]
		WordOrder = 33,
		[EnumMember]
		Writing = 34,
	}
}
