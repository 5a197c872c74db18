namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    public partial class ExplanationsAndThemes
    {
        /// <summary>
        /// ucExplanationsAndThemes control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.UserControls.Statistics.Synthesis.ExplanationsAndThemesUserControl ucExplanationsAndThemes;
    }
}
