/*
 * HTML attribute names and values for building elements; type and rel set to text/css and
 * stylesheet describe a stylesheet link.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct ClientAttributeConstant
    {
        public const string NameType = "type";
        public const string NameRelationship = "rel";
        public const string ValueTextCss = "text/css";
        public const string ValueStyleSheet = "stylesheet";
        public const string Href = "href";
        public const string Class = "class";
        public const string OnFocus = "onfocus";
    }
}
