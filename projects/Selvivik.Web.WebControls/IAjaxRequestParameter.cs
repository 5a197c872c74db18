/*
 * Contract for types that expose a read-only AjaxRequestParameter through RequestParameter.
 */
namespace Selvivik.Web.WebControls
{
    public interface IAjaxRequestParameter
    {
        AjaxRequestParameter RequestParameter { get; }
    }
}
