namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class MapPlacementSubActivityControl
    {
        /// <summary>
        /// Title label.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// Map panel.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlMap;

        /// <summary>
        /// Source panel.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlSource;

        /// <summary>
        /// Solution button.
        /// </summary>
        protected global::Selvivik.Web.WebControls.SelvivikButton btnSolution;

        /// <summary>
        /// Correction button.
        /// </summary>
        protected global::Selvivik.Web.WebControls.SelvivikButton btnCorrection;

        /// <summary>
        /// Drag and drop extender.
        /// </summary>
        protected global::Selvivik.Web.WebControls.DragAndDropExtender extDrapAndDrop;
    }
}
