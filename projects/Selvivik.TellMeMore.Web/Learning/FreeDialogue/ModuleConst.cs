/*
 * Shared constants for the free dialogue module: separators, CSS role classes, line breaks in HTML
 * and plain form, and two negative integer flags.
 */
namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
	public struct ModuleConst 
	{
		public const string VocabularySeparator="!---!";
		public const string CurrentItemList="CurrentItmeList";
		public const string EmptyPattern="*";
		/// <summary>
		/// The end-dialogue flag below is a different negative value, so the two flags can be told
		/// apart.
		/// </summary>
		public const int EmptyPatternFlag=-1;
		public const string AvatarUserNameHighlightCss="activeRole";
		public const string AvatarUserNameNormalCss="role";
		public const string BreakForHtml="<BR/>";
		public const string Break="\r\n";
		public const int EndDialogueFlag=-2;
		public const string GoodScriptColor="9ec8e4";
		public const string ImageBlank="about:blank;";
	}
}
