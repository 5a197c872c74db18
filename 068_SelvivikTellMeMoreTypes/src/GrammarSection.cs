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
		Sociolinguistics = 9
	}
}
