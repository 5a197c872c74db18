namespace Selvivik.TellMeMore.Web
{
    public partial class DefaultMasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head;

        protected global::System.Web.UI.ScriptManager smMain;

        protected global::Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar GlobalNavigationBar;

        protected global::System.Web.UI.WebControls.Panel udpBreadcrumb;

        protected global::Selvivik.TellMeMore.WebControls.Common.Breadcrumb tmmBreadcrumb;

        protected global::Selvivik.TellMeMore.Web.Common.BasePageExtender tmmHeartbeat;

        protected global::Selvivik.Web.WebControls.SelvivikMessageBar tmmMessageBar;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder c;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageFooterArea;

        protected global::Selvivik.TellMeMore.Web.LanguageSwitchUserControl languageSwitch;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl versionInfoArea;

        protected global::Selvivik.Web.WebControls.SelvivikMessageBar versionInfoBar;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden RecoMode;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdDisciplineId;
    }
}
