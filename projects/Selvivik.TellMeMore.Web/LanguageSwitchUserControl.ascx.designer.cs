namespace Selvivik.TellMeMore.Web
{
    public partial class LanguageSwitchUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblShowDirection;

        protected global::System.Web.UI.WebControls.PlaceHolder plhBarArea;
    }
}
