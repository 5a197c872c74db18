/*
 * Groups CSS class names for dialogue answer items, the answer list, buttons and the audio area
 * into one constant-only struct. The values are compile-time strings, so any code that uses them
 * gets exactly these class names. Renaming a value also means changing the stylesheet rule with
 * that name.
 */
namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for DialogueCssClass.
	/// </summary>
	public struct DialogueCssClass
	{
		// Dialogue CSS Class
		public const string DialogueGoodAnswerItem ="userAnswerItemGood";
		/// <summary>
		/// Good, bad and solution answers each get their own class, so each state can be styled
		/// apart.
		/// </summary>
		public const string DialogueBadAnswerItem ="userAnswerItemBad";
		public const string DialogueSolutionAnswerItem ="correctAnswerItem";
		public const string DialogueUserAnswerItem ="userAnswerItemInitail";
		public const string DialogueComputerAnswerItem ="computerAnswerItemInitail";

		// Learning sub base class CSS class initial value.
		public const string CssAnswerListBox = "answerArea";
		public const string CssRadioButton = "userAnswerButton";
		public const string CssAnswerItemText = "userAnswerText";
		public const string CssItemAnswerItemTextFocused = "userAnswerTextFocused";
		public const string CssComputerAnswerText = "computerAnswerText";
		public const string CssAudioButton = "audioButton";
		public const string CssSoundButton ="sound";
		public const string CssAudioMenuButton = "audioMenuButton";
		public const string CssAudioMenu = "audioMenu";
		public const string CssFlagButton = "flagButton";

		//Answer item after adding speechreco/backgroundsound
		public const string AnswerItemItemWithRecoCssClass = "answerWraper";
		/// <summary>
		/// This value is the same as the without-recognition disabled class, so both disabled
		/// wrappers share one style and only the enabled wrappers differ.
		/// </summary>
		public const string AnswerItemItemWithRecoDisableCssClass = "answerWraperDisable";
		public const string AnswerItemItemWithoutRecoCssClass = "answerWraper2";
		public const string AnswerItemItemWithoutRecoDisableCssClass = "answerWraperDisable";
		public const string AnswerItemAudioCssClass = "audioArea";
	}
}
