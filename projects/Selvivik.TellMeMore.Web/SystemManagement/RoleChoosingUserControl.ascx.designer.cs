namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class RoleChoosingUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.RadioButtonList rblRoles;

        protected global::System.Web.UI.WebControls.Button btnConfirm;
    }
}
