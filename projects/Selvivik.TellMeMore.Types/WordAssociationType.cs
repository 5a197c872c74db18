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
		// The names the business object (Antonyms, Synonyms, Topics) and the content reader (English, CAT, EAT,
		// WordGiven: the content's types in this order, Translation the fourth in both) give to the types above.
		Antonyms = Opposite,
		Synonyms = Similar,
		Topics = Idea,
		CAT = Similar,
		EAT = Idea,
		English = Opposite,
		WordGiven = Transcription,
	}
}
