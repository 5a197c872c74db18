namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class MapPlacementActivityControl
    {
        /// <summary>
        /// Tooltip shown on buttons.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;

        /// <summary>
        /// Title label.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// Message label, hidden by default.
        /// </summary>
        protected global::Selvivik.Web.WebControls.SelvivikLabel tmmMessage;

        /// <summary>
        /// Instruction label.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblInstruction;

        /// <summary>
        /// Screen helper.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        /// <summary>
        /// Activity information.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        /// <summary>
        /// Sub-activity panel.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
