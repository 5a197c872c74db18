namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class DisconnectionUserControl
    {
        protected global::System.Web.UI.WebControls.LinkButton lbnDisconnect;
    }
}
