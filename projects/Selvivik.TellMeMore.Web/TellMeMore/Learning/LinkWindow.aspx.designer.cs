namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    public partial class LinkWindow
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
        /// upContainer control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel upContainer;

        /// <summary>
        /// TrainingPageControl control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.Learning.TrainingPageControl TrainingPageControl;

        /// <summary>
        /// phActiviX control.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder phActiviX;
    }
}
