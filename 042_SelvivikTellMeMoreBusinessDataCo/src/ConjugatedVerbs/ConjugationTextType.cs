namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
	/// <summary>
	/// Undefined is the zero value and the default for unset fields. Order sets the numeric values.
	/// </summary>
	public enum ConjugationTextType
	{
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
		NotUnifiedParticle
	}
}
