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
	}
}
