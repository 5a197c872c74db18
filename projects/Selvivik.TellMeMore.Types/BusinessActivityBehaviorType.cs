/*
 * Numbers the behaviour settings an activity can carry, leaving 4 and 7 unused. As a data contract
 * enum, only the listed values can be serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract]
	public enum BusinessActivityBehaviorType
	{
		/// <summary>
		/// With no Undefined member, an unset field reads as EnableSentenceTranslation (0).
		/// </summary>
		[EnumMember]
		EnableSentenceTranslation = 0,		
		[EnumMember]
		DialogueNumberOfDistracters = 1,
		[EnumMember]
		MediumWordAssociationNumberOfDistracters = 2,
		[EnumMember]
		TextCorrectionTolerance = 3,
		[EnumMember]
		ExpectingSpeech = 5,
		[EnumMember]
		ExpectingTextAlso = 6,
		[EnumMember]
		MotherTongueTranslation = 8,
		[EnumMember]
		NumberOfNoAnswer = 9,
		[EnumMember]
		RandomOrder = 10,
		[EnumMember]
		RandomSelection = 11,
		[EnumMember]
		ShowExplanations = 12,
		[EnumMember]
		ShuffleChoices = 13,
		[EnumMember]
		Target = 14,
	}
}
