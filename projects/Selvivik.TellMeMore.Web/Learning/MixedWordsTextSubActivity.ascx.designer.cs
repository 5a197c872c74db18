namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Controls of the Mixed Words Text sub activity.
    /// </summary>
    public partial class MixedWordsTextSubActivityControl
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
        /// Div1 control.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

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
