namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class ConjugatedVerbActivityControl
    {
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
