/*
 * Composite-format keyboard markup: {0} fills the key area and {1} fills the bottom paragraph.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
	public struct Html
	{
		public const string DefaultKeyboardTemplate = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>"; 
	}
}
