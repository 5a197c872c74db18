namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    public partial class Synthesis
    {
        /// <summary>
        /// ucSynthesis control.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.UserControls.Statistics.Synthesis.SynthesisUserControl ucSynthesis;
    }
}
