/*
 * Tag names for list, list-item, anchor and line-break HTML elements.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public struct HtmlElement
	{
        public const string UL = "ul";
        public const string LI = "li";
        public const string Anchor = "a";
        public const string LineBreak = "br";
	}
}
