namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Controls of the Mixed Words Text activity.
    /// </summary>
    public partial class MixedWordsTextActivityControl
    {
        /// <summary>
        /// tooltipOnButton control.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;

        /// <summary>
        /// lblActivityTitle control.
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;

        /// <summary>
        /// tmmToolbar control.
        /// </summary>
        protected Toolbar tmmToolbar;

        /// <summary>
        /// lblInstruction control.
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblInstruction;

        /// <summary>
        /// screenHelper control.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        /// <summary>
        /// activityInformation control.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        /// <summary>
        /// pnlSubActivity control.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;

        /// <summary>
        /// tmmSoundPlayer control.
        /// </summary>
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
    }
}
