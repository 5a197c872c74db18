namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;

    /// <summary>
    /// Subactivity Dialogue Comprehension Without Reco Control, Event Methods.
    /// </summary>
    public partial class DialogueComprehensionWithoutRecoSubActivityControl
    {
        #region Event Methods

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The answer items are stored for the callback processor before rendering, ahead of
            // the video setup.
            SetProcessorStateData("AnswerListState", tmmAnswerListBox.Items);

            // Set the necessary parameters for the video player.
            SetupVideo();

            // Video scripts are prepared before the base pre-render, which presumably emits
            // extender properties such as VpInsertAndSet.
            base.OnPreRender(e);
        }

        #endregion Event Methods
    }
}
