/*
 * Client-side event attribute names; their casing differs, which HTML attribute matching ignores.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct ClientEvent
    {
        public const string OnMouseOver = "OnMouseover";
        public const string OnMouseOut = "OnMouseout";
        public const string OnClick = "onclick";
        public const string OnKeyPress = "OnKeyPress";
    }
}
