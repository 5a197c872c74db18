namespace Selvivik.TellMeMore.Web
{
    public partial class RedirectDocumentation
    {
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// labMessage control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label labMessage;
    }
}
