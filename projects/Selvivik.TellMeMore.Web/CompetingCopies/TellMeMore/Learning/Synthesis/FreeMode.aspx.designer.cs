namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    public partial class FreeMode
    {
        /// <summary>
        /// ucFreeMode control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.UserControls.Statistics.Synthesis.FreeModeUserControl ucFreeMode;
    }
}
