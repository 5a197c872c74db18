using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum WordAssociationType
	{
		None = 0,
		Opposite = 1,
		Similar = 2,
		Idea = 3,
		Translation = 4,
		Transcription = 5,
		Antonyms = 6,
		Synonyms = 7,
		Topics = 8,
		CAT = 9,
		EAT = 10,
		English = 11,
		WordGiven = 12,
	}
}
