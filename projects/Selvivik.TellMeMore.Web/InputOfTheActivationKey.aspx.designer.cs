namespace Selvivik.TellMeMore.Web
{
    public partial class InputOfTheActivationKey
    {
        protected global::System.Web.UI.UpdatePanel upContainer;

        protected global::Selvivik.TellMeMore.Web.SystemManagement.InputOfTheActivationKeyUserControl InputOfTheActivationKeyUserControl1;
    }
}
