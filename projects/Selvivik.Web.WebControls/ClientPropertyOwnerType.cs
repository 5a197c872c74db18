/*
 * Two kinds of owner for a client property: a JavaScript object or an HTML element.
 */
namespace Selvivik.Web.WebControls
{
    public enum ClientPropertyOwnerType
    {
        JavaScriptObject,
        HtmlElement
    }
}
