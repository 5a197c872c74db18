/*
 * Which grammatical property an exercise uses; Undefined is zero and the default.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions
{
	public enum GrammaticalNatureType
	{
		Undefined,
		Nature,
		Function,
		Tense
	}
}
