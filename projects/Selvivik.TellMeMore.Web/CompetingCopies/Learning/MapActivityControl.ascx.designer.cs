namespace Selvivik.TellMeMore.Web.Learning {
    
    
    public partial class MapActivityControl {
        
        /// <summary>
        /// tooltipOnButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
        
        /// <summary>
        /// lblActivityTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;
        
        /// <summary>
        /// lblInstruction control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.Web.WebControls.SelvivikLabel lblInstruction;
        
        /// <summary>
        /// screenHelper control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        
        /// <summary>
        /// activityInformation control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        
        /// <summary>
        /// pnlSubActivity control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
