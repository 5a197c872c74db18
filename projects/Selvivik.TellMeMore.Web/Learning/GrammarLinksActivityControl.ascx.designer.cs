namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class GrammarLinksActivityControl
    {
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
