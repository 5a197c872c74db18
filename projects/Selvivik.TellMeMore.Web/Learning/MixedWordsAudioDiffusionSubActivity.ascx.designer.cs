namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Controls of the Mixed Words Audio Diffusion sub activity.
    /// </summary>
    public partial class MixedWordsAudioDiffusionSubActivityControl
    {
        /// <summary>
        /// familyId control.
        /// </summary>
        protected System.Web.UI.WebControls.Label familyId;

        /// <summary>
        /// MixedWordsGrid control.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid MixedWordsGrid;

        /// <summary>
        /// btnSolution control.
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikButton btnSolution;

        /// <summary>
        /// MixedWordsList control.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.MixedWordsList MixedWordsList;
    }
}
