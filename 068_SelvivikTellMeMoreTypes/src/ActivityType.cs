using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/LR.Model.Enums")]
	public enum ActivityType
	{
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
		Nop = 54
	}
}
