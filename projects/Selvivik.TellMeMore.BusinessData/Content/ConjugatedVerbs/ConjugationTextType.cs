/*
 * Names the kinds of text piece in a conjugated verb form; no member has an explicit value, so
 * they count up from zero in the order written.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
	public enum ConjugationTextType
	{
		/// <summary>
		/// Undefined is zero, the value an unset field of this type holds.
		/// </summary>
		Undefined,
		FlexedForm,
		PersonalPronoun,
		Auxiliary,
		Punctuation,
		SeparableParticle,
		ReflectivePronoun,
		RelativePronoun,
		ImperativePronoun,
		Appendix,
		DoesNotConjugate,
		NotUnifiedParticle,
		Compound,
		ConjugatedVerbOther,
		ConjugatedVerbPronoun,
		Familiar,
		Hide,
		IfNeeded,
		Literary,
		Never,
		Normal,
		Other,
		Phonetic,
		Potential,
		Rare,
		Regular,
		Separable,
		Sometimes,
		Student,
		Temporary,
		Verb,
	}
}
