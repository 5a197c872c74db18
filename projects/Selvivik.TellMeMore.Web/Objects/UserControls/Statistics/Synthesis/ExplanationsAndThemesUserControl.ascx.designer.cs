namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    public partial class ExplanationsAndThemesUserControl
    {
        protected global::System.Web.UI.WebControls.Literal lblTitle;

        protected global::System.Web.UI.WebControls.Label lblCurrentTime;

        protected global::System.Web.UI.UpdatePanel upExplanations;

        protected global::System.Web.UI.WebControls.Label lblExplanations_Title;

        protected global::Selvivik.Web.WebControls.Pagination pgnExplanations;

        protected global::System.Web.UI.WebControls.Panel pnlExplanations;

        protected global::System.Web.UI.UpdatePanel upThemes;

        protected global::System.Web.UI.WebControls.Label lblThemes_Title;

        protected global::Selvivik.Web.WebControls.Pagination pgnThemes;

        protected global::System.Web.UI.WebControls.Panel pnlThemes;
    }
}
