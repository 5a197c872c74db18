namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    public partial class Loader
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
        /// plhContentTop control.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder plhContentTop;

        /// <summary>
        /// plhContainer control.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder plhContainer;

        /// <summary>
        /// plhContentBottom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder plhContentBottom;
    }
}
