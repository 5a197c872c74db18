using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract]
	public enum BusinessActivityBehaviorType
	{
		[EnumMember]
		EnableSentenceTranslation = 0,		
		[EnumMember]
		DialogueNumberOfDistracters = 1,
		[EnumMember]
		MediumWordAssociationNumberOfDistracters = 2,
		[EnumMember]
		TextCorrectionTolerance = 3,
	}
}
