namespace Selvivik.TellMeMore.Web
{
    public partial class RedirectHelp
    {
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// smMain control.
        /// </summary>
        protected global::System.Web.UI.ScriptManager smMain;

        /// <summary>
        /// tmmMessageBox control.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl tmmMessageBox;
    }
}
