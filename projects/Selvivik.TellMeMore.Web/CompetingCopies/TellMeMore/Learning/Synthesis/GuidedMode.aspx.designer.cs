namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    public partial class GuidedMode
    {
        /// <summary>
        /// ucGuidedMode control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.UserControls.Statistics.Synthesis.GuidedModeUserControl ucGuidedMode;
    }
}
