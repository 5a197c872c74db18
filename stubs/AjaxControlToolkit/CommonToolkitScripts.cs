// Stand-in for AjaxControlToolkit.CommonToolkitScripts, written from its callers
// (Selvivik.Web.WebControls, Selvivik.TellMeMore.Web.Common), which only name it in
// [RequiredScript(typeof(CommonToolkitScripts))]. The toolkit's common client library is not
// rebuilt here, so this type carries no script of its own and the requirement adds no script
// reference.
namespace AjaxControlToolkit
{
    public static class CommonToolkitScripts
    {
    }
}
