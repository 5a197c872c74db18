namespace Selvivik.TellMeMore.Web.TellMeMore.SystemManagement.TMMEntry
{
    public partial class LevelDeclaration
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
