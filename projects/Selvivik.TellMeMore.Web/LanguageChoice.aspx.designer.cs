namespace Selvivik.TellMeMore.Web
{
    public partial class LanguageChoice
    {
        protected global::System.Web.UI.WebControls.Panel upContainer;

        protected global::Selvivik.TellMeMore.Web.SystemManagement.LanguageChoice LanguageChoice1;
    }
}
