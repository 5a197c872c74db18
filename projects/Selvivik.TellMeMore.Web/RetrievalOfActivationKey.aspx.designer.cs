namespace Selvivik.TellMeMore.Web
{
    public partial class RetrievalOfActivationKey
    {
        /// <summary>
        /// upContainer control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel upContainer;

        /// <summary>
        /// RetrievalOfActivationKeyUserControl1 control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.SystemManagement.RetrievalOfActivationKeyUserControl RetrievalOfActivationKeyUserControl1;
    }
}
